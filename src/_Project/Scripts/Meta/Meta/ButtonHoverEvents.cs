using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Meta
{
    // Meant to collate events for when a pointer Enters or Exits this UI element that has this component
    public class ButtonHoverEvents : UIBehaviour, IPointerEnterHandler, 
                                                    IPointerExitHandler
    {
        #region FIELDS AND PROPERTIES

        [SerializeField]
        private UnityEngine.Events.UnityEvent _onPointerEnter;

        [SerializeField]
        private UnityEngine.Events.UnityEvent _onPointerExit;

        #endregion

        #region METHODS

        public void OnPointerEnter(PointerEventData eventData)
        {
            _onPointerEnter.Invoke();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            _onPointerExit.Invoke();
        }

        #endregion
    }
}
