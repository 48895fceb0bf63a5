/*
 * Builds the main menu scene: scene-wide helper objects and the menu's platform parts, then a
 * canvas with Options, Quit, Load, a build-number label and a column of demo levels. Components
 * are wired by assigning their fields by name through Set and by binding buttons with persistent
 * listeners. A component must therefore exist before a delegate to one of its methods can be
 * taken. The helpers below build the load window, the options window, and the button and
 * demo-level prefabs. DemoLevel and DemoHero turn resource paths into the data the demo list
 * holds.
 */
using System;
using System.Collections.Generic;
using CharacterData.Hero;
using DataStorage;
using Loot.Armor;
using Loot.Crystal;
using Loot.Trinket;
using Loot.Weapon;
using MainMenu;
using MainMenu.DemoLevels;
using MainMenu.Options;
using SavingLoading.Loading;
using SolroRel.Adventures;
using SolroRel.PlayerSettingsData;
using UnityEngine;
using static Example.Inspector;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Asset names under "Hero Assets/Hero Data/". DemoHero and the tutorial both prefix them
        /// with that folder to load the hero data.
        /// </summary>
        const string Brannoc = "Brannoc (f400eb43-56cc-4952-8f4c-7133b0682e1d)";
        const string Ysolde = "Ysolde (18302499-538f-4fc1-ac50-aace03368229)";

        static void BuildMainMenu()
        {
            new GameObject("Save Information Clearing").AddComponent<SaveInformationClearing>();
            new GameObject("Hero Party Information").AddComponent<HeroPartyInformation>();
            MainMenuPlatform();

            var canvas = Canvas();
            // The button is made with no click handler; the OptionsButton added to it gets the
            // options window prefab built below.
            Button("Options", canvas, null, 20, 400).gameObject.AddComponent<OptionsButton>()
                .Set("_optionsPrefab", OptionsMenuPrefab());
            var quit = Button("Quit", canvas, null, 20, 360);
            // The QuitButton component is added to the Quit button's own object first, so its
            // QuitButtonPressed can be bound as a persistent click listener.
            quit.onClick.AddPersistentListener((Action)quit.gameObject.AddComponent<QuitButton>().QuitButtonPressed);
            Label("Build Number", canvas, string.Empty, 20, 20).gameObject.AddComponent<BuildNumberPopulation>();

            var loadWindow = Engine.CreatePrefab("Load Screen");
            // The manager has to be added before LoadScreenContents, which binds the close button
            // to the manager's CloseWindow and returns that button to be stored as _closeButton.
            var loadWindowManager = loadWindow.AddComponent<LoadingScreenManager>();
            loadWindowManager.Set("_closeButton", LoadScreenContents(loadWindow, (Action)loadWindowManager.CloseWindow));
            // LoadScreenCreator lives on the canvas, gets the canvas as the parent for the load
            // screen and the window prefab to create.
            var loadScreen = canvas.gameObject.AddComponent<LoadScreenCreator>()
                .Set("_loadScreenParentTransform", canvas)
                .Set("_loadScreenPrefab", loadWindow);
            // Made after the creator exists, because its click handler is the creator's
            // CreateLoadScreen.
            Button("Load", canvas, (Action)loadScreen.CreateLoadScreen, 20, 440);

            var demoLevels = Element("Demo Levels", canvas, 600, 400);
            // The element holding the list is also its own parent transform for the items. Each
            // DemoLevelData in the list is drawn with the demo-level prefab. The first level gives
            // Brannoc a weapon and a crystal and Ysolde armor and a trinket; the tutorial level
            // comes second.
            demoLevels.AddComponent<PopulateDemoLevelItems>()
                .Set("_demoLevelPrefab", DemoLevelPrefab())
                .Set("_parentTransform", demoLevels.transform)
                .Set("_demoLevels", new List<DemoLevelData>
                {
                    DemoLevel("Level Assets/The Old Mill",
                        DemoHero(Brannoc, "Iron Sword (7a1d0c3e-2f4b-4e6a-8b01-1c2d3e4f5a01)", null, "Ember Crystal (7a1d0c3e-2f4b-4e6a-8b01-1c2d3e4f5a03)", null),
                        DemoHero(Ysolde, null, "Leather Jerkin (7a1d0c3e-2f4b-4e6a-8b01-1c2d3e4f5a02)", null, "Lucky Coin (7a1d0c3e-2f4b-4e6a-8b01-1c2d3e4f5a04)")),
                    TutorialDemoLevel()
                });
        }

        /// <summary>
        /// The load panel's contents: the profiles, the save slots of the profile chosen, and a close button, which
        /// is returned.
        /// </summary>
        static GameObject LoadScreenContents(GameObject window, Delegate close)
        {
            // Built first and returned at the end, so the caller can hand it to the manager.
            var closeButton = Button("Close", window.transform, close, 200, 560);

            var slots = Element("Save Slots", window.transform, 400, 500);
            // The save-slot prefab is a plain button prefab named "Save Slot", and the slots are
            // placed under this element.
            var slotsManager = slots.AddComponent<SaveSlotsManager>()
                .Set("_saveSlotPrefab", ButtonPrefab("Save Slot"))
                .Set("_saveSlotsParent", slots.transform);

            var profileButton = ButtonPrefab("Profile Button");
            // GetComponentInChildren finds the "Text" label that ButtonPrefab put under the
            // prefab.
            var profile = profileButton.AddComponent<ProfileButton>().Set("_profileNameText", profileButton.GetComponentInChildren<TMPro.TextMeshProUGUI>());
            // Clicking a profile button calls UpdateSaveSlots on the ProfileButton of that same
            // prefab.
            profileButton.GetComponent<UnityEngine.UI.Button>().onClick.AddPersistentListener((Action)profile.UpdateSaveSlots);
            // The profile list gets the save-slot manager, linking the profiles column to the
            // slots column.
            Element("Profiles", window.transform, 200, 500).AddComponent<ProfileButtonManagement>()
                .Set("_profileButtonPrefab", profileButton)
                .Set("_saveSlotsManager", slotsManager);
            return closeButton.gameObject;
        }

        /// <summary>A prefab of a button with a text.</summary>
        static GameObject ButtonPrefab(string name)
        {
            var prefab = Engine.CreatePrefab(name);
            prefab.AddComponent<UnityEngine.UI.Image>();
            prefab.AddComponent<UnityEngine.UI.Button>();
            // The label carries the prefab's name as its text, so a "Save Slot" prefab reads "Save
            // Slot".
            Label("Text", prefab.transform, name);
            return prefab;
        }

        static GameObject DemoLevelPrefab()
        {
            var prefab = Engine.CreatePrefab("Demo Level");
            var image = prefab.AddComponent<UnityEngine.UI.Image>();
            // The title starts empty and the image has no sprite.
            var item = prefab.AddComponent<DemoLevelItem>()
                .Set("_imageDisplay", image)
                .Set("_titleDisplay", Label("Title", prefab.transform, string.Empty));
            // The Button is added after the item so that a click can call the item's
            // LoadGameScene.
            prefab.AddComponent<UnityEngine.UI.Button>().onClick.AddPersistentListener((Action)item.LoadGameScene);
            return prefab;
        }

        static DemoLevelData DemoLevel(string levelPath, params CustomHeroInformation[] heroes)
        {
            // The data is held as object, so that if DemoLevelData is a value type every Set
            // writes into one boxed instance, which the cast then unboxes.
            object demo = new DemoLevelData();
            // Resources.Load gives null when no asset is at the path. The image is always the "The
            // Old Mill" placeholder, which TutorialDemoLevel overwrites afterwards. The heroes are
            // copied from the params array into a new list.
            demo.Set("_levelData", Resources.Load<LevelData.LevelData>(levelPath))
                .Set("_levelImage", Placeholder("The Old Mill"))
                .Set("_heroes", new List<CustomHeroInformation>(heroes));
            return (DemoLevelData)demo;
        }

        static CustomHeroInformation DemoHero(string hero, string weapon, string armor, string crystal, string trinket)
        {
            // A null item name sets that slot to null without loading anything. Otherwise the name
            // is appended to its folder: a weapon "Iron Sword (…)" loads "Weapon Items/Iron Sword
            // (…)".
            return new CustomHeroInformation()
                .Set("_heroUnitData", Resources.Load<HeroUnitData>("Hero Assets/Hero Data/" + hero))
                .Set("_weaponItem", weapon == null ? null : Resources.Load<WeaponItemData>("Weapon Items/" + weapon))
                .Set("_armorItem", armor == null ? null : Resources.Load<ArmorItemData>("Armor Items/" + armor))
                .Set("_crystalItem", crystal == null ? null : Resources.Load<CrystalItemData>("Crystal Items/" + crystal))
                .Set("_trinketItem", trinket == null ? null : Resources.Load<TrinketItemData>("Trinket Items/" + trinket));
        }

        /// <summary>The options window: gameplay and sound settings, section tabs, Confirm and Cancel.</summary>
        static GameObject OptionsMenuPrefab()
        {
            var window = Engine.CreatePrefab("Options Menu");
            var options = window.AddComponent<OptionsMenuScript>();

            var sections = Element("Sections", window.transform, 200, 560);
            // The switcher gets a Content element under the sections, as the parent for the
            // section pages.
            var switcher = sections.AddComponent<SectionSwitcher>().Set("_contentParent", Element("Content", sections.transform, 200, 520).transform);
            float tabX = 200;
            // Tabs are placed 170 apart from x 200: Gameplay 200, Video 370, Sound 540, Input 710.
            foreach (var section in new[] { "Gameplay", "Video", "Sound", "Input" })
            {
                var tab = Button(section, sections.transform, null, tabX, 560);
                var page = Engine.CreatePrefab(section + " Section");
                Label("Title", page.transform, section + " settings");
                // Field names come from the lowercased section name: "Sound" sets
                // _soundSectionButton and _soundSectionPrefab.
                switcher.Set("_" + section.ToLowerInvariant() + "SectionButton", tab).Set("_" + section.ToLowerInvariant() + "SectionPrefab", page);
                tabX += 170;
            }

            var speed = Element("Game Speed", window.transform, 200, 460).transform;
            // Each speed and focus button is stored in its own field and bound to its matching
            // toggle, at x 200, 370 and 540.
            options.Set("_gameSpeedNormal", Button("Normal", speed, (Action)options.ToggleGameSpeedNormal, 200, 460))
                .Set("_gameSpeedFast", Button("Fast", speed, (Action)options.ToggleGameSpeedFast, 370, 460))
                .Set("_gameSpeedInstant", Button("Instant", speed, (Action)options.ToggleGameSpeedInstant, 540, 460));
            var focus = Element("Camera Focus", window.transform, 200, 420).transform;
            options.Set("_cameraFocusNone", Button("None", focus, (Action)options.ToggleCameraFocusNone, 200, 420))
                .Set("_cameraFocusActiveHero", Button("Active Hero", focus, (Action)options.ToggleCameraFocusActiveHero, 370, 420))
                .Set("_cameraFocusActiveUnit", Button("Active Unit", focus, (Action)options.ToggleCameraFocusActiveUnit, 540, 420));
            // Auto confirm on means that no confirmation is shown: the handlers are named after the flag, not the label.
            var autoConfirm = Element("Auto Confirm", window.transform, 200, 380).transform;
            options.Set("_autoConfirmOn", Button("On", autoConfirm, (Action)options.ToggleShowActionConfirmationOff, 200, 380))
                .Set("_autoConfirmOff", Button("Off", autoConfirm, (Action)options.ToggleShowActionConfirmationOn, 370, 380));

            var sound = Element("Sound", window.transform, 200, 320).transform;
            // Each volume slider runs from 0 to 100 and calls its handler. Its value label starts
            // empty, to the left at x 200, on the same row.
            options.Set("_masterVolSlider", Slider("Master Volume", sound, 0, 100, (Action)options.MasterVolumeSliderValueChanged, 400, 320))
                .Set("_masterVolLabel", Label("Master Volume Label", sound, string.Empty, 200, 320))
                .Set("_musicVolSlider", Slider("Music Volume", sound, 0, 100, (Action)options.MusicVolumeSliderValueChanged, 400, 280))
                .Set("_musicVolLabel", Label("Music Volume Label", sound, string.Empty, 200, 280))
                .Set("_sfxVolSlider", Slider("SFX Volume", sound, 0, 100, (Action)options.SFXVolumeSliderValueChanged, 400, 240))
                .Set("_sfxVolLabel", Label("SFX Volume Label", sound, string.Empty, 200, 240));

            options.Set("_confirmButton", Button("Confirm", window.transform, (Action)options.ConfirmButtonPressed, 200, 180));
            // Cancel is bound to CancelButtonPressed but, unlike Confirm, not stored in a field.
            Button("Cancel", window.transform, (Action)options.CancelButtonPressed, 370, 180);
            return window;
        }
    }
}
