// Stand-in for the Unity engine: vectors, rotations and ray casts against sphere colliders.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A zero vector comes out with NaN components here, since 1 / 0 is infinity and 0 times
    /// infinity is NaN, whereas Unity's normalized returns a zero vector for one too small to
    /// normalize.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude => MathF.Sqrt(Dot(this, this));
        public Vector3 normalized => this * (1 / magnitude);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);

        internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

        internal static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new(0, 0, 0, 1);

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            var axis = new Vector3(rotation.x, rotation.y, rotation.z);
            var twice = Vector3.Cross(axis, point) * 2;
            return point + twice * rotation.w + Vector3.Cross(axis, twice);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        // The nearest enabled sphere collider of an active object that the ray enters within maxDistance.
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
        {
            hit = default;
            // Only sphere colliders are tested in this stub, whereas Unity's Raycast tests every
            // collider type.
            foreach (var sphere in Engine.scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<SphereCollider>()).Where(s => s.enabled))
            {
                var toCentre = sphere.transform.position - ray.origin;
                var along = Vector3.Dot(toCentre, ray.direction);
                var squaredMiss = Vector3.Dot(toCentre, toCentre) - along * along;
                // A ray that passes the sphere by gives NaN here, which fails both comparisons.
                var entry = along - MathF.Sqrt(sphere.radius * sphere.radius - squaredMiss);
                if (entry >= 0 && entry <= maxDistance)
                {
                    maxDistance = entry;
                    hit.collider = sphere;
                }
            }
            return hit.collider != null;
        }
    }
}
