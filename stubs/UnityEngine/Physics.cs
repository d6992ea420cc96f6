// Stand-in for Unity's colliders, camera and raycasts. There is no rendering or geometry here:
// a ray is cast at the object the host taps, and it hits only if that object is active in the
// hierarchy and has an enabled collider of the kind asked for. The camera maps world to screen
// one to one.
namespace UnityEngine
{
    public class Collider : Behaviour { }

    public class Collider2D : Behaviour
    {
        public Bounds bounds { get; set; }
    }

    public struct Bounds
    {
        public Vector3 min, max;
        public Bounds(Vector3 min, Vector3 max) { this.min = min; this.max = max; }
    }

    public struct Ray
    {
        internal Object target;
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Transform transform { get; internal set; }
    }

    public class Camera : Behaviour
    {
        public static Camera main { get; } = new Camera();
        public Vector3 WorldToScreenPoint(Vector3 position) => position;
        public Ray ScreenPointToRay(Vector3 position) => new Ray { target = Input.tapped };
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            var go = ray.target as GameObject;
            var ok = go != null && go.activeInHierarchy && go.GetComponent<Collider>()?.enabled == true;
            hit = new RaycastHit { transform = ok ? go.transform : null };
            return ok;
        }
    }

    public static class Physics2D
    {
        public static RaycastHit2D GetRayIntersection(Ray ray)
        {
            var go = ray.target as GameObject;
            var ok = go != null && go.activeInHierarchy && go.GetComponent<Collider2D>()?.enabled == true;
            return new RaycastHit2D { transform = ok ? go.transform : null };
        }
    }
}
