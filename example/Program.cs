using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    /// <summary>
    /// The start: it does what Unity's player does for the game's scripts. It registers the scenes, loads the first one,
    /// then runs frames and reads typed commands between them.
    /// </summary>
    public static class Program
    {
        const string Usage = "usage: Example [--data DIR] [--script FILE]";

        public static int Main(string[] args)
        {
            string data = null, script = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
                else if (args[i] == "--script" && i + 1 < args.Length) script = args[++i];
                else
                {
                    Console.Error.WriteLine(Usage);
                    return 2;
                }
            }
            Start(data);
            var commands = new Commands(Console.Out);
            using (var input = script == null ? Console.In : new StreamReader(script))
            {
                string line;
                while (!Engine.QuitRequested && (line = input.ReadLine()) != null) commands.Run(line);
            }
            return 0;
        }

        /// <summary>Starts the player on the splash screen, saving into the data folder (else a folder under the user's home).</summary>
        public static void Start(string dataFolder)
        {
            Engine.Reset();
            if (dataFolder != null) Application.persistentDataPath = Path.GetFullPath(dataFolder);
            Directory.CreateDirectory(Application.persistentDataPath);
            Scenes.Register();
            SceneManager.LoadScene(Scenes.Splash);
            Engine.Step();
        }
    }
}
