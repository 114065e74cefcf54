// Stand-in for the Unity engine (not Unity): colliders, rigidbody, audio, renderer and textures.
// Physics is not simulated: these hold what the scripts set; a wheel touches flat ground at y = 0.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
    }

    public class WheelCollider : Collider
    {
        public float steerAngle { get; set; }
        public float rpm { get; set; }
        public float radius { get; set; } = 0.5f;
        public float suspensionDistance { get; set; } = 0.3f;
        public float motorTorque { get; set; }
        public float brakeTorque { get; set; }
        public WheelFrictionCurve sidewaysFriction { get; set; }
        public WheelFrictionCurve forwardFriction { get; set; }
        public JointSpring suspensionSpring { get; set; }

        // The wheel is grounded when its reach (radius and suspension) gets down to y = 0; it never slips.
        public bool GetGroundHit(out WheelHit hit)
        {
            Vector3 p = transform.position;
            hit = new WheelHit();
            if (p.y - radius - suspensionDistance > 0)
                return false;
            hit.point = new Vector3(p.x, 0, p.z);
            return true;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public Vector3 centerOfMass { get; set; }
        public float mass { get; set; } = 1;
        // The sum of every force added so far (nothing moves the body).
        public Vector3 addedForce { get; private set; }

        public void AddForce(Vector3 force)
        {
            addedForce = Vector3.of(addedForce.num + force.num);
        }

        public void AddForceAtPosition(Vector3 force, Vector3 position)
        {
            AddForce(force);
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Renderer : Component
    {
        private Material ownMaterial;

        public Material material { get { return ownMaterial ?? (ownMaterial = new Material()); } }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public void SetTexture(string propertyName, Texture texture)
        {
            textures[propertyName] = texture;
        }

        public Texture GetTexture(string propertyName)
        {
            textures.TryGetValue(propertyName, out Texture texture);
            return texture;
        }
    }

    public class Texture : Object
    {
    }
}
