using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using EVRIRA;
using FarseerGames.FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using StandInPad;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EVRIRA.Tests
{
    //plays the real game through the stand-in pad; each test starts on the title, with a fresh storage device
    public abstract class GameTest
    {
        /// <summary>
        /// Each test resets the static game state shared by every game in this process, which is
        /// also why tests run one at a time.
        /// </summary>
        protected GameTest()
        {
            // A new folder per test, so nothing saved by an earlier test is read back.
            StorageDevice.Folder = Path.Combine(Path.GetTempPath(), "EVRIRA.Tests", Guid.NewGuid().ToString());
            Guide.IsTrialMode = true;
            GameState.ISXBOX = true;
            GameState.TimerLength = new TimeSpan(0, 3, 0);
            NewStart();
        }

        //what a new start of the program has: SaveData's first values, and the title
        protected static void NewStart()
        {
            SaveData.PlaySounds = true;
            SaveData.LevelCleared = 1;
            SaveData.Finished = false;
            SaveData.Scale = 0.8;
            SaveData.ObjectCatches = new int[31];
            Game1.CurrentGameState = Game1.State.Menu;
            Game1.QuitGame = false;
            MenuState.CurrentGameState = MenuState.MState.PlayerSelection;
            MenuState.HaveDevice = false;
            MenuState.MenuChoice = 0;
            MenuState.CurrentLevelSelection = 1;
            MenuState.GalleryPosition = 0;
            GameState.ShowEndScreen = false;
            GameState.Editor = false;
            GameState.Paused = false;
            // A level left loaded by an earlier test is wiped; this is skipped while PartList[0]
            // is null.
            if (ParticleManager.PartList[0] != null)
                GameState.WipeLevel();
        }

        //from the title: A signs in and opens the main menu, A opens the level select, A starts the level chosen there
        protected static readonly string[] ToLevel = { "2 A", "20", "1 A", "20", "1 A", "2" };

        /// <summary>
        /// The script runs after ToLevel's six steps, so check sees the script's first line as step
        /// 6.
        /// </summary>
        protected static string[] Then(params string[] script)
        {
            List<string> all = new List<string>(ToLevel);
            all.AddRange(script);
            return all.ToArray();
        }

        //the toys of the level being played
        protected static List<Body> Toys
        {
            // Read by reflection: renaming or retyping GameState's private BodyList fails here at
            // run time, not at compile time.
            get { return (List<Body>)typeof(GameState).GetField("BodyList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }
        }

        protected static void DropAllInTheChute()
        {
            // Only positions move; velocities and rotations stay as they were.
            foreach (Body toy in Toys)
                toy.Position = new Vector2(150, 640);
        }

        static List<ScriptedGame> Played = new List<ScriptedGame>();

        //runs the script; after each of its steps, check gets the step's number
        protected static void Play(Action<int> check, params string[] script)
        {
            //kept, never disposed: MonoGame shuts OpenAL down with a disposed game and can't start it again in this process,
            //and its graphics resources, once finalized, wait on the thread that runs the next game
            ScriptedGame game = new ScriptedGame(ScriptedGame.Parse(script));
            Played.Add(game);
            game.AfterStep = check;
            game.Run();
        }
    }
}
