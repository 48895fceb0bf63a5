/*
 * Shows one status effect as an icon with its power value, and highlights it and shows a tooltip
 * while the pointer is over it. Initilaize must run first to fill the icon, the power text and the
 * effect that the tooltip shows.
 */
using SolroRel.Abilities.StatusEffects;
using SolroRel.UI;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnitCard.Display.CenterSection
{
    public class StatusEffectIcon : UIBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField]
        private Image _highlight;
        [SerializeField]
        private Image _iconImage;

        /// <summary>
        /// Makes enter and exit act in pairs, so a repeated enter cannot show the tooltip twice and
        /// an exit without an enter does not clear another element's tooltip.
        /// </summary>
        private bool _mouseOver;
        [SerializeField]
        private TextMeshProUGUI _powerText;
        private StatusEffect _statusEffect;

        public StatusEffect StatusEffect { get { return _statusEffect; } }

        public void Initilaize(StatusEffect statusEffect)
        {
            // Reads the sprite and power at once, so a null effect would throw here.
            _statusEffect = statusEffect;
            _iconImage.sprite = statusEffect.Sprite;
            _powerText.text = statusEffect.Power.ToString();
            _highlight.enabled = false;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (_mouseOver)
            {
                return;
            }

            _mouseOver = true;

            _highlight.enabled = true;
            // Without an effect, the highlight still turns on but no tooltip is shown.
            if (_statusEffect != null)
            {
                Tooltips.ShowTooltip(_statusEffect, Vector3.zero);
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (!_mouseOver)
            {
                return;
            }

            _mouseOver = false;

            _highlight.enabled = false;
            Tooltips.Clear();
        }
    }
}
