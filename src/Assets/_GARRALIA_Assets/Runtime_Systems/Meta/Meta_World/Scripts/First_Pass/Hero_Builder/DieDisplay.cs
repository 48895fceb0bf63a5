/*
 * A Unity component that shows a die's faces by giving each of a fixed set of sprite renderers one
 * sprite. UpdateDisplay takes a sequence of ActionDiceFace values and checks its count against the
 * renderers. For each index it then asks GetSprite for the matching inspector-assigned sprite.
 * NumberOfFaces reports a separately serialized value, and only the renderer array length is
 * checked here.
 */
namespace Assets._GARRALIA_Assets.Runtime_Systems.Meta_World.Scripts.First_Pass.Hero_Builder
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using SolroRel;
    using UnityEngine;

    public class DieDisplay : MonoBehaviour
    {
        /// <summary>
        /// Defaults to 2 and is only read through NumberOfFaces; UpdateDisplay validates against
        /// the renderer count, not this value.
        /// </summary>
        [SerializeField]
        private int _numberOfFaces = 2;
        [SerializeField]
        private Sprite _powerBonus;
        [SerializeField]
        private Sprite _powerBonusX2;
        [SerializeField]
        private Sprite _blockBonus;
        [SerializeField]
        private Sprite _blockBonusX2;
        [SerializeField]
        private Sprite _movementBonus;
        [SerializeField]
        private Sprite _movementBonusX2;
        [SerializeField]
        private Sprite _heal;
        [SerializeField]
        private Sprite _healX2;
        [SerializeField]
        private Sprite _skull;
        [SerializeField]
        private Sprite _skullX2;
        [SerializeField]
        private Sprite _redSpecial;
        [SerializeField]
        private Sprite _blueSpecial;
        [SerializeField]
        private Sprite _greenSpecial;
        [SerializeField]
        private Sprite _wildSpecial;
        [SerializeField]
        private Sprite _meleeBonus;
        [SerializeField]
        private Sprite _rangeBonus;
        [SerializeField]
        private Sprite _magicBonus;
        /// <summary>
        /// Renderer i shows face i, so the order here must match the order of faces passed to
        /// UpdateDisplay.
        /// </summary>
        [SerializeField]
        private SpriteRenderer[] _spriteRenderers;

        public int NumberOfFaces { get { return this._numberOfFaces; } }

        public void UpdateDisplay(IEnumerable<ActionDiceFace> dieFaces)
        {
            // An incoming array is used as is, and any other sequence is enumerated once into an
            // array so its Length and indexing are available.
            ActionDiceFace[] faces = dieFaces as ActionDiceFace[] ?? dieFaces.ToArray();
            // This check runs before any renderer is touched, so a mismatched call leaves the
            // display unchanged; for example, 6 renderers and 5 faces throws with both counts in
            // the message.
            if (faces.Length != _spriteRenderers.Length) {
                throw new ArgumentOutOfRangeException("dieFaces", faces.Length,
                    string.Format("The number of die faces must match the number of sprite renderers.\nSprite Renderers: {0}\nDie Faces: {1}", _spriteRenderers.Length, faces.Length));
            }

            for (int i = 0; i < _spriteRenderers.Length; ++i)
            {
                // If GetSprite throws partway through, renderers at earlier indices keep their
                // newly assigned sprites.
                _spriteRenderers[i].sprite = this.GetSprite(faces[i]);
            }
        }

        private Sprite GetSprite(ActionDiceFace dieFace)
        {
            switch (dieFace)
            {
                // None yields a null sprite, which leaves that renderer showing nothing; an
                // unassigned sprite field has the same effect.
                case ActionDiceFace.None:
                    return null;
                case ActionDiceFace.PowerBonus:
                    return this._powerBonus;
                case ActionDiceFace.PowerBonusX2:
                    return this._powerBonusX2;
                case ActionDiceFace.BlockBonus:
                    return this._blockBonus;
                case ActionDiceFace.BlockBonusX2:
                    return this._blockBonusX2;
                case ActionDiceFace.MovementBonus:
                    return this._movementBonus;
                case ActionDiceFace.MovementBonusX2:
                    return this._movementBonusX2;
                case ActionDiceFace.Heal:
                    return this._heal;
                case ActionDiceFace.HealX2:
                    return this._healX2;
                case ActionDiceFace.Skull:
                    return this._skull;
                case ActionDiceFace.SkullX2:
                    return this._skullX2;
                case ActionDiceFace.RedSpecial:
                    return this._redSpecial;
                case ActionDiceFace.BlueSpecial:
                    return this._blueSpecial;
                case ActionDiceFace.GreenSpecial:
                    return this._greenSpecial;
                case ActionDiceFace.WildSpecial:
                    return this._wildSpecial;
                case ActionDiceFace.MeleeBonus:
                    return this._meleeBonus;
                // RangedBonus maps to the _rangeBonus field.
                case ActionDiceFace.RangedBonus:
                    return this._rangeBonus;
                case ActionDiceFace.MagicBonus:
                    return this._magicBonus;
                // Any value not listed above, such as an integer cast to the enum outside its
                // named members, is rejected here.
                default:
                    throw new ArgumentOutOfRangeException("dieFace", dieFace, null);
            }
        }
    }
}
