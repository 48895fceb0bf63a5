/*
 * Holds the equipped backpack and passes every change to a serialized event. If nothing is
 * assigned when the component starts, it loads the backpack from the meta information's temporary
 * storage. Unequipping assigns null, which listeners receive too.
 */
using UnityEngine;
using UnityEvent;
using ReusableScripts.Generic;
using Meta.MetaInformation;
using Loot.Backpack;
using Loot;
using UnityEngine.EventSystems;

namespace GuildHall.ConsumableItems
{
    [ExecuteInEditMode]
    public class BackpackManager : UIBehaviour
    {
        [SerializeField]
        private BackpackItemData _currentlyEquippedBackpack = null;
        [SerializeField]
        private LootItemDataEvent _onBackpackEquippedChanged = null;

        public LootItemData CurrentlyEquippedBackpack
        {
            get
            {
                return _currentlyEquippedBackpack;
            }
            set
            {
                // The cast throws for a non-backpack item, but null passes through; listeners get
                // the value as it was given.
                _currentlyEquippedBackpack = (BackpackItemData)value;
                _onBackpackEquippedChanged.Invoke(value);
            }
        }

        protected override void Start()
        {
            base.Start();
            // A backpack set in the Inspector wins over the stored one; ExecuteInEditMode means
            // this also runs in the editor.
            if (_currentlyEquippedBackpack == null)
            {
                CurrentlyEquippedBackpack = Singleton<MetaInformation>.Instance.TempBackpackStorage;
            }
        }

        public void UnequipBackpack()
        {
            CurrentlyEquippedBackpack = null;
        }
    }
}
