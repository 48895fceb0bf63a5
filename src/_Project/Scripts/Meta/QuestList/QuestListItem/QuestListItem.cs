using GuildHall.QuestSelectionData;
using LevelData;
using ReusableScripts.MonoBehaviours;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GuildHall.QuestList.ListItem
{
    // This component acts as the link between all of the elements in the QuestListItem hierarchy and provides a way to execute
    //  different behaviors when the player selects this button, as well as hovers over it.
    public class QuestListItem : UIBehaviour
    {
        #region FIELDS AND PROPERTIES

        private LevelData.LevelData _levelData;
        // The level data assigned to this prefab.
        public LevelData.LevelData LevelData
        {
            get { return _levelData; }
            set
            {
                _levelData = value;
                _onLevelAssigned.Invoke(value);
            }
        }

        [SerializeField]
        private UnityEvent.LevelDataEvent _onLevelAssigned;

        [SerializeField]
        private Image _completedSignifier;

        #endregion

        #region METHODS

        public void EnableCompletedSign()
        {
            _completedSignifier.enabled = true;
        }

        // This method broadcasts the Level select event to the QuestSelectionInformation singleton
        public void SelectLevel()
        {
            QuestSelectionInformation.Instance.SelectedQuest = _levelData;
        }
        #endregion
    }
}
