/*
 * Plays the end of a level through GameTest's ToLevel script and checks what winning, losing, the
 * trial's buy screen and the last level's credits leave in SaveData and GameState. ToLevel's six
 * steps are numbered 0 to 5, so the first step given to Then is step 6.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework.Storage;
using Xunit;

namespace EVRIRA.Tests
{
    public class LevelTest : GameTest
    {
        [Fact]
        public void CatchingEveryToyWinsOpensTheNextLevelAndAPlaysIt()
        {
            // After step 6, one frame into the level, every toy is moved into the chute, and the
            // test expects step 7's five frames to be enough for the win and its end screen.
            Play(step =>
            {
                if (step == 6)
                    DropAllInTheChute();
                if (step == 7)
                    Assert.True(GameState.ShowEndScreen && GameState.currentLevel.Won);
            }, Then("1", "5", "1 A", "2"));
            Assert.Equal(2, SaveData.LevelCleared);
            // The toys at index 0 and 1 are each expected to be counted once.
            Assert.Equal(new[] { 1, 1 }, new[] { SaveData.ObjectCatches[0], SaveData.ObjectCatches[1] });
            Assert.Equal(2, GameState.LevelNumber);
            Assert.False(GameState.ShowEndScreen);
            // A save would land under the device folder, in the container named EVRIRA.
            Assert.False(File.Exists(Path.Combine(StorageDevice.Folder, "EVRIRA", "SaveData.txt")));//in trial, nothing is saved
        }

        [Fact]
        public void TheTimerRunningOutLosesAndAPlaysTheLevelAgain()
        {
            // The constructor's three minutes are cut to two seconds, and the test expects the
            // timer to run out during step 6's 70 frames.
            GameState.TimerLength = TimeSpan.FromSeconds(2);
            bool lost = false;
            Play(step => lost |= step == 6 && GameState.ShowEndScreen && !GameState.currentLevel.Won, Then("70", "1 A", "2"));
            Assert.True(lost);
            Assert.Equal(1, GameState.LevelNumber);
            Assert.Equal(1, SaveData.LevelCleared);
            Assert.False(GameState.ShowEndScreen);
        }

        [Fact]
        public void InTrialWinningLevelFiveShowsTheBuyScreenAndProgressStops()
        {
            // Level 5 is open and already chosen, so ToLevel's last A starts it.
            SaveData.LevelCleared = 5;
            MenuState.CurrentLevelSelection = 5;
            bool buyScreen = false;
            // Step 8 presses A and step 9 waits; then step 10 presses B and step 11 waits, which
            // is expected to leave for the menu.
            Play(step =>
            {
                if (step == 6)
                    DropAllInTheChute();
                buyScreen |= step == 8 && GameState.ShowEndScreen && GameState.LevelNumber == 5;//A plays no next level from it
            }, Then("1", "5", "1 A", "2", "1 B", "2"));
            Assert.True(buyScreen);
            Assert.Equal(5, SaveData.LevelCleared);
            Assert.Equal(Game1.State.Menu, Game1.CurrentGameState);
        }

        [Fact]
        public void WinningLevelThirtyShowsTheCreditsThenStartReturnsToTheMenu()
        {
            // Set after the constructor's reset to trial, so winning level 30 counts as paid.
            Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode = false;
            SaveData.LevelCleared = 30;
            MenuState.CurrentLevelSelection = 30;
            Play(step =>
            {
                if (step == 6)
                    DropAllInTheChute();
            }, Then("1", "5", "1 A", "2", "1 Start", "2"));
            Assert.True(SaveData.Finished);
            Assert.Equal(30, GameState.LevelNumber);
            Assert.Equal(Game1.State.Menu, Game1.CurrentGameState);
        }
    }
}
