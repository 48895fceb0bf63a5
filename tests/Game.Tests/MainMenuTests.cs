/*
 * Checks the main menu's options window, build number and quit button, using a GameRun stopped at
 * the main menu. Settings are read back both from PlayerSettings in memory and from
 * PlayerSettings.xml in the run's data folder. This lets a test tell a change held in memory apart
 * from a saved one.
 */
using System.IO;
using System.Xml.Linq;
using Example;
using SolroRel.PlayerSettingsData;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MainMenuTests
    {
        const string Options = "Options Menu(Clone)/";

        static GameRun AtMainMenu()
        {
            var game = new GameRun();
            game.RunUntilScene(Scenes.MainMenu);
            return game;
        }

        static XElement SavedSettings(GameRun game)
        {
            // Reads the XmlObject element under the file's root. Each setting is a child element
            // named after it, such as MasterVolume or ShowActionConfirmation.
            return XDocument.Load(Path.Combine(game.DataFolder, "PlayerSettings.xml")).Root.Element("XmlObject");
        }

        [Fact]
        public void ConfirmSavesTheChangedVolumeAndCancelRevertsIt()
        {
            using (var game = AtMainMenu())
            {
                // The pointer's x on the slider picks the value: a click at 450 gives 50%, and the
                // one at 420 below gives 20%.
                game.Do("click Canvas/Options", "frames 1", "mouse 450 320", "click " + Options + "Sound/Master Volume");
                Assert.Contains("Master Volume Label \"Master Volume (50%)\"", game.Do("show"));
                game.Do("click " + Options + "Confirm", "frames 1");
                Assert.Null(GameObject.Find("Options Menu(Clone)"));
                // Confirm closes the window and writes the new volume to the file as "0.5".
                Assert.Equal("0.5", SavedSettings(game).Element("MasterVolume").Value);

                game.Do("click Canvas/Options", "frames 1", "mouse 420 320", "click " + Options + "Sound/Master Volume");
                Assert.Equal(0.2f, PlayerSettings.MasterVolume);
                // Cancel puts 0.5 back in memory and leaves the saved file as it was.
                game.Do("click " + Options + "Cancel", "frames 1");
                Assert.Equal(0.5f, PlayerSettings.MasterVolume);
                Assert.Equal("0.5", SavedSettings(game).Element("MasterVolume").Value);
            }
        }

        [Fact]
        public void AutoConfirmOnHidesTheActionConfirmation()
        {
            using (var game = AtMainMenu())
            {
                game.Do("click Canvas/Options", "frames 1");
                // Off starts out not interactable because it is the current choice. Choosing On
                // and confirming saves ShowActionConfirmation as false.
                Assert.Contains(Options + "Auto Confirm/Off [button, not interactable]", game.Do("show"));
                game.Do("click " + Options + "Auto Confirm/On", "click " + Options + "Confirm", "frames 1");
                Assert.Equal("false", SavedSettings(game).Element("ShowActionConfirmation").Value);
            }
        }

        [Fact]
        public void SectionTabsSwapTheSectionShown()
        {
            using (var game = AtMainMenu())
            {
                game.Do("click Canvas/Options", "frames 1", "click " + Options + "Sections/Sound", "frames 1");
                string shown = game.Do("show");
                Assert.Contains("Sound Section(Clone)/Title \"Sound settings\"", shown);
                Assert.DoesNotContain("Gameplay Section(Clone)", shown);
            }
        }

        [Fact]
        public void BuildNumberIsShown()
        {
            using (var game = AtMainMenu())
                Assert.Contains("Canvas/Build Number \"Build Number: 1.1.1\"", game.Do("show"));
        }

        [Fact]
        public void QuitEndsTheLoop()
        {
            using (var game = AtMainMenu())
            {
                Assert.False(Engine.QuitRequested);
                // The quit is observed through Engine.QuitRequested turning true.
                game.Do("click Canvas/Quit");
                Assert.True(Engine.QuitRequested);
            }
        }
    }
}
