/*
 * Holds one inspector-assigned sprite per action die face and returns the matching one on request,
 * so UI code such as the die selection display can show a face without holding the sprites itself.
 * The component only reads its serialized fields and never changes them at run time. Any field
 * left empty in the inspector comes back as null.
 */
using SolroRel;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Helpers
{
    public class ActionDieFaceIcons : UIBehaviour
    {
        [SerializeField]
        private Sprite _blockBonus;
        [SerializeField]
        private Sprite _blockBonusX2;
        [SerializeField]
        private Sprite _blueSpecial;
        [SerializeField]
        private Sprite _greenSpecial;
        [SerializeField]
        private Sprite _heal;
        [SerializeField]
        private Sprite _healX2;
        [SerializeField]
        private Sprite _magic;
        [SerializeField]
        private Sprite _melee;
        [SerializeField]
        private Sprite _movementBonus;
        [SerializeField]
        private Sprite _movementBonusX2;
        [SerializeField]
        private Sprite _powerBonus;
        [SerializeField]
        private Sprite _powerBonusX2;
        [SerializeField]
        private Sprite _ranged;
        [SerializeField]
        private Sprite _redSpecial;
        [SerializeField]
        private Sprite _skull;
        [SerializeField]
        private Sprite _skullX2;
        [SerializeField]
        private Sprite _wildSpecial;

        /// <summary>
        /// Each enum member maps to exactly one field. The bonus faces MeleeBonus, RangedBonus and
        /// MagicBonus read the fields named _melee, _ranged and _magic.
        /// </summary>
        public Sprite GetSprite(ActionDiceFace dieFace)
        {
            switch (dieFace)
            {
                // None stands for an empty die slot and has no icon, so callers must accept a null
                // sprite here.
                case ActionDiceFace.None:
                    return null;
                case ActionDiceFace.PowerBonus:
                    return _powerBonus;
                case ActionDiceFace.PowerBonusX2:
                    return _powerBonusX2;
                case ActionDiceFace.BlockBonus:
                    return _blockBonus;
                case ActionDiceFace.BlockBonusX2:
                    return _blockBonusX2;
                case ActionDiceFace.MovementBonus:
                    return _movementBonus;
                case ActionDiceFace.MovementBonusX2:
                    return _movementBonusX2;
                case ActionDiceFace.Heal:
                    return _heal;
                case ActionDiceFace.HealX2:
                    return _healX2;
                case ActionDiceFace.Skull:
                    return _skull;
                case ActionDiceFace.SkullX2:
                    return _skullX2;
                case ActionDiceFace.RedSpecial:
                    return _redSpecial;
                case ActionDiceFace.BlueSpecial:
                    return _blueSpecial;
                case ActionDiceFace.GreenSpecial:
                    return _greenSpecial;
                case ActionDiceFace.WildSpecial:
                    return _wildSpecial;
                case ActionDiceFace.MeleeBonus:
                    return _melee;
                case ActionDiceFace.RangedBonus:
                    return _ranged;
                case ActionDiceFace.MagicBonus:
                    return _magic;
                // Reached by a value cast from an integer outside the enum's members, or by an
                // enum member with no case here. Either way the call throws instead of returning a
                // sprite.
                default:
                    throw new ArgumentOutOfRangeException("dieFace", dieFace, null);
            }
        }
    }
}
