/*
 * Queues coloured line segments each frame and draws each one by rotating and stretching a single
 * texture. Lines live in a fixed pool of 100 slots whose Draw flag marks them in use. RenderLine
 * claims the first free slot, Clear frees them all at the start of every Update, and Draw renders
 * the used slots in one sprite batch. Init must run first, because every other method indexes the
 * pool.
 */
using System;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;


namespace EVRIRA 
{
    public class Line
    {
        public bool Draw;
        public Vector2 Start;
        public Vector2 End;
        public Color Col;
    }

    public static class LineDrawer
    {
        public static Texture2D mSpriteTexture;
        static Line[] LineList;

        /// <summary>
        /// Serves as the array size in Init and as the loop bound everywhere else, so it must not
        /// change after Init.
        /// </summary>
        public static int MAXRENDERLINES = 100;

        public static void Init()
        {

            LineList = new Line[MAXRENDERLINES];
            for(int i=0;i<MAXRENDERLINES;i++)
            {
                LineList[i]=new Line();
            }
        }

        public static void Clear()
        {
            for(int i=0;i<MAXRENDERLINES;i++)
            {
                LineList[i].Draw = false;
            }
        }

        /// <summary>
        /// Uses the first slot not yet in use; when all 100 are taken, the line is dropped without
        /// notice.
        /// </summary>
        public static void RenderLine( Vector2 a, Vector2 b, Color col)
        {
            for (int i = 0; i < MAXRENDERLINES; i++)
            {
                if (!LineList[i].Draw)
                {
                    LineList[i].Start = a;
                    LineList[i].End = b;

                    LineList[i].Col = col;

                    LineList[i].Draw = true;

                    return;
                }
            }
        }

        /// <summary>
        /// Opens and closes its own batch, so it cannot be called while another Begin on the same
        /// SpriteBatch is still open.
        /// </summary>
        public static void Draw( SpriteBatch theSpriteBatch )
        {
            theSpriteBatch.Begin();
            for (int i = 0; i < MAXRENDERLINES; i++)
            {
                if (LineList[i].Draw)
                {
                    DrawLine(theSpriteBatch, LineList[i]);
                }
            }
            theSpriteBatch.End();
        }



        public static void DrawLine(SpriteBatch theSpriteBatch, Line inLine)
        {

            Vector2 origin = new Vector2(0.5f, 0f);
            Vector2 edge = inLine.End - inLine.Start;
            // Subtracting PiOver2 turns the texture's downward Y axis toward End. For an edge of
            // (0, 10), Atan2 gives PiOver2, so the angle is 0 and the texture already points down.
            float angle = (float)System.Math.Atan2(edge.Y, edge.X) - MathHelper.PiOver2;
            // The Y scale stretches the texture's height to the segment length while X stays 1. A
            // 40-pixel line with a 10-pixel-tall texture gives a Y scale of 4.
            Vector2 scale = new Vector2(1, edge.Length()/mSpriteTexture.Height);
            theSpriteBatch.Draw(mSpriteTexture, inLine.Start, null, inLine.Col, angle, origin, scale, SpriteEffects.None, 1.0f);

        }

    }
}
