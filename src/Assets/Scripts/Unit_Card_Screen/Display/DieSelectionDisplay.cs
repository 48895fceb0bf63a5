/*
 * Shows the icon for a selected die face on an image, taking the sprites from the
 * ActionDieFaceIcons component on the same object.
 */
using Helpers;
using SolroRel;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnitCard.Display
{
    [ExecuteInEditMode, RequireComponent(typeof(ActionDieFaceIcons))]
    public class DieSelectionDisplay : UIBehaviour
    {
        private ActionDieFaceIcons _actionDieFaces;
        [SerializeField]
        private Image _dieImage;

        protected override void OnEnable()
        {
            base.OnEnable();
            _actionDieFaces = GetComponent<ActionDieFaceIcons>();
        }

        public void UpdateDieSelection(ActionDiceFace dieFace)
        {
            // Fetches the component here in case this is called before OnEnable has run.
            if (_actionDieFaces == null)
            {
                _actionDieFaces = GetComponent<ActionDieFaceIcons>();
            }

            // None gets a clear color, so the null sprite it receives draws nothing.
            _dieImage.color = dieFace == ActionDiceFace.None ? Color.clear : Color.white;

            _dieImage.sprite = _actionDieFaces.GetSprite(dieFace);
        }
    }
}
