using System;
using System.Linq;
using System.Reflection;
using Selvefen.DiceRoller;
using SolroRel.DiceSystem;
using SolroRel.ThoughtBubbles;
using SolroRel.UI;
using UnityEngine;
using UnityEngine.UI;
using static Example.Inspector;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>The layer of the action dice, which the dice camera's ray looks for.</summary>
        const int DiceLayer = 8;

        /// <summary>
        /// The dice phase: the dice controller, with the dice system that it puts in the world beside the board (the
        /// dice builder and its dice prefabs, the roller, the line-up and the dice camera that the mouse picks dice
        /// through), the assignment panel with its auto-assign button, the icon manager that gives dice faces and
        /// effects their sprites, and the thought bubbles that show the die a unit was given. The hero cards' dock rises
        /// with the dice tray.
        /// </summary>
        static void DiceInterface(Transform canvas)
        {
            var icons = new GameObject("Icon Manager").AddComponent<IconManager>();
            foreach (var field in typeof(IconManager).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                if (field.FieldType == typeof(Sprite)) field.SetValue(icons, Placeholder(field.Name));
            var diceIcons = new DiceIcons();
            foreach (var field in typeof(DiceIcons).GetFields()) field.SetValue(diceIcons, Placeholder("Dice " + field.Name));
            icons.Set("_diceIcons", diceIcons);

            var bubble = Engine.CreatePrefab("Thought Bubble", false);
            new GameObject("Icon", typeof(SpriteRenderer)).transform.SetParent(bubble.transform, false);
            new GameObject("Thought Bubbles").AddComponent<ThoughtBubbleController>()
                .Set("_thoughtBubblePrefab", bubble)
                .Set("_emoteSprites", Enum.GetNames(typeof(ThoughtIconType)).Select(name => Placeholder(name)).ToArray());

            var heroCards = (RectTransform)canvas.Find("Unit Cards/Hero Cards");
            heroCards.gameObject.AddComponent<UnitCardDock>()
                .Set("_outPosition", heroCards.anchoredPosition)
                .Set("_inPosition", heroCards.anchoredPosition + new Vector2(0f, 120f));

            var panelRoot = Element("Dice Assignment", canvas, 0, 300, 800, 600);
            var cursor = Element("Dice Cursor", panelRoot.transform, 0, 0, 96, 96);
            cursor.AddComponent<Image>();
            cursor.SetActive(false);
            panelRoot.SetActive(false);
            var icon = Engine.CreatePrefab("Dice Icon");
            icon.AddComponent<Image>();
            new GameObject("Dice Controller").AddComponent<DiceController>()
                .Set("_diceSystemPrefab", DiceSystemPrefab())
                .Set("_dicePanelPrefab", DiceAssignmentPanelPrefab())
                .Set("_dicePanelRoot", panelRoot.transform)
                .Set("_diceIconPrefab", icon)
                .selectedDiceCursor = (RectTransform)cursor.transform;
        }

        /// <summary>
        /// The dice system: the builder puts the dice under it, the roller throws them from its spawn point into the
        /// tray around it, and they line up at the line-up target under the dice camera.
        /// </summary>
        static GameObject DiceSystemPrefab()
        {
            var system = Engine.CreatePrefab("Dice System", false);
            var builder = system.AddComponent<DiceBuilder>();
            builder._d2Prefab = ActionDiePrefab(2);
            builder._d4Prefab = ActionDiePrefab(4);
            builder._d6Prefab = ActionDiePrefab(6);
            builder._d8Prefab = ActionDiePrefab(8);
            builder._d10Prefab = ActionDiePrefab(10);
            foreach (int sides in new[] { 2, 4, 6, 8, 10 })
                builder.Set("_d" + sides + "Good", new Texture2D(256, 256) { name = "d" + sides + " Good" })
                    .Set("_d" + sides + "Bad", new Texture2D(256, 256) { name = "d" + sides + " Bad" });

            var spawnPoint = new GameObject("Spawn Point").transform;
            spawnPoint.SetParent(system.transform, false);
            spawnPoint.localPosition = new Vector3(-3f, 1f, 0f);
            var lineUp = new GameObject("Line Up").transform;
            lineUp.SetParent(system.transform, false);
            var camera = new GameObject("Dice Camera");
            camera.transform.SetParent(system.transform, false);
            camera.AddComponent<Camera>();

            system.AddComponent<PhysicalDiceController>()
                .Set("_diceBuilder", builder)
                .Set("_diceRoller", system.AddComponent<DiceRoller>().Set("_spawnPoint", spawnPoint))
                .Set("_diceLineUpTarget", lineUp)
                .Set("_diceCamera", camera.AddComponent<DiceCameraRaycaster>().Set("_diceLayermask", (LayerMask)(1 << DiceLayer)));
            return system;
        }

        /// <summary>A die with the given number of sides: its collider on the dice layer, its renderer and its scripts.</summary>
        static GameObject ActionDiePrefab(int sides)
        {
            var die = Engine.CreatePrefab("d" + sides, false);
            die.layer = DiceLayer;
            die.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
            die.AddComponent<MeshRenderer>();
            die.AddComponent<Die>();
            die.AddComponent<ActionDiceScript>();
            return die;
        }

        static GameObject DiceAssignmentPanelPrefab()
        {
            var panel = Engine.CreatePrefab("Dice Assignment Panel");
            var script = panel.AddComponent<DiceAssignmentPanel>();
            Label("Title", panel.transform, "Hand each die to a unit", 300, 560);
            Button("Auto Assign", panel.transform, (Action)script.AutoAssignButtonPressed, 600, 560);
            return panel;
        }
    }
}
