/*
 * keeps sound, scale and progress settings in static fields shared across the program
 */
namespace EVRIRA
{
    public static class SaveData
    {
        public static bool PlaySounds = true;
        public static int LevelCleared = 1;
        public static bool Finished = false;
        public static double Scale = 0.8;
        /// <summary>
        /// 31 counters, each zero at start
        /// </summary>
        public static int[] ObjectCatches = new int[31];
    }
}
