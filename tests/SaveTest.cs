/*
 * Checks that a paid game's save is read back and that a vanished storage folder is replaced,
 * within the folder the GameTest constructor chose.
 */
using System.IO;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using Xunit;

namespace EVRIRA.Tests
{
    public class SaveTest : GameTest
    {
        [Fact]
        public void PaidProgressOptionsAndCatchesAreReadBackAtTheNextStart()
        {
            Guide.IsTrialMode = false;
            SaveData.PlaySounds = false;
            SaveData.Scale = 0.5;
            Play(step =>
            {
                if (step == 6)
                    DropAllInTheChute();
            }, Then("1", "5"));
            // SaveData goes back to its first values here, so the asserts can pass only if signing
            // in reads the save.
            NewStart();
            Play(null, "2 A", "2");
            Assert.Equal(2, SaveData.LevelCleared);
            Assert.False(SaveData.PlaySounds);
            Assert.Equal(0.5, SaveData.Scale);
            Assert.Equal(1, SaveData.ObjectCatches[0]);
        }

        [Fact]
        public void WhenTheDeviceGoesAwayAnotherIsChosen()
        {
            Play(step =>
            {
                // Deleting the folder makes IsConnected false; the StorageDevice constructor
                // creates it again.
                if (step == 1)
                    Directory.Delete(StorageDevice.Folder, true);
            }, "2 A", "2", "2");
            Assert.True(Directory.Exists(StorageDevice.Folder));
        }
    }
}
