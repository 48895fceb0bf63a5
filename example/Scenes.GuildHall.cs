/*
 * Assembles the guild hall in code. It makes a QuestSelectionInformation object, the camera and a
 * scene controller whose state changes go to the camera, then a canvas holding the hall menu, the
 * navigation bar and ten panels, each passed to its own Build method. Every panel starts
 * transparent and not interactable. Its animation receiver's show and hide events set the canvas
 * group's alpha, and, where the panel has a communication, that component's event sets
 * interactable. The camera answers each trigger set on its animator by calling, for every part
 * named in CameraShots, the matching Hide or Show method of CameraAnimationTriggers. The remaining
 * methods build the prefabs that the menu's windows use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets._GARRALIA_Assets.Runtime_Systems.Meta_World.Scripts.Communication;
using Glossary;
using GuildHall.Communications;
using GuildHall.Communications.Animation;
using GuildHall.HeroBuilderHeroSelection;
using GuildHall.QuestSelectionData;
using GuildHall.Scene;
using GuildHall.Loading;
using GuildHall.Saving;
using Meta;
using ModalWindow;
using SavingLoading.Saving;
using TMPro;
using UnityEngine;
using static Example.Inspector;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// The guild hall: the navigation bar between its screens, the camera whose animation shows and hides the
        /// panels, and one panel per screen part, each with the canvas group that its communication makes usable.
        /// </summary>
        static void BuildGuildHall()
        {
            new GameObject("Quest Selection Information").AddComponent<QuestSelectionInformation>();
            // The camera exists before the scene controller, so SceneStateChanged can be hung on
            // _onSceneStateChanged.
            var camera = GuildHallCamera();
            var sceneController = new GameObject("Scene Controller").AddComponent<SceneController>();
            Event(sceneController, "_onSceneStateChanged")
                .AddPersistentListener((Action<MetaSceneState>)camera.SceneStateChanged);

            // The menu and the navigation bar are made before the panels, because the sound wiring
            // reached from BuildQuestMap looks up the Navigation and Menu objects on this canvas.
            var canvas = Canvas();
            var menu = GuildHallMenu(canvas);
            // The menu object is handed to the navigation bar, which sets it as its
            // _noStateButtons.
            NavigationBar(canvas, menu);

            // Each panel is built first by Panel and then filled by its Build method, which
            // receives the panel's transform.
            BuildQuestMap(Panel<QuestMapCommunication, QuestMapAnimationCommunication>(canvas, "Quest Map"));
            BuildQuestList(Panel<QuestListCommunication, QuestListAnimationCommunication>(canvas, "Quest List"));
            // Quest Slip and Backpack name _onCanvasGroupInteractability as their interactable
            // event, while the others use the default _onCanvasGroupInteractable.
            BuildQuestSlip(Panel<QuestSlipCommunication, QuestSlipAnimationCommunication>(canvas, "Quest Slip", "_onCanvasGroupInteractability"));
            BuildHeroSelection(Panel<HeroSelectionCommunication, HeroSelectionAnimationCommunication>(canvas, "Hero Selection"));
            BuildHeroInformation(Panel<HeroInformationCommunication, HeroInformationAnimationCommunication>(canvas, "Hero Information"));
            BuildEquipSlots(Panel<EquipSlotCommunication, EquipSlotsAnimationCommunication>(canvas, "Equip Slots"));
            // Hero Tokens gets only its animation receiver and no communication, so nothing here
            // makes its canvas group interactable.
            BuildHeroTokens(Panel<LowBarHeroSelectionAnimationController>(canvas, "Hero Tokens"));
            BuildInventoryWindow(Panel<InventoryWindowCommunication, InventoryWindowAnimationCommunication>(canvas, "Inventory Window"));
            BuildItemCard(Panel<ItemCardCommunication, ItemCardAnimationCommunication>(canvas, "Item Card"));
            BuildBackpack(Panel<BackpackEquipCommunication, BackpackEquipAnimationCommunication>(canvas, "Backpack", "_onCanvasGroupInteractability"));
        }

        /// <summary>The buttons shown in the hall itself: save, load, the glossary, the way back to the main menu and the options.</summary>
        static GameObject GuildHallMenu(Transform canvas)
        {
            // The menu's buttons form one column at x 20, 40 apart: Save at 560, Load 520,
            // Glossary 480, Main Menu 440 and Options 400.
            var menu = Element("Menu", canvas, 20, 560);
            // The save screen is created under the canvas from SaveScreenPrefab.
            var saving = menu.AddComponent<CreateSavingScreen>()
                .Set("_parentObject", canvas)
                .Set("_savingScreenPrefab", SaveScreenPrefab());
            Button("Save", menu.transform, (Action)saving.CreateScreen, 20, 560);

            // The load screen prefab is built here: its manager's _windowParentObject is the
            // window itself, and LoadScreenContents gets its CloseWindow.
            var loadingWindow = Engine.CreatePrefab("Load Screen");
            var loadingManager = loadingWindow.AddComponent<MetaLoadingScreenManager>().Set("_windowParentObject", loadingWindow);
            LoadScreenContents(loadingWindow, (Action)loadingManager.CloseWindow);
            var loading = menu.AddComponent<CreateLoadingScreen>()
                .Set("_parentObject", canvas)
                .Set("_loadingScreenPrefab", loadingWindow);
            Button("Load", menu.transform, (Action)loading.CreateScreen, 20, 520);

            var glossary = menu.AddComponent<GlossaryInstantiation>().Set("_glossaryPrefab", GlossaryPrefab());
            Button("Glossary", menu.transform, (Action)glossary.ShowGlossary, 20, 480);

            // The way back to the main menu goes through ShowMainMenuModalWindow, with the modal
            // window and modal button prefabs set beforehand.
            var mainMenu = menu.AddComponent<MainMenuNavigationButton>()
                .Set("_modalWindowPrefab", ModalWindowPrefab())
                .Set("_modalWindowButtonPrefab", ModalWindowButtonPrefab());
            Button("Main Menu", menu.transform, (Action)mainMenu.ShowMainMenuModalWindow, 20, 440);

            var options = menu.AddComponent<OptionsWindow>().Set("_optionsWindowPrefab", OptionsMenuPrefab());
            Button("Options", menu.transform, (Action)options.ButtonPressed, 20, 400);
            // Returned for the navigation bar.
            return menu;
        }

        /// <summary>The navigation bar: one button per screen, which switches the hall's scene state.</summary>
        static void NavigationBar(Transform canvas, GameObject menu)
        {
            var bar = Element("Navigation", canvas, 20, 40);
            // The CanvasGroup must come before ShowHide, which looks it up with GetComponent to
            // set its alpha.
            bar.AddComponent<CanvasGroup>();
            ShowHide<NavigationBarAnimation>(bar);
            var buttons = bar.AddComponent<NavigationButtonManager>().Set("_noStateButtons", menu);
            float x = 20;
            // Five buttons stand 170 apart from x 20: Guild Hall at 20, Quest Map 190, Hero
            // Selection 360, Hero Builder 530 and Item Bar 700; Item Bar switches to
            // MetaSceneState.ItemShop.
            foreach (var (name, state, field) in new[] { ("Guild Hall", MetaSceneState.None, "_guildHallButtonItem"), ("Quest Map", MetaSceneState.QuestMap, "_questSelectionButtonItem"),
                ("Hero Selection", MetaSceneState.HeroSelection, "_heroSelectionButtonItem"), ("Hero Builder", MetaSceneState.HeroBuilder, "_heroBuilderButtonItem"), ("Item Bar", MetaSceneState.ItemShop, "_itemBarButtonItem") })
            {
                var switcher = Element(name, bar.transform, x, 40).AddComponent<SceneStateSwitcher>().Set("_sceneState", state);
                // A click calls ChangeScene on the switcher, which carries its state as
                // _sceneState.
                var button = Button("Button", switcher.transform, (Action)switcher.ChangeScene, x, 40);
                // This relies on the button having a TextMeshProUGUI child; without one,
                // GetComponentInChildren returns null and setting text throws.
                button.GetComponentInChildren<TextMeshProUGUI>().text = name;
                // The manager holds each switcher's object, not its button, under the field of its
                // screen.
                buttons.Set(field, switcher.gameObject);
                // The hall opens in its own state: the way back to it, and to the heroes of a quest not yet chosen, are hidden.
                switcher.gameObject.SetActive(state != MetaSceneState.None && state != MetaSceneState.HeroSelection);
                x += 170;
            }
        }

        /// <summary>
        /// A panel of the hall: hidden (alpha 0) until the camera's animation shows it, and usable while its
        /// communication says that the scene state is its own.
        /// </summary>
        static Transform Panel<TCommunication, TAnimation>(Transform canvas, string name, string interactableEvent = "_onCanvasGroupInteractable")
            where TCommunication : Component where TAnimation : Component
        {
            // The single-type overload makes the panel with its hidden canvas group and its show
            // and hide wiring; this overload adds the communication.
            var panel = Panel<TAnimation>(canvas, name);
            var communication = panel.gameObject.AddComponent<TCommunication>();
            // There is no fixed argument, so the bool the event raises becomes the canvas group's
            // interactable.
            Event(communication, interactableEvent)
                .AddPersistentListener(Setter(panel.GetComponent<CanvasGroup>(), "interactable"));
            return panel;
        }

        static Transform Panel<TAnimation>(Transform canvas, string name) where TAnimation : Component
        {
            // Every panel is placed at (200, 300) on the canvas.
            var panel = Element(name, canvas, 200, 300);
            var group = panel.AddComponent<CanvasGroup>();
            // The panel stays fully transparent and not interactable until its show event and its
            // communication change that.
            group.alpha = 0f;
            group.interactable = false;
            ShowHide<TAnimation>(panel);
            return panel.transform;
        }

        /// <summary>The show and hide events of a panel's animation receiver fade its canvas group in and out.</summary>
        static void ShowHide<TAnimation>(GameObject panel) where TAnimation : Component
        {
            // The receiver is added to the panel itself, and the panel's canvas group must already
            // be there.
            var receiver = panel.AddComponent<TAnimation>();
            var group = panel.GetComponent<CanvasGroup>();
            // The setters take the fixed arguments 1 and 0, so show makes the panel opaque and
            // hide makes it transparent.
            Event(receiver, "_onShow")
                .AddPersistentListener(Setter(group, "alpha"), 1f);
            Event(receiver, "_onHide")
                .AddPersistentListener(Setter(group, "alpha"), 0f);
        }

        /// <summary>
        /// The camera and its animator. Each GoTo trigger plays the camera's move to a screen, whose animation events
        /// hide the panels of the screen left and show those of the screen reached; the stand-in raises them at once.
        /// </summary>
        static CameraAnimationController GuildHallCamera()
        {
            // The MainCamera tag is what Unity's Camera.main looks for.
            var camera = new GameObject("Main Camera") { tag = "MainCamera" };
            camera.AddComponent<Camera>();
            var animator = camera.AddComponent<Animator>();
            var triggers = camera.AddComponent<CameraAnimationTriggers>();
            var controller = camera.AddComponent<CameraAnimationController>().Set("_animator", animator);
            var communication = camera.AddComponent<CameraCommunication>();
            // A chosen quest sets the controller's QuestSelected to true, and nothing here sets it
            // back to false.
            Event(communication, "_onQuestSelected")
                .AddPersistentListener(Setter(controller, "QuestSelected"), true);
            // The handler runs for every trigger set on the animator, with the trigger identified
            // by its hash.
            animator.triggerSet += id =>
            {
                // This finds the shot whose name hashes to the trigger id; with no match,
                // FirstOrDefault gives a default pair whose Value is null, so the handler returns
                // and other triggers change no panel.
                var shown = CameraShots.FirstOrDefault(shot => Animator.StringToHash(shot.Key) == id).Value;
                if (shown == null) return;
                // Each part named in any shot, except those this shot shows, is hidden once thanks
                // to Distinct, before any is shown. For GoToHeroSelection it hides QuestMap,
                // QuestList, HeroInformation, EquipSlots, InventoryWindow, ItemCard,
                // LowBarHeroSelection and ItemBar, then shows NavigationBar, HeroSelection and
                // QuestSlip.
                foreach (var part in CameraShots.Values.SelectMany(parts => parts).Distinct().Except(shown))
                    typeof(CameraAnimationTriggers).GetMethod(part + "Hide").Invoke(triggers, null);
                foreach (var part in shown)
                    typeof(CameraAnimationTriggers).GetMethod(part + "Show").Invoke(triggers, null);
            };
            // Returned so that the scene controller's state changes can reach it.
            return controller;
        }

        /// <summary>The panels that each of the camera's moves shows; the others it hides.</summary>
        static readonly Dictionary<string, string[]> CameraShots = new Dictionary<string, string[]>
        {
            { "GoToNone", new[] { "NavigationBar" } },
            { "GoToQuestMap", new[] { "NavigationBar", "QuestMap", "QuestList", "QuestSlip" } },
            { "GoToHeroSelection", new[] { "NavigationBar", "HeroSelection", "QuestSlip" } },
            { "GoToHeroBuilder", new[] { "NavigationBar", "HeroInformation", "EquipSlots", "InventoryWindow", "ItemCard", "LowBarHeroSelection" } },
            { "GoToItemBar", new[] { "NavigationBar", "ItemBar", "ItemCard" } },
        };

        static GameObject SaveScreenPrefab()
        {
            // The save window holds its slots under a child at (200, 500), is its own
            // _windowParent, and has a close button above the slots.
            var window = Engine.CreatePrefab("Save Screen");
            var slots = Element("Save Slots", window.transform, 200, 500);
            var manager = window.AddComponent<MetaSavingScreenManager>()
                .Set("_saveSlotButtonPrefab", SaveSlotButtonPrefab())
                .Set("_saveSlotParent", slots.transform)
                .Set("_windowParent", window);
            Button("Close", window.transform, (Action)manager.CloseWindow, 200, 560);
            return window;
        }

        static GameObject SaveSlotButtonPrefab()
        {
            var prefab = Engine.CreatePrefab("Save Slot Button");
            prefab.AddComponent<UnityEngine.UI.Image>();
            // The name and time labels both start empty.
            prefab.AddComponent<SaveSlotButton>()
                .Set("_saveSlotNameText", Label("Name", prefab.transform, string.Empty))
                .Set("_saveTimeText", Label("Time", prefab.transform, string.Empty));
            return prefab;
        }

        static GameObject ModalWindowPrefab()
        {
            var window = Engine.CreatePrefab("Modal Window");
            // Title, body and a Buttons parent stand 40 apart, going down from y 400.
            window.AddComponent<ModalWindow.ModalWindow>()
                .Set("_titleText", Label("Title", window.transform, string.Empty, 300, 400))
                .Set("_bodyText", Label("Body", window.transform, string.Empty, 300, 360))
                .Set("_buttonsParent", Element("Buttons", window.transform, 300, 320).transform);
            return window;
        }

        static GameObject ModalWindowButtonPrefab()
        {
            // ButtonPrefab must supply a Button and a TextMeshProUGUI child, both of which the
            // ModalWindowButton takes.
            var prefab = ButtonPrefab("Modal Window Button");
            prefab.AddComponent<ModalWindowButton>()
                .Set("_button", prefab.GetComponent<UnityEngine.UI.Button>())
                .Set("_buttonTitleText", prefab.GetComponentInChildren<TextMeshProUGUI>());
            return prefab;
        }

        /// <summary>The glossary window: the three category tabs, the entries of the one chosen and the entry shown.</summary>
        static GameObject GlossaryPrefab()
        {
            var window = Engine.CreatePrefab("Glossary");
            var manager = window.AddComponent<GlossaryWindowManager>();
            Button("Close", window.transform, (Action)manager.CloseWindow, 200, 560);

            // The entry section stands at x 500: top image at 440, title 400, description 360 and
            // bottom image 320.
            var section = Element("Entry", window.transform, 500, 400).AddComponent<GlossarySection>();
            section.Set("_titleText", Label("Title", section.transform, string.Empty, 500, 400))
                .Set("_descriptionText", Label("Description", section.transform, string.Empty, 500, 360))
                .Set("_topImage", Element("Top Image", section.transform, 500, 440).AddComponent<UnityEngine.UI.Image>())
                .Set("_bottomImage", Element("Bottom Image", section.transform, 500, 320).AddComponent<UnityEngine.UI.Image>());

            // Glossary list items are buttons whose text the GlossaryListItem holds as _text.
            var itemPrefab = ButtonPrefab("Glossary Item");
            itemPrefab.AddComponent<GlossaryListItem>().Set("_text", itemPrefab.GetComponentInChildren<TextMeshProUGUI>());

            var list = Element("Entries", window.transform, 200, 400).AddComponent<GlossaryItemListManager>();
            // A selected entry's GlossaryData goes to the section's GlossaryItemSelected.
            var selected = new UnityEvent.GlossaryDataEvent();
            selected.AddPersistentListener((Action<GlossaryData>)section.GlossaryItemSelected);
            // The list starts on the Glossary category; the three tabs, at x 200, 370 and 540,
            // each call SwitchFilter with their category cast to int.
            list.Set("_glossaryItemPrefab", itemPrefab)
                .Set("_glossaryItemsParent", list.transform)
                .Set("_startingCategory", GlossaryCategory.Glossary)
                .Set("_onGlossaryItemSelected", selected)
                .Set("_glossaryButton", Button("Glossary", window.transform, (Action<int>)list.SwitchFilter, 200, 520, (int)GlossaryCategory.Glossary))
                .Set("_tipsButton", Button("Tips", window.transform, (Action<int>)list.SwitchFilter, 370, 520, (int)GlossaryCategory.Tips))
                .Set("_loreButton", Button("Lore", window.transform, (Action<int>)list.SwitchFilter, 540, 520, (int)GlossaryCategory.Lore));
            return window;
        }
    }
}
