using System.Linq;
using System.Reflection;
using SolroRel.Abilities.TileEffects;
using SolroRel.Combat;
using SolroRel.DiceSystem;
using SolroRel.FloatingTextSystem;
using SolroRel.ThoughtBubbles;
using SolroRel.UI;
using SolroRel.VFX;
using SolroRel.Zones;
using TMPro;
using UnityEngine;
using static Example.Inspector;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// What resolves and shows the units' actions: the combat queue, the tile effects on the board, the floating
        /// texts over the units (lost block, armor and wounds, effects gained), the thought bubbles, the effects'
        /// icons and the visual effects of abilities, moves and deaths.
        /// </summary>
        static void AbilityControllers(GameObject controllers)
        {
            // the squares that the combat queue lights up while an action resolves, tinted through their renderer
            var combatZone = controllers.GetComponent<BoardInformationDisplay>().combatZoneSquarePrefab.GetComponent<CombatZoneSquare>();
            combatZone.renderer = combatZone.GetComponent<MeshRenderer>();

            if (!controllers.GetComponent<CombatController>()) controllers.AddComponent<CombatController>();
            controllers.AddComponent<TileEffectsController>();
            controllers.AddComponent<FloatingTextController>().floatingTextPrefab = FloatingTextPrefab();
            Icons(controllers);
            ThoughtBubbles(controllers);
            controllers.AddComponent<VFXController>()
                .Set("_droppedUnit", Resources.Load<GameObject>("Effect Prefabs/Smoke Puff"))
                .Set("_soul", Resources.Load<GameObject>("Effect Prefabs/Soul"))
                .Set("_scatterParticle", Resources.Load<GameObject>("Effect Prefabs/Scatter"))
                .Set("_spawnCloudBlackEffects", Resources.Load<AbilityEffectsData>("Ability Effects/Black Cloud"));
        }

        /// <summary>A line of text that grows, rises and fades over a unit's floating bar.</summary>
        static GameObject FloatingTextPrefab()
        {
            var prefab = Engine.CreatePrefab("Floating Text");
            return prefab.AddComponent<FloatingText>()
                .Set("rectTransform", prefab.transform)
                .Set("canvasGroup", prefab.AddComponent<CanvasGroup>())
                .Set("text", prefab.AddComponent<TextMeshProUGUI>())
                .Set("curve", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.7f, 1.2f), new Keyframe(1f, 1f)))
                .gameObject;
        }

        /// <summary>
        /// The icons of the game scene (attack types, effects, dice faces), each a placeholder named by its field.
        /// The scene has one: a second call returns the one there.
        /// </summary>
        static IconManager Icons(GameObject controllers)
        {
            var icons = Object.FindObjectOfType<IconManager>();
            if (icons != null) return icons;
            icons = controllers.AddComponent<IconManager>();
            var dice = new DiceIcons();
            foreach (var field in typeof(IconManager).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(field => field.FieldType == typeof(Sprite)))
                field.SetValue(icons, Placeholder(field.Name));
            foreach (var field in typeof(DiceIcons).GetFields())
                field.SetValue(dice, Placeholder("Dice " + field.Name));
            return icons.Set("_diceIcons", dice);
        }

        /// <summary>The bubbles over units: an emote, or the face of a die. The scene has one: a second call returns it.</summary>
        static ThoughtBubbleController ThoughtBubbles(GameObject controllers)
        {
            var thoughts = Object.FindObjectOfType<ThoughtBubbleController>();
            if (thoughts != null) return thoughts;
            var bubble = Engine.CreatePrefab("Thought Bubble", false);
            new GameObject("Icon").AddComponent<SpriteRenderer>().transform.SetParent(bubble.transform, false);
            return controllers.AddComponent<ThoughtBubbleController>()
                .Set("_thoughtBubblePrefab", bubble)
                .Set("_emoteSprites", System.Enum.GetNames(typeof(ThoughtIconType)).Select(name => Placeholder(name)).ToArray());
        }
    }
}
