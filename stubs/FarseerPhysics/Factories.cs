// Replaces Farseer Physics 2 for EVRIRA: a small stand-in written from GameState's calls, not the original library.
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Joints;

namespace FarseerGames.FarseerPhysics.Factories
{
    // Factories given the simulator add what they make to it.
    public class BodyFactory
    {
        public static readonly BodyFactory Instance = new();

        public Body CreateRectangleBody(PhysicsSimulator sim, float width, float height, float mass)
        {
            var body = new Body(mass, mass * (width * width + height * height) / 12);
            sim.Add(body);
            return body;
        }

        // Moment of inertia of the uniform polygon about the body's origin (the texture's centre).
        public Body CreatePolygonBody(Vertices vertices, float mass)
        {
            float num = 0, den = 0;
            for (int i = 0; i < vertices.Count; i++)
            {
                Vector2 a = vertices[i], b = vertices[(i + 1) % vertices.Count];
                float c = Body.Cross(a, b);
                num += c * (a.LengthSquared() + Vector2.Dot(a, b) + b.LengthSquared()); den += c;
            }
            return new Body(mass, den != 0 ? mass * num / (6 * den) : mass);
        }
    }

    // gridCellSize is ignored: geoms collide as exact convex polygons.
    public class GeomFactory
    {
        public static readonly GeomFactory Instance = new();

        public Geom CreateRectangleGeom(PhysicsSimulator sim, Body body, float width, float height, float gridCellSize = 0)
        {
            Vector2 h = new Vector2(width, height) / 2;
            return CreatePolygonGeom(sim, body, new Vertices { -h, new Vector2(h.X, -h.Y), h, new Vector2(-h.X, h.Y) }, gridCellSize);
        }

        public Geom CreatePolygonGeom(PhysicsSimulator sim, Body body, Vertices vertices, float gridCellSize)
        {
            var geom = new Geom(body, vertices);
            sim.Add(geom);
            return geom;
        }
    }

    public class JointFactory
    {
        public static readonly JointFactory Instance = new();

        public RevoluteJoint CreateRevoluteJoint(PhysicsSimulator sim, Body body1, Body body2, Vector2 worldAnchor)
        {
            var joint = new RevoluteJoint(body1, body2, worldAnchor);
            sim.Add(joint);
            return joint;
        }

        // Starts by holding the bodies' current relative angle.
        public AngleJoint CreateAngleJoint(PhysicsSimulator sim, Body body1, Body body2)
        {
            var joint = new AngleJoint(body1, body2, body2.Rotation - body1.Rotation);
            sim.Add(joint);
            return joint;
        }
    }
}
