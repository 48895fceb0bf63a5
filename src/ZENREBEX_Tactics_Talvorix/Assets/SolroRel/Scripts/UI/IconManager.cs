/*
 * Serves sprites assigned in the Inspector to the rest of the game through static lookups. Awake
 * stores the component in a static reference, and GetIcon, GetIconForAttackType and GetSprite
 * forward to private switch methods. These map an IconID, AttackType or ActionDiceFace to one of
 * the serialized fields or to a sprite in the DiceIcons set. OnDestroy clears the reference. Icon
 * and attack-type requests made before Awake or after destruction return null, so callers such as
 * the tile effect factory can end up with effects that carry no sprite.
 */
using UnityEngine;
using SolroRel;
using SolroRel.DiceSystem;

namespace SolroRel.UI
{
    public class IconManager : MonoBehaviour
    {
        /// <summary>
        /// Each sprite below is set in the Inspector and handed out by the IconID case of the same
        /// name in GetIconSprite; a field left unassigned yields null for that ID.
        /// </summary>
        [Header("Icons")]

        [SerializeField]
        protected Sprite melee;

        [SerializeField]
        protected Sprite magic;

        [SerializeField]
        protected Sprite ranged;

        [SerializeField]
        protected Sprite star;

        [SerializeField]
        protected Sprite starMinus;

        [SerializeField]
        protected Sprite starPlus;

        [SerializeField]
        protected Sprite heart;

        [SerializeField]
        protected Sprite heartMinus;

        [SerializeField]
        protected Sprite heartPlus;

        [SerializeField]
        protected Sprite poison;

        [SerializeField]
        protected Sprite poisonNullify;

        [SerializeField]
        protected Sprite nullify;

        [SerializeField]
        protected Sprite fire;

        [SerializeField]
        protected Sprite fireNullify;

        [SerializeField]
        protected Sprite shield;

        [SerializeField]
        protected Sprite shieldNullify;

        [SerializeField]
        protected Sprite armor;

        [SerializeField]
        protected Sprite armorNullify;

        [SerializeField]
        protected Sprite armorMinus;

        [SerializeField]
        protected Sprite armorPlus;

        [SerializeField]
        protected Sprite movement;

        [SerializeField]
        protected Sprite movementMinus;

        [SerializeField]
        protected Sprite movementPlus;

        [SerializeField]
        protected Sprite blueSpecial;
        
        [SerializeField]
        protected Sprite redSpecial;

        [SerializeField]
        protected Sprite skull;

        [SerializeField]
        protected Sprite clock;

        [SerializeField]
        protected Sprite cross;

        [SerializeField]
        protected Sprite arrowGradient;

        [SerializeField]
        protected Sprite armorSilhouette;

        [SerializeField]
        protected Sprite trinketSilhouette;
        
        [SerializeField]
        protected Sprite crystalSilhouette;
        
        [SerializeField]
        protected Sprite weaponSilhouette;

        [SerializeField]
        protected Sprite dice;

        [SerializeField]
        protected Sprite party;

        [SerializeField]
        protected Sprite quest;

        [SerializeField]
        protected Sprite backpack;

        [SerializeField]
        protected Sprite potion;

        [SerializeField]
        protected Sprite fireStatus;

        [SerializeField]
        protected Sprite poisonStatus;

        [SerializeField]
        protected Sprite arrow;

        [SerializeField]
        protected Sprite arrowArc; 

        [SerializeField]
        protected Sprite bleed;     

        [SerializeField]
        protected Sprite bleedNullify;
        
        [SerializeField]
        protected Sprite scatter;

        /// <summary>
        /// Holds the per-face dice sprites that GetSpriteForDiceFace reads; the dice-face lookups
        /// read from this set, not from the icon fields above.
        /// </summary>
        [Header("Dice Sprites")]

        [SerializeField]
        private DiceIcons _diceIcons;

        /// <summary>
        /// Shared by all static accessors, and set only by Awake and OnDestroy; when several
        /// IconManager components exist, the one that woke last is used.
        /// </summary>
        private static IconManager _instance = null;

        private void Awake()
        {
            // Last writer wins: a second IconManager that wakes later replaces the first as the
            // source for every static lookup.
            _instance = this;
           
            // Turns off Unity's GUI layout pass for this component.
            useGUILayout = false;
        }

        public static Sprite GetIcon(IconID iconID)
        {
            // Uses Unity's object truth test, so a destroyed component counts as missing, just
            // like a null reference.
            if(!_instance)
            {
                return null;
            }

            return _instance.GetIconSprite(iconID);
        }

        /// <summary>
        /// Plain one-to-one switch from IconID to the serialized field of the same name.
        /// </summary>
        private Sprite GetIconSprite(IconID iconID)
        {
            switch(iconID)
            {
                case IconID.Melee:
                    return this.melee;
                case IconID.Ranged:
                    return this.ranged;
                case IconID.Magic:
                    return this.magic;
                case IconID.Star:
                    return this.star;
                case IconID.StarMinus:
                    return this.starMinus;
                case IconID.StarPlus:
                    return this.starPlus;
                case IconID.Heart:
                    return this.heart;
                case IconID.HeartMinus:
                    return this.heartMinus;
                case IconID.HeartPlus:
                    return this.heartPlus;
                case IconID.Poison:
                    return this.poison;
                case IconID.PoisonNullify:
                    return this.poisonNullify;
                case IconID.Nullify:
                    return this.nullify;
                case IconID.Fire:
                    return this.fire;
                case IconID.FireNullify:
                    return this.fireNullify;
                case IconID.Shield:
                    return this.shield;
                case IconID.ShieldNullify:
                    return this.shieldNullify;
                case IconID.Armor:
                    return this.armor;
                case IconID.ArmorNullify:
                    return this.armorNullify;
                case IconID.ArmorMinus:
                    return this.armorMinus;
                case IconID.ArmorPlus:
                    return this.armorPlus;
                case IconID.Movement:
                    return this.movement;
                case IconID.MovementMinus:
                    return this.movementMinus;
                case IconID.MovementPlus:
                    return this.movementPlus;
                case IconID.BlueSpecial:
                    return this.blueSpecial;
                case IconID.RedSpecial:
                    return this.redSpecial;
                case IconID.Skull:
                    return this.skull;
                case IconID.Clock:
                    return this.clock;
                case IconID.Cross:
                    return this.cross;
                case IconID.ArrowGradient:
                    return this.arrowGradient;
                case IconID.ArmorSilhouette:
                    return this.armorSilhouette;
                case IconID.TrinketSilhouette:
                    return this.trinketSilhouette;
                // The enum member is spelled CrystalSilhoutte, while the field is
                // crystalSilhouette.
                case IconID.CrystalSilhoutte:
                    return this.crystalSilhouette;
                case IconID.WeaponSilhouette:
                    return this.weaponSilhouette;
                case IconID.Dice:
                    return this.dice;
                case IconID.Party:
                    return this.party;
                case IconID.Quest:
                    return this.quest;
                case IconID.Backpack:
                    return this.backpack;                
                case IconID.Potion:
                    return this.potion;
                case IconID.FireStatus:
                    return this.fireStatus;
                case IconID.PoisonStatus:
                    return this.poisonStatus;
                case IconID.Arrow:
                    return this.arrow;
                case IconID.ArrowArc:
                    return this.arrowArc;
                case IconID.Bleed:
                    return this.bleed;
                case IconID.BleedNullify:
                    return this.bleedNullify;
                case IconID.Scatter:
                    return this.scatter;
            }

            // Any IconID without a case above ends here, and no warning is logged.
            return null;
        }

        public static Sprite GetIconForAttackType(AttackType attackType)
        {
            if(!_instance)
            {
                return null;
            }

            // Forwards to the instance, which picks the icon for the attack type.
            return _instance.GetSpriteForAttackType(attackType);
        }

        /// <summary>
        /// Reuses the icon fields instead of separate sprites: Melee, Ranged and Magic share the
        /// IconID icons of the same name, and Generic maps to arrowGradient.
        /// </summary>
        private Sprite GetSpriteForAttackType(AttackType attackType)
        {
            switch(attackType)
            {
                case AttackType.Melee:
                    return this.melee;
                case AttackType.Ranged:
                    return this.ranged;
                case AttackType.Magic:
                    return this.magic;
                case AttackType.Generic:
                    return this.arrowGradient;
            }

            // Any other attack type gets no sprite, and nothing is logged.
            return null;
        }        

        /// <summary>
        /// Unlike GetIcon and GetIconForAttackType, this accessor goes straight to the stored
        /// instance with no presence check.
        /// </summary>
        public static Sprite GetSprite(ActionDiceFace diceFace)
        {
            return _instance.GetSpriteForDiceFace(diceFace);
        }

        /// <summary>
        /// Power faces read the attack-named sprites, Block faces read the defense-named ones,
        /// RedSpecial maps to attackSpecial and BlueSpecial to defenseSpecial; each X2 face has its
        /// own sprite.
        /// </summary>
        private Sprite GetSpriteForDiceFace(ActionDiceFace diceFace)
        {
            switch(diceFace)
            {
                // None is an expected value with no picture, so it returns null without the
                // warning below.
                case ActionDiceFace.None:
                {
                    return null;
                }

                case ActionDiceFace.PowerBonus:
                    return _diceIcons.attackBonus;
                
                case ActionDiceFace.PowerBonusX2:
                    return _diceIcons.attackBonusX2;

                case ActionDiceFace.BlockBonus:
                    return _diceIcons.defenseBonus;

                case ActionDiceFace.BlockBonusX2:
                    return _diceIcons.defenseBonusX2;

                case ActionDiceFace.MovementBonus:
                    return _diceIcons.movementBonus;

                case ActionDiceFace.MovementBonusX2:
                    return _diceIcons.movementBonusX2;

                case ActionDiceFace.Heal:
                    return _diceIcons.heal;

                case ActionDiceFace.HealX2:
                    return _diceIcons.healX2;

                case ActionDiceFace.Skull:
                    return _diceIcons.skull;

                case ActionDiceFace.SkullX2:
                    return _diceIcons.skullX2;

                case ActionDiceFace.RedSpecial:
                    return _diceIcons.attackSpecial;

                case ActionDiceFace.BlueSpecial:
                    return _diceIcons.defenseSpecial;
            }

            // Only faces with no case above reach this line, and they are logged before null is
            // returned.
            Debug.LogWarning(string.Format("Warning! ActionDiceIcons could not find sprite for {0}!", diceFace));
            return null;
        }

        /// <summary>
        /// Clears the static reference so later lookups return null rather than touching a
        /// destroyed component; it clears it even if another instance had replaced this one.
        /// </summary>
        private void OnDestroy()
        {
            _instance = null;
        }
    }
}
