// Stand-in for the Unity engine (not Unity): vectors, rotations and the small value types the scripts use.
// The math is real; System.Numerics does the work.
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public float magnitude { get { return (float)System.Math.Sqrt(x * x + y * y); } }
        public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? new Vector2(x / m, y / m) : zero; } }

        public static float Dot(Vector2 a, Vector2 b)
        {
            return a.x * b.x + a.y * b.y;
        }

        // The angle between the two directions in degrees, 0 to 180.
        public static float Angle(Vector2 from, Vector2 to)
        {
            float d = Mathf.Clamp(Dot(from.normalized, to.normalized), -1, 1);
            return (float)(System.Math.Acos(d) * 180 / System.Math.PI);
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        public override string ToString()
        {
            return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ")";
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        internal N.Vector3 num { get { return new N.Vector3(x, y, z); } }

        internal static Vector3 of(N.Vector3 v)
        {
            return new Vector3(v.X, v.Y, v.Z);
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 back { get { return new Vector3(0, 0, -1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public float magnitude { get { return num.Length(); } }

        public static float Dot(Vector3 a, Vector3 b)
        {
            return N.Vector3.Dot(a.num, b.num);
        }

        // Spherical interpolation: the direction turns by t of the angle between, the length is interpolated.
        public static Vector3 Slerp(Vector3 from, Vector3 to, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            float la = from.magnitude, lb = to.magnitude;
            if (la < 1e-6f || lb < 1e-6f)
                return of(N.Vector3.Lerp(from.num, to.num, t));
            N.Vector3 a = from.num / la, b = to.num / lb;
            float angle = (float)System.Math.Acos(Mathf.Clamp(N.Vector3.Dot(a, b), -1, 1));
            if (angle < 1e-5f)
                return of(N.Vector3.Lerp(from.num, to.num, t));
            N.Vector3 axis = N.Vector3.Cross(a, b);
            if (axis.LengthSquared() < 1e-10f)
                axis = System.Math.Abs(a.X) < 0.9f ? N.Vector3.Cross(a, N.Vector3.UnitX) : N.Vector3.Cross(a, N.Vector3.UnitY);
            N.Vector3 dir = N.Vector3.Transform(a, N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), angle * t));
            return of(dir * (la + (lb - la) * t));
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return of(a.num - b.num);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return of(a.num * d);
        }

        public override string ToString()
        {
            return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")";
        }
    }

    public struct Quaternion
    {
        internal N.Quaternion num;

        public static Quaternion identity { get { return new Quaternion { num = N.Quaternion.Identity }; } }

        // A turn of angle degrees about axis (Unity's AngleAxis, in the same left-handed convention).
        internal static Quaternion angleAxis(float angle, Vector3 axis)
        {
            return new Quaternion { num = N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.num), angle * Mathf.PI / 180) };
        }

        // Unity's Euler order: z, then x, then y.
        internal static Quaternion euler(Vector3 e)
        {
            return new Quaternion { num = angleAxis(e.y, Vector3.up).num * angleAxis(e.x, Vector3.right).num * angleAxis(e.z, Vector3.forward).num };
        }

        internal Vector3 eulerAngles
        {
            get
            {
                N.Vector3 f = N.Vector3.Transform(N.Vector3.UnitZ, num);
                N.Vector3 r = N.Vector3.Transform(N.Vector3.UnitX, num);
                N.Vector3 u = N.Vector3.Transform(N.Vector3.UnitY, num);
                double x = System.Math.Asin(Mathf.Clamp(-f.Y, -1, 1));
                double y = System.Math.Atan2(f.X, f.Z);
                double z = System.Math.Atan2(r.Y, u.Y);
                return new Vector3(degrees(x), degrees(y), degrees(z));
            }
        }

        private static float degrees(double radians)
        {
            float d = (float)(radians * 180 / System.Math.PI) % 360;
            return d < 0 ? d + 360 : d;
        }

        // The rotation whose forward is forward and whose up is as near to up as it can be.
        internal static Quaternion lookRotation(Vector3 forward, Vector3 up)
        {
            N.Vector3 f = N.Vector3.Normalize(forward.num);
            N.Vector3 r = N.Vector3.Cross(up.num, f);
            r = r.LengthSquared() < 1e-10f ? N.Vector3.UnitX : N.Vector3.Normalize(r);
            N.Vector3 u = N.Vector3.Cross(f, r);
            var m = new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1);
            return new Quaternion { num = N.Quaternion.Normalize(N.Quaternion.CreateFromRotationMatrix(m)) };
        }

        internal Vector3 rotate(Vector3 v)
        {
            return Vector3.of(N.Vector3.Transform(v.num, num));
        }

        public override string ToString()
        {
            // Prints Euler angles, unlike Unity's Quaternion, which prints its four x, y, z, w
            // components.
            return eulerAngles.ToString();
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float left, float top, float width, float height)
        {
            x = left;
            y = top;
            this.width = width;
            this.height = height;
        }
    }

    public struct Mathf
    {
        public const float PI = (float)System.Math.PI;

        public static float Abs(float f)
        {
            return System.Math.Abs(f);
        }

        public static float Sin(float f)
        {
            return (float)System.Math.Sin(f);
        }

        internal static float Clamp(float v, float min, float max)
        {
            return v < min ? min : v > max ? max : v;
        }
    }

    public static class Random
    {
        internal static System.Random generator = new System.Random();

        public static float Range(float min, float max)
        {
            // NextDouble is below 1, so max itself never comes back. Unity's float Range can also
            // return max.
            return min + (float)generator.NextDouble() * (max - min);
        }

        // The int form leaves out max, as Unity's does.
        public static int Range(int min, int max)
        {
            return max > min ? generator.Next(min, max) : min;
        }
    }

    public struct LayerMask
    {
        private int mask;

        public static implicit operator LayerMask(int mask)
        {
            return new LayerMask { mask = mask };
        }

        public static implicit operator int(LayerMask layerMask)
        {
            return layerMask.mask;
        }
    }

    /// <summary>
    /// Holds no hit data, unlike Unity's RaycastHit, which carries point, normal, distance and
    /// collider.
    /// </summary>
    public struct RaycastHit
    {
    }

    public struct WheelHit
    {
        public Vector3 point;
        public float forwardSlip;
        public float sidewaysSlip;
    }

    public struct WheelFrictionCurve
    {
        public float stiffness;
    }

    public struct JointSpring
    {
        public float spring;
        public float damper;
        public float targetPosition;
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public Vector2 deltaPosition;
        public float deltaTime;
    }

    public enum TouchPhase
    {
        Began, Moved, Stationary, Ended, Canceled
    }

    public enum KeyCode
    {
        Space = 32, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
    }

    public enum ScaleMode
    {
        StretchToFill, ScaleAndCrop, ScaleToFit
    }
}
