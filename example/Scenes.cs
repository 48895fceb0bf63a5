using System.Collections.Generic;
using MainMenu;
using MainMenu.Options;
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
    public static class Scenes
    {
        public const string Splash = "Splash Screen";
        public const string MainMenu = "Main Menu";

        public static void Register()
        {
            Engine.RegisterScene(Splash, BuildSplash);
            Engine.RegisterScene(MainMenu, BuildMainMenu);
        }

        static void BuildSplash()
        {
            var canvas = new GameObject("Canvas", typeof(RectTransform));
            canvas.AddComponent<StartPerformanceReporting>();
            canvas.AddComponent<LoadPlayerSettingsOnStart>();
            Element("Logo", canvas.transform, 400, 300).AddComponent<ImageCycle>()
                .Set("_logoImages", new List<Sprite> { Placeholder("Studio Logo"), Placeholder("Game Logo") })
                .Set("_timeToFadeIn", 1f)
                .Set("_timeBetweenImages", 1f)
                .Set("_timeToFadeOut", 1f)
                .Set("_sceneName", MainMenu);
        }

        static void BuildMainMenu()
        {
            var canvas = new GameObject("Canvas", typeof(RectTransform));
            Button("Options", canvas.transform, null, 20, 400).gameObject.AddComponent<OptionsButton>()
                .Set("_optionsPrefab", OptionsMenuPrefab());
            var quit = Button("Quit", canvas.transform, null, 20, 360);
            quit.onClick.AddPersistentListener((System.Action)quit.gameObject.AddComponent<QuitButton>().QuitButtonPressed);
            Label("Build Number", canvas.transform, string.Empty, 20, 20).gameObject.AddComponent<BuildNumberPopulation>();
        }

        /// <summary>The options window: gameplay and sound settings, section tabs, Confirm and Cancel.</summary>
        static GameObject OptionsMenuPrefab()
        {
            var window = Engine.CreatePrefab("Options Menu");
            var options = window.AddComponent<OptionsMenuScript>();

            var sections = Element("Sections", window.transform, 200, 560);
            var switcher = sections.AddComponent<SectionSwitcher>().Set("_contentParent", Element("Content", sections.transform, 200, 520).transform);
            float tabX = 200;
            foreach (var section in new[] { "Gameplay", "Video", "Sound", "Input" })
            {
                var tab = Button(section, sections.transform, null, tabX, 560);
                var page = Engine.CreatePrefab(section + " Section");
                Label("Title", page.transform, section + " settings");
                switcher.Set("_" + section.ToLowerInvariant() + "SectionButton", tab).Set("_" + section.ToLowerInvariant() + "SectionPrefab", page);
                tabX += 170;
            }

            var speed = Element("Game Speed", window.transform, 200, 460).transform;
            options.Set("_gameSpeedNormal", Button("Normal", speed, (System.Action)options.ToggleGameSpeedNormal, 200, 460))
                .Set("_gameSpeedFast", Button("Fast", speed, (System.Action)options.ToggleGameSpeedFast, 370, 460))
                .Set("_gameSpeedInstant", Button("Instant", speed, (System.Action)options.ToggleGameSpeedInstant, 540, 460));
            var focus = Element("Camera Focus", window.transform, 200, 420).transform;
            options.Set("_cameraFocusNone", Button("None", focus, (System.Action)options.ToggleCameraFocusNone, 200, 420))
                .Set("_cameraFocusActiveHero", Button("Active Hero", focus, (System.Action)options.ToggleCameraFocusActiveHero, 370, 420))
                .Set("_cameraFocusActiveUnit", Button("Active Unit", focus, (System.Action)options.ToggleCameraFocusActiveUnit, 540, 420));
            // Auto confirm on means that no confirmation is shown: the handlers are named after the flag, not the label.
            var autoConfirm = Element("Auto Confirm", window.transform, 200, 380).transform;
            options.Set("_autoConfirmOn", Button("On", autoConfirm, (System.Action)options.ToggleShowActionConfirmationOff, 200, 380))
                .Set("_autoConfirmOff", Button("Off", autoConfirm, (System.Action)options.ToggleShowActionConfirmationOn, 370, 380));

            var sound = Element("Sound", window.transform, 200, 320).transform;
            options.Set("_masterVolSlider", Slider("Master Volume", sound, 0, 100, (System.Action)options.MasterVolumeSliderValueChanged, 400, 320))
                .Set("_masterVolLabel", Label("Master Volume Label", sound, string.Empty, 200, 320))
                .Set("_musicVolSlider", Slider("Music Volume", sound, 0, 100, (System.Action)options.MusicVolumeSliderValueChanged, 400, 280))
                .Set("_musicVolLabel", Label("Music Volume Label", sound, string.Empty, 200, 280))
                .Set("_sfxVolSlider", Slider("SFX Volume", sound, 0, 100, (System.Action)options.SFXVolumeSliderValueChanged, 400, 240))
                .Set("_sfxVolLabel", Label("SFX Volume Label", sound, string.Empty, 200, 240));

            options.Set("_confirmButton", Button("Confirm", window.transform, (System.Action)options.ConfirmButtonPressed, 200, 180));
            Button("Cancel", window.transform, (System.Action)options.CancelButtonPressed, 370, 180);
            return window;
        }
    }
}
