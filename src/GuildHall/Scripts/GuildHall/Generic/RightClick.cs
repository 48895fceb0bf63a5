/*
 * Raises its UnityEvent for right-button clicks only; left and middle clicks are ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace GuildHall.Generic
{
  public class RightClick : UIBehaviour, IPointerClickHandler
  {
    [SerializeField]
    private UnityEngine.Events.UnityEvent _rightClickEvent;
    /*
     * IPoinderClick 
     */
    public void OnPointerClick(PointerEventData eventData)
    {
      if (eventData.button != PointerEventData.InputButton.Right) {
        return;
      }

      _rightClickEvent.Invoke();
    }
  }
}
