using Loot;
using UnityEvent;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.ItemCard
{
    // This is the main manager for the instance of the item card itself. This MonoBehaviour controls all responsibilities
    // in assigning the lootable item
    [ExecuteInEditMode]
    public class CardManager : UIBehaviour
    {
        #region FIELDS AND PROPERTIES

        [SerializeField]
        private CanvasGroup _canvasGroup;
        [SerializeField]
        private LootItemData _lootItem;
        [SerializeField]
        private BoolEvent _onConsumableItemAssigned;
        [SerializeField]
        private LootItemDataEvent _onLootItemAssigned;

        [SerializeField]
        private float _fadeTime = 1;

        // An indicator of the item the Card Manager has updated the items within the item card with.
        public LootItemData LootItem
        {
            get { return _lootItem; }
            set
            {
                // Getting the loot item
                this._lootItem = value;
                // Invoking the On Loot Item Assigned event as soon as the loot item is set.
                _onLootItemAssigned.Invoke(value);
                // Invoking the When Consumable Item Assigned boolean so any children can be deactivated should a consumable
                //  be selected.
                _onConsumableItemAssigned.Invoke(value != null && value.Type != ItemType.Consumable);
            }
        }

        #endregion

        #region METHODS

        // This method calls the office boy to get the correct faxes to the right desks and leaves it up to the managers to delegate
        // what they want to do with the class
        public void UpdateLootItem(LootItemData lootItem)
        {
            if (lootItem == null)
            {
                StopAllCoroutines();
                StartCoroutine(FadeOutCard(null));
            }
            else
            {
                StopAllCoroutines();
                StartCoroutine(FadeInCard(lootItem));
            }
        }

        // This method centralizes all of the setting of the Loot Item value in the manager so the set operator can
        // broadcast it to all of its children
        private void AssignLootItem(LootItemData lootItem)
        {
            LootItem = lootItem;
        }

        private IEnumerator FadeInCard(LootItemData lootItem)
        {
            AssignLootItem(lootItem);
            while (_canvasGroup.alpha < 1)
            {
                _canvasGroup.alpha = _canvasGroup.alpha + (Time.deltaTime / _fadeTime);
                yield return null;
            }
            _canvasGroup.alpha = 1;
        }

        private IEnumerator FadeOutCard(LootItemData lootItem)
        {
            while (_canvasGroup.alpha > 0)
            {
                _canvasGroup.alpha = _canvasGroup.alpha - (Time.deltaTime / _fadeTime);
                yield return null;
            }
            _canvasGroup.alpha = 0;
            AssignLootItem(lootItem);
        }

        #endregion
    }
}
