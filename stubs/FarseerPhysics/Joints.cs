// Replaces Farseer Physics 2 for EVRIRA: a small stand-in written from GameState's calls, not the original library.
using Microsoft.Xna.Framework;

namespace FarseerGames.FarseerPhysics.Dynamics.Joints
{
    // Joints are velocity constraints with a bias that closes position errors; joined bodies do not collide.
    // Softness (0 = rigid) makes a joint give: it adds that fraction of the inverse effective mass.
    public abstract class Joint
    {
        public bool Enabled = true;
        internal Body Body1, Body2;
        internal Vector2 A1, A2, R1, R2; // anchors local to each body, and rotated into the world
        internal const float Bias = .2f;
        internal abstract void PreStep(float dt);
        internal abstract void Apply();

        internal Vector2 Anchors()
        {
            R1 = Body.Rotate(A1, Body1.Rotation); R2 = Body.Rotate(A2, Body2.Rotation);
            return Body2.Position + R2 - Body1.Position - R1;
        }
        internal Vector2 RelativeVelocity => Body2.VelocityAt(R2) - Body1.VelocityAt(R1);
        internal void Push(Vector2 p) { Body1.ApplyImpulse(-p, R1); Body2.ApplyImpulse(p, R2); }
    }

    // Holds two body-local anchors TargetDistance apart.
    public class PinJoint : Joint
    {
        public float TargetDistance, Softness, BiasFactor = Bias;
        Vector2 u;
        float mass, soft, bias, impulse;

        public PinJoint(Body body1, Vector2 anchor1, Body body2, Vector2 anchor2)
        {
            Body1 = body1; Body2 = body2; A1 = anchor1; A2 = anchor2;
            TargetDistance = Anchors().Length();
        }

        internal override void PreStep(float dt)
        {
            Vector2 d = Anchors();
            float len = d.Length();
            u = len > 1e-3f ? d / len : Vector2.UnitY;
            float k = Body.InvMassAlong(Body1, R1, Body2, R2, u);
            soft = Softness * k; mass = k > 0 ? 1 / (k + soft) : 0;
            bias = BiasFactor * (len - TargetDistance) / dt; impulse = 0;
        }

        internal override void Apply()
        {
            float p = -mass * (Vector2.Dot(u, RelativeVelocity) + bias + soft * impulse);
            impulse += p;
            Push(p * u);
        }
    }

    // Holds body2.Rotation - body1.Rotation at TargetAngle, with at most MaxImpulse per update.
    public class AngleJoint : Joint
    {
        public float TargetAngle, Softness, MaxImpulse = float.MaxValue;
        float mass, soft, bias, impulse;

        public AngleJoint(Body body1, Body body2, float targetAngle) { Body1 = body1; Body2 = body2; TargetAngle = targetAngle; }

        internal override void PreStep(float dt)
        {
            float k = Body1.InvInertia + Body2.InvInertia;
            soft = Softness * k; mass = k > 0 ? 1 / (k + soft) : 0;
            bias = Bias * (Body2.Rotation - Body1.Rotation - TargetAngle) / dt; impulse = 0;
        }

        internal override void Apply()
        {
            float old = impulse;
            impulse = MathHelper.Clamp(old - mass * (Body2.AngularVelocity - Body1.AngularVelocity + bias + soft * old), -MaxImpulse, MaxImpulse);
            Body1.AngularVelocity -= (impulse - old) * Body1.InvInertia;
            Body2.AngularVelocity += (impulse - old) * Body2.InvInertia;
        }
    }

    // Pins two bodies together at a world point given at creation.
    public class RevoluteJoint : Joint
    {
        Vector2 bias;
        float m11, m12, m22; // inverse of the 2x2 effective-mass matrix

        public RevoluteJoint(Body body1, Body body2, Vector2 worldAnchor)
        {
            Body1 = body1; Body2 = body2;
            A1 = Body.Rotate(worldAnchor - body1.Position, -body1.Rotation);
            A2 = Body.Rotate(worldAnchor - body2.Position, -body2.Rotation);
        }

        internal override void PreStep(float dt)
        {
            bias = Bias / dt * Anchors();
            float m = Body1.InvMass + Body2.InvMass, i1 = Body1.InvInertia, i2 = Body2.InvInertia;
            float k11 = m + i1 * R1.Y * R1.Y + i2 * R2.Y * R2.Y, k22 = m + i1 * R1.X * R1.X + i2 * R2.X * R2.X;
            float k12 = -i1 * R1.X * R1.Y - i2 * R2.X * R2.Y, det = k11 * k22 - k12 * k12;
            det = det != 0 ? 1 / det : 0;
            m11 = k22 * det; m12 = -k12 * det; m22 = k11 * det;
        }

        internal override void Apply()
        {
            Vector2 v = RelativeVelocity + bias;
            Push(-new Vector2(m11 * v.X + m12 * v.Y, m12 * v.X + m22 * v.Y));
        }
    }
}
