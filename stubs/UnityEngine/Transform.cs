// Stand-in for the Unity engine (not Unity): Transform, a position, rotation and scale under a parent.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        internal Quaternion localRotation = Quaternion.identity;
        internal Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 localPosition { get; set; }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.euler(value); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : new Quaternion { num = parentTransform.rotation.num * localRotation.num }; }
            set { localRotation = parentTransform == null ? value : new Quaternion { num = System.Numerics.Quaternion.Inverse(parentTransform.rotation.num) * value.num }; }
        }

        // As in Unity, a new parent keeps the world position and rotation.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                // Only position and rotation are restored here, and localScale is left as it was,
                // so lossyScale can change with the new parent; Unity's parent setter keeps the
                // world scale too.
                rotation = r;
            }
        }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = parentTransform == null ? new Vector3(1, 1, 1) : parentTransform.lossyScale;
                // This multiplies scales axis by axis and ignores the parent's rotation, so under
                // a rotated parent the result can differ from Unity's lossyScale, which takes
                // rotation into account.
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }

        public Vector3 right { get { return rotation.rotate(Vector3.right); } }
        public Vector3 up { get { return rotation.rotate(Vector3.up); } }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z));
        }

        public void Translate(Vector3 translation)
        {
            Translate(translation, this);
        }

        public void Translate(Vector3 translation, Transform relativeTo)
        {
            Vector3 move = relativeTo == null ? translation : relativeTo.rotation.rotate(translation);
            position = Vector3.of(position.num + move.num);
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 forward = worldPosition - position;
            if (forward.magnitude > 1e-5f)
                rotation = Quaternion.lookRotation(forward, Vector3.up);
        }

        // The old Unity 3 forms: the angle is in radians. RotateAround turns about a world axis,
        // RotateAroundLocal about one of the transform's own axes.
        public void RotateAround(Vector3 axis, float angle)
        {
            rotation = new Quaternion { num = Quaternion.angleAxis(angle * 180 / Mathf.PI, axis).num * rotation.num };
        }

        public void RotateAroundLocal(Vector3 axis, float angle)
        {
            localRotation = new Quaternion { num = localRotation.num * Quaternion.angleAxis(angle * 180 / Mathf.PI, axis).num };
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 scaled = new Vector3(point.x * localScale.x, point.y * localScale.y, point.z * localScale.z);
            Vector3 local = Vector3.of(localPosition.num + localRotation.rotate(scaled).num);
            return parentTransform == null ? local : parentTransform.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
            Vector3 unrotated = new Quaternion { num = System.Numerics.Quaternion.Inverse(localRotation.num) }.rotate(local - localPosition);
            return new Vector3(unrotated.x / localScale.x, unrotated.y / localScale.y, unrotated.z / localScale.z);
        }
    }
}
