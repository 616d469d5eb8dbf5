using System;
using System.Collections.Generic;
using System.IO;

namespace StandInPad
{
    public static class Program
    {
        static int Main(string[] args)
        {
            List<Step> steps;
            try
            {
                steps = ScriptedGame.Parse(File.ReadAllLines(args[0]));
            }
            catch (FormatException e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
            using (ScriptedGame game = new ScriptedGame(steps))
                game.Run();
            return 0;
        }
    }
}
