/*
 * Registers each scene's builder with the engine under its name, then builds scene objects and
 * sets their fields by name. Register pairs the fixed scene names with their builders, and it adds
 * one builder for each distinct environment scene named by the tile data assets. BuildSplash puts
 * the start-up components on a canvas and gives the logo cycle the main menu's name. Canvas gives
 * other builders a UI root.
 */
using System.Collections.Generic;
using System.Linq;
using SolroRel.DungeonSystem.TileSetup;
using SolroRel.PlayerSettingsData;
using SplashScreen;
using UnityEngine;
using static Example.Inspector;

namespace Example
{
    /// <summary>
    /// The scenes, as Unity's scene files would hold them: each builder creates the objects that the game's scripts
    /// look up and wires their fields.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>
        /// Each name is a registration key, and other code can use it as a field value. The splash
        /// logo's _sceneName, for example, is set to MainMenu.
        /// </summary>
        public const string Splash = "Splash Screen";
        public const string MainMenu = "Main Menu";
        public const string Loading = "LoadingScene";
        public const string GuildHall = "Guild Hall";
        public const string Game = "GameScene";

        public static void Register()
        {
            Engine.RegisterScene(Splash, BuildSplash);
            Engine.RegisterScene(MainMenu, BuildMainMenu);
            Engine.RegisterScene(Loading, BuildLoading);
            Engine.RegisterScene(GuildHall, BuildGuildHall);
            Engine.RegisterScene(Game, BuildGame);
            // Several tile data assets can share a SceneName, so Distinct keeps it from being
            // registered twice. Every environment scene uses the same BuildEnvironment builder.
            foreach (var environment in Resources.LoadAll<TileDataAsset>("Tile Data Assets").Select(tile => tile.SceneName).Distinct())
                Engine.RegisterScene(environment, BuildEnvironment);
            Engine.RegisterScene("Mill Road", BuildMillRoad);
            Engine.RegisterScene("Mill Cellar", BuildMillCellar);
            Engine.RegisterScene("Training Yard", BuildTrainingYard);
            RegisterStoryScenes();
        }

        static void BuildSplash()
        {
            var canvas = new GameObject("Canvas", typeof(RectTransform));
            canvas.AddComponent<StartPerformanceReporting>();
            canvas.AddComponent<LoadPlayerSettingsOnStart>();
            // The logo shows two placeholder sprites in order, with one second each for the fade
            // in, the gap between images and the fade out.
            Element("Logo", canvas.transform, 400, 300).AddComponent<ImageCycle>()
                .Set("_logoImages", new List<Sprite> { Placeholder("Studio Logo"), Placeholder("Game Logo") })
                .Set("_timeToFadeIn", 1f)
                .Set("_timeBetweenImages", 1f)
                .Set("_timeToFadeOut", 1f)
                .Set("_sceneName", MainMenu);
        }

        /// <summary>A root canvas for a scene's UI.</summary>
        static Transform Canvas()
        {
            // Unlike the splash canvas, this one also gets a Canvas component.
            var canvas = new GameObject("Canvas", typeof(RectTransform));
            canvas.AddComponent<Canvas>();
            return canvas.transform;
        }
    }
}
