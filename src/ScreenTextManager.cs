/*
 * Collects text to draw during a frame in a fixed pool of 100 reusable slots and draws them in one
 * sprite batch. ClearText must run first, because it creates the slot objects and marks them all
 * free. RenderText fills the first free slot and Draw outputs every filled one. TextRenderScale is
 * shared state, copied into each slot when its text is added, so changing it later does not
 * rescale text already queued.
 */
using System;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace EVRIRA
{
    public class ScreenText
    {
        public bool Draw;
        public string Text;
        public Vector2 Position;
        public Color Col;
        public float Scale;
    }

    public static class ScreenTextManager
    {
        public static SpriteFont Font;
        public static float TextRenderScale = 1f;
        public static int MAXRENDERTEXTS = 100;
        static ScreenText[] TextList = new ScreenText[MAXRENDERTEXTS];

        public static void LoadFont(ContentManager content, string asset)
        {
            Font = content.Load<SpriteFont>(asset);
        }

        public static void ClearText()
        {
            for (int i = 0; i < MAXRENDERTEXTS; i++)
            {
                if (TextList[i] == null)
                {
                    TextList[i] = new ScreenText();
                }
                TextList[i].Draw = false;
            }
        }

        public static void RenderText(string text, Vector2 position, Color col)
        {
            for (int i = 0; i < MAXRENDERTEXTS; i++)
            {
                // When every slot is taken, the text is dropped without error.
                if (!TextList[i].Draw)
                {
                    TextList[i].Text = text;
                    TextList[i].Position = position;
                    TextList[i].Col = col;
                    TextList[i].Scale = TextRenderScale;

                    TextList[i].Draw = true;

                    return;
                }
            }
        }

        public static void Draw(SpriteBatch theSpriteBatch)
        {
            theSpriteBatch.Begin();
            for (int i = 0; i < MAXRENDERTEXTS; i++)
            {
                if (TextList[i].Draw)
                {
                    // Rotation zero and origin at the top-left, so Position is the text's top-left
                    // corner, scaled by the slot's own Scale.
                    theSpriteBatch.DrawString(Font, TextList[i].Text, TextList[i].Position, TextList[i].Col, 0.0f, Vector2.Zero, TextList[i].Scale, SpriteEffects.None, 0.0f);
                }
            }
            theSpriteBatch.End();
        }
    }
}
