// Stand-in for the Unity engine: colliders, rigidbodies, ray casts and collision messages. No physics world is
// simulated beyond moving non-kinematic rigidbodies by their velocity and casting rays against box colliders.
// Collision messages: each frame, after the rigidbodies move, enabled box colliders of live objects that come to
// overlap (plain overlap of their boxes in world space, rotation not taken into account, no physics solver), at
// least one of them with a Rigidbody (kinematic or not) and the pair not ignored, get OnTriggerEnter(Collider) if
// either is a trigger, else OnCollisionEnter(Collision). The message goes to the collider's object and to its
// rigidbody's object; a pair that stops overlapping may enter again later.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        // Each renderer has its own material, as Unity's renderer.material gives.
        public Material material { get; set; } = new Material();
    }

    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1f;
        public Vector3 velocity { get; set; }

        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            // Velocity changes at once here, by one Engine.FixedStep's worth of force. Unity
            // instead gathers added forces and applies them at the next physics step, so the
            // velocity read right after AddForce does not show them yet.
            float dt = Engine.FixedStep;
            switch (mode)
            {
                case ForceMode.Force: velocity += force * (dt / mass); break;
                case ForceMode.Acceleration: velocity += force * dt; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
    }

    // What OnCollisionEnter receives: the other collider and one contact point (the middle of the overlap).
    public class Collision
    {
        public Collider collider { get; set; }
        public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
        public GameObject gameObject => collider?.gameObject;
        public Transform transform => collider?.transform;
        public Rigidbody rigidbody => collider?.attachedRigidbody;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
        internal static readonly HashSet<(Collider, Collider)> s_Ignored = new HashSet<(Collider, Collider)>();

        public static void IgnoreCollision(Collider collider1, Collider collider2) => IgnoreCollision(collider1, collider2, true);
        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
        {
            if (ignore) { s_Ignored.Add((collider1, collider2)); s_Ignored.Add((collider2, collider1)); }
            else { s_Ignored.Remove((collider1, collider2)); s_Ignored.Remove((collider2, collider1)); }
        }
        public static bool GetIgnoreCollision(Collider collider1, Collider collider2) => s_Ignored.Contains((collider1, collider2));

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float best = maxDistance;
            bool found = false;
            foreach (var g in Engine.SceneObjects)
            {
                if (!g.activeInHierarchy || (layerMask & (1 << g.layer)) == 0) continue;
                foreach (var box in g.GetComponents<BoxCollider>())
                {
                    // Trigger colliders are never hit here. Unity's Raycast hits triggers by
                    // default.
                    if (!box.enabled || box.isTrigger) continue;
                    if (HitBox(box, origin, d, out float dist) && dist <= best)
                    {
                        best = dist; found = true;
                        hitInfo = new RaycastHit { point = origin + d * dist, distance = dist, collider = box };
                    }
                }
            }
            return found;
        }
        /// <summary>
        /// Unity's overload without a mask uses the default raycast layers, which leave out the
        /// Ignore Raycast layer. Here every layer is tested.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
            Raycast(origin, direction, out hitInfo, maxDistance, ~0);

        // Slab test against the box as an axis-aligned box in world space (rotation is not taken into account).
        static bool HitBox(BoxCollider box, Vector3 o, Vector3 d, out float dist)
        {
            Vector3 c = box.transform.TransformPoint(box.center), s = Vector3.Scale(box.size, box.transform.lossyScale) * 0.5f;
            float tmin = 0, tmax = float.MaxValue;
            float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, lo = { c.x - Math.Abs(s.x), c.y - Math.Abs(s.y), c.z - Math.Abs(s.z) }, hi = { c.x + Math.Abs(s.x), c.y + Math.Abs(s.y), c.z + Math.Abs(s.z) };
            dist = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dd[i]) < 1e-8f) { if (oo[i] < lo[i] || oo[i] > hi[i]) return false; continue; }
                float t1 = (lo[i] - oo[i]) / dd[i], t2 = (hi[i] - oo[i]) / dd[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            // When the origin lies inside the box, every t1 is negative and tmin stays 0, so this
            // gives a hit at distance 0. Unity's Raycast does not detect a collider that contains
            // the origin.
            dist = tmin;
            return true;
        }

        // Moves non-kinematic rigidbodies of live objects by gravity and velocity.
        internal static void Step(float dt)
        {
            foreach (var g in Engine.SceneObjects)
            {
                if (!g.activeInHierarchy) continue;
                var rb = g.GetComponent<Rigidbody>();
                if (rb == null || rb.isKinematic) continue;
                if (rb.useGravity) rb.velocity += gravity * dt;
                g.transform.position += rb.velocity * dt;
            }
            SendOverlapMessages();
        }

        // Pairs of colliders that overlapped at the last step.
        static readonly HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

        static void Bounds(BoxCollider box, out Vector3 lo, out Vector3 hi)
        {
            Vector3 c = box.transform.TransformPoint(box.center), s = Vector3.Scale(box.size, box.transform.lossyScale) * 0.5f;
            s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            lo = c - s; hi = c + s;
        }

        // Sends OnTriggerEnter / OnCollisionEnter to pairs of box colliders that came to overlap since the last step.
        static void SendOverlapMessages()
        {
            var boxes = new List<(BoxCollider box, Vector3 lo, Vector3 hi, bool body)>();
            foreach (var g in Engine.SceneObjects)
            {
                if (!g.activeInHierarchy) continue;
                foreach (var box in g.GetComponents<BoxCollider>())
                {
                    if (!box.enabled) continue;
                    Bounds(box, out var lo, out var hi);
                    boxes.Add((box, lo, hi, box.attachedRigidbody != null));
                }
            }
            var now = new HashSet<(Collider, Collider)>();
            var entered = new List<(BoxCollider, BoxCollider, Vector3)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var a = boxes[i]; var b = boxes[j];
                    // A pair where the only rigidbodies are kinematic still gets OnCollisionEnter
                    // here when neither is a trigger. Unity sends collision messages only when a
                    // non-kinematic rigidbody is involved.
                    if (!a.body && !b.body) continue;
                    if (a.lo.x > b.hi.x || b.lo.x > a.hi.x || a.lo.y > b.hi.y || b.lo.y > a.hi.y || a.lo.z > b.hi.z || b.lo.z > a.hi.z) continue;
                    if (s_Ignored.Contains((a.box, b.box))) continue;
                    var key = a.box.GetInstanceID() < b.box.GetInstanceID() ? ((Collider)a.box, (Collider)b.box) : ((Collider)b.box, (Collider)a.box);
                    now.Add(key);
                    if (!s_Touching.Contains(key))
                        entered.Add((a.box, b.box, new Vector3(Math.Max(a.lo.x, b.lo.x) + Math.Min(a.hi.x, b.hi.x),
                            Math.Max(a.lo.y, b.lo.y) + Math.Min(a.hi.y, b.hi.y), Math.Max(a.lo.z, b.lo.z) + Math.Min(a.hi.z, b.hi.z)) * 0.5f));
                }
            s_Touching.Clear();
            foreach (var k in now) s_Touching.Add(k);
            // Only enter messages are sent. Unity also sends Stay and Exit messages for triggers
            // and collisions.
            foreach (var (a, b, point) in entered)
            {
                if (!a.enabled || !b.enabled || a.gameObject == null || b.gameObject == null) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a, "OnTriggerEnter", b);
                    Send(b, "OnTriggerEnter", a);
                }
                else
                {
                    var contact = new[] { new ContactPoint { point = point } };
                    Send(a, "OnCollisionEnter", new Collision { collider = b, contacts = contact });
                    Send(b, "OnCollisionEnter", new Collision { collider = a, contacts = contact });
                }
            }
        }

        static void Send(Collider to, string message, object value)
        {
            if (to.gameObject == null) return;
            to.gameObject.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
            var rb = to.attachedRigidbody;
            if (rb != null && rb.gameObject != to.gameObject && rb.gameObject != null)
                rb.gameObject.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
        }
    }
}
