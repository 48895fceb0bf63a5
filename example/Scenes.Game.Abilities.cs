using SolroRel.Abilities.TileEffects;
using SolroRel.FloatingTextSystem;
using SolroRel.VFX;
using TMPro;
using UnityEngine;
using static Example.Inspector;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// What shows the units' actions as the combat queue resolves them: the tile effects on the board, the floating
        /// texts over the units (lost block, armor and wounds, effects gained) and the visual effects of abilities,
        /// moves and deaths.
        /// </summary>
        static void AbilityControllers(GameObject controllers)
        {
            controllers.AddComponent<TileEffectsController>();
            controllers.AddComponent<FloatingTextController>().floatingTextPrefab = FloatingTextPrefab();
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
    }
}
