// Replaces Farseer Physics 2 for EVRIRA: a small stand-in written from GameState's calls, not the original library.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Dynamics;

namespace FarseerGames.FarseerPhysics.Collisions
{
    // All geoms share one friction coefficient, so the smaller of two is that coefficient.
    public enum FrictionType { Minimum }

    // A polygon in body-local coordinates.
    public class Vertices : List<Vector2>
    {
        // One convex polygon around the pixels whose alpha reaches AlphaTolerance, centred on the texture's centre.
        public static List<Vertices> CreatePolygon(ref PolygonCreationAssistance pca)
        {
            var p = new List<Vector2>();
            for (int y = 0; y < pca.Height; y++)
            {
                int first = -1, last = 0; // only each row's outermost pixels can be on the hull
                for (int x = 0; x < pca.Width; x++)
                    if (pca.Pixels[y * pca.Width + x] >> 24 >= pca.AlphaTolerance) { if (first < 0) first = x; last = x + 1; }
                if (first >= 0) p.AddRange(new[] { new Vector2(first, y), new Vector2(first, y + 1), new Vector2(last, y), new Vector2(last, y + 1) });
            }
            if (p.Count == 0) p.AddRange(new[] { Vector2.Zero, new Vector2(pca.Width, 0), new Vector2(0, pca.Height), new Vector2(pca.Width, pca.Height) });
            Vector2 c = new Vector2(pca.Width, pca.Height) / 2;
            for (int i = 0; i < p.Count; i++) p[i] -= c;
            p.Sort((a, b) => a.X != b.X ? a.X.CompareTo(b.X) : a.Y.CompareTo(b.Y));
            var h = new Vertices(); // convex hull, monotone chain
            for (int pass = 0, start = 0; pass < 2; pass++, start = h.Count)
            {
                for (int i = 0; i < p.Count; i++)
                {
                    Vector2 q = p[pass == 0 ? i : p.Count - 1 - i];
                    while (h.Count >= start + 2 && Body.Cross(h[^1] - h[^2], q - h[^1]) <= 0) h.RemoveAt(h.Count - 1);
                    h.Add(q);
                }
                h.RemoveAt(h.Count - 1);
            }
            return new List<Vertices> { h };
        }
    }

    public class PolygonCreationAssistance
    {
        public byte AlphaTolerance = 20;
        internal uint[] Pixels; // Texture2D.GetData<uint>: alpha is the top byte
        internal int Width, Height;

        public PolygonCreationAssistance(uint[] pixels, int width, int height) { Pixels = pixels; Width = width; Height = height; }
    }

    // A convex collision shape fixed to a body.
    public class Geom
    {
        internal readonly Body Body;
        internal readonly Vector2[] Local, World, Normals;
        internal Vector2 Min, Max;

        internal Geom(Body body, List<Vector2> vertices)
        {
            Body = body; Local = vertices.ToArray();
            float area = 0;
            for (int i = 0; i < Local.Length; i++) area += Body.Cross(Local[i], Local[(i + 1) % Local.Length]);
            if (area < 0) Array.Reverse(Local);
            World = new Vector2[Local.Length]; Normals = new Vector2[Local.Length];
        }

        internal void Update()
        {
            for (int i = 0; i < Local.Length; i++) World[i] = Body.Position + Body.Rotate(Local[i], Body.Rotation);
            Min = Max = World[0];
            for (int i = 0; i < World.Length; i++)
            {
                Vector2 d = World[(i + 1) % World.Length] - World[i];
                Normals[i] = Vector2.Normalize(new Vector2(d.Y, -d.X));
                Min = Vector2.Min(Min, World[i]); Max = Vector2.Max(Max, World[i]);
            }
        }

        internal bool Overlaps(Geom o) => Min.X <= o.Max.X && o.Min.X <= Max.X && Min.Y <= o.Max.Y && o.Min.Y <= Max.Y;

        // Deepest separating-axis search: the edge of this geom that o penetrates least.
        float Separation(Geom o, out int edge)
        {
            float best = float.MinValue; edge = 0;
            for (int i = 0; i < World.Length; i++)
            {
                float s = float.MaxValue;
                foreach (Vector2 v in o.World) s = Math.Min(s, Vector2.Dot(Normals[i], v - World[i]));
                if (s > best) { best = s; edge = i; }
            }
            return best;
        }

        // Up to two contacts: the incident edge clipped against the reference edge's sides.
        internal static void Collide(Geom a, Geom b, List<Contact> contacts)
        {
            float sa = a.Separation(b, out int ea), sb;
            if (sa > 0 || (sb = b.Separation(a, out int eb)) > 0) return;
            bool flip = sb > sa + .1f;
            Geom r = flip ? b : a, inc = flip ? a : b;
            int e = flip ? eb : ea, k = 0;
            Vector2 n = r.Normals[e], v1 = r.World[e], v2 = r.World[(e + 1) % r.World.Length], t = Vector2.Normalize(v2 - v1);
            for (int i = 1; i < inc.Normals.Length; i++) if (Vector2.Dot(n, inc.Normals[i]) < Vector2.Dot(n, inc.Normals[k])) k = i;
            Vector2 p1 = inc.World[k], p2 = inc.World[(k + 1) % inc.World.Length];
            if (!Clip(ref p1, ref p2, t, Vector2.Dot(t, v1)) || !Clip(ref p1, ref p2, -t, -Vector2.Dot(t, v2))) return;
            for (int i = 0; i < 2; i++)
            {
                Vector2 p = i == 0 ? p1 : p2;
                float s = Vector2.Dot(n, p - v1);
                if (s <= 0) contacts.Add(new Contact(a.Body, b.Body, flip ? -n : n, p, -s, ((e * 1024 + k) * 2 + i) * 2 + (flip ? 1 : 0)));
            }
        }

        // Keeps the part of segment p1-p2 where Dot(t, p) >= o.
        static bool Clip(ref Vector2 p1, ref Vector2 p2, Vector2 t, float o)
        {
            float d1 = Vector2.Dot(t, p1) - o, d2 = Vector2.Dot(t, p2) - o;
            if (d1 < 0 && d2 < 0) return false;
            if (d1 < 0) p1 += (p2 - p1) * (d1 / (d1 - d2));
            else if (d2 < 0) p2 += (p1 - p2) * (d2 / (d2 - d1));
            return true;
        }
    }

    // A contact point; the normal points from A to B. Solved with accumulated, clamped impulses,
    // starting from the impulses the same feature pair needed last update (warm starting).
    internal class Contact
    {
        internal const float Friction = .6f, BiasFactor = .2f;
        readonly Body a, b;
        readonly Vector2 n, p;
        readonly float depth;
        readonly int id;
        Vector2 ra, rb, t;
        float mn, mt, bias, pn, pt;

        internal Contact(Body a, Body b, Vector2 n, Vector2 p, float depth, int id) { this.a = a; this.b = b; this.n = n; this.p = p; this.depth = depth; this.id = id; }

        internal (Body, Body, int) Key => (a, b, id);
        internal Vector2 Impulse => new Vector2(pn, pt);

        internal void PreStep(float dt, float allowedPenetration, Dictionary<(Body, Body, int), Vector2> last)
        {
            ra = p - a.Position; rb = p - b.Position; t = new Vector2(-n.Y, n.X);
            mn = 1 / Body.InvMassAlong(a, ra, b, rb, n); mt = 1 / Body.InvMassAlong(a, ra, b, rb, t);
            bias = BiasFactor / dt * Math.Max(0, depth - allowedPenetration);
            if (last.TryGetValue(Key, out Vector2 old)) { pn = old.X; pt = old.Y; Push(pn * n + pt * t); }
        }

        internal void Apply()
        {
            float old = pn;
            pn = Math.Max(0, old + mn * (bias - Vector2.Dot(b.VelocityAt(rb) - a.VelocityAt(ra), n)));
            Push((pn - old) * n);
            old = pt;
            pt = MathHelper.Clamp(old - mt * Vector2.Dot(b.VelocityAt(rb) - a.VelocityAt(ra), t), -Friction * pn, Friction * pn);
            Push((pt - old) * t);
        }

        void Push(Vector2 impulse) { a.ApplyImpulse(-impulse, ra); b.ApplyImpulse(impulse, rb); }
    }
}
