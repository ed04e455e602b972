// Stand-in for the Unity engine (UnityEngine): colliders, bodies and joints as plain objects holding their values,
// Physics.Raycast against the enabled colliders' bounds, trigger/collision messages from overlapping
// bounds, and OnMouse* messages for the collider under the pointer. Part of stubs/, see README.md.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        protected virtual Bounds LocalBounds { get { return new Bounds(Vector3.zero, Vector3.one); } }

        public Bounds bounds
        {
            get
            {
                Bounds local = LocalBounds;
                Bounds world = new Bounds(transform.TransformPoint(local.center), Vector3.zero);
                Vector3 e = local.extents;
                for (int i = 0; i < 8; i++)
                    world.Encapsulate(transform.TransformPoint(local.center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
                return world;
            }
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            if (!bounds.IntersectRay(ray, out float distance) || distance > maxDistance) return false;
            hitInfo = new RaycastHit { collider = this, distance = distance };
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        protected override Bounds LocalBounds { get { return new Bounds(center, size); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        protected override Bounds LocalBounds { get { return new Bounds(center, Vector3.one * radius * 2f); } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public bool useGravity = true;
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public float distance { get; set; }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
    }

    public class SpringJoint : Component
    {
        public Vector3 connectedAnchor;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        /// <summary>One contact, in the middle of where the two bounds overlap.</summary>
        public ContactPoint[] contacts { get; internal set; }
        public Vector3 relativeVelocity { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public int value { get; set; }

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

        /// <summary>Layers are named in the project settings; a name seen first gets the next free layer.</summary>
        public static int NameToLayer(string layerName)
        {
            int index = names.IndexOf(layerName);
            if (index >= 0) return index;
            if (names.Count >= 32) return -1;
            names.Add(layerName);
            return names.Count - 1;
        }

        public static string LayerToName(int layer) { return layer >= 0 && layer < names.Count ? names[layer] : ""; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;

        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static Collider mouseOver;
        static Collider mousePressed;

        static IEnumerable<Collider> Colliders()
        {
            return Object.FindObjectsOfType<Collider>().Where(c => c.enabled);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (Collider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.Raycast(ray, out RaycastHit hit, maxDistance) && (!found || hit.distance < hitInfo.distance))
                {
                    hitInfo = hit;
                    found = true;
                }
            }
            return found;
        }

        /// <summary>Sends OnTrigger*/OnCollision* for pairs of colliders whose bounds overlap, one of them with a Rigidbody.</summary>
        internal static void Simulate()
        {
            Collider[] all = Colliders().ToArray();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
                    if (a.attachedRigidbody != null && a.attachedRigidbody == b.attachedRigidbody) continue;
                    if (a.bounds.Intersects(b.bounds)) now.Add((a, b));
                }
            foreach (var pair in now)
                Contact(pair, touching.Contains(pair) ? "Stay" : "Enter");
            foreach (var pair in touching.ToArray())
                if (!now.Contains(pair)) Contact(pair, "Exit");
            touching.Clear();
            touching.UnionWith(now.Where(p => p.Item1 && p.Item2));
        }

        static void Contact((Collider a, Collider b) pair, string when)
        {
            if (!pair.a || !pair.b) return;
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            if (trigger)
            {
                pair.a.SendMessage("OnTrigger" + when, pair.b, SendMessageOptions.DontRequireReceiver);
                if (pair.a && pair.b) pair.b.SendMessage("OnTrigger" + when, pair.a, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                pair.a.SendMessage("OnCollision" + when, Between(pair.a, pair.b), SendMessageOptions.DontRequireReceiver);
                if (pair.a && pair.b) pair.b.SendMessage("OnCollision" + when, Between(pair.b, pair.a), SendMessageOptions.DontRequireReceiver);
            }
        }

        // What `self` hears of a collision with `other`: the middle of the overlap, the velocity of other relative to self.
        static Collision Between(Collider self, Collider other)
        {
            Bounds a = self.bounds, b = other.bounds;
            Vector3 min = new Vector3(System.Math.Max(a.min.x, b.min.x), System.Math.Max(a.min.y, b.min.y), System.Math.Max(a.min.z, b.min.z));
            Vector3 max = new Vector3(System.Math.Min(a.max.x, b.max.x), System.Math.Min(a.max.y, b.max.y), System.Math.Min(a.max.z, b.max.z));
            Vector3 selfVelocity = self.attachedRigidbody != null ? self.attachedRigidbody.velocity : Vector3.zero;
            Vector3 otherVelocity = other.attachedRigidbody != null ? other.attachedRigidbody.velocity : Vector3.zero;
            return new Collision { collider = other, contacts = new[] { new ContactPoint { point = (min + max) / 2f } }, relativeVelocity = otherVelocity - selfVelocity };
        }

        /// <summary>OnMouseEnter/Exit/Down/Up/UpAsButton for the collider under the pointer, seen through the cameras.</summary>
        internal static void MouseEvents()
        {
            Collider hit = null;
            if (Input.GetMouseButton(0) || Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0))
                hit = ColliderAt(Input.mousePosition);
            if (hit != mouseOver)
            {
                if (mouseOver) mouseOver.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
                mouseOver = hit;
                if (hit) hit.SendMessage("OnMouseEnter", SendMessageOptions.DontRequireReceiver);
            }
            if (Input.GetMouseButtonDown(0) && hit)
            {
                mousePressed = hit;
                hit.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
            }
            if (Input.GetMouseButtonUp(0) && mousePressed)
            {
                Collider pressed = mousePressed;
                mousePressed = null;
                pressed.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
                if (pressed && pressed == hit) pressed.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
            }
        }

        /// <summary>The collider under a screen point, through the cameras from the front one back.</summary>
        public static Collider ColliderAt(Vector3 screenPoint)
        {
            foreach (Camera cam in Camera.allCameras.OrderByDescending(c => c.depth))
                if (Raycast(cam.ScreenPointToRay(screenPoint), out RaycastHit hit, float.PositiveInfinity, cam.cullingMask)) return hit.collider;
            return null;
        }
    }
}
