// The start: does the engine's part (builds the scenes in code, runs frames, passes on taps and
// button presses) and reads commands, one a line, from standard input or from a file.
using System;
using System.IO;
using System.Linq;

namespace FarmStart
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            bool online = args.Contains("--online");
            bool editLevels = args.Contains("--edit-levels");
            string file = args.FirstOrDefault(a => !a.StartsWith("--"));
            TextReader input = file != null ? new StreamReader(file) : Console.In;
            Host.Boot(online, editLevels);
            Commands commands = new Commands(Console.Out);
            string line;
            while ((line = input.ReadLine()) != null)
            {
                commands.Run(line);
            }
            return 0;
        }
    }
}
