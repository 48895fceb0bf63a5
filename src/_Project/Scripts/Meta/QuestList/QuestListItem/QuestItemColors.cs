/*
 * Recolors the required Button by replacing its whole ColorBlock with the inspector block for the
 * given level's quest type. Story, Mini and Bounty each have their own block, and each block
 * starts as Unity's default. Any other quest type logs a warning with the quest name and falls
 * back to the default block.
 */
using LevelData;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GuildHall.QuestList.ListItem
{
    // This component is called by the subscriber that is called when the Quest Selection Information singleton switches the
    //  Level Data for this list item.
    [RequireComponent(typeof(Button))]
    public class QuestItemColors : UIBehaviour
    {
        #region FIELDS AND PROPERTIES

        [SerializeField]
        [Header("Bounty Colors")]
        private ColorBlock _bountyColorBlock = ColorBlock.defaultColorBlock;
        [SerializeField]
        [Header("Mini-Mission Colors")]
        private ColorBlock _miniColorBlock = ColorBlock.defaultColorBlock;
        [SerializeField]
        [Header("Story Colors")]
        private ColorBlock _storyColorBlock = ColorBlock.defaultColorBlock;

        private Button _button;

        #endregion

        #region METHODS

        protected override void Awake()
        {
            base.Awake();
            _button = GetComponent<Button>();
        }

        /// <summary>
        /// levelData must not be null, because its QuestType is read without a check.
        /// </summary>
        public void SwitchRegisteredColors(LevelData.LevelData levelData)
        {
            switch (levelData.QuestType)
            {
                case QuestType.Story:
                    _button.colors = _storyColorBlock;
                    break;
                case QuestType.Mini:
                    _button.colors = _miniColorBlock;
                    break;
                case QuestType.Bounty:
                    _button.colors = _bountyColorBlock;
                    break;
                default:
                    Debug.LogWarningFormat("There is no quest type selected on the \"{0}\" quest.", levelData.QuestName);
                    // Unknown types still reset the colors, so the button does not keep the colors
                    // of a previously assigned level.
                    _button.colors = ColorBlock.defaultColorBlock;
                    break;
            }
        }

        #endregion
    }
}
