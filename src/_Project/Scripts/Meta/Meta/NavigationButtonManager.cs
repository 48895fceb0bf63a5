/*
 * Shows or hides the meta scene's navigation buttons. In Awake it subscribes to CommunicationHub.
 * Each scene state change runs SceneStateChanged, which sets all six button objects for the new
 * state. Each quest selection records whether a quest is chosen. The hero selection button depends
 * on both. It shows only when a quest is selected and the state is None or QuestMap, or, at the
 * moment of selection, when the current state is anything but HeroSelection.
 */
using System;
using GuildHall.Communications;
using LevelData;
using Meta.MetaInformation;
using ReusableScripts.MonoBehaviours;
using GuildHall.Scene;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Meta
{
    // Manages all button swapping as needed.
    public class NavigationButtonManager : UIBehaviour
    {
        #region FIELDS AND PROPERTIES

        /// <summary>
        /// Button objects that are toggled per meta scene state.
        /// </summary>
        [SerializeField]
        private GameObject _guildHallButtonItem;
        [SerializeField]
        private GameObject _heroBuilderButtonItem;
        [SerializeField]
        private GameObject _heroSelectionButtonItem;
        [SerializeField]
        private GameObject _itemBarButtonItem;
        /// <summary>
        /// This group is shown only in the None state.
        /// </summary>
        [SerializeField]
        private GameObject _noStateButtons;
        // Whether or not the player has selected a quest from the questline.
        private bool _questSelected;
        [SerializeField]
        private GameObject _questSelectionButtonItem;

        #endregion

        #region METHODS

        protected override void Awake()
        {
            // CommunicationHub.Instance must already exist when this Awake runs, because both
            // subscriptions go through it.
            base.Awake();
            // This controls all button visual changes that don't happen in terms of whether or not an object has been highlighted
            CommunicationHub.Instance.OnMetaSceneStateChanged.AddListener(SceneStateChanged);
            // This keeps track of whether or not the player has selected a quest from the questline, which will determine
            //  the visibility of the quest selection button.
            CommunicationHub.Instance.OnQuestSelected.AddListener(levelData =>
            {
                // A null level data counts as clearing the selection, which hides the hero
                // selection button.
                _questSelected = levelData != null;
                // The current state is read from MetaInformation, so selecting a quest while
                // already in HeroSelection keeps the button hidden.
                _heroSelectionButtonItem.gameObject.SetActive(_questSelected && (MetaInformation.MetaInformation.Instance.CurrentMetaSceneState != MetaSceneState.HeroSelection));
            });
        }

        // Behaviors are set for each of the SceneState values.
        private void SceneStateChanged(MetaSceneState sceneState)
        {
            // Every case sets every button object, so the result depends only on the new state and
            // _questSelected, not on earlier states.
            switch(sceneState)
            {
                // None shows every button except the guild hall button.
                case MetaSceneState.None:
                    _guildHallButtonItem.gameObject.SetActive(false);
                    _questSelectionButtonItem.gameObject.SetActive(true);
                    _heroSelectionButtonItem.gameObject.SetActive(_questSelected);
                    _heroBuilderButtonItem.gameObject.SetActive(true);
                    _itemBarButtonItem.gameObject.SetActive(true);
                    _noStateButtons.SetActive(true);
                    break;
                // QuestMap hides the quest selection button but keeps hero selection tied to
                // whether a quest is chosen.
                case MetaSceneState.QuestMap:
                    _guildHallButtonItem.gameObject.SetActive(true);
                    _questSelectionButtonItem.gameObject.SetActive(false);
                    _heroSelectionButtonItem.gameObject.SetActive(_questSelected);
                    _heroBuilderButtonItem.gameObject.SetActive(false);
                    _itemBarButtonItem.gameObject.SetActive(false);
                    _noStateButtons.SetActive(false);
                    break;
                case MetaSceneState.HeroSelection:
                    _guildHallButtonItem.gameObject.SetActive(true);
                    _questSelectionButtonItem.gameObject.SetActive(true);
                    _heroSelectionButtonItem.gameObject.SetActive(false);
                    _heroBuilderButtonItem.gameObject.SetActive(false);
                    _itemBarButtonItem.gameObject.SetActive(false);
                    _noStateButtons.SetActive(false);
                    break;
                // HeroBuilder and ItemShop both leave only the guild hall button visible.
                case MetaSceneState.HeroBuilder:
                    _guildHallButtonItem.gameObject.SetActive(true);
                    _questSelectionButtonItem.gameObject.SetActive(false);
                    _heroSelectionButtonItem.gameObject.SetActive(false);
                    _heroBuilderButtonItem.gameObject.SetActive(false);
                    _itemBarButtonItem.gameObject.SetActive(false);
                    _noStateButtons.SetActive(false);
                    break;
                case MetaSceneState.ItemShop:
                    _guildHallButtonItem.gameObject.SetActive(true);
                    _questSelectionButtonItem.gameObject.SetActive(false);
                    _heroSelectionButtonItem.gameObject.SetActive(false);
                    _heroBuilderButtonItem.gameObject.SetActive(false);
                    _itemBarButtonItem.gameObject.SetActive(false);
                    _noStateButtons.SetActive(false);
                    break;
                default:
                    // A state with no case throws before any button changes.
                    throw new ArgumentOutOfRangeException(nameof(sceneState), sceneState, null);
            }
        }

        #endregion
    }
}
