using System;
using System.Collections.Generic;
using System.Linq;
using Loot;
using SavingLoading.Loading;
using SavingLoading.Saving;
using SolroRel;
using SolroRel.InteractableObjects;
using SolroRel.TileObjectives;
using SolroRel.TileObjectives.UnitTrackers;
using SolroRel.UI;
using SolroRel.UI.Menus;
using UnityEngine;
using UnityEngine.UI;
using static Example.Inspector;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// How an encounter is won or lost and what comes after: the objectives panel (the tile's name and description
        /// and a line per objective, which lights the objective up on the board under the pointer), the trackers and
        /// highlights that mark objective units, objects and zones on the board, the popup that the end of the
        /// encounter opens with the buttons that victory or defeat leave (continue, guild hall, retreat, save, load,
        /// replay, restart, main menu), and the top bar (main menu, options, help, replay, retreat).
        /// </summary>
        static void EncounterEndParts(Transform canvas, GameObject controllers)
        {
            var panel = Element("Objectives", canvas, 450, 520, 340, 120);
            var objectives = panel.AddComponent<LevelObjectivesController>();
            objectives.Set("_levelName", Label("Level Name", panel.transform, string.Empty, 450, 560))
                .Set("_levelDescription", Label("Level Description", panel.transform, string.Empty, 450, 540))
                .Set("_objectivesPanel", panel.transform)
                .Set("objectiveUIPrefab", ObjectiveUIPrefab())
                .Set("objectiveUIRoot", Element("List", panel.transform, 450, 500).transform);
            Button("Toggle", panel.transform, (Action)objectives.ToggleObjectivesPanel, 700, 560);

            controllers.AddComponent<UnitTrackerController>();
            controllers.AddComponent<ObjectiveHighlightController>()
                .Set("_displayObjectsRoot", new GameObject("Objective Highlights").transform)
                .Set("_highlightObjectPrefab", HighlightObjectPrefab())
                .Set("_interactableObjectSprite", Placeholder("Interactable Object"))
                .Set("_enemyUnitSprite", Placeholder("Enemy Unit"))
                .Set("_allyUnitSprite", Placeholder("Ally Unit"))
                .Set("_movementZoneSprites", Enumerable.Range(0, 15).Select(i => Placeholder("Objective Zone " + i)).ToArray());

            var loadWrapper = Element("Load Window", canvas, 0, 300, 800, 600).transform;
            controllers.GetComponent<GameSceneMenuController>().Set("_levelCompleteMultiTileVictory", EncounterEndPopupPrefab(loadWrapper));

            var topBar = Element("Top Bar", canvas, 20, 590, 760, 20);
            var top = topBar.AddComponent<TopUIButtons>().Set("_optionsMenuPrefab", OptionsMenuPrefab());
            Button("Main Menu", topBar.transform, (Action)top.MainMenuButton, 20, 590);
            Button("Options", topBar.transform, (Action)top.OptionsMenuButton, 190, 590);
            Button("Help", topBar.transform, (Action)top.HelpButton, 360, 590);
            Button("Replay", topBar.transform, (Action)top.ReplayTileButton, 530, 590);
            top.Set("_retreatButton", Button("Retreat", topBar.transform, (Action)top.RetreatToGuildhallButton, 700, 590).gameObject);
        }

        /// <summary>A line of the objectives panel: the objective's name and state over what it asks for.</summary>
        static GameObject ObjectiveUIPrefab()
        {
            var prefab = Engine.CreatePrefab("Tile Objective");
            var highlight = Element("Highlight", prefab.transform);
            highlight.AddComponent<Image>();
            highlight.SetActive(false);
            prefab.AddComponent<TileObjectiveUI>()
                .Set("idText", Label("Name", prefab.transform, string.Empty))
                .Set("displayText", Label("Text", prefab.transform, string.Empty, 0, -20))
                .Set("highlightBox", highlight)
                .Set("mainCanvasGroup", prefab.AddComponent<CanvasGroup>())
                .Set("_layoutElement", prefab.AddComponent<LayoutElement>());
            return prefab;
        }

        /// <summary>A mark on the board over an objective's unit, object or zone square: a tinted mesh, a sprite, a billboard icon and sparks.</summary>
        static GameObject HighlightObjectPrefab()
        {
            var prefab = Engine.CreatePrefab("Highlight Object", false);
            var billboard = Element("Billboard", prefab.transform);
            var sparks = new GameObject("Sparks");
            sparks.transform.SetParent(prefab.transform, false);
            prefab.AddComponent<HighlightObject>()
                .Set("_meshRenderer", prefab.AddComponent<MeshRenderer>())
                .Set("_spriteRenderer", prefab.AddComponent<SpriteRenderer>())
                .Set("_billboardObject", billboard)
                .Set("_billboardImage", billboard.AddComponent<Image>())
                .Set("_particleSystem", sparks.AddComponent<ParticleSystem>());
            return prefab;
        }

        /// <summary>
        /// The popup at the end of an encounter: the tile's picture, a banner for a won quest, a won encounter or a
        /// defeat, the quest's name and how it stands, and the buttons; the popup shows those that fit.
        /// </summary>
        static GameObject EncounterEndPopupPrefab(Transform loadWrapper)
        {
            var popup = Engine.CreatePrefab("Encounter End");
            var script = popup.AddComponent<EncounterEndPopup>();
            var banners = Element("Banners", popup.transform, 300, 480, 200, 40);
            var questText = Element("Quest", popup.transform, 300, 420, 200, 60);
            var buttons = Element("Buttons", popup.transform, 300, 300, 200, 200).transform;
            script.Set("_backgroundImage", Element("Background", popup.transform, 0, 300, 800, 600).AddComponent<Image>())
                .Set("_bannerRoot", banners.transform)
                .Set("_questVictoryBanner", Banner("Quest Victory", banners.transform))
                .Set("_encounterVictoryBanner", Banner("Encounter Victory", banners.transform))
                .Set("_encounterDefeatBanner", Banner("Defeat", banners.transform))
                .Set("_questTextRoot", questText.transform)
                .Set("_questTitle", Label("Title", questText.transform, string.Empty, 300, 440))
                .Set("_questState", Label("State", questText.transform, string.Empty, 300, 400))
                .Set("_mainCanvasGroup", popup.AddComponent<CanvasGroup>())
                .Set("curve", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.7f, 1.1f), new Keyframe(1f, 1f)))
                .Set("_continueButton", Button("Continue", buttons, (Action)script.ContinueButtonPressed, 300, 380).gameObject)
                .Set("_guildHallButton", Button("Guild Hall", buttons, (Action)script.GuildHallButtonPressed, 300, 350).gameObject)
                .Set("_retreatButton", Button("Retreat", buttons, (Action)script.RetreatButtonPressed, 300, 320).gameObject)
                .Set("_saveButton", Button("Save", buttons, (Action)script.SaveButtonPressed, 300, 290).gameObject)
                .Set("_loadButton", Button("Load", buttons, (Action)script.LoadButtonPressed, 300, 260).gameObject)
                .Set("_replayButton", Button("Replay", buttons, (Action)script.ReplayEncounterButtonPressed, 300, 230).gameObject)
                .Set("_restartButton", Button("Restart", buttons, (Action)script.RestartQuestButtonPressed, 300, 200).gameObject)
                .Set("_saveMenuPrefab", SaveWindowPrefab())
                .Set("_loadMenuPrefab", LoadWindowPrefab())
                .Set("_loadMenuWrapper", loadWrapper);
            Button("Main Menu", buttons, (Action)script.MainMenuButtonPressed, 300, 170);
            return popup;
        }

        static GameObject Banner(string name, Transform parent)
        {
            var banner = Element(name, parent, 300, 480, 200, 40);
            banner.AddComponent<Image>().sprite = Placeholder(name + " Banner");
            banner.SetActive(false);
            return banner;
        }

        /// <summary>The save window of the game scene: a button per save slot of the profile, and one for a new slot.</summary>
        static GameObject SaveWindowPrefab()
        {
            var window = Engine.CreatePrefab("Save Window");
            var slots = Element("Save Slots", window.transform, 200, 500);
            var saveWindow = window.AddComponent<SaveWindow>()
                .Set("_saveSlotButtonPrefab", SaveSlotButtonPrefab())
                .Set("_saveSlotParent", slots.transform)
                .Set("_saveWindowGameObject", window);
            Button("Close", window.transform, (Action)saveWindow.CloseWindow, 200, 560);
            return window;
        }

        /// <summary>The load window, as the main menu's: the profiles and their save slots, and a close button.</summary>
        static GameObject LoadWindowPrefab()
        {
            var window = Engine.CreatePrefab("Load Screen");
            var manager = window.AddComponent<LoadingScreenManager>();
            manager.Set("_closeButton", LoadScreenContents(window, (Action)manager.CloseWindow));
            return window;
        }

        /// <summary>
        /// An environment scene's objectives, as its LevelObjectivesScript holds them: the objectives are its children.
        /// With the default rules on, the heroes win once every enemy is dead and lose once every hero is.
        /// </summary>
        static LevelObjectivesScript EnvironmentObjectives(Transform environment, bool defaultVictory = true, bool defaultDefeat = true)
        {
            var objectives = new GameObject("Level Objectives");
            objectives.transform.SetParent(environment, false);
            return objectives.AddComponent<LevelObjectivesScript>()
                .Set("_defaultVictory", defaultVictory)
                .Set("_defaultDefeat", defaultDefeat);
        }

        /// <summary>One objective under the level's objectives: whose it is, what it asks for, and what it brings.</summary>
        static TileObjectiveScript TileObjective(LevelObjectivesScript level, string name, ObjectiveRequirementData requirement,
            VictoryState victoryState, bool optional = false, params LootItemData[] lootRewards)
        {
            var objective = new GameObject(name);
            objective.transform.SetParent(level.transform, false);
            return objective.AddComponent<TileObjectiveScript>()
                .Set("objectiveName", name)
                .Set("objectiveOwner", Allegiance.Heroes)
                .Set("objectiveRequirement", requirement)
                .Set("activeAtStart", true)
                .Set("optionalTag", optional)
                .Set("victoryState", victoryState)
                .Set("_lootRewards", lootRewards);
        }

        /// <summary>What an objective asks for, as the inspector sets it.</summary>
        static ObjectiveRequirementData Requirement(ObjectiveRequirementType type, string text, int threshold = -1,
            string[] targetIDs = null, params InteractableObjectScript[] objects)
        {
            return new ObjectiveRequirementData()
                .Set("objectiveRequirementType", type)
                .Set("baseDisplayText", text)
                .Set("objectiveThreshold", threshold)
                .Set("targetIDs", targetIDs ?? new[] { "None" })
                .Set("interactableObjects", new List<InteractableObjectScript>(objects));
        }

        /// <summary>
        /// Mill Road's objectives: besides the default rules, an optional one to pull the lever, which makes the lever
        /// usable while it is active and, once pulled, opens the miller's store: a smoke bomb joins the quest's loot.
        /// </summary>
        static void MillRoadObjectives(Transform environment, InteractableObjectScript lever)
        {
            var objectives = EnvironmentObjectives(environment);
            TileObjective(objectives, "Open the Store",
                Requirement(ObjectiveRequirementType.InteractWithObjects, "Pull the lever by the road", 1, null, lever),
                VictoryState.None, true, Resources.Load<LootItemData>("Consumable Items/Smoke Bomb (7a1d0c3e-2f4b-4e6a-8b01-1c2d3e4f5a10)"));
        }

        /// <summary>
        /// The second tile of The Old Mill, the cellar under the millstones: the heroes must clear it of the two Kobold
        /// Cutters that hold it.
        /// </summary>
        static void BuildMillCellar()
        {
            var environment = new GameObject("Environment");
            var objectives = EnvironmentObjectives(environment.transform);
            TileObjective(objectives, "Clear the Cellar",
                Requirement(ObjectiveRequirementType.KillAllOfType, "Defeat the kobolds", -1, new[] { "Kobold Cutter" }),
                VictoryState.Victory);
        }

        /// <summary>An environment with no objectives of its own: the default rules decide the encounter.</summary>
        static void BuildEnvironment()
        {
            EnvironmentObjectives(new GameObject("Environment").transform);
        }
    }
}
