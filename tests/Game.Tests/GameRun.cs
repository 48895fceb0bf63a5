using System;
using System.Collections.Generic;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>The game as the start runs it, on a fresh data folder, driven by typed commands.</summary>
    public sealed class GameRun : IDisposable
    {
        public readonly string DataFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        public readonly List<string> Errors = new List<string>();
        readonly StringWriter _output = new StringWriter();
        readonly Commands _commands;

        public GameRun()
        {
            Application.logMessageReceived += Record;
            Program.Start(DataFolder);
            _commands = new Commands(_output);
        }

        /// <summary>Runs typed commands and returns what they printed.</summary>
        public string Do(params string[] commands)
        {
            _output.GetStringBuilder().Clear();
            foreach (var command in commands) _commands.Run(command);
            return _output.ToString();
        }

        /// <summary>Runs frames until the scene is active, at most the given number.</summary>
        public void RunUntilScene(string scene, int maxFrames = 1000)
        {
            for (int i = 0; i < maxFrames && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != scene; i++) Engine.Step();
            Assert.Equal(scene, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }

        void Record(string condition, string stackTrace, LogType type)
        {
            if (type == LogType.Error || type == LogType.Exception) Errors.Add(condition);
        }

        public void Dispose()
        {
            Application.logMessageReceived -= Record;
            if (Directory.Exists(DataFolder)) Directory.Delete(DataFolder, true);
        }
    }
}
