using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DifficultySetting;
using Example;
using LevelData;
using Meta.MetaInformation;
using SolroRel;
using SolroRel.Adventures;
using SolroRel.GameStates;
using SolroRel.GridSystem;
using SolroRel.SceneTransitions;
using SolroRel.TurnOrderSystem;
using SolroRel.Units;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>The game as the start runs it, on a fresh data folder, driven by typed commands.</summary>
    public sealed class GameRun : IDisposable
    {
        /// <summary>
        /// Each run gets a new folder under the temp path, named with a hyphenless Guid and deleted
        /// by Dispose.
        /// </summary>
        public readonly string DataFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        public readonly List<string> Errors = new List<string>();
        public readonly List<string> Warnings = new List<string>();
        readonly StringWriter _output = new StringWriter();
        readonly Commands _commands;

        public GameRun()
        {
            // Subscribed before the start so errors logged while starting are recorded. The
            // handler is static Unity state, which is one reason the assembly attribute above runs
            // the tests one at a time.
            Application.logMessageReceived += Record;
            // Cleared before Program.Start, so the start makes new instances instead of reusing
            // the last run's.
            ForgetSingletons();
            Program.Start(DataFolder);
            _commands = new Commands(_output);
        }

        /// <summary>Runs typed commands and returns what they printed.</summary>
        public string Do(params string[] commands)
        {
            // Cleared first, so the result holds only this call's output.
            _output.GetStringBuilder().Clear();
            foreach (var command in commands) _commands.Run(command);
            return _output.ToString();
        }

        /// <summary>The game's plain singletons outlive a start; each run begins as a new process would.</summary>
        static void ForgetSingletons()
        {
            // Only types in the assembly of DataStorage.Profile are searched. Static fields belong
            // to each closed generic type, so _instance is cleared on every Singleton<T> in a
            // type's base chain. Open generic types are skipped, since their fields can't be set.
            foreach (var type in typeof(DataStorage.Profile).Assembly.GetTypes())
                for (var t = type.BaseType; t != null; t = t.BaseType)
                    if (t.IsGenericType && !t.ContainsGenericParameters && t.GetGenericTypeDefinition() == typeof(ReusableScripts.Generic.Singleton<>))
                        t.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>From the start, through the main menu's load screen, into the guild hall with a profile.</summary>
        public void EnterGuildHall(int profile = 1, string slot = "New Game")
        {
            RunUntilScene(Scenes.MainMenu);
            Do("click Canvas/Load", "click Canvas/Load Screen(Clone)/Profiles/Profile Button(Clone)#" + profile, "click Canvas/Load Screen(Clone)/Save Slots/" + slot);
            RunUntilScene(Scenes.GuildHall);
        }

        /// <summary>From the start, through the main menu's first demo level (The Old Mill, Normal), into its first tile.</summary>
        public void EnterDemoLevel()
        {
            RunUntilScene(Scenes.MainMenu);
            Do("click Canvas/Demo Levels/Demo Level(Clone)");
            RunUntilScene(Scenes.Game);
        }

        /// <summary>The demo level at its first tile, Mill Road, on the hero formation, once the objectives are set up.</summary>
        public static GameRun DemoLevel()
        {
            var game = new GameRun();
            game.EnterDemoLevel();
            game.Do("frames 30");
            return game;
        }

        /// <summary>From the guild hall, as the quest slip's Ready does: The Old Mill with the unlocked heroes, to its first tile's loading screen.</summary>
        public void StartOldMill()
        {
            var adventure = new GameObject("Adventure Manager").AddComponent<AdventureManager>();
            // Uses the first difficulty in the registry and sends every available hero.
            adventure.BeginNewAdventure((LevelData.LevelData)LevelDataRegistry.Instance.GetLevelData(Ids.OldMill),
                MetaInformation.Instance.AvailableHeroes.Select(h => h.HeroSendInformation).ToList(), DifficultySettingsRegistry.Instance.Difficulties.First());
            // Stops once the loading scene is active, before the tile's game scene.
            SceneTransition.LoadGameScene(adventure.CurrentTileData.SceneName);
            RunUntilScene(Scenes.Loading);
        }

        /// <summary>
        /// Round 1 of the demo level's first tile once its first unit is active, on the first seed that gives the
        /// wanted first turn (by default the heroes').
        /// </summary>
        public static GameRun Round1(Func<bool> firstTurn = null)
        {
            // Each seed gets a fresh run, and runs that give the wrong first turn are disposed.
            // After 50 seeds it throws.
            for (int seed = 1; seed <= 50; seed++)
            {
                var game = new GameRun();
                // Seeded before the level is entered, so every roll from there on follows from the
                // seed.
                UnityEngine.Random.InitState(seed);
                game.EnterDemoLevel();
                game.Do("frames 5", "click Canvas/Hero Formation/Ready", "frames 240", "click Canvas/Dice Assignment/Dice Assignment Panel(Clone)/Auto Assign");
                // Runs at most 200 more frames, until the primary action phase has an active unit.
                for (int i = 0; i < 200 && (GameController.CurrentGameStateID != GameStateID.PrimaryActionPhase || Active == null); i++) Engine.Step();
                Assert.NotNull(Active);
                // With no test given, a turn that is not the AI's is wanted.
                if (firstTurn == null ? !TurnOrder.IsAITurn : firstTurn()) return game;
                game.Dispose();
            }
            throw new InvalidOperationException("no seed gives the wanted first turn");
        }

        /// <summary>Mill Road's spawner, the Kobold Den.</summary>
        public static SpawnPoint Den { get { return (SpawnPoint)SpawnPointController.GetSpawnPoints().Single(); } }

        /// <summary>The unit whose activation runs, if any.</summary>
        public static IUnitScript Active { get { return ActivationController.Instance == null ? null : ActivationController.Instance.ActiveUnit; } }

        /// <summary>Moves a unit to a square as the physical effects do.</summary>
        public static void Place(IUnitScript unit, int x, int y)
        {
            var square = DungeonController.GetSquareScript(x, y);
            // The unit must already stand on a square. The old square is cleared before the new
            // one is occupied.
            unit.CurrentSquare.ClearOccupation();
            square.Occupy(unit);
            unit.SetSquare(square);
            unit.SetPosition(square.WorldPos);
        }

        /// <summary>Runs one frame, then frames until the scene is active, at most the given number.</summary>
        public void RunUntilScene(string scene, int maxFrames = 1000)
        {
            int frames = 0;
            // At least one frame always runs, even if the scene is already active. At most
            // maxFrames run, 1000 by default.
            do Engine.Step();
            while (++frames < maxFrames && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != scene);
            // Fails the test if the scene never became active.
            Assert.Equal(scene, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }

        void Record(string condition, string stackTrace, LogType type)
        {
            // Exceptions count as errors. Asserts and plain logs are not recorded.
            if (type == LogType.Error || type == LogType.Exception) Errors.Add(condition);
            if (type == LogType.Warning) Warnings.Add(condition);
        }

        public void Dispose()
        {
            // Unsubscribed so the next run's logs don't land here. The folder is deleted with
            // everything in it.
            Application.logMessageReceived -= Record;
            if (Directory.Exists(DataFolder)) Directory.Delete(DataFolder, true);
        }
    }
}
