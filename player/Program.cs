// The player: starts the game headless and runs typed commands, one a line, from standard input
// or from a file given as argument (see Commands.Help).
//
// Data folder (PlayerPrefs.json and the saved ball-mode run): `--data DIR`, else the environment
// variable PLAYER_DATA, else ./playerdata. `--seed N` makes the game's random draws repeat.
using System;
using System.IO;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string data = Environment.GetEnvironmentVariable("PLAYER_DATA") ?? "playerdata", file = null;
            int? seed = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
                else if (args[i] == "--seed" && i + 1 < args.Length) seed = int.Parse(args[++i]);
                else if (args[i] == "--help" || args[i] == "-h")
                {
                    Console.WriteLine("usage: player [--data DIR] [--seed N] [COMMAND-FILE]\n" + Commands.Help);
                    return 0;
                }
                else file = args[i];
            }
            Directory.CreateDirectory(data);
            Game.Boot(Path.GetFullPath(data), seed);
            // Commands read from a file or a pipe are echoed, so the output reads as a transcript.
            bool echo = file != null || Console.IsInputRedirected;
            using (var input = file != null ? File.OpenText(file) : Console.In)
            {
                string line;
                while ((line = input.ReadLine()) != null)
                {
                    if (echo && line.Trim().Length > 0) Console.WriteLine("> " + line.Trim());
                    if (!Commands.Run(line, Console.Out)) break;
                }
            }
            return 0;
        }
    }
}
