using System;
using System.Collections.Generic;
using CharacterData.Hero;
using MainMenu.DemoLevels;
using SolroRel;
using SolroRel.GameStates;
using SolroRel.TileObjectives;
using SolroRel.Tutorials;
using UnityEngine;
using UnityEngine.UI;
using static Example.Inspector;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// The tutorial quest, The Training Yard, as a demo level of the main menu: its tutorial gives it its own
        /// heroes, so the demo's are the same two.
        /// </summary>
        static DemoLevelData TutorialDemoLevel()
        {
            var demo = DemoLevel("Level Assets/Tutorial", DemoHero(Brannoc, null, null, null, null), DemoHero(Ysolde, null, null, null, null));
            demo.LevelImage = Placeholder("Training Yard");
            return demo;
        }

        /// <summary>
        /// The environment of the tutorial tile, the Training Yard: no enemies, and no victory but the tutorial's.
        /// Its tutorial controller brings Brannoc and Ysolde and keeps the end popup's Retreat hidden. The steps:
        /// a welcome slide (confirm to go on; the board and camera wait), a pop-up on the dice that the dice phase
        /// opens, a slide asking to choose Ysolde once the heroes act, then one to move her into the marked square,
        /// and a last pop-up whose Ready wins the encounter.
        /// </summary>
        static void BuildTrainingYard()
        {
            var environment = new GameObject("Environment");
            EnvironmentObjectives(environment.transform, false);

            var tutorial = new GameObject("Tutorial");
            tutorial.transform.SetParent(environment.transform, false);
            tutorial.AddComponent<TutorialController>()
                .Set("_tutorialHeroes", new List<HeroUnitData>
                {
                    Resources.Load<HeroUnitData>("Hero Assets/Hero Data/" + Brannoc),
                    Resources.Load<HeroUnitData>("Hero Assets/Hero Data/" + Ysolde)
                });

            var canvas = new GameObject("Tutorial Canvas", typeof(RectTransform));
            canvas.AddComponent<Canvas>();
            var panel = Element("Tutorial Panel", canvas.transform, 200, 300, 400, 200);
            panel.AddComponent<TutorialPanel>()
                .Set("_tutorialImage", Element("Slide", panel.transform, 200, 300, 400, 160).AddComponent<Image>())
                .Set("_confirmButton", Button("Confirm", panel.transform, null, 350, 220));

            TutorialStep<ConfirmToContinue>(tutorial.transform, "Welcome", "Welcome to the training yard", true)
                .Set("activeAtStart", true)
                .Set("absorbesInput", true)
                .Set("lockCameraControls", true);

            var dicePopup = TutorialPopup(canvas.transform, "Dice Pop-up", false,
                "Each hero throws an action die at the start of a round",
                "Drag a die onto a hero's card to give that hero its bonus");
            Trigger<GameStateChangedTrigger>(tutorial.transform, "Dice Phase", (Action)dicePopup.Activate)
                .Set("_targetGameState", GameStateID.SetupPhase);

            var zone = new GameObject("Training Square");
            zone.transform.SetParent(environment.transform, false);
            zone.transform.position = new Vector3(2f, 0f, 3f);
            var zoneScript = zone.AddComponent<ZoneScript>()
                .Set("objectName", "Training Square")
                .Set("zoneSquarePrefab", ZoneSquarePrefab())
                .Set("localZonePoints", new List<GridPoint> { new GridPoint(0, 0) });

            var ysolde = Resources.Load<HeroSummaryData>("Hero Assets/Hero Summaries/Ysolde");
            var move = TutorialStep<MoveUnitIntoZone>(tutorial.transform, "Move Into Zone", "Drag Ysolde onto the marked square", false)
                .Set("_zoneScript", zoneScript)
                .Set("_heroSummaryData", ysolde)
                .Set("_allowUnitActionWheel", true);
            var arrow = Engine.CreatePrefab("Tutorial Arrow", false);
            arrow.AddComponent<SpriteRenderer>().sprite = Placeholder("Tutorial Arrow");
            move.gameObject.AddComponent<TutorialArrows>()
                .Set("_arrowPrefab", arrow)
                .Set("_arrowLocations", new List<GridPoint> { new GridPoint(2, 3) });
            var select = TutorialStep<SelectUnit>(tutorial.transform, "Select Ysolde", "Click Ysolde to make her the active hero", false)
                .Set("_heroSummaryData", ysolde);
            select.OnComplete.AddPersistentListener((Action)move.Activate);
            Trigger<GameStateChangedTrigger>(tutorial.transform, "Heroes Act", (Action)select.Activate)
                .Set("_targetGameState", GameStateID.PrimaryActionPhase);

            var victoryPopup = TutorialPopup(canvas.transform, "Training Done", true, "Well marched: the training is over");
            move.OnComplete.AddPersistentListener((Action)victoryPopup.Activate);
        }

        /// <summary>A tutorial step under the tutorial, with its slide's picture and whether the slide has a confirm button.</summary>
        static T TutorialStep<T>(Transform parent, string name, string slide, bool showConfirmButton) where T : TutorialSlide
        {
            var step = new GameObject(name);
            step.transform.SetParent(parent, false);
            return step.AddComponent<T>()
                .Set("_tutorialSlideSprite", Placeholder(slide))
                .Set("_showConfirmButton", showConfirmButton);
        }

        /// <summary>A trigger under the tutorial, listening from the start, that calls what it starts.</summary>
        static T Trigger<T>(Transform parent, string name, Delegate onTrigger) where T : GenericTrigger
        {
            var trigger = new GameObject(name);
            trigger.transform.SetParent(parent, false);
            var script = trigger.AddComponent<T>().Set("activeAtStart", true);
            Event(script, "OnTrigger").AddPersistentListener(onTrigger);
            return script;
        }

        /// <summary>
        /// A pop-up of one or more slides with Back, Next and Ready; it stays unseen (its canvas group at alpha 0)
        /// until a trigger or a step opens it, and Ready closes it.
        /// </summary>
        static TutorialPopup TutorialPopup(Transform canvas, string name, bool triggerVictory, params string[] slides)
        {
            var root = Element(name, canvas, 250, 300, 300, 200);
            var group = root.AddComponent<CanvasGroup>();
            group.alpha = 0f;
            var popup = root.AddComponent<TutorialPopup>();
            for (int i = 0; i < slides.Length; i++)
            {
                Element("Slide " + (i + 1), root.transform, 250, 320).AddComponent<TutorialPopupSlide>();
                Label("Text", root.transform.GetChild(root.transform.childCount - 1), slides[i], 250, 320);
            }
            popup.Set("_triggerEncounterVictory", triggerVictory)
                .Set("_background", group)
                .Set("_animationCurve", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.7f, 1.1f), new Keyframe(1f, 1f)))
                .Set("_backButton", Button("Back", root.transform, (Action)popup.PreviousSlide, 250, 230).gameObject)
                .Set("_nextButton", Button("Next", root.transform, (Action)popup.NextSlide, 420, 230).gameObject)
                .Set("_readyButton", Button("Ready", root.transform, (Action)popup.ClosePopup, 420, 230).gameObject);
            return popup;
        }

        /// <summary>A square of an objective zone on the board: a flat sprite that the zone shapes and colours.</summary>
        static GameObject ZoneSquarePrefab()
        {
            var prefab = Engine.CreatePrefab("Zone Square", false);
            prefab.AddComponent<SpriteRenderer>();
            prefab.AddComponent<ObjectiveZoneSquare>();
            return prefab;
        }
    }
}
