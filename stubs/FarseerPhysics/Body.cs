// Replaces Farseer Physics 2 for EVRIRA: a small stand-in written from GameState's calls, not the original library.
using System;
using Microsoft.Xna.Framework;

namespace FarseerGames.FarseerPhysics.Dynamics
{
    // A rigid body. Units as GameState uses them: pixels, milliseconds, y down; Position is the centre of mass.
    public class Body
    {
        public Vector2 Position;
        public float Rotation;
        public bool IsStatic, IgnoreGravity, Enabled = true;
        public float LinearDragCoefficient = .001f, RotationalDragCoefficient = .001f;
        /// <summary>
        /// Mass is fixed at creation in this stub, while Farseer's Body lets Mass be set
        /// afterwards.
        /// </summary>
        public readonly float Mass; // kept exactly as given: GameState decodes a toy's kind from it
        internal readonly float Inertia;
        internal Vector2 Velocity, Force;
        internal float AngularVelocity;

        internal Body(float mass, float inertia) { Mass = mass; Inertia = inertia; }

        public void ApplyForce(Vector2 force) { Force += force; }

        internal bool Moves => Enabled && !IsStatic;
        internal float InvMass => Moves ? 1 / Mass : 0;
        internal float InvInertia => Moves ? 1 / Inertia : 0;
        internal Vector2 VelocityAt(Vector2 r) => Velocity + new Vector2(-AngularVelocity * r.Y, AngularVelocity * r.X);
        internal void ApplyImpulse(Vector2 p, Vector2 r) { Velocity += p * InvMass; AngularVelocity += Cross(r, p) * InvInertia; }

        internal static float Cross(Vector2 a, Vector2 b) => a.X * b.Y - a.Y * b.X;
        // Inverse effective mass of bodies a and b, pushed apart along d at offsets ra and rb.
        internal static float InvMassAlong(Body a, Vector2 ra, Body b, Vector2 rb, Vector2 d)
        {
            float x = Cross(ra, d), y = Cross(rb, d);
            return a.InvMass + b.InvMass + a.InvInertia * x * x + b.InvInertia * y * y;
        }
        internal static Vector2 Rotate(Vector2 v, float angle)
        {
            float c = MathF.Cos(angle), s = MathF.Sin(angle);
            return new Vector2(c * v.X - s * v.Y, s * v.X + c * v.Y);
        }
    }
}
