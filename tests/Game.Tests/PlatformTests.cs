/*
 * Checks platform services and combat audio, mostly through the Unity log lines they write. Logged
 * hooks Application.logMessageReceived for the length of an action and returns the messages, so a
 * test can assert on the analytics or crash-reporting line. DemoLevel and Round1 provide a running
 * combat level. The tests then drive CombatController, the options menu or the Kobold Den directly
 * and read AudioController's sources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Example;
using SolroRel;
using SolroRel.Combat;
using SolroRel.DiceSystem;
using SolroRel.GameStates;
using SolroRel.SFX;
using SolroRel.TurnOrderSystem;
using SolroRel.Units;
using ThirdPartyIntegration;
using ThirdPartyIntegration.Generic;
using ThirdPartyIntegration.Steam;
using UnityEngine;
using Xunit;
using static Game.Tests.GameRun;

namespace Game.Tests
{
    /// <summary>Analytics, achievements and sign-in, crash reporting, and the combat's music and sounds.</summary>
    public class PlatformTests
    {
        /// <summary>The log lines written while the action runs.</summary>
        static List<string> Logged(Action run)
        {
            var lines = new List<string>();
            // Only the message is kept; the stack trace and log type are dropped.
            Application.LogCallback record = (message, trace, type) => lines.Add(message);
            Application.logMessageReceived += record;
            try { run(); }
            finally { Application.logMessageReceived -= record; }
            return lines;
        }

        [Fact]
        public void TheSplashStartsCrashReportingAsTheGameStarts()
        {
            // One frame of a new GameRun is enough for the crash-reporting line to be logged.
            var log = Logged(() => { using (var game = new GameRun()) game.Do("frames 1"); });
            Assert.Contains("Crash reporting is not connected (project YOUR_CRASH_REPORTING_PROJECT_ID, version 1.1.1).", log);
        }

        [Fact]
        public void WinningATileSendsOneTileCompleteEvent()
        {
            using (var game = DemoLevel())
            {
                var log = Logged(() =>
                {
                    // Each Consul unit takes damage equal to its current health, so all of them
                    // drop to 0. The 180 frames then let the tile's win play out.
                    foreach (var unit in UnitController.GetUnitsOfAllegiance(Allegiance.Consul))
                        CombatController.AddDirectAction(null, unit, new DirectActionData("Test", -unit.CurrentHealth));
                    CombatController.RunCombatQueue(null);
                    game.Do("frames 180");
                });
                // Only lines starting with "Analytics event" are compared, and exactly one
                // TileComplete event must be among them.
                Assert.Equal(new[] { "Analytics event TileComplete: LevelName=The Old Mill, Difficulty=Normal, TileIndex=0" },
                    log.Where(line => line.StartsWith("Analytics event")));
            }
        }

        [Fact]
        public void TheMainMenuStartsTheAchievementsForTheGenericUserWhenNoSteamClientRuns()
        {
            using (var game = new GameRun())
            {
                game.RunUntilScene(Scenes.MainMenu);
                Assert.True(ThirdPartyManager.Instance.Loaded);
                Assert.IsType<GenericLocalUser>(UnityEngine.Object.FindObjectOfType<PlatformManager>().localUser);
                bool? steamSignedIn = null;
                // Authenticate reports through its callback. Assert.False also fails on null, so
                // the callback must have run and passed false.
                new SteamLocalUser().Authenticate(signedIn => steamSignedIn = signedIn);
                Assert.False(steamSignedIn);
                Assert.Empty(game.Errors);
            }
        }

        [Fact]
        public void TheCombatMusicIsTheTilesAndFollowsTheOptionsMusicVolumeAtOnce()
        {
            using (var game = DemoLevel())
            {
                var music = AudioController.Instance.musicLoopAudioSource;
                Assert.True(music.isPlaying);
                Assert.Equal("Farm Formation Loop", music.clip.name);
                game.Do("click Canvas/Top Bar/Options", "frames 1", "mouse 480 280", "click Options Menu(Clone)/Sound/Music Volume");
                // The volume must equal 0.8 × 0.7 = 0.56 to 3 decimal places, right after the
                // click and with no confirm.
                Assert.Equal(0.8f * 0.7f, music.volume, 3);
            }
        }

        [Fact]
        public void TheKoboldDenSoundsAsItGainsPowerAndTheCutterItCallsAsItSpawns()
        {
            // Round1 waits for a human turn with the den at 0 darkness power, so the first gain
            // starts from empty.
            using (var game = Round1(() => TurnOrder.IsHumanTurn && Den.DarknessPower == 0))
            {
                var den = Den;
                var sounds = AudioController.Instance.sfxAudioSource;

                // A Skull face makes the den gain power, and SkullX2 afterwards leads to a Kobold
                // Cutter spawn. Each result is checked by the last one-shot the SFX source played.
                den.AssignActionDice(ActionDiceFace.Skull);
                den.Activate();
                CombatController.RunCombatQueue(delegate { });
                game.Do("frames 60");
                Assert.Equal("Kobold Den Gain Power", sounds.lastOneShot.name);

                den.AssignActionDice(ActionDiceFace.SkullX2);
                den.Activate();
                CombatController.RunCombatQueue(delegate { });
                game.Do("frames 200");
                Assert.Equal("Kobold Cutter Spawn", sounds.lastOneShot.name);
            }
        }
    }
}
