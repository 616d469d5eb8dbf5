/*
 * Checks the start of the program: splash to title to main menu with pad one signed in, that each
 * sound cue plays, and that Quit ends the run.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace EVRIRA.Tests
{
    public class StartTest : GameTest
    {
        [Fact]
        public void SplashThenTitleThenASignsInAndOpensTheMainMenu()
        {
            MenuState.CurrentGameState = MenuState.MState.Splash;
            List<MenuState.MState> states = new List<MenuState.MState>();
            Play(step => states.Add(MenuState.CurrentGameState), "600", "120", "2 A", "2");
            Assert.Equal(new[] { MenuState.MState.Splash, MenuState.MState.PlayerSelection, MenuState.MState.Main, MenuState.MState.Main }, states);
            // The virtual pad is player one's pad, so sign-in adds a gamer at that index.
            Assert.NotNull(Gamer.SignedInGamers[PlayerIndex.One]);
            Assert.True(MenuState.HaveDevice);
        }

        [Fact]
        public void EveryCueTheGamePlaysIsInTheSoundBanks()
        {
            string[] cues = { "Bee", "Love", "Dragon", "cat", "Unicorn", "pony", "solder", "pirateteddy", "elephant", "dog", "cutedinoroar",
                "pengu", "cow", "rhino", "ladybug", "rabbit", "Griaffe", "flamingo", "seal", "platapus", "fox", "robot", "hippo", "pig", "sheep",
                "octopus", "doll", "chicken", "lion", "snail", "Lose", "Win", "buyme 2", "Music", "Play", "Gallery", "options", "quit" };
            List<string> silent = new List<string>();
            // Checked after one frame has run; each cue whose returned sound is not playing is
            // collected.
            Play(step => silent.AddRange(cues.Where(cue => !SoundManager.Play(cue).IsPlaying)), "1");
            Assert.Empty(silent);
        }

        [Fact]
        public void QuitEndsTheProgram()
        {
            List<int> steps = new List<int>();
            // From choice 0, DPadUp is expected to reach choice 3. Step 5 is never reported
            // because AfterStep runs only once a step's frames are done, and the game exits during
            // those 100 frames.
            Play(steps.Add, "2 A", "20", "1 DPadUp", "20", "1 A", "100");
            Assert.Equal(3, MenuState.MenuChoice);
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, steps);
        }
    }
}
