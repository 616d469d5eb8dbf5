/*
 * Drives the title menus with short scripts and checks MenuState, SaveData and GameState
 * afterwards. Where a test calls Play twice, it relies on the second run carrying on from the
 * first, since these states are static and NewStart is not called between the runs.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace EVRIRA.Tests
{
    public class MenuTest : GameTest
    {
        [Fact]
        public void LevelSelectStartsOnlyAnOpenLevelAndBGoesBack()
        {
            // A signs in, A opens the level select, DPadRight moves to level 2, and the last A is
            // expected to do nothing because LevelCleared is still 1.
            Play(null, "2 A", "20", "1 A", "20", "1 DPadRight", "20", "1 A", "20");
            Assert.Equal(2, MenuState.CurrentLevelSelection);
            Assert.Equal(Game1.State.Menu, Game1.CurrentGameState);//level 2 is closed
            // This run starts in the level select, where B is expected to return to the main menu
            // and set the selection back to 1.
            Play(null, "1 B", "20");
            Assert.Equal(MenuState.MState.Main, MenuState.CurrentGameState);
            Assert.Equal(1, MenuState.CurrentLevelSelection);
        }

        [Fact]
        public void StartPausesAndBackInPauseReturnsToTheMenu()
        {
            bool paused = false;
            Play(step => paused |= step == 7 && GameState.Paused, Then("1 Start", "20", "1 Back", "2"));
            Assert.True(paused);
            Assert.Equal(Game1.State.Menu, Game1.CurrentGameState);
            Assert.False(GameState.Paused);
        }

        [Fact]
        public void GalleryBrowsesTheThirtyOneToys()
        {
            // The second main menu entry opens the gallery; DPadLeft at position 0 is expected to
            // stay there, since two DPadRight presses then reach exactly 2.
            Play(null, "2 A", "20", "1 DPadDown", "20", "1 A", "20", "1 DPadLeft", "20", "1 DPadRight", "20", "1 DPadRight", "20");
            Assert.Equal(MenuState.MState.Gallery, MenuState.CurrentGameState);
            Assert.Equal(2, MenuState.GalleryPosition);
            // Holding right for 600 frames is expected to stop at 30, the last of 31 positions.
            Play(null, "600 DPadRight");
            Assert.Equal(30, MenuState.GalleryPosition);
        }

        [Fact]
        public void OptionsTurnTheSoundOffAndGrowThePictureUpToFullSize()
        {
            // The third entry opens options, A turns the sound off, and holding Y grows Scale from
            // 0.8 until it stops at about 1.0.
            Play(null, "2 A", "20", "1 DPadDown", "20", "1 DPadDown", "20", "1 A", "20", "1 A", "20", "300 Y");
            Assert.False(SaveData.PlaySounds);
            Assert.InRange(SaveData.Scale, 1.0, 1.003);
            // From 1.0, landing between 0.69 and 0.71 after 100 frames of X means about 0.003 a
            // frame; B then leaves options.
            Play(null, "100 X", "1 B", "2");
            Assert.InRange(SaveData.Scale, 0.69, 0.71);
            Assert.Equal(MenuState.MState.Main, MenuState.CurrentGameState);
        }

        [Fact]
        public void TheEditorSavesLevelXmlInTheFormOfTheLevelFiles()
        {
            GameState.ISXBOX = false;
            // LeftY=-1 is the stick pushed down, as VirtualPad flips y for SDL, so the cursor is
            // moved right and down before A and Y.
            Play(null, Then("1 X", "2", "1 RightShoulder", "20", "20 LeftX=1 LeftY=-1", "1 A", "20", "1 Y"));
            Assert.True(GameState.Editor);
            string saved = File.ReadAllText("LEVEL.XML");
            File.Delete("LEVEL.XML");
            // A cursor at (352.7, 410.2) gives the entry "1 352 410 0|", as the casts cut off the
            // fractions.
            string entry = "1 " + (int)GameState.EditorCursor.X + " " + (int)GameState.EditorCursor.Y + " 0|";
            Assert.Contains(">" + entry + "<", saved);
            // Every Asset element's text is emptied before comparing, so only that text may differ
            // from level 0's file; the path is relative to the test's working directory.
            Assert.Equal(File.ReadAllText("../../../../src/Content/Levels/0.xml"), Regex.Replace(saved, ">[^<]+</Asset>", "></Asset>"));
        }
    }
}
