using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEvent;
using Debug = UnityEngine.Debug;

namespace Glossary
{
    /// <summary>
    ///      Manages the available glossary items being showed to the player.
    /// </summary>

    public class GlossaryItemListManager : UIBehaviour
    {
        #region SerializedFields

        /// <summary>
        ///      The button for glossary categories.
        /// </summary>
        
        [SerializeField] private Button _glossaryButton;

        /// <summary>
        ///      The prefab for a single list item.
        /// </summary>

        [SerializeField] private GameObject _glossaryItemPrefab;

        /// <summary>
        ///      The transform for the list items.
        /// </summary>

        /// <remarks>
        ///      Used as the object to parent the list items to.
        /// </remarks>

        [SerializeField] private Transform _glossaryItemsParent;

        /// <summary>
        ///      The button for lore categories.
        /// </summary>

        [SerializeField] private Button _loreButton;

        /// <summary>
        ///      The starting category.
        /// </summary>

        [SerializeField] private GlossaryCategory _startingCategory;

        // ReSharper disable once InconsistentNaming
        /// <summary>
        ///      The button for the tips category.
        /// </summary>

        [SerializeField] private Button _tipsButton;

        #endregion

        [SerializeField] private UnityEvent.GlossaryDataEvent _onGlossaryItemSelected = 
            new UnityEvent.GlossaryDataEvent();

        //--------------------------------------------------------------------------------------------------------------

        protected override void Start()
        {
            base.Start();
            SwitchFilter((int)_startingCategory);
        }

        /// <summary>
        ///      Switches the filter for the glossary based on category.
        /// </summary>
        /// <param name="category"> The category the player has picked.</param>

        public void SwitchFilter(int category)
        {
            SwitchFilter((GlossaryCategory) category);
        }

        /// <summary>
        ///      Switches the filter for the glossary based on category.
        /// </summary>
        /// <param name="category"> The category the player has picked.</param>

        private void SwitchFilter(GlossaryCategory category)
        {
            switch (category)
            {
                case GlossaryCategory.Glossary:
                    _glossaryButton.interactable = false;
                    _tipsButton.interactable = true;
                    _loreButton.interactable = true;
                    break;

                case GlossaryCategory.Tips:
                    _glossaryButton.interactable = true;
                    _tipsButton.interactable = false;
                    _loreButton.interactable = true;
                    break;

                case GlossaryCategory.Lore:
                    _glossaryButton.interactable = true;
                    _tipsButton.interactable = true;
                    _loreButton.interactable = false;
                    break;

                default:
                    Debug.LogErrorFormat("The category ({0}) is not a known category!", category);
                    break;
            }

            Queue<GlossaryListItem> glossaryListQueue =
                new Queue<GlossaryListItem>(_glossaryItemsParent.GetComponentsInChildren<GlossaryListItem>());

            foreach (GlossaryData curGlossaryItem in GlossaryData.GetAllGlossaryAssets()
                
                .Where(x => x.Category == category) //Filter out everything but the current category.

                .OrderBy(x => x.Title)) //Sort based on Title

            {
                //Filter out any lore levels that are locked.
                if (category == GlossaryCategory.Lore &&

                    ReusableScripts.Generic.Singleton<LevelData.LevelDataRegistry>.Instance.GetAllLevelsNotCompleted()

                    .Any(x=>x.UniqueIdentifier == curGlossaryItem.UnlockLevelIdentifier))
                {
                    continue;
                }

                //Re-use old glossary items!
                if (glossaryListQueue.Count > 0)
                {
                    GlossaryListItem listItem = glossaryListQueue.Dequeue();
                    listItem.Initialize(curGlossaryItem);

                    listItem.OnListItemSelected.AddListener(_onGlossaryItemSelected.Invoke);

                    continue;
                }

                //There weren't enough glossary items to re-use instantiate a new one.
                GameObject newGlossaryListItem = Instantiate(_glossaryItemPrefab);

                GlossaryListItem glossaryListItemScript = newGlossaryListItem.GetComponent<GlossaryListItem>();

                newGlossaryListItem.transform.SetParent(_glossaryItemsParent, false);

                //Initialize the glossary list item and pass along relevant information.
                glossaryListItemScript.Initialize(curGlossaryItem);

                //Watch for whenever a list item is updated to fill in the glossary item window.
                glossaryListItemScript.OnListItemSelected.AddListener(_onGlossaryItemSelected.Invoke);
            }

            int queueCount = glossaryListQueue.Count;

            //Delete any glossary list items that had their data cleared.
            // ReSharper disable once UseForStatement
            for (int i = 0; i < queueCount; i++)
            {
                GlossaryListItem curGlossaryListItem = glossaryListQueue.Dequeue();
                curGlossaryListItem.OnListItemSelected.RemoveAllListeners();

                Destroy(curGlossaryListItem.gameObject);
            }

            //If there are any buttons in the list then click the first one to display the information.
            if (_glossaryItemsParent.childCount > 0)
            {
                _glossaryItemsParent.GetChild(0).GetComponent<Button>().onClick.Invoke();
            }
        }
    }
}

namespace UnityEvent
{
    [System.Serializable] public class GlossaryDataEvent : UnityEngine.Events.UnityEvent<Glossary.GlossaryData> {}
}
