// Stand-in for the Unity engine's physics, meshes and cameras (UnityEngine): no forces or
// gravity; colliders are world boxes that the engine's fixed step checks for overlap.
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        /// <summary>
        /// Nothing here reads useGravity, so bodies never fall; in Unity a body with it set is
        /// pulled down by gravity.
        /// </summary>
        public bool useGravity = true;

        /// <summary>
        /// The transform is set at once here; Unity's MovePosition applies the move at the next
        /// physics step.
        /// </summary>
        public void MovePosition(Vector3 position)
        {
            transform.position = position;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual Vector3[] LocalCorners()
        {
            return Box(Vector3.zero, Vector3.one);
        }

        internal static Vector3[] Box(Vector3 center, Vector3 size)
        {
            return Enumerable.Range(0, 8).Select(i => center + Vector3.Scale(size, new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f))).ToArray();
        }

        /// <summary>The box around the collider's corners through its transform.</summary>
        internal (Vector3 min, Vector3 max) WorldBounds()
        {
            Vector3[] p = LocalCorners().Select(transform.TransformPoint).ToArray();
            return (new Vector3(p.Min(v => v.x), p.Min(v => v.y), p.Min(v => v.z)), new Vector3(p.Max(v => v.x), p.Max(v => v.y), p.Max(v => v.z)));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Vector3[] LocalCorners()
        {
            return Box(center, size);
        }
    }

    /// <summary>Its mesh's vertices, or else a unit box.</summary>
    public class MeshCollider : Collider
    {
        public bool convex;
        public Mesh sharedMesh;

        internal override Vector3[] LocalCorners()
        {
            return sharedMesh == null || sharedMesh.vertices.Length == 0 ? base.LocalCorners() : sharedMesh.vertices;
        }
    }

    public class Collision
    {
        internal Collision(Collider other)
        {
            collider = other;
        }

        internal Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];

        public void Clear()
        {
            vertices = new Vector3[0];
        }

        public void CombineMeshes(CombineInstance[] combine)
        {
            vertices = combine.Where(c => c.mesh != null).SelectMany(c => c.mesh.vertices.Select(c.transform.MultiplyPoint3x4)).ToArray();
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;

        public Mesh mesh
        {
            get { return sharedMesh ?? (sharedMesh = new Mesh()); }
            set { sharedMesh = value; }
        }
    }

    public class MeshRenderer : Component
    {
    }

    /// <summary>A perspective camera.</summary>
    public class Camera : Behaviour
    {
        internal float fieldOfView = 60;

        /// <summary>The screen point projected to the given depth in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2 * position.z * (float)System.Math.Tan(fieldOfView * System.Math.PI / 360) / Screen.height;
            Vector3 local = new Vector3((position.x - Screen.width * 0.5f) * unit, (position.y - Screen.height * 0.5f) * unit, position.z);
            return transform.position + transform.rotation * local;
        }
    }
}
