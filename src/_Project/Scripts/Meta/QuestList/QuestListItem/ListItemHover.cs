/*
 * Raises hover-enter and hover-exit events that carry the level data of the QuestListItem on the
 * same object, when the pointer enters or leaves this UI element.
 */
using LevelData;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace GuildHall.QuestList.ListItem
{
    // This class handles the callback of the hover events with the LevelData as a parameter.
    [RequireComponent(typeof(QuestListItem))]
    public class ListItemHover : UIBehaviour, IPointerEnterHandler,
                                                IPointerExitHandler
    {
        #region FIELDS AND PROPERTIES

        [SerializeField]
        private UnityEvent.LevelDataEvent _onHoverEnter;

        [SerializeField]
        private UnityEvent.LevelDataEvent _onHoverExit;

        private QuestListItem _questListItem;

        #endregion

        #region METHODS

        protected override void Awake()
        {
            base.Awake();
            _questListItem = GetComponent<QuestListItem>();
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            // LevelData is read when the event fires, so listeners get the level assigned at that
            // moment, or null if none has been set.
            _onHoverEnter.Invoke(_questListItem.LevelData);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            _onHoverExit.Invoke(_questListItem.LevelData);
        }

        #endregion
    }
}
