/*
 * Covers start-up: the splash scene shows and fades its logos before the main menu loads, the
 * splash component logs an error and moves on when it has no logos, and the player settings file
 * is written with default values on a first run.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Example;
using SplashScreen;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void SplashFadesItsLogosThenLoadsTheMainMenu()
        {
            using (var game = new GameRun())
            {
                Assert.Contains("[image Studio Logo", game.Do("frames 30", "show"));
                // At 330 frames the splash is still active; by 430 the main menu has taken over.
                game.Do("frames 300");
                Assert.Equal(Scenes.Splash, SceneManager.GetActiveScene().name);
                game.Do("frames 100");
                Assert.Equal(Scenes.MainMenu, SceneManager.GetActiveScene().name);
                Assert.Empty(game.Errors);
            }
        }

        [Fact]
        public void SplashWithNoLogosLogsAnErrorAndLoadsTheMainMenuAtOnce()
        {
            using (var game = new GameRun())
            {
                // The component gets an empty logo list and the main menu as its target scene.
                Engine.Build(() => new GameObject("Logo").AddComponent<ImageCycle>()
                    .Set("_logoImages", new List<Sprite>())
                    .Set("_sceneName", Scenes.MainMenu));
                // The error is already logged when the component is built, before any frame runs.
                Assert.Contains(game.Errors, e => e.StartsWith("There are no logo images selected."));
                game.Do("frames 1");
                Assert.Equal(Scenes.MainMenu, SceneManager.GetActiveScene().name);
            }
        }

        [Fact]
        public void MissingSettingsFileIsCreatedWithTheDefaults()
        {
            using (var game = new GameRun())
            {
                // One frame is enough for the settings file to be written into the run's data
                // folder.
                game.Do("frames 1");
                // The values sit under the root's XmlObject element.
                var settings = XDocument.Load(Path.Combine(game.DataFolder, "PlayerSettings.xml")).Root.Element("XmlObject");
                Assert.Equal("0.7", settings.Element("MasterVolume").Value);
                Assert.Equal("0.5", settings.Element("MusicVolume").Value);
                Assert.Equal("0.8", settings.Element("SFXVolume").Value);
                Assert.Equal("Normal", settings.Element("GameSpeed").Value);
                Assert.Equal("ActiveHero", settings.Element("CameraFocusSetting").Value);
                Assert.Equal("true", settings.Element("ShowActionConfirmation").Value);
            }
        }
    }
}
