// Replaces Farseer Physics 2 for EVRIRA: a small stand-in written from GameState's calls, not the original library.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Joints;

namespace FarseerGames.FarseerPhysics
{
    // Sequential impulses: forces, gravity and drag change velocities, then joints and contacts are
    // solved as velocity constraints for a few iterations, then positions move. Update takes milliseconds.
    public class PhysicsSimulator
    {
        public Vector2 Gravity;
        public float AllowedPenetration = .5f;
        /// <summary>
        /// This stub never reads FrictionType; contacts use the fixed friction in Contact. In
        /// Farseer, by contrast, the setting chooses how two geoms' friction coefficients are
        /// combined.
        /// </summary>
        public FrictionType FrictionType = FrictionType.Minimum;
        const int Iterations = 12;
        readonly List<Body> bodies = new();
        readonly List<Geom> geoms = new();
        readonly List<Joint> joints = new();
        readonly List<Contact> contacts = new();
        readonly Dictionary<(Body, Body, int), Vector2> impulses = new();

        public PhysicsSimulator(Vector2 gravity) { Gravity = gravity; }

        public void Add(Body body) { if (!bodies.Contains(body)) bodies.Add(body); }
        public void Add(Joint joint) { if (!joints.Contains(joint)) joints.Add(joint); }
        internal void Add(Geom geom) { if (!geoms.Contains(geom)) geoms.Add(geom); }
        public void Clear() { bodies.Clear(); geoms.Clear(); joints.Clear(); impulses.Clear(); }

        public void Update(float dt)
        {
            if (dt <= 0) return;
            foreach (Body b in bodies)
            {
                if (b.Moves)
                {
                    b.Velocity = (b.Velocity + dt * (b.Force / b.Mass + (b.IgnoreGravity ? Vector2.Zero : Gravity))) / (1 + dt * b.LinearDragCoefficient / b.Mass);
                    b.AngularVelocity /= 1 + dt * b.RotationalDragCoefficient / b.Inertia;
                }
                else { b.Velocity = Vector2.Zero; b.AngularVelocity = 0; }
                b.Force = Vector2.Zero;
            }
            contacts.Clear();
            foreach (Geom g in geoms) g.Update();
            for (int i = 0; i < geoms.Count; i++)
                for (int j = i + 1; j < geoms.Count; j++)
                {
                    Body a = geoms[i].Body, b = geoms[j].Body;
                    if (a != b && a.Enabled && b.Enabled && (a.Moves || b.Moves) && geoms[i].Overlaps(geoms[j])
                        && !joints.Exists(k => (k.Body1 == a && k.Body2 == b) || (k.Body1 == b && k.Body2 == a)))
                        Geom.Collide(geoms[i], geoms[j], contacts);
                }
            var active = joints.FindAll(k => k.Enabled);
            foreach (Contact c in contacts) c.PreStep(dt, AllowedPenetration, impulses);
            foreach (Joint k in active) k.PreStep(dt);
            for (int n = 0; n < Iterations; n++)
            {
                foreach (Joint k in active) k.Apply();
                foreach (Contact c in contacts) c.Apply();
            }
            impulses.Clear();
            foreach (Contact c in contacts) impulses[c.Key] = c.Impulse;
            foreach (Body b in bodies)
                if (b.Moves) { b.Position += dt * b.Velocity; b.Rotation += dt * b.AngularVelocity; }
        }
    }
}
