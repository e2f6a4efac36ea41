// A stand-in for the Unity engine: rigidbodies, box colliders, raycasts and the camera. There is no
// physics engine that detects contacts; the host delivers them with GameObject.SendMessage.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    /// <summary>The frame moves it by velocity times deltaTime.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;

        /// <summary>A force acts over the frame's step; an impulse at once.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            velocity += force / mass * (mode == ForceMode.Force ? Time.deltaTime : 1);
    }

    /// <summary>A box of the object's size around its position; a ray that starts inside it does not meet it.</summary>
    public class Collider : Component
    {
        internal bool Hit(Ray ray, out float distance)
        {
            Vector3 centre = transform.position, size = transform.lossyScale;
            float near = 0, far = float.PositiveInfinity;
            bool inside = true;
            distance = 0;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = Get(ray.origin, axis), d = Get(ray.direction, axis);
                float min = Get(centre, axis) - Math.Abs(Get(size, axis)) / 2, max = Get(centre, axis) + Math.Abs(Get(size, axis)) / 2;
                inside &= o >= min && o <= max;
                if (Math.Abs(d) < 1e-9f)
                {
                    if (o < min || o > max) return false;
                    continue;
                }
                float t1 = (min - o) / d, t2 = (max - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            distance = near;
            return !inside;
        }

        static float Get(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;
    }

    public class MeshCollider : Collider { }

    /// <summary>What the host hands to OnCollisionEnter/Stay: the other object.</summary>
    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 origin { get; }
        public Vector3 direction { get; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>The nearest collider of an active object that the ray meets.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = default;
            foreach (Collider c in Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()))
                if (c.Hit(ray, out float d) && d <= maxDistance && (hitInfo.collider == null || d < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = c, distance = d };
            return hitInfo.collider != null;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) =>
            Raycast(new Ray(origin, direction), out _, maxDistance);
    }

    public class Camera : Behaviour
    {
        /// <summary>The enabled camera on the active object tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera")
            .SelectMany(g => g.GetComponents<Camera>()).FirstOrDefault(c => c.enabled);

        /// <summary>A straight ray along the camera's forward, one unit per pixel from the screen's centre.</summary>
        public Ray ScreenPointToRay(Vector3 pos) => new Ray(
            transform.position + transform.right * (pos.x - Screen.width / 2f) + transform.up * (pos.y - Screen.height / 2f),
            transform.forward);
    }
}
