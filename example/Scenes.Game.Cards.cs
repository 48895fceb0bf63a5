using System;
using SolroRel.UI;
using SolroRel.UI.UnitUI;
using UnitCard.Data;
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
        /// monsters' off the right edge, taken from a pool of card prefabs.
        /// </summary>
        static void UnitInterface(Transform canvas, GameObject controllers)
        {
            var icon = Engine.CreatePrefab("UI Icon");
            icon.AddComponent<Image>();
            controllers.AddComponent<FloatingUIController>()
                .Set("floatingUnitUIPrefab", FloatingUIPrefab<FloatingUnitUI>("Floating Unit UI", icon, (ui, root) =>
                {
                    var group = Element("Group Status", root);
                    ui.Set("aggroText", Label("Aggro", root, string.Empty))
                        .Set("aggroDot", Element("Aggro Dot", root).AddComponent<Image>())
                        .Set("groupStatusCanvasGroup", group.AddComponent<CanvasGroup>())
                        .Set("unitGroupIcon", Element("Group Icon", group.transform).AddComponent<Image>())
                        .Set("unitGroupSprites", new[] { Placeholder("Group Member"), Placeholder("Group Leader") });
                }))
                .Set("floatingSpawnPointUIPrefab", FloatingUIPrefab<FloatingSpawnPointUI>("Floating Spawn Point UI", icon, (ui, root) => ui
                    .Set("darknessPowerText", Label("Darkness Power", root, string.Empty))));

            var cards = Element("Unit Cards", canvas, 0, 300, 800, 600);
            cards.AddComponent<UICardController>()
                .Set("unitCardPrefab", UnitCardPrefab())
                .Set("_cardPoolRoot", Element("Card Pool", cards.transform).transform)
                .Set("heroCardRoot", Element("Hero Cards", cards.transform, 20, 80, 760, 120).transform)
                .Set("monsterCardRoot", Element("Monster Cards", cards.transform, 600, 300, 200, 300).transform);
        }

        /// <summary>A floating bar's prefab: the parts that FloatingUI draws, and those of its kind.</summary>
        static GameObject FloatingUIPrefab<T>(string name, GameObject icon, Action<T, Transform> parts) where T : FloatingUI
        {
            var prefab = Engine.CreatePrefab(name);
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
            parts(ui, root);
            return prefab;
        }

        /// <summary>
        /// A unit card: its manager holds the unit's data and stats; the status effects show as icons in the card's
        /// center. The card's stat displays are not in the build yet, so nothing listens to the manager's events.
        /// </summary>
        static GameObject UnitCardPrefab()
        {
            var card = Engine.CreatePrefab("Unit Card");
            card.AddComponent<CardManager>();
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
