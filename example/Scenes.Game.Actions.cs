using System;
using System.Collections.Generic;
using SolroRel;
using SolroRel.Abilities;
using SolroRel.Combat;
using SolroRel.InteractableObjects;
using SolroRel.Units;
using SolroRel.UI;
using SolroRel.UI.Menus;
using SolroRel.Zones;
using UnityEngine;
using UnityEngine.UI;
using static Example.Inspector;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// What a unit's activation uses: the combat queue that runs what its actions set off (a rally, the pause after
        /// an interaction) and draws each one's squares on the board, the tracker of the objects in reach, the unit
        /// action wheel (right-click on the active hero) and the bubble that confirms a planned action. A wheel item is
        /// picked as the mouse picks it: the pointer over the item highlights it, and the click is the mouse's primary
        /// press that the input controller hands to the open menu.
        /// </summary>
        static void UnitActionMenus(GameObject controllers)
        {
            if (!controllers.GetComponent<CombatController>()) controllers.AddComponent<CombatController>();
            var combatZone = controllers.GetComponent<BoardInformationDisplay>().combatZoneSquarePrefab.GetComponent<CombatZoneSquare>();
            combatZone.renderer = combatZone.GetComponent<MeshRenderer>();
            controllers.AddComponent<ObjectInteractionHandler>();
            controllers.GetComponent<GameSceneMenuController>()
                .Set("_unitActionWheelPrefab", UnitActionWheelPrefab(controllers.GetComponent<InputController>()))
                .Set("_actionConfirmationPrefab", ActionConfirmationPrefab());
        }

        static GameObject UnitActionWheelPrefab(InputController input)
        {
            var wheel = Engine.CreatePrefab("Action Wheel");
            var icon = Engine.CreatePrefab("Ping");
            icon.AddComponent<Image>();
            return wheel.AddComponent<UnitActionWheel>()
                .Set("itemsRoot", Element("Items", wheel.transform).transform)
                .Set("highlightElement", Element("Highlight", wheel.transform).transform)
                .Set("wheelItemPrefab", WheelItemPrefab(input))
                .Set("iconPrefab", icon)
                .Set("sprites", new[] { Placeholder("Wheel"), Placeholder("Ability"), Placeholder("Move"), Placeholder("End Turn"), Placeholder("Interact") })
                .gameObject;
        }

        static GameObject WheelItemPrefab(InputController input)
        {
            var item = Engine.CreatePrefab("Wheel Item");
            var name = Label("Name", item.transform, string.Empty);
            var info = Element("Info", item.transform);
            var dot = Engine.CreatePrefab("Subitem");
            dot.AddComponent<Image>();
            item.AddComponent<Button>().onClick.AddPersistentListener((Action)input.MousePrimaryPressed);
            item.AddComponent<WheelItem>()
                .Set("icon", Element("Icon", item.transform).AddComponent<Image>())
                .Set("nameText", name)
                .Set("descriptionText", Label("Description", info.transform, string.Empty))
                .Set("canvasGroup", item.AddComponent<CanvasGroup>())
                .Set("infoCanvasGroup", info.AddComponent<CanvasGroup>())
                .Set("subitemPrefab", dot)
                .Set("subitemRoot", Element("Subitems", item.transform).transform);
            return item;
        }

        static GameObject ActionConfirmationPrefab()
        {
            var bubble = Engine.CreatePrefab("Action Confirmation");
            var script = bubble.AddComponent<ActionConfirmationUI>();
            return script
                .Set("confirmButton", Button("Confirm", bubble.transform, (Action)script.ConfirmPressed))
                .Set("cancelButton", Button("Cancel", bubble.transform, (Action)script.CancelPressed, 100))
                .Set("curve", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f)))
                .gameObject;
        }

        /// <summary>
        /// The environment of the first tile, Mill Road: a lever west of the heroes' start, which a hero beside it can
        /// pull while the tile's objective that needs it is active.
        /// </summary>
        static void BuildMillRoad()
        {
            var environment = new GameObject("Environment");
            var lever = Interactable(environment.transform, "Lever", new GridPoint(0, 2));
            MillRoadObjectives(environment.transform, lever);
        }

        /// <summary>An object on the board that a hero on one of the eight squares around it can use while an objective that needs it is active.</summary>
        static InteractableObjectScript Interactable(Transform environment, string name, GridPoint point)
        {
            var go = new GameObject(name);
            go.transform.SetParent(environment, false);
            go.transform.position = new Vector3(point.x, 0f, point.y);
            var graphics = new GameObject(name + " Graphics");
            graphics.transform.SetParent(go.transform, false);
            return go.AddComponent<InteractableObjectScript>()
                .Set("objectName", name)
                .Set("objectiveTag", name)
                .Set("graphicsObject", graphics)
                .Set("gridPoint", point)
                .Set("allegianceRequirement", Allegiance.Heroes)
                .Set("unitAnim", CharacterAnimationType.Interact)
                .Set("interactionZonePoints", new List<GridPoint>
                {
                    GridPoint.North, GridPoint.NorthEast, GridPoint.East, GridPoint.SouthEast,
                    GridPoint.South, GridPoint.SouthWest, GridPoint.West, GridPoint.NorthWest
                });
        }
    }
}
