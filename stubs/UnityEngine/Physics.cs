// Stand-in for the Unity engine: box colliders, rays cast against them, and a camera that looks straight down.
using System;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        public override Bounds bounds => new Bounds { center = transform.position + center, size = size };
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

        // The nearest active collider on the mask's layers that the ray enters within maxDistance.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = -1)
        {
            hitInfo = default;
            float nearest = maxDistance;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && Enters(c.bounds, origin, direction, out float distance) && distance <= nearest)
                {
                    nearest = distance;
                    hitInfo = new RaycastHit { point = origin + direction * distance, collider = c };
                }
            }
            return hitInfo.collider != null;
        }

        static bool Enters(Bounds box, Vector3 origin, Vector3 direction, out float distance)
        {
            float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
            float[] c = { box.center.x, box.center.y, box.center.z }, s = { box.size.x, box.size.y, box.size.z };
            float near = 0, far = float.PositiveInfinity;
            distance = 0;
            for (int i = 0; i < 3; i++)
            {
                float min = c[i] - s[i] / 2, max = c[i] + s[i] / 2;
                if (d[i] == 0)
                {
                    if (o[i] < min || o[i] > max) { return false; }
                    continue;
                }
                float t1 = (min - o[i]) / d[i], t2 = (max - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }
    }

    // Looks along its transform's forward, which the host points straight down: screen x is world x, screen y
    // is world z, and the screen's height spans twice orthographicSize world units.
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2 * orthographicSize / Screen.height;
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (position.x - Screen.width / 2f) * unitsPerPixel, eye.y,
                eye.z + (position.y - Screen.height / 2f) * unitsPerPixel);
        }
        public Ray ScreenPointToRay(Vector3 position) => new Ray(ScreenToWorldPoint(position), transform.forward);
    }
}
