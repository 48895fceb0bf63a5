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

        public static bool isPlaying { get { return true; } }

        public static void Quit() { Engine.QuitRequested = true; }

        internal static void RaiseLog(string text, LogType type) { logMessageReceived?.Invoke(text, string.Empty, type); }
    }
}
