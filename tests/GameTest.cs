using System;
using System.Collections.Generic;
using System.IO;
using EVRIRA;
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
        protected GameTest()
        {
            StorageDevice.Folder = Path.Combine(Path.GetTempPath(), "EVRIRA.Tests", Guid.NewGuid().ToString());
            Guide.IsTrialMode = true;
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
            if (ParticleManager.PartList[0] != null)
                GameState.WipeLevel();
        }

        //runs the script; after each of its steps, check gets the step's number
        protected static void Play(Action<int> check, params string[] script)
        {
            //not disposed: MonoGame shuts OpenAL down with a disposed game and can't start it again in this process
            ScriptedGame game = new ScriptedGame(ScriptedGame.Parse(script));
            game.AfterStep = check;
            game.Run();
        }
    }
}
