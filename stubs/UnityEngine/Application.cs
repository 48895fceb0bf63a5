// Stand-in for UnityEngine.Application: the data folders that the start chooses, Quit and the log event.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        /// <summary>The folder that saves and settings are written to; the start sets it.</summary>
        public static string persistentDataPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "SolroRel");

        /// <summary>The game's folder of assets: the checkout's src/ unless the start sets it.</summary>
        public static string dataPath { get; set; } = FindSourceFolder();

        public static bool isPlaying { get { return true; } }

        public static void Quit() { Engine.QuitRequested = true; }

        static string FindSourceFolder()
        {
            for (var folder = new DirectoryInfo(AppContext.BaseDirectory); folder != null; folder = folder.Parent)
                if (File.Exists(Path.Combine(folder.FullName, "src", "Game.csproj"))) return Path.Combine(folder.FullName, "src");
            return Directory.GetCurrentDirectory();
        }

        internal static void RaiseLog(string text, LogType type) { logMessageReceived?.Invoke(text, string.Empty, type); }
    }
}
