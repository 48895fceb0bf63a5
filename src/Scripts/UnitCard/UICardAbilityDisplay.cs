/*
 * Shows an ability's tooltip and makes a canvas group visible while the pointer is over this card
 * element, then clears and hides both on exit. SetAbility builds the ability from its data and
 * renames the GameObject after it. The _mouseOver flag keeps enter and exit handling paired, so
 * repeated events do not show or clear twice.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using CharacterData.Ability;
using SolroRel.Abilities;

namespace SolroRel.UI.UnitUI
{
    public class UICardAbilityDisplay : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        private IAbility _ability;

        [SerializeField]
        private CanvasGroup _canvasGroup;

        private bool _mouseOver = false;

		private void Start()
		{
            _canvasGroup.alpha = 0;
		}

		public void SetAbility(AbilityData abilityData)
        {
            _ability = new Ability(abilityData);

			if (_ability != null)
            {
                name = _ability.Name;
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if(_mouseOver)
            {
                return;
            }

            _mouseOver = true;

            if (_ability != null)
            {
                GameObject tooltip = Tooltips.ShowTooltip(_ability, Vector3.zero);

                // When the parent card is not the active card, the tooltip is moved from its zero
                // placement to the mouse position.
                if (!GetComponentInParent<UnitCard.Data.CardManager>().IsActiveCard)
                {
                    ((RectTransform)tooltip.transform).position = Input.mousePosition;
                }
            }

            _canvasGroup.alpha = 1;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if(!_mouseOver)
            {
                return;
            }

            _mouseOver = false;

            Tooltips.Clear();

			_canvasGroup.alpha = 0;
		}
    }
}
