using System.Collections.Generic;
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
            Assert.NotNull(Gamer.SignedInGamers[PlayerIndex.One]);
            Assert.True(MenuState.HaveDevice);
        }

        [Fact]
        public void QuitEndsTheProgram()
        {
            List<int> steps = new List<int>();
            Play(steps.Add, "2 A", "20", "1 DPadUp", "20", "1 A", "100");
            Assert.Equal(3, MenuState.MenuChoice);
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, steps);
        }
    }
}
