// Stand-in for Unity's engine (UnityEngine): rigid bodies move by their velocity, slowed by their
// drag, and colliders are axis-aligned boxes around their shapes that report overlaps and answer
// raycasts. There is no gravity and no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        VelocityChange,
    }

    public enum RigidbodyInterpolation
    {
        None,
        Interpolate,
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float drag { get; set; }
        /// <summary>
        /// Stored only: no smoothing between steps happens here, whereas Unity interpolates drawn
        /// positions when this is set to Interpolate.
        /// </summary>
        public RigidbodyInterpolation interpolation { get; set; }

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        /// <summary>
        /// A force (unit mass) changes the velocity over one fixed step; VelocityChange at once.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            // Unity applies the force at the next simulation step; here the velocity changes
            // during the call.
            velocity += mode == ForceMode.VelocityChange ? force : force * Time.fixedDeltaTime;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        /// <summary>
        /// Half the shape's size along its own axes, before scale.
        /// </summary>
        internal virtual Vector3 LocalExtents { get { return Vector3.zero; } }
        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }

        internal void GetBounds(out Vector3 min, out Vector3 max)
        {
            Vector3 center = transform.TransformPoint(LocalCenter);
            Vector3 scaled = Vector3.Scale(transform.lossyScale, LocalExtents);
            Quaternion rotation = transform.rotation;
            Vector3 extents = Abs(rotation * new Vector3(scaled.x, 0, 0)) + Abs(rotation * new Vector3(0, scaled.y, 0)) + Abs(rotation * new Vector3(0, 0, scaled.z));
            min = center - extents;
            max = center + extents;
        }

        static Vector3 Abs(Vector3 v)
        {
            return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
        }

        /// <summary>
        /// The rigid body that moves this collider: on its object or a parent.
        /// </summary>
        internal Rigidbody AttachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() != null)
                        return t.GetComponent<Rigidbody>();
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override Vector3 LocalExtents { get { return size / 2; } }
        internal override Vector3 LocalCenter { get { return center; } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float height { get; set; } = 2;
        public float radius { get; set; } = 0.5f;

        /// <summary>
        /// The capsule always lies along local y; Unity's CapsuleCollider also has a direction that
        /// can turn it along x or z.
        /// </summary>
        internal override Vector3 LocalExtents { get { return new Vector3(radius, Math.Max(height / 2, radius), radius); } }
        internal override Vector3 LocalCenter { get { return center; } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override Vector3 LocalExtents { get { return new Vector3(radius, radius, radius); } }
        internal override Vector3 LocalCenter { get { return center; } }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
    }

    public static class Physics
    {
        static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
        static readonly HashSet<KeyValuePair<Collider, Collider>> ignored = new HashSet<KeyValuePair<Collider, Collider>>();

        public static void IgnoreCollision(Collider a, Collider b)
        {
            // Unity's IgnoreCollision takes a third argument that can end the ignoring; here a
            // pair, once added, stays ignored.
            ignored.Add(Pair(a, b));
        }

        static KeyValuePair<Collider, Collider> Pair(Collider a, Collider b)
        {
            return a.GetInstanceID() < b.GetInstanceID() ? new KeyValuePair<Collider, Collider>(a, b) : new KeyValuePair<Collider, Collider>(b, a);
        }

        static List<Collider> ActiveColliders()
        {
            return Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Components).OfType<Collider>().Where(c => c.enabled).ToList();
        }

        /// <summary>
        /// One fixed step: bodies slow by their drag and move by their velocity, then new overlaps
        /// send OnTriggerEnter (when either side is a trigger) or OnCollisionEnter, and ended
        /// trigger overlaps send OnTriggerExit. At least one side needs a rigid body.
        /// </summary>
        internal static void Step(float seconds)
        {
            foreach (Rigidbody body in Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Components).OfType<Rigidbody>().ToList())
            {
                body.velocity *= Math.Max(0, 1 - body.drag * seconds);
                body.position += body.velocity * seconds;
            }

            List<Collider> colliders = ActiveColliders();
            var now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    Rigidbody bodyA = a.AttachedRigidbody;
                    Rigidbody bodyB = b.AttachedRigidbody;
                    if ((bodyA == null && bodyB == null) || bodyA == bodyB || ignored.Contains(Pair(a, b)))
                        continue;
                    Vector3 minA, maxA, minB, maxB;
                    a.GetBounds(out minA, out maxA);
                    b.GetBounds(out minB, out maxB);
                    if (minA.x <= maxB.x && minB.x <= maxA.x && minA.y <= maxB.y && minB.y <= maxA.y && minA.z <= maxB.z && minB.z <= maxA.z)
                        now.Add(Pair(a, b));
                }

            foreach (var pair in now.Where(p => !touching.Contains(p)).ToList())
            {
                Collider a = pair.Key;
                Collider b = pair.Value;
                if (a.isTrigger || b.isTrigger)
                {
                    SendToBody(a, "OnTriggerEnter", b);
                    SendToBody(b, "OnTriggerEnter", a);
                }
                else
                {
                    Vector3 minA, maxA, minB, maxB;
                    a.GetBounds(out minA, out maxA);
                    b.GetBounds(out minB, out maxB);
                    // Unity reports contact points on the colliders' surfaces; here there is one
                    // contact, the centre of the overlap of the two boxes.
                    var contact = new ContactPoint { point = (Vector3.Max(minA, minB) + Vector3.Min(maxA, maxB)) / 2 };
                    SendToBody(a, "OnCollisionEnter", new Collision { collider = b, contacts = new[] { contact } });
                    SendToBody(b, "OnCollisionEnter", new Collision { collider = a, contacts = new[] { contact } });
                }
            }
            // Unity also sends OnCollisionExit and the Stay messages; here only trigger pairs get
            // an exit, and no Stay message is sent.
            foreach (var pair in touching.Where(p => !now.Contains(p) && (p.Key.isTrigger || p.Value.isTrigger)).ToList())
            {
                if (pair.Key && pair.Value)
                {
                    SendToBody(pair.Key, "OnTriggerExit", pair.Value);
                    SendToBody(pair.Value, "OnTriggerExit", pair.Key);
                }
            }
            touching = now;
        }

        /// <summary>
        /// The message goes to the collider's object and, when the body is on a parent, to the
        /// body's object too.
        /// </summary>
        static void SendToBody(Collider collider, string message, object argument)
        {
            if (!collider)
                return;
            Engine.SendToObject(collider.gameObject, message, argument);
            Rigidbody body = collider.AttachedRigidbody;
            if (body != null && body.gameObject != collider.gameObject)
                Engine.SendToObject(body.gameObject, message, argument);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);
        }

        /// <summary>
        /// The nearest collider whose bounds the ray enters within maxDistance; a collider that
        /// holds the origin is not hit.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            direction = direction.normalized;
            float best = maxDistance;
            foreach (Collider collider in ActiveColliders())
            {
                Vector3 min, max;
                collider.GetBounds(out min, out max);
                float enter = 0;
                float exit = float.PositiveInfinity;
                if (!Slab(origin.x, direction.x, min.x, max.x, ref enter, ref exit)
                    || !Slab(origin.y, direction.y, min.y, max.y, ref enter, ref exit)
                    || !Slab(origin.z, direction.z, min.z, max.z, ref enter, ref exit))
                    continue;
                if (enter <= 0 || enter > best)
                    continue;
                best = enter;
                hitInfo = new RaycastHit { collider = collider, distance = enter };
            }
            return hitInfo.collider != null;
        }

        static bool Slab(float origin, float direction, float min, float max, ref float enter, ref float exit)
        {
            if (Math.Abs(direction) < 1e-9f)
                return origin >= min && origin <= max;
            float t1 = (min - origin) / direction;
            float t2 = (max - origin) / direction;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }
    }
}
