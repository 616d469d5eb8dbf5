// The stand-in pad's launcher: the real game, played from a script of pad inputs.
// Each line "N input..." holds those inputs for N frames (none named: nothing held); an input is a button
// (A, B, X, Y, Back, Start, LeftShoulder, RightShoulder, DPadUp, ...) or an axis with its value (LeftX=-1, LeftTrigger=1).
// "shot FILE.png" saves what the window shows after one more frame of the same inputs; blank lines and lines from # on are skipped; at the end the game exits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using EVRIRA;

namespace StandInPad
{
    public class Step
    {
        public int Frames;
        public List<string> Buttons = new List<string>();
        public Dictionary<string, float> Axes = new Dictionary<string, float>();
        public string Shot;
    }

    public class ScriptedGame : Game1
    {
        List<Step> Steps;
        int Current = -1;
        int FramesLeft = 0;
        string Shot;
        VirtualPad Pad;

        //called with each step's number once its frames have run
        public Action<int> AfterStep;

        public ScriptedGame(List<Step> steps)
        {
            Steps = steps;
            Pad = new VirtualPad();
        }

        public static List<Step> Parse(string[] lines)
        {
            List<Step> steps = new List<Step>();
            for (int n = 0; n < lines.Length; n++)
            {
                string[] words = lines[n].Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;
                Step step = new Step();
                bool read;
                if (words[0] == "shot")
                {
                    //a shot takes one frame, holding what the step before held
                    step.Frames = 1;
                    step.Shot = words.Length == 2 ? words[1] : null;
                    read = step.Shot != null;
                    if (steps.Count > 0)
                    {
                        step.Buttons = steps[steps.Count - 1].Buttons;
                        step.Axes = steps[steps.Count - 1].Axes;
                    }
                }
                else
                    read = int.TryParse(words[0], out step.Frames) && step.Frames >= 0;
                for (int w = 1; w < words.Length && read && step.Shot == null; w++)
                {
                    string[] axis = words[w].Split('=');
                    float value;
                    if (axis.Length == 2 && VirtualPad.Axes.Contains(axis[0]) && float.TryParse(axis[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                        step.Axes[axis[0]] = value;
                    else if (VirtualPad.Buttons.Contains(words[w]))
                        step.Buttons.Add(words[w]);
                    else
                        read = false;
                }
                if (!read)
                    throw new FormatException("script line " + (n + 1) + " can't be read: " + lines[n]);
                steps.Add(step);
            }
            return steps;
        }

        protected override void Update(GameTime gameTime)
        {
            if (Shot != null && FramesLeft == 0)
                return;//the shot's frame has run: no more until it is drawn
            while (FramesLeft == 0)
            {
                if (Current >= 0 && AfterStep != null)
                    AfterStep(Current);
                if (++Current == Steps.Count)
                {
                    Exit();
                    return;
                }
                if (Steps[Current].Shot != null)
                    Shot = Steps[Current].Shot;
                FramesLeft = Steps[Current].Frames;
                Pad.Set(Steps[Current].Buttons, Steps[Current].Axes);
            }
            FramesLeft--;
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            if (Shot == null)
                return;
            int width = GraphicsDevice.PresentationParameters.BackBufferWidth;
            int height = GraphicsDevice.PresentationParameters.BackBufferHeight;
            Color[] pixels = new Color[width * height];
            GraphicsDevice.GetBackBufferData(pixels);
            using (Texture2D picture = new Texture2D(GraphicsDevice, width, height))
            using (FileStream file = File.Create(Shot))
            {
                picture.SetData(pixels);
                picture.SaveAsPng(file, width, height);
            }
            Shot = null;
        }

        protected override void EndRun()
        {
            Pad.Dispose();
            base.EndRun();
        }
    }
}
