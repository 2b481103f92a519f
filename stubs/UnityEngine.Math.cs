// Stand-in for the Unity engine's vectors, rotations, rays and physics queries: a plain replacement,
// not the engine. Every collider counts as a unit box around its object's position.
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }

        internal float this[int axis] { get { return axis == 0 ? x : axis == 1 ? y : z; } }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        // The engine's order: z degrees around z, then x around x, then y around y.
        public static Quaternion Euler(float x, float y, float z)
        {
            return Axis(1, y) * Axis(0, x) * Axis(2, z);
        }

        static Quaternion Axis(int axis, float degrees)
        {
            float half = degrees * (float)System.Math.PI / 360f, s = (float)System.Math.Sin(half);
            return new Quaternion(axis == 0 ? s : 0, axis == 1 ? s : 0, axis == 2 ? s : 0, (float)System.Math.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * q.Inverse();
            return new Vector3(r.x, r.y, r.z);
        }

        internal Quaternion Inverse() { return new Quaternion(-x, -y, -z, w); }

        // For the host's side: the angles in degrees, 0 to 360, in the engine's order.
        public Vector3 eulerAngles
        {
            get
            {
                float m12 = 2 * (y * z - w * x);
                if (System.Math.Abs(m12) > 0.9999f)
                    return Degrees(m12 > 0 ? -90 : 90, System.Math.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z)) * 180 / System.Math.PI, 0);
                return Degrees(System.Math.Asin(-m12) * 180 / System.Math.PI,
                    System.Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y)) * 180 / System.Math.PI,
                    System.Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z)) * 180 / System.Math.PI);
            }
        }

        static Vector3 Degrees(double x, double y, double z)
        {
            return new Vector3((float)((x + 360) % 360), (float)((y + 360) % 360), (float)((z + 360) % 360));
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            // All layers are searched; Unity's overload without a mask uses the default raycast
            // layers, which leave out the Ignore Raycast layer.
            return Cast(ray.origin, ray.direction, maxDistance, ~0, out hitInfo);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            return Cast(origin, direction, maxDistance, layerMask, out RaycastHit hitInfo);
        }

        // The nearest collider whose box the ray meets within the distance, the end included;
        // a collider that the ray starts inside is not met.
        static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (Collider collider in Object.FindObjectsOfType<Collider>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                Vector3 offset = origin - collider.transform.position;
                float near = 0, far = maxDistance + 0.0001f;
                bool inside = true;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = offset[axis], d = direction[axis];
                    inside &= System.Math.Abs(o) < 0.5f;
                    if (d == 0)
                    {
                        if (System.Math.Abs(o) > 0.5f)
                            far = -1;
                        continue;
                    }
                    float t1 = (-0.5f - o) / d, t2 = (0.5f - o) / d;
                    near = System.Math.Max(near, System.Math.Min(t1, t2));
                    far = System.Math.Min(far, System.Math.Max(t1, t2));
                }
                if (!inside && near <= far && near < nearest)
                {
                    nearest = near;
                    hitInfo.collider = collider;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
        }

        // A ray from the screen point, at the camera's depth, straight into the scene.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            // Screen x and y are taken as world x and y, and the ray always points along +z; Unity
            // projects the point through the camera's view.
            return new Ray(new Vector3(pos.x, pos.y, transform.position.z), Vector3.forward);
        }
    }
}
