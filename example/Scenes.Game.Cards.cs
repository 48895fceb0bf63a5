/*
 * Builds, in code, the game scene's unit interface: the floating-bar prefabs for units and spawn
 * points, the card controller with its card prefab and roots, and the two tooltip prefabs.
 * UnitInterface calls FloatingUIPrefab once per bar kind and passes a callback that adds that
 * kind's own parts to the shared icon root. It calls UnitCardPrefab once for the card. The card's
 * displays are hooked to its CardManager's events as persistent listeners, so every copy made from
 * the prefab keeps the same wiring. Named fields are filled through chained Set calls.
 */
using System;
using System.Linq;
using System.Reflection;
using Helpers;
using SolroRel;
using SolroRel.UI;
using SolroRel.UI.UnitUI;
using UnitCard.Data;
using UnitCard.Display;
using UnitCard.Display.Name;
using UnitCard.Display.CenterSection;
using UnityEngine;
using UnityEngine.UI;
using static Example.Inspector;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// What the units show: the floating bars above each unit and spawn point (name, health, armor and block icons,
        /// assigned die, aggro, group status), and the unit cards, heroes' docked in a row along the bottom and
        /// monsters' off the right edge, taken from a pool of card prefabs; and the tooltips that the cards, dice, turn
        /// order and menus show.
        /// </summary>
        static void UnitInterface(Transform canvas, GameObject controllers)
        {
            // Both floating-bar prefabs are handed this one icon prefab as their UIIconPrefab.
            var icon = Engine.CreatePrefab("UI Icon");
            icon.AddComponent<Image>();
            controllers.AddComponent<FloatingUIController>()
                .Set("floatingUnitUIPrefab", FloatingUIPrefab<FloatingUnitUI>("Floating Unit UI", icon, (ui, root) =>
                {
                    // The group icon sits under its own element, so one CanvasGroup can show or
                    // hide the group status as a whole.
                    var group = Element("Group Status", root);
                    // Only unit bars get aggro and group parts. Spawn point bars get a darkness
                    // power label instead.
                    ui.Set("aggroText", Label("Aggro", root, string.Empty))
                        .Set("aggroDot", Element("Aggro Dot", root).AddComponent<Image>())
                        .Set("groupStatusCanvasGroup", group.AddComponent<CanvasGroup>())
                        .Set("unitGroupIcon", Element("Group Icon", group.transform).AddComponent<Image>())
                        .Set("unitGroupSprites", new[] { Placeholder("Group Member"), Placeholder("Group Leader") });
                }))
                .Set("floatingSpawnPointUIPrefab", FloatingUIPrefab<FloatingSpawnPointUI>("Floating Spawn Point UI", icon, (ui, root) => ui
                    .Set("darknessPowerText", Label("Darkness Power", root, string.Empty))));

            // The card pool root and the hero and monster card roots are all children of this one
            // card area under the canvas.
            var cards = Element("Unit Cards", canvas, 0, 300, 800, 600);
            cards.AddComponent<UICardController>()
                .Set("unitCardPrefab", UnitCardPrefab())
                .Set("_cardPoolRoot", Element("Card Pool", cards.transform).transform)
                .Set("heroCardRoot", Element("Hero Cards", cards.transform, 20, 80, 760, 120).transform)
                .Set("monsterCardRoot", Element("Monster Cards", cards.transform, 600, 300, 200, 300).transform);

            // There are two tooltip prefabs: a text-only one, and one with an icon, a title and a
            // description. Each has a CanvasGroup on its root.
            var text = Engine.CreatePrefab("Text Tooltip");
            text.AddComponent<CanvasGroup>();
            text.AddComponent<GenericTextTooltip>().Set("displayText", Label("Text", text.transform, string.Empty));
            var content = Engine.CreatePrefab("Content Tooltip");
            content.AddComponent<CanvasGroup>();
            content.AddComponent<GenericContentTooltip>()
                .Set("icon", Element("Icon", content.transform).AddComponent<Image>())
                .Set("titleText", Label("Title", content.transform, string.Empty))
                .Set("descriptionText", Label("Description", content.transform, string.Empty));
            // The Tooltips component sits on its own full-area element under the canvas and is
            // given both tooltip prefabs.
            Element("Tooltips", canvas, 0, 300, 800, 600).AddComponent<Tooltips>()
                .Set("genericTextTooltipPrefab", text)
                .Set("genericContentTooltipPrefab", content);
        }

        /// <summary>A floating bar's prefab: the parts that FloatingUI draws, and those of its kind.</summary>
        static GameObject FloatingUIPrefab<T>(string name, GameObject icon, Action<T, Transform> parts) where T : FloatingUI
        {
            var prefab = Engine.CreatePrefab(name);
            // Every common part of the bar goes under this Icons root, and the kind-specific
            // callback adds its parts there too.
            var root = Element("Icons", prefab.transform).transform;
            var ui = prefab.AddComponent<T>()
                .Set("iconsRoot", root)
                .Set("nameText", Label("Name", root, string.Empty))
                .Set("healthText", Label("Health", root, string.Empty))
                .Set("heartFill", Element("Heart Fill", root).AddComponent<Image>())
                .Set("canvasGroup", prefab.AddComponent<CanvasGroup>())
                .Set("UIIconPrefab", icon)
                .Set("armorSprite", Placeholder("Armor"))
                .Set("armorEmptySprite", Placeholder("Armor Empty"))
                .Set("blockSprite", Placeholder("Block"))
                .Set("actionDiceIcon", Element("Action Dice", root).AddComponent<Image>());
            // The callback runs after the common fields are set, on the component already added,
            // so it can chain more Set calls. The prefab, not the component, is returned.
            parts(ui, root);
            return prefab;
        }

        /// <summary>
        /// A unit card: its manager holds the unit's data and stats, and its events drive the card's displays, as the
        /// card prefab wires them: the name, health and armor with their fills, and the assigned die. The status
        /// effects show as icons in the card's center.
        /// </summary>
        static GameObject UnitCardPrefab()
        {
            var card = Engine.CreatePrefab("Unit Card");
            var manager = card.AddComponent<CardManager>();

            // The Name display goes on the label's own game object. UpdateName receives the unit's
            // data each time _onUnitChanged fires.
            var name = Label("Name", card.transform, string.Empty).gameObject.AddComponent<Name>();
            Event(manager, "_onUnitChanged").AddPersistentListener((Action<global::Unit.UnitData>)name.UpdateName);

            var stats = Element("Stats", card.transform).AddComponent<CurrentStatsDisplay>()
                .Set("_currentHealthText", Label("Health", card.transform, string.Empty))
                .Set("_currentHealthFillerImage", Element("Health Fill", card.transform).AddComponent<Image>())
                .Set("_currentArmorText", Label("Armor", card.transform, string.Empty))
                .Set("_currentArmorFillerImage", Element("Armor Fill", card.transform).AddComponent<Image>());
            // Max health and max armor reach the display through Setter on its CurrentMaxHealth
            // and CurrentMaxArmor members. The current values and the active flag call the
            // display's methods directly.
            Event(manager, "_onMaxHealthChanged").AddPersistentListener(Setter(stats, "CurrentMaxHealth"));
            Event(manager, "_onMaxArmorChanged").AddPersistentListener(Setter(stats, "CurrentMaxArmor"));
            Event(manager, "_onCurrentHealthSet").AddPersistentListener((Action<int>)stats.UpdateCurrentHealth);
            Event(manager, "_onCurrentArmorSet").AddPersistentListener((Action<int>)stats.UpdateCurrentArmor);
            Event(manager, "_onActiveChanged").AddPersistentListener((Action<bool>)stats.SwitchActiveCard);

            var die = Element("Assigned Die", card.transform);
            var faces = die.AddComponent<ActionDieFaceIcons>();
            // Each non-public instance Sprite field of ActionDieFaceIcons gets a placeholder named
            // after the field with its leading underscores removed. For example, a field _x gets
            // Placeholder("Die x").
            foreach (var field in typeof(ActionDieFaceIcons).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(field => field.FieldType == typeof(Sprite)))
                field.SetValue(faces, Placeholder("Die " + field.Name.TrimStart('_')));
            var dieDisplay = die.AddComponent<DieSelectionDisplay>().Set("_dieImage", Element("Face", die.transform).AddComponent<Image>());
            // Each time the assigned die face changes, the card's Face image is updated through
            // UpdateDieSelection.
            Event(manager, "_onAssignedDieFaceChanged").AddPersistentListener((Action<ActionDiceFace>)dieDisplay.UpdateDieSelection);

            // This icon prefab is the one StatusEffectsManager is given for each status effect
            // shown in the card's center.
            var effect = Engine.CreatePrefab("Status Effect");
            effect.AddComponent<StatusEffectIcon>()
                .Set("_iconImage", effect.AddComponent<Image>())
                .Set("_highlight", Element("Highlight", effect.transform).AddComponent<Image>())
                .Set("_powerText", Label("Power", effect.transform, string.Empty));
            Element("Status Effects", card.transform).AddComponent<StatusEffectsManager>().Set("_statusEffectPrefab", effect);
            return card;
        }
    }
}
