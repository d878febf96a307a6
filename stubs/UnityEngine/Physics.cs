// Stand-in for the Unity engine's physics, written for this project and kept plain: bodies move
// by their velocity with gravity and drag, their solid colliders rest on top of static solid
// colliders below them, triggers report new overlaps, and raycasts hit the nearest solid
// collider. There is no other collision response; joints and materials only hold their values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CollisionDetectionMode
    {
        Discrete,
        Continuous,
        ContinuousDynamic
    }

    /// <summary>
    /// PhysicMaterial here has no friction or bounciness values, unlike Unity's, so a collider's
    /// material changes nothing when bodies are moved or rested.
    /// </summary>
    public class PhysicMaterial : Object
    {
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
        public PhysicMaterial material;

        /// <summary>The body this collider moves with: the nearest Rigidbody up the hierarchy.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        internal virtual Bounds WorldBounds()
        {
            return new Bounds(transform.position, Vector3.zero);
        }

        /// <summary>Turns local half extents into world axis-aligned half extents.</summary>
        protected Vector3 WorldExtents(Vector3 half)
        {
            Quaternion r = transform.rotation;
            Vector3 a = r * new Vector3(half.x, 0, 0), b = r * new Vector3(0, half.y, 0), c = r * new Vector3(0, 0, half.z);
            return new Vector3(Mathf.Abs(a.x) + Mathf.Abs(b.x) + Mathf.Abs(c.x), Mathf.Abs(a.y) + Mathf.Abs(b.y) + Mathf.Abs(c.y), Mathf.Abs(a.z) + Mathf.Abs(b.z) + Mathf.Abs(c.z));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;

        internal override Bounds WorldBounds()
        {
            Vector3 scale = transform.lossyScale;
            Vector3 half = new Vector3(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y), Mathf.Abs(size.z * scale.z)) * 0.5f;
            return new Bounds(transform.TransformPoint(center), WorldExtents(half) * 2);
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center;

        internal float WorldRadius()
        {
            Vector3 s = transform.lossyScale;
            return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
        }

        internal override Bounds WorldBounds()
        {
            float r = WorldRadius();
            return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2);
        }
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public float drag;
        /// <summary>
        /// angularDrag and collisionDetectionMode are only stored and Move reads neither, whereas
        /// in Unity they damp spin and choose how fast bodies are swept.
        /// </summary>
        public float angularDrag = 0.05f;
        public bool useGravity = true;
        public bool isKinematic;
        public CollisionDetectionMode collisionDetectionMode;
        public Vector3 velocity;
        internal Vector3 force;

        public void AddForce(Vector3 f)
        {
            force += f;
        }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            AddExplosionForce(explosionForce, explosionPosition, explosionRadius, 0f);
        }

        /// <summary>Pushes away from the explosion, weaker with distance and none beyond the radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            Vector3 position = transform.position;
            float distance = Vector3.Distance(position, explosionPosition);
            // A zero radius gives no push to a body away from the centre, whereas in Unity a zero
            // radius applies the full force at any distance.
            if (distance > explosionRadius)
            {
                return;
            }
            Vector3 direction = position - (explosionPosition - Vector3.up * upwardsModifier);
            direction = direction == Vector3.zero ? Vector3.up : direction.normalized;
            force += direction * explosionForce * (1f - distance / explosionRadius);
        }

        /// <summary>
        /// Sets the transform at once, while Unity's MovePosition moves the body during the next
        /// physics step.
        /// </summary>
        public void MovePosition(Vector3 position)
        {
            transform.position = position;
        }
    }

    public struct SoftJointLimit
    {
        public float limit;
        public float bounciness;
    }

    public struct SoftJointLimitSpring
    {
        public float spring;
        public float damper;
    }

    public class CharacterJoint : Component
    {
        public Rigidbody connectedBody;
        public Vector3 axis;
        public Vector3 swingAxis;
        public bool enablePreprocessing;
        public bool enableProjection;
        public SoftJointLimitSpring twistLimitSpring;
        public SoftJointLimit lowTwistLimit;
        public SoftJointLimit highTwistLimit;
        public SoftJointLimitSpring swingLimitSpring;
        public SoftJointLimit swing1Limit;
        public SoftJointLimit swing2Limit;
    }

    /// <summary>Moves its transform as asked; it does not collide.</summary>
    public class CharacterController : Component
    {
        /// <summary>
        /// Move never sets isGrounded here, while Unity's CharacterController.Move updates it from
        /// its collision sweep.
        /// </summary>
        public bool isGrounded;

        public void Move(Vector3 motion)
        {
            transform.position += motion;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;

        public Transform transform
        {
            get { return collider.transform; }
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        private static readonly HashSet<int> ignoredLayers = new HashSet<int>();
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>As in the project's physics settings: those two layers never meet.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            ignoredLayers.Add(layer1 * 32 + layer2);
            ignoredLayers.Add(layer2 * 32 + layer1);
        }

        internal static void Reset()
        {
            ignoredLayers.Clear();
            touching.Clear();
            gravity = new Vector3(0, -9.81f, 0);
        }

        private static List<Collider> ActiveColliders()
        {
            List<Collider> found = new List<Collider>();
            foreach (GameObject go in Engine.objects)
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is Collider col && col.enabled)
                        {
                            found.Add(col);
                        }
                    }
                }
            }
            return found;
        }

        /// <summary>Moves the bodies, rests them on static ground, then reports new trigger overlaps.</summary>
        internal static void Step(float dt)
        {
            // Only OnTriggerEnter is ever sent from here, while Unity also sends OnTriggerStay,
            // OnTriggerExit and the OnCollision messages.
            List<Collider> colliders = ActiveColliders();
            Dictionary<Collider, Rigidbody> bodyOf = new Dictionary<Collider, Rigidbody>();
            Dictionary<Rigidbody, List<Collider>> solidsOf = new Dictionary<Rigidbody, List<Collider>>();
            List<Collider> ground = new List<Collider>();
            foreach (Collider c in colliders)
            {
                Rigidbody body = bodyOf[c] = c.attachedRigidbody;
                if (c.isTrigger)
                {
                    continue;
                }
                if (body == null)
                {
                    ground.Add(c);
                }
                else if (solidsOf.TryGetValue(body, out List<Collider> solids))
                {
                    solids.Add(c);
                }
                else
                {
                    solidsOf[body] = new List<Collider> { c };
                }
            }
            foreach (GameObject go in Engine.objects.ToArray())
            {
                Rigidbody body = go.activeInHierarchy ? go.GetComponent<Rigidbody>() : null;
                if (body != null)
                {
                    Move(body, dt, solidsOf.TryGetValue(body, out List<Collider> own) ? own : new List<Collider>(), ground);
                }
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            foreach (Collider a in colliders)
            {
                Rigidbody bodyA = bodyOf[a];
                if (bodyA == null)
                {
                    continue;
                }
                foreach (Collider b in colliders)
                {
                    Rigidbody bodyB = bodyOf[b];
                    if (a == b || !(a.isTrigger || b.isTrigger) || bodyA == bodyB || (bodyB != null && b.GetHashCode() < a.GetHashCode())
                        || ignoredLayers.Contains(a.gameObject.layer * 32 + b.gameObject.layer) || !Overlap(a, b))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                    {
                        entered.Add((a, b));
                    }
                }
            }
            touching = now;
            // Receivers are taken before any handler runs, so both sides hear of each contact even
            // when the first handler recycles the other object.
            List<(GameObject, Collider)> deliveries = new List<(GameObject, Collider)>();
            foreach ((Collider a, Collider b) in entered)
            {
                deliveries.Add((a.gameObject, b));
                deliveries.Add((b.gameObject, a));
            }
            List<(MonoBehaviour, Collider)> calls = new List<(MonoBehaviour, Collider)>();
            foreach ((GameObject go, Collider other) in deliveries)
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour mb && mb.onEnabled)
                    {
                        calls.Add((mb, other));
                    }
                }
            }
            foreach ((MonoBehaviour mb, Collider other) in calls)
            {
                if (!mb.destroyed)
                {
                    Engine.Call(mb, "OnTriggerEnter", other);
                }
            }
        }

        private static void Move(Rigidbody body, float dt, List<Collider> own, List<Collider> ground)
        {
            Transform t = body.transform;
            if (body.isKinematic)
            {
                body.force = Vector3.zero;
                return;
            }
            if (body.useGravity)
            {
                body.velocity += gravity * dt;
            }
            body.velocity += body.force / body.mass * dt;
            body.force = Vector3.zero;
            body.velocity *= Mathf.Clamp01(1f - body.drag * dt);
            List<(Collider, float)> bottoms = new List<(Collider, float)>();
            foreach (Collider c in own)
            {
                bottoms.Add((c, c.WorldBounds().min.y));
            }
            t.position += body.velocity * dt;
            float lift = 0;
            foreach ((Collider c, float before) in bottoms)
            {
                Bounds b = c.WorldBounds();
                foreach (Collider g in ground)
                {
                    if (ignoredLayers.Contains(c.gameObject.layer * 32 + g.gameObject.layer))
                    {
                        continue;
                    }
                    Bounds gb = g.WorldBounds();
                    float top = gb.max.y;
                    if (b.center.x >= gb.min.x && b.center.x <= gb.max.x && b.center.z >= gb.min.z && b.center.z <= gb.max.z
                        && before >= top - 0.5f && b.min.y < top)
                    {
                        lift = Mathf.Max(lift, top - b.min.y);
                    }
                }
            }
            if (lift > 0)
            {
                t.position += new Vector3(0, lift, 0);
                if (body.velocity.y < 0)
                {
                    body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
                }
            }
        }

        private static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider sa && b is SphereCollider sb)
            {
                float r = sa.WorldRadius() + sb.WorldRadius();
                return (sa.WorldBounds().center - sb.WorldBounds().center).sqrMagnitude <= r * r;
            }
            if (a is SphereCollider || b is SphereCollider)
            {
                SphereCollider s = a as SphereCollider ?? (SphereCollider)b;
                Bounds box = (s == a ? b : a).WorldBounds();
                Vector3 c = s.WorldBounds().center;
                Vector3 closest = new Vector3(Mathf.Clamp(c.x, box.min.x, box.max.x), Mathf.Clamp(c.y, box.min.y, box.max.y), Mathf.Clamp(c.z, box.min.z, box.max.z));
                return (closest - c).sqrMagnitude <= s.WorldRadius() * s.WorldRadius();
            }
            // Two non-sphere colliders meet by their world axis-aligned bounds, so a rotated box
            // reaches further than its real shape, while Unity tests the oriented box.
            Bounds ba = a.WorldBounds(), bb = b.WorldBounds();
            return ba.min.x <= bb.max.x && ba.max.x >= bb.min.x && ba.min.y <= bb.max.y && ba.max.y >= bb.min.y && ba.min.z <= bb.max.z && ba.max.z >= bb.min.z;
        }

        /// <summary>The nearest solid collider along the ray that does not hold the ray's origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float best = float.PositiveInfinity;
            Vector3 dir = direction.normalized;
            // Every layer can be hit and triggers are skipped, while Unity's default raycast
            // leaves out the Ignore Raycast layer and hits triggers unless queriesHitTriggers is
            // off; boxes are also tested by their axis-aligned bounds here.
            foreach (Collider c in ActiveColliders())
            {
                if (c.isTrigger)
                {
                    continue;
                }
                float distance;
                if (c is SphereCollider sphere)
                {
                    Vector3 to = sphere.WorldBounds().center - origin;
                    float r = sphere.WorldRadius();
                    if (to.sqrMagnitude <= r * r)
                    {
                        continue;
                    }
                    float along = Vector3.Dot(to, dir);
                    float d2 = to.sqrMagnitude - along * along;
                    if (along < 0 || d2 > r * r)
                    {
                        continue;
                    }
                    distance = along - Mathf.Sqrt(r * r - d2);
                }
                else
                {
                    Bounds b = c.WorldBounds();
                    if (b.Contains(origin) || !RayBox(origin, dir, b, out distance))
                    {
                        continue;
                    }
                }
                if (distance < best)
                {
                    best = distance;
                    hitInfo = new RaycastHit { point = origin + dir * distance, distance = distance, collider = c };
                }
            }
            return hitInfo.collider != null;
        }

        private static bool RayBox(Vector3 origin, Vector3 dir, Bounds b, out float distance)
        {
            float near = 0, far = float.PositiveInfinity;
            float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z };
            float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                    {
                        distance = 0;
                        return false;
                    }
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }
    }
}
