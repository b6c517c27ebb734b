// Starts the game in src/ on the stand-in engine: names the data folder, builds the launch scene and
// runs the typed lines from standard input (see Commands) until quit or the end of input.
using System;
using System.IO;

namespace Launcher
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string dataFolder = Path.GetFullPath(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_DATA") ?? "launcher-data");
            Console.WriteLine("data folder: " + dataFolder);
            LaunchScene.Build(dataFolder);
            Commands.Tick(0.1f);

            string line;
            while ((line = Console.ReadLine()) != null && Commands.Run(line, Console.Out))
            {
            }
            return 0;
        }
    }
}
