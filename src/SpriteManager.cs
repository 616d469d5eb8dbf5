/*
 * Holds loaded textures by numeric id and, like the text manager, a pool of 1000 render slots that
 * are cleared, filled during a frame and drawn together. ClearRenderSpriteList has to run before
 * any RenderSprite call, since it creates the slot objects. The RenderSprite overloads and
 * RenderMiniSprite differ only in the colour, rotation and scale they pass to AddSprite. It also
 * maps a timer's seconds and a level to tint colours.
 */
using System;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace EVRIRA
{
    public class Sprite
    {
        public Texture2D mSpriteTexture;
    }

    public class RenderedSprite
    {
        public bool Draw;
        public int Id;
        public Vector2 Position;
        public Color Col;
        public float Rotation;
        public float Scale;
    }

    public static class SpriteManager
    {
        public static int MAXSPRITES = 70;
        public static int MAXRENDERSPRITES = 1000;
        public static float MINISCALE = 0.5f;

        /// <summary>
        /// Indexed by sprite id, 0 to 69; an id never given to LoadSprite stays null here.
        /// </summary>
        public static Sprite[] SpriteList = new Sprite[MAXSPRITES];
        static RenderedSprite[] RenderList = new RenderedSprite[MAXRENDERSPRITES];

        public static void LoadSprite(int id, ContentManager content, string asset)
        {
            SpriteList[id] = new Sprite();
            SpriteList[id].mSpriteTexture = content.Load<Texture2D>(asset);
        }

        public static void ClearRenderSpriteList()
        {
            for (int i = 0; i < MAXRENDERSPRITES; i++)
            {
                if (RenderList[i] == null)
                {
                    RenderList[i] = new RenderedSprite();
                }
                RenderList[i].Draw = false;
            }
        }

        static void AddSprite(int id, Vector2 position, Color col, float rotation, float scale)
        {
            for (int i = 0; i < MAXRENDERSPRITES; i++)
            {
                // The first free slot wins; with all 1000 taken, the sprite is not drawn and no
                // error is raised.
                if (!RenderList[i].Draw)
                {
                    RenderList[i].Id = id;
                    RenderList[i].Position = position;
                    RenderList[i].Col = col;
                    RenderList[i].Rotation = rotation;
                    RenderList[i].Scale = scale;

                    RenderList[i].Draw = true;

                    return;
                }
            }
        }

        public static void RenderSprite(int id, Vector2 position)
        {
            AddSprite(id, position, Color.White, 0, 1);
        }

        public static void RenderSprite(int id, Vector2 position, Color col)
        {
            AddSprite(id, position, col, 0, 1);
        }

        public static void RenderSprite(int id, Vector2 position, float rotation)
        {
            AddSprite(id, position, Color.White, rotation, 1);
        }

        public static void RenderMiniSprite(int id, Vector2 position)
        {
            AddSprite(id, position, Color.White, 0, MINISCALE);
        }

        public static void Draw(SpriteBatch theSpriteBatch)
        {
            // NonPremultiplied blending treats the textures' alpha as straight, not premultiplied.
            theSpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            for (int i = 0; i < MAXRENDERSPRITES; i++)
            {
                if (RenderList[i].Draw)
                {
                    Texture2D texture = SpriteList[RenderList[i].Id].mSpriteTexture;
                    // The origin at the texture's centre makes Position the sprite's centre, and
                    // rotation and scale pivot about it.
                    Vector2 origin = new Vector2(texture.Width / 2f, texture.Height / 2f);
                    theSpriteBatch.Draw(texture, RenderList[i].Position, null, RenderList[i].Col, RenderList[i].Rotation, origin, RenderList[i].Scale, SpriteEffects.None, 0.0f);
                }
            }
            theSpriteBatch.End();
        }

        //the timer's colour: green with time to spare, red as it runs out
        public static Color GetColor(int seconds)
        {
            // seconds / 180 is clamped to 0..1: 180 seconds or more gives light green, 90 gives
            // the colour halfway to red, and 0 or less gives red.
            return Color.Lerp(Color.Red, Color.LightGreen, MathHelper.Clamp(seconds / 180f, 0, 1));
        }

        public static Color GetLightColor(int level)
        {
            // Halfway between the level's colour from ParticleManager and white, giving a paler
            // tint.
            return Color.Lerp(ParticleManager.GetHappyColor(level), Color.White, 0.5f);
        }
    }
}
