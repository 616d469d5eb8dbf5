/*
 * Loads a level's toys from a content string and counts how many of each kind must be caught, then
 * counts catches down and sets Won when none remain; RenderGoalList draws what is left. A kind is
 * its sprite id less 5, hence the shifts by 5.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;

namespace EVRIRA
{
    public class Level
    {
        //how many of each kind of toy are still to catch
        int[] Goals = new int[31];
        public bool Won = false;

        //entries "kind x y rotation|", kind = sprite id - 5, as GameState.Save writes them
        public void LoadLevel(int Number)
        {
            string data = Game1.ContentMan.Load<string>("Levels/" + Number);
            foreach (string entry in data.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] values = entry.Trim().Split(' ');
                int kind = int.Parse(values[0]);
                GameState.CreateObject(kind + 5, int.Parse(values[1]), int.Parse(values[2]), float.Parse(values[3]));
                Goals[kind]++;
            }
        }

        public void Caught(int id)
        {
            // Catches of any kind add to the saved totals; only a kind still wanted lowers its
            // goal and can set Won.
            SaveData.ObjectCatches[id - 5]++;
            if (Goals[id - 5] > 0)
            {
                Goals[id - 5]--;
                Won = Goals.Sum() == 0;
            }
        }

        public void RenderGoalList()
        {
            ScreenTextManager.TextRenderScale = 0.6f;
            int shown = 0;
            for (int kind = 0; kind < Goals.Length; kind++)
            {
                if (Goals[kind] > 0)
                {
                    // Eight icons a row: the tenth shown (shown 9) sits at (140, 100).
                    Vector2 position = new Vector2(40 + (shown % 8) * 100, 40 + (shown / 8) * 60);
                    SpriteManager.RenderMiniSprite(kind + 5, position);
                    ScreenTextManager.RenderText("x " + Goals[kind], position + new Vector2(25, -10), Color.Blue);
                    shown++;
                }
            }
        }
    }
}
