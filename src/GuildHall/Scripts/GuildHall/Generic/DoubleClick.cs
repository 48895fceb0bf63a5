/*
 * Raises a UnityEvent when the left button is clicked twice within a time window. The first click
 * starts a coroutine that adds frame time to _firstPressTime; a click while it runs fires the
 * event, and once the time passes _clickRegisterTime both fields reset.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace GuildHall.Generic
{
  public class DoubleClick : UIBehaviour, IPointerClickHandler
  {
    [SerializeField]
    private float _clickRegisterTime = 0.200f;

    [SerializeField]
    private UnityEngine.Events.UnityEvent _doubleClickEvent;

    private float _firstPressTime;
    private bool _waitingForSecondClick;

    /*
     * IPointerHandlerMethods 
     */
    public void OnPointerClick(PointerEventData eventData)
    {
      if (eventData.button != PointerEventData.InputButton.Left) {
        return;
      }

      // With the default 0.2, a second click after 0.15 s fires the event, while one after 0.25 s
      // starts a new wait.
      if (_firstPressTime <= 0) {
        StartCoroutine(StartWaitingForClickHandler());
        return;
      }

      if (_waitingForSecondClick) {
        _doubleClickEvent.Invoke();
      }
    }

    /*
     * Private methods
     */
    private IEnumerator StartWaitingForClickHandler()
    {
      _waitingForSecondClick = true;
      while (_waitingForSecondClick) {
        if (_firstPressTime > _clickRegisterTime) {
          _firstPressTime = 0;
          _waitingForSecondClick = false;
          break;
        }
        _firstPressTime += Time.deltaTime;
        yield return null;
      }
    }
  }
}
