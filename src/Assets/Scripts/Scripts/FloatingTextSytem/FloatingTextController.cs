/*
 * Shows short floating labels over combat objects. Each static method formats a string, such as
 * damage, healing, lost armor or block, or a gained status effect, with inline sprite tags, then
 * passes it to CreateFloatingText. That method clones the prefab held by the single scene instance
 * and queues it on the target's TextHost, which then controls when it appears. A controller must
 * have run Awake before any call, and OnDestroy clears the instance.
 */
using SolroRel.Abilities.StatusEffects;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.FloatingTextSystem
{
    public class FloatingTextController : MonoBehaviour
    {
        [Header("Floating Text Prefab")]
        public GameObject floatingTextPrefab;

        /// ===========================================================================
        /// The one and only instance of the FloatingTextController singleton
        /// ===========================================================================
        static FloatingTextController _instance = null;
 
        void Awake()
        {
            // The last controller to run Awake becomes the instance that every static call uses.
            _instance       = this;
            // Turns off Unity's OnGUI layout pass for this component.
            useGUILayout    = false;
        }

        public static void CreateGenericText(string text, ICombatObject target)
        {
            CreateFloatingText(text, target.TextHost);
        }

        public static void CreateWoundText(int damage, ICombatObject target)
        {
            // A damage of 7 gives "-7" followed by the Heart sprite tag.
            string text = $"-{damage}<sprite name=\"Heart\">";
            CreateFloatingText(text, target.TextHost);
        }

        public static void CreateHealText(int healAmount, ICombatObject target)
        {
            string text = $"+{healAmount}<sprite name=\"Heart\">";
            CreateFloatingText(text, target.TextHost);
        }

        public static void LostArmor(int lostArmorAmount, ICombatObject target)
        {
            string text = $"-{lostArmorAmount}<sprite name=\"Armor\">";
            CreateFloatingText(text, target.TextHost);
        }

        public static void LostBlock(int lostBlockAmount, ICombatObject target)
        {
            string text = $"-{lostBlockAmount}<sprite name=\"Block\">";
            CreateFloatingText(text, target.TextHost);
        }

        public static void GainedStatusEffect(IStatusEffect statusEffect, ICombatObject target)
        {
            // With a sprite, shows the effect type followed by that sprite's tag. Without one,
            // shows the type followed by the effect's name.
            string text = statusEffect.Sprite != null? $"{statusEffect.Type} <sprite name=\"{statusEffect.Sprite.name}\">" : $"{statusEffect.Type} {statusEffect.Name}";
            CreateFloatingText(text, target.TextHost);
        }

        static void CreateFloatingText(string text, IFloatingTextHost textHost)
        {
            // Returns without creating anything for a missing host or empty text, so a target
            // without a TextHost simply shows nothing.
            if (textHost == null || text.Length == 0) return;

            // Needs _instance to be set. A call before Awake or after OnDestroy has no prefab to
            // clone.
            var textObject    = Instantiate(_instance.floatingTextPrefab) as GameObject;
            var floatingText  = textObject.GetComponent<FloatingText>();
            floatingText.Setup(text);

            textHost.AddTextToQueue(floatingText);
        }

        private void OnDestroy()
        {
            _instance = null;
        }
    }
}
