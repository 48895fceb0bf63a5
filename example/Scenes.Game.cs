/*
 * Builds the encounter scene in code. BuildGame puts a camera under a pivot, fills one "Game
 * Controller" object with the board, turn, pathfinding, story, environment, game and input
 * components, and adds audio and the mouse indicator. It then hands that object and the canvas to
 * helper builders. Order matters because later steps look up components that earlier ones added:
 * InputController reads GameController from the shared object, and GameSceneMenus must add
 * GameSceneMenuController before LootAndBackpack and EncounterEndParts fetch it. The remaining
 * methods build the prefabs for squares, board markers, the confirmation popup and turn order
 * icons.
 */
using System;
using System.Linq;
using SolroRel;
using SolroRel.CameraSystem;
using SolroRel.Environment;
using SolroRel.GridSystem;
using SolroRel.HeroFormation;
using SolroRel.InputLayer;
using SolroRel.InputLayer.RawInput;
using SolroRel.Pathfinding;
using SolroRel.SFX;
using SolroRel.Story;
using SolroRel.TileObjectives;
using SolroRel.TurnOrderSystem;
using SolroRel.UI;
using SolroRel.UI.Menus;
using SolroRel.Units;
using SolroRel.Zones;
using UnityEngine;
using UnityEngine.UI;
using static Example.Inspector;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// The encounter's scene: the game controller with the board's controllers, the camera and the input layer,
        /// and the canvas with the hero formation panel, the turn order bar and the round count. The tile's
        /// environment scene loads beside it.
        /// </summary>
        static void BuildGame()
        {
            // The "MainCamera" tag is what Unity's Camera.main looks for.
            var camera = new GameObject("Main Camera") { tag = "MainCamera" };
            camera.AddComponent<Camera>();
            var cameraPivot = new GameObject("Camera Pivot").transform;
            // With worldPositionStays false the camera keeps its zero local position, so it sits
            // on the pivot and moves with it.
            camera.transform.SetParent(cameraPivot, false);
            new GameObject("Camera Controls").AddComponent<SimpleCameraControls>().cameraPivot = cameraPivot;

            // Every helper below receives this one object and adds its components to it or reads
            // them from it with GetComponent.
            var controllers = new GameObject("Game Controller");
            var board = new GameObject("Board").transform;
            var dungeon = controllers.AddComponent<DungeonController>();
            // The board transform is both the root of the squares and, below, the display's main
            // root, so squares and markers share one parent.
            dungeon.squaresRoot = board;
            dungeon.squarePrefab = SquarePrefab();
            controllers.AddComponent<UnitController>().baseUnitPrefab = Resources.Load<GameObject>("Unit Prefabs/Unit");
            controllers.AddComponent<SpawnPointController>();
            controllers.AddComponent<TurnOrder>();
            controllers.AddComponent<AStar>();
            var display = controllers.AddComponent<BoardInformationDisplay>();
            display.mainRoot = board;
            display.movementZoneGridPrefab = BoardPrefab<MovementZoneSquare, SpriteRenderer>("Movement Zone Square");
            display.attackZoneSquarePrefab = BoardPrefab<AttackZoneSquare, MeshRenderer>("Attack Zone Square");
            display.combatZoneSquarePrefab = BoardPrefab<CombatZoneSquare, MeshRenderer>("Combat Zone Square");
            display.pathDotPrefab = BoardPrefab<Transform, SpriteRenderer>("Path Dot");
            // Fifteen sprites, indexed 0 to 14, named from "Move Zone 0" to "Move Zone 14".
            display.moveZoneSprites = Enumerable.Range(0, 15).Select(i => Placeholder("Move Zone " + i)).ToArray();
            controllers.AddComponent<StoryController>();
            controllers.AddComponent<EnvironmentController>();
            // GameController is added here, before InputController, because the input controller
            // is handed it through GetComponent, which would return null if it were added later.
            controllers.AddComponent<GameController>();

            var audio = new GameObject("Audio");
            var sounds = audio.AddComponent<AudioController>();
            // The object gets two separate AudioSources, one for the music loop and one for
            // effects.
            sounds.musicLoopAudioSource = audio.AddComponent<AudioSource>();
            sounds.sfxAudioSource = audio.AddComponent<AudioSource>();
            sounds.Set("_gameSceneMusic", Resources.Load<GameSceneMusic>("Encounter Music/Game Scene Music"));
            // Type.GetFields() returns public fields. Each one of type AudioClip gets a new clip
            // named after the field.
            foreach (var clip in typeof(AudioController).GetFields().Where(field => field.FieldType == typeof(AudioClip)))
                clip.SetValue(sounds, new AudioClip { name = clip.Name });

            new GameObject("Raw Input").AddComponent<RawInputController>();
            var mouseIndicator = new GameObject("Mouse Indicator").AddComponent<MouseIndicatorScript>();
            mouseIndicator.mouseOverIndicator = new GameObject("Mouse Over Indicator");
            mouseIndicator.mouseOverIndicatorTransform = mouseIndicator.mouseOverIndicator.transform;
            mouseIndicator.mouseSpriteNormal = new GameObject("Normal");
            mouseIndicator.mouseSpriteCrosshair = new GameObject("Crosshair");
            mouseIndicator.crosshairRenderer = mouseIndicator.mouseSpriteCrosshair.AddComponent<MeshRenderer>();
            // Both sprite objects become children of the indicator, so moving the indicator
            // transform moves them together.
            mouseIndicator.mouseSpriteNormal.transform.SetParent(mouseIndicator.mouseOverIndicatorTransform, false);
            mouseIndicator.mouseSpriteCrosshair.transform.SetParent(mouseIndicator.mouseOverIndicatorTransform, false);
            controllers.AddComponent<InputController>()
                .Set("gameController", controllers.GetComponent<GameController>())
                .Set("mouseIndicator", mouseIndicator);

            // UI buttons on the canvas receive clicks only while an EventSystem exists in the
            // scene.
            new GameObject("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
            var canvas = Canvas();
            GameSceneUI(canvas);
            UnitInterface(canvas, controllers);
            DiceInterface(canvas);
            // This call must stay before LootAndBackpack and EncounterEndParts, which read the
            // GameSceneMenuController it adds.
            GameSceneMenus(canvas, controllers);
            UnitActionMenus(controllers);
            AbilityControllers(controllers);
            LootAndBackpack(canvas, controllers);
            AIControllers(controllers);
            EncounterEndParts(canvas, controllers);
            StoryParts(canvas, controllers);
        }

        /// <summary>The squares of the board: a collider that the mouse's ray hits, and the square's script.</summary>
        static GameObject SquarePrefab()
        {
            var square = Engine.CreatePrefab("Square", false);
            square.AddComponent<BoxCollider>();
            square.AddComponent<MeshRenderer>();
            square.AddComponent<SquareScript>();
            return square;
        }

        /// <summary>A marker drawn on the board: its script and the renderer that shows it.</summary>
        static GameObject BoardPrefab<TScript, TRenderer>(string name) where TScript : Component where TRenderer : Component
        {
            var prefab = Engine.CreatePrefab(name, false);
            // Every GameObject already has a Transform, so passing Transform as the script type
            // adds only the renderer, as the path dot does.
            if (typeof(TScript) != typeof(Transform)) prefab.AddComponent<TScript>();
            prefab.AddComponent<TRenderer>();
            return prefab;
        }

        static void GameSceneUI(Transform canvas)
        {
            var formation = Element("Hero Formation", canvas, 300, 560, 200, 40).AddComponent<HeroFormationPanel>();
            // The Ready button is bound to the panel's AutoAssignButtonPressed.
            formation.confirmButton = Button("Ready", formation.transform, (Action)formation.AutoAssignButtonPressed, 300, 560);

            var turnOrder = Element("Turn Order", canvas, 20, 40, 600, 40);
            // The icons are laid out under the bar itself, and the indicator is a child placed at
            // the bar's left end.
            turnOrder.AddComponent<TurnOrderUI>()
                .Set("_iconPrefab", TurnOrderIconPrefab())
                .Set("_iconRoot", turnOrder.transform)
                .Set("_indicator", Element("Indicator", turnOrder.transform, 20, 40, 64, 64).transform);

            var roundCount = Element("Round Count", canvas, 700, 580);
            var splash = Element("Round Splash", canvas, 350, 300, 200, 60);
            // Both labels are named "Round". One sits under the corner count and the other under
            // the splash, which fades through its own CanvasGroup.
            roundCount.AddComponent<RoundCountUI>()
                .Set("_persistentRoundCount", Label("Round", roundCount.transform, string.Empty, 700, 580))
                .Set("_splashRoundCount", Label("Round", splash.transform, string.Empty, 350, 300))
                .Set("_splashRectTransform", splash.transform)
                .Set("_splashCanvasGroup", splash.AddComponent<CanvasGroup>());
        }

        /// <summary>The menu controller, with the roots that its menus open under and the confirmation popup.</summary>
        static void GameSceneMenus(Transform canvas, GameObject controllers)
        {
            // All five roots below share this one full-canvas transform, so every kind of menu
            // opens under the same node.
            var menus = Element("Menus", canvas, 0, 300, 800, 600).transform;
            controllers.AddComponent<GameSceneMenuController>()
                .Set("_menuRoot", menus)
                .Set("_actionConfirmationRoot", menus)
                .Set("_consumableItemsRoot", menus)
                .Set("_levelCompletionRoot", menus)
                .Set("_storyModuleRoot", menus)
                .Set("_backgroundBlockerPrefab", Engine.CreatePrefab("Background Blocker"))
                .Set("_confirmationPopupPrefab", ConfirmationPopupPrefab());
        }

        static GameObject ConfirmationPopupPrefab()
        {
            var popup = Engine.CreatePrefab("Confirmation Popup");
            var box = Element("Box", popup.transform, 300, 300, 200, 100);
            var script = popup.AddComponent<ConfirmationPopup>()
                .Set("_confirmBoxTransform", box.transform)
                .Set("_displayText", Label("Text", box.transform, string.Empty, 300, 320));
            // These fields are assigned directly, while the popup's other fields are set by name
            // through Set.
            script.confirmBoxCanvasGroup = box.AddComponent<CanvasGroup>();
            script.backgroundCanvasGroup = popup.AddComponent<CanvasGroup>();
            script.confirmButton = Button("Confirm", box.transform, (Action)script.Confirm, 300, 280);
            script.cancelButton = Button("Cancel", box.transform, (Action)script.Cancel, 400, 280);
            return popup;
        }

        static GameObject TurnOrderIconPrefab()
        {
            var icon = Engine.CreatePrefab("Turn Order Icon");
            icon.AddComponent<Image>();
            // The icon holds five token sprites, one each for the normal, faded, dead, broken, and
            // broken-and-faded states.
            var script = icon.AddComponent<TurnOrderUIIcon>()
                .Set("_diceIcon", Element("Dice", icon.transform).AddComponent<Image>())
                .Set("normalSprite", Placeholder("Token"))
                .Set("fadedSprite", Placeholder("Token Faded"))
                .Set("deadSprite", Placeholder("Token Dead"))
                .Set("brokenSprite", Placeholder("Token Broken"))
                .Set("fadedBrokenSprite", Placeholder("Token Broken Faded"));
            script.deadOverlay = Element("Dead", icon.transform).AddComponent<Image>();
            script.outline = Element("Outline", icon.transform).AddComponent<Image>();
            return icon;
        }
    }
}
