// Stand-in for the Unity engine 2D physics: Rigidbody2D, Box/CircleCollider2D, Collision2D and a plain Physics2D step (bounce, triggers).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's 2D physics with a simple step. Simulate gathers enabled colliders and their
    /// bodies, and moves each simulated body by gravity, drag and velocity in sub-steps. It pushes
    /// each body out of colliders that have no dynamic body and reflects its velocity, then sends
    /// enter messages for new contacts and triggers. Contact and trigger pairs are kept between
    /// steps in static sets keyed by instance ids, which ResetState clears.
    /// </summary>
    public enum RigidbodyType2D { Dynamic, Static }
    public enum ForceMode2D { Force }
    public enum RigidbodyConstraints2D { FreezePositionX = 1, FreezePositionY = 2 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1, mass = 1, drag;
        public RigidbodyType2D bodyType;
        public bool simulated = true;
        public RigidbodyConstraints2D constraints;
        public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);
        /// <summary>
        /// The change is applied to velocity at once, as an impulse, and the mode is ignored;
        /// Unity's Force mode spreads the force over the physics step, scaling it by the step time.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode) { if (mass > 0) velocity += force / mass; }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
    }
    public class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; public float edgeRadius; }
    public class CircleCollider2D : Collider2D { public float radius = 0.5f; }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Rigidbody2D rigidbody { get; internal set; }
        public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : collider.gameObject;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        const float Skin = 0.005f;
        static HashSet<(int, int)> triggers = new HashSet<(int, int)>(), contacts = new HashSet<(int, int)>();
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        internal static void ResetState() { triggers.Clear(); contacts.Clear(); ignored.Clear(); }
        static (int, int) Key(Collider2D a, Collider2D b) => a.instanceId < b.instanceId ? (a.instanceId, b.instanceId) : (b.instanceId, a.instanceId);

        internal struct Shape
        {
            public bool box; public Vector2 c, half; public float r, angle;
            public Vector2 Ext => box ? (angle == 0 ? half : new Vector2(Math.Abs((float)Math.Cos(angle)) * half.x + Math.Abs((float)Math.Sin(angle)) * half.y, Math.Abs((float)Math.Sin(angle)) * half.x + Math.Abs((float)Math.Cos(angle)) * half.y)) : new Vector2(r, r);
        }

        internal static Shape ShapeOf(Collider2D col)
        {
            var t = col.transform;
            var ls = t.lossyScale;
            var s = new Shape { c = t.TransformPoint(col.offset) };
            if (col is CircleCollider2D cc) s.r = cc.radius * Math.Max(Math.Abs(ls.x), Math.Abs(ls.y));
            else if (col is BoxCollider2D bc)
            {
                s.box = true;
                s.half = new Vector2(Math.Abs(bc.size.x * ls.x) / 2 + bc.edgeRadius, Math.Abs(bc.size.y * ls.y) / 2 + bc.edgeRadius);
                var rot = t.rotation;
                s.angle = rot == Quaternion.identity ? 0 : rot.eulerAngles.z * Mathf.Deg2Rad;
            }
            return s;
        }

        static void Bounds(Collider2D c, Shape[] shapes, float[] box, int i)
        {
            var s = shapes[i] = ShapeOf(c);
            var e = s.Ext;
            box[i * 4] = s.c.x - e.x; box[i * 4 + 1] = s.c.x + e.x; box[i * 4 + 2] = s.c.y - e.y; box[i * 4 + 3] = s.c.y + e.y;
        }

        static Vector2 Rot(Vector2 v, float a) { float c = (float)Math.Cos(a), s = (float)Math.Sin(a); return new Vector2(c * v.x - s * v.y, s * v.x + c * v.y); }

        // overlap of a with b: normal points from b to a, depth > -tolerance
        internal static bool Overlap(Shape a, Shape b, float tol, out Vector2 n, out float depth)
        {
            n = Vector2.up; depth = 0;
            if (!a.box && !b.box)
            {
                var d = a.c - b.c; float dist = d.magnitude;
                depth = a.r + b.r - dist;
                if (dist > 1e-6f) n = d / dist;
                return depth > Limit(tol);
            }
            if (a.box && !b.box) { bool r = Overlap(b, a, tol, out n, out depth); n = -n; return r; }
            if (!a.box)
            {
                var local = Rot(a.c - b.c, -b.angle);
                var cl = new Vector2(Mathf.Clamp(local.x, -b.half.x, b.half.x), Mathf.Clamp(local.y, -b.half.y, b.half.y));
                Vector2 nl;
                if (cl == local)
                {
                    float dx = b.half.x - Math.Abs(local.x), dy = b.half.y - Math.Abs(local.y);
                    if (dx < dy) { nl = new Vector2(local.x >= 0 ? 1 : -1, 0); depth = dx + a.r; }
                    else { nl = new Vector2(0, local.y >= 0 ? 1 : -1); depth = dy + a.r; }
                }
                else
                {
                    var diff = local - cl; float dist = diff.magnitude;
                    nl = diff / dist; depth = a.r - dist;
                }
                n = Rot(nl, b.angle);
                return depth > Limit(tol);
            }
            var dd = a.c - b.c;
            float ox = a.half.x + b.half.x - Math.Abs(dd.x), oy = a.half.y + b.half.y - Math.Abs(dd.y);
            // Two boxes are compared along the world axes using their unrotated half sizes,
            // whereas Unity's physics accounts for rotated boxes.
            if (ox < oy) { depth = ox; n = new Vector2(dd.x >= 0 ? 1 : -1, 0); } else { depth = oy; n = new Vector2(0, dd.y >= 0 ? 1 : -1); }
            return ox > Limit(tol) && oy > Limit(tol);
        }

        static float Limit(float tol) => tol == 0 ? 1e-6f : -tol;
        static float MinExtent(Shape s) => s.box ? Math.Min(s.half.x, s.half.y) : s.r;

        struct Hit { public Collider2D a, b; public Rigidbody2D body, other; }

        internal static void Simulate(float dt)
        {
            var cols = new List<Collider2D>();
            var bodyList = new List<Rigidbody2D>();
            foreach (Collider2D c in Engine.FindAll(typeof(Collider2D), false))
            {
                if (!c.enabled) continue;
                var rb = c.attachedRigidbody;
                if (rb != null && !rb.simulated) continue;
                if (rb != null && rb.bodyType == RigidbodyType2D.Static) rb = null;
                cols.Add(c); bodyList.Add(rb);
            }
            int count = cols.Count;
            var bodyOf = bodyList.ToArray();
            var shapes = new Shape[count];
            var box = new float[count * 4];   // axis-aligned bounds: minX, maxX, minY, maxY
            for (int i = 0; i < count; i++) Bounds(cols[i], shapes, box, i);
            var hits = new List<Hit>();
            var seenTriggers = new HashSet<(int, int)>();
            var triggerHits = new List<(int, int)>();
            var touching = new HashSet<(int, int)>();
            var own = new List<int>();
            foreach (Rigidbody2D rb in Engine.FindAll(typeof(Rigidbody2D), false))
            {
                if (!rb.simulated || rb.bodyType == RigidbodyType2D.Static) continue;
                bool dyn = rb.bodyType == RigidbodyType2D.Dynamic;
                if (dyn)
                {
                    rb.velocity += gravity * rb.gravityScale * dt;
                    if (rb.drag > 0) rb.velocity *= 1 / (1 + dt * rb.drag);
                }
                own.Clear();
                float ext = float.MaxValue;
                for (int i = 0; i < count; i++) if (ReferenceEquals(bodyOf[i], rb)) { own.Add(i); ext = Math.Min(ext, MinExtent(shapes[i])); }
                float dist = rb.velocity.magnitude * dt;
                int steps = ext == float.MaxValue || ext <= 0 ? 1 : Math.Min(1000, Math.Max(1, (int)Math.Ceiling(dist / (ext * 0.5f))));
                var delta = Vector2.zero;   // the body's movement this step, applied to its transform once at the end
                for (int s = 0; s < steps; s++)
                {
                    var v = rb.velocity * (dt / steps);
                    if ((rb.constraints & RigidbodyConstraints2D.FreezePositionX) != 0) v.x = 0;
                    if ((rb.constraints & RigidbodyConstraints2D.FreezePositionY) != 0) v.y = 0;
                    delta += v;
                    foreach (int ia in own)
                    {
                        var a = cols[ia];
                        if (a.destroyed) continue;
                        var sa = shapes[ia]; sa.c += delta; var ea = sa.Ext;
                        float x0 = sa.c.x - ea.x, x1 = sa.c.x + ea.x, y0 = sa.c.y - ea.y, y1 = sa.c.y + ea.y;
                        for (int ib = 0; ib < count; ib++)
                        {
                            int k = ib * 4;
                            if (box[k] > x1 || box[k + 1] < x0 || box[k + 2] > y1 || box[k + 3] < y0) continue;
                            var ob = bodyOf[ib];
                            if (ReferenceEquals(ob, rb)) continue;
                            var b = cols[ib];
                            bool otherDyn = !ReferenceEquals(ob, null) && ob.bodyType == RigidbodyType2D.Dynamic;
                            // Two dynamic bodies never collide with or trigger each other here,
                            // unlike in Unity.
                            if (b.destroyed || (dyn && otherDyn)) continue;
                            bool trig = a.isTrigger || b.isTrigger;
                            if (!trig && (!dyn || otherDyn)) continue;
                            var key = Key(a, b);
                            if (ignored.Contains(key) || !Overlap(sa, shapes[ib], 0, out var n, out var depth)) continue;
                            if (trig)
                            {
                                if (seenTriggers.Add(key)) triggerHits.Add((ia, ib));
                                continue;
                            }
                            delta += n * depth;
                            sa.c += n * depth;
                            float vn = Vector2.Dot(rb.velocity, n);
                            // Only the part of the velocity pointing into the surface is reversed,
                            // with no friction or mass exchange, so every hit bounces fully; in
                            // Unity a collider with no bouncy material stops rather than rebounds.
                            if (vn < 0) rb.velocity -= 2 * vn * n;
                            touching.Add(key);
                            if (!contacts.Contains(key) && !hits.Exists(h => Key(h.a, h.b).Equals(key)))
                                hits.Add(new Hit { a = a, b = b, body = rb, other = ob });
                        }
                    }
                }
                if (delta != Vector2.zero) rb.transform.position += (Vector3)delta;
                foreach (int i in own) Bounds(cols[i], shapes, box, i);
            }
            // contacts stay while the shapes are within a small skin of each other
            foreach (var key in contacts)
                if (!touching.Contains(key))
                {
                    int a = cols.FindIndex(c => c.instanceId == key.Item1), b = cols.FindIndex(c => c.instanceId == key.Item2);
                    if (a >= 0 && b >= 0 && Overlap(shapes[a], shapes[b], Skin, out _, out _)) touching.Add(key);
                }
            contacts = touching;
            var entered = triggerHits.FindAll(p => !triggers.Contains(Key(cols[p.Item1], cols[p.Item2])));
            triggers = seenTriggers;
            // Only enter callbacks are sent; Unity also sends stay and exit messages for
            // collisions and triggers.
            foreach (var h in hits)
            {
                var ob = h.other;
                Deliver(h.a, h.body, "OnCollisionEnter2D", new Collision2D { collider = h.b, rigidbody = ob });
                Deliver(h.b, ob, "OnCollisionEnter2D", new Collision2D { collider = h.a, rigidbody = h.body });
            }
            foreach (var (a, b) in entered)
            {
                Deliver(cols[a], bodyOf[a], "OnTriggerEnter2D", cols[b]);
                Deliver(cols[b], bodyOf[b], "OnTriggerEnter2D", cols[a]);
            }
        }

        static void Deliver(Collider2D self, Rigidbody2D body, string message, object arg)
        {
            if (self.destroyed) return;
            SendTo(self.gameObject, message, arg);
            if (body != null && body.gameObject != self.gameObject) SendTo(body.gameObject, message, arg);
        }

        static void SendTo(GameObject g, string message, object arg)
        {
            if (g.destroyed || !g.activeInHierarchy) return;
            foreach (var c in g.comps.ToArray())
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Engine.Send(mb, message, arg);   // disabled behaviours get them too, as in Unity
        }
    }
}
