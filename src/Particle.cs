/*
 * Runs a pool of short-lived particles that move in straight lines and fade out. Spawners claim
 * free slots, meaning LifeTime 0, and start each one at 255. Every Update moves each live particle
 * by its velocity, counts its life down, sets its alpha to the remaining life, and queues sprite 0
 * at its position. When the pool is full, spawns are dropped. Colours come from a Random seeded by
 * the spawn indices and position.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace EVRIRA
{
    public class Particle
    {
        public Vector2 Position;
        public Vector2 Velocity;
        public int LifeTime;
        public Color RenderColor=Color.White;
    }


    public class ParticleManager
    {
        /// <summary>
        /// Every loop in this class, Init included, uses only indexes 0 to 299.
        /// </summary>
        public static Particle[] PartList = new Particle[1000];
        public static void Init()
        {
            for (int i = 0; i < 300; i++)
            {
                PartList[i] = new Particle();
            } 
        }

        public static void Clear()
        {
            for (int i = 0; i < 300; i++)
            {
                PartList[i].LifeTime = 0;
            }
        }


        public static void Update()
        {
            for (int i = 0; i < 300; i++)
            {
                // LifeTime 0 marks a free slot; no other state is checked.
                if (PartList[i].LifeTime > 0)
                {
                    PartList[i].Position += PartList[i].Velocity;
                    PartList[i].LifeTime--;
                    // Alpha tracks the remaining life, 255 at spawn down to 0, so a particle fades
                    // over 255 updates; RGB is left unchanged.
                    PartList[i].RenderColor.A = (byte)PartList[i].LifeTime;
                    SpriteManager.RenderSprite(0, PartList[i].Position, PartList[i].RenderColor);
                }
            }
        }

        /// <summary>
        /// Spawns 10 particles in random directions at speeds in [0, 2) pixels per update. Each
        /// starts Vel*5 from Position, so at most 10 pixels away.
        /// </summary>
        public static void HappyFirework(Vector2 Position)
        {
            Random r = new Random();

            for (int j = 0; j < 10; j++)
            {
                Vector2 Vel = new Vector2(250 - r.Next(500), 250 - r.Next(500));
                Vel.Normalize();
                Vel = Vel * (float)r.NextDouble() * 2;

                bool Found = false;
                for (int i = 0; i < 300 && !Found; i++)
                {
                    if (PartList[i].LifeTime == 0)
                    {
                        PartList[i].Position = Position + Vel*5;
                        PartList[i].Velocity = Vel;
                        PartList[i].LifeTime = 255;
                        // If j, i or Position.X is 0, the seed is 0 and every such particle gets
                        // the same colour; for example, the first particle of each burst (j = 0)
                        // always does.
                        PartList[i].RenderColor = GetHappyColor(j * i * (int)Position.X);
                        Found = true;
                    }
                }
            }
        }

        /// <summary>
        /// Spawns 50 particles. The Y component is zero or negative and reaches up to 1000 against
        /// a horizontal range of ±250, so the spray heads mostly up the screen.
        /// </summary>
        public static void HappySprites(Vector2 Position)
        {
            Random r = new Random();
            for (int j = 0; j < 50; j++)
            {
                Vector2 Vel = new Vector2(250 - r.Next(500), -r.Next(1000));
                Vel.Normalize();
                Vel = Vel * (float)r.NextDouble() * 2;

                bool Found = false;
                for (int i = 0; i < 300 && !Found; i++)
                {
                    if (PartList[i].LifeTime == 0)
                    {
                        PartList[i].Position = Position + Vel*5;
                        PartList[i].Velocity = Vel;
                        PartList[i].LifeTime = 255;
                        PartList[i].RenderColor = GetHappyColor(j * i * (int)Position.X);
                        Found = true;
                    }
                }
            }
        }



        /// <summary>
        /// The same seed always gives the same colour. LightYellow covers three of the ten outcomes
        /// (5, 8 and 9), so it appears most often.
        /// </summary>
        public static Color GetHappyColor(int seed)
        {
            Random r = new Random(seed);
            switch (r.Next(10))
            {
                case 0:
                    return Color.Honeydew;
                case 1:
                    return Color.Red;
                case 2:
                    return Color.LightGreen;
                case 3:
                    return Color.LightPink;
                case 4:
                    return Color.LightSkyBlue;
                case 5:
                    return Color.LightYellow;
                case 6:
                    return Color.Orange;
                case 7:
                    return Color.Violet;
                case 8:
                    return Color.LightYellow;
                case 9:
                    return Color.LightYellow;
            }

            return Color.PowderBlue;
        }
    }
}
