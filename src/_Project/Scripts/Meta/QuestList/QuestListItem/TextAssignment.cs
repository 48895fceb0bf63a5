using LevelData;
using ReusableScripts.CustomAttributes;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.QuestList.ListItem
{
    // This class handles the assignment of text beyond anything the color class would handle.
    public class TextAssignment : UIBehaviour
    {
        #region FIELDS AND PROPERTIES

        [SerializeField]
        private TextMeshProUGUI _questNameText;
        [SerializeField]
        private TextMeshProUGUI _questTypeText;

        #endregion

        #region METHODS

        public void UpdateQuestItem(LevelData.LevelData levelData)
        {
            _questNameText.text = levelData.Name;
            _questTypeText.text = levelData.QuestType.ToDisplay();
        }

        #endregion
    }
}
