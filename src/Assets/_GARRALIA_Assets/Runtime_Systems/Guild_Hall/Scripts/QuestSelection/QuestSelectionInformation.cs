/*
 * Holds the quest being prepared in the guild hall: the backpack, the consumables in it, the
 * difficulty, the quest and the chosen heroes. Each change is passed to a helper holder, then
 * announced through an event on the shared CommunicationHub, so listeners learn of changes only
 * through those events. The backpack setter first trims consumables to fit the new backpack, then
 * fires unequip and equip events, then copies the backpack to a static field and to
 * MetaInformation. Start reads it back from MetaInformation, so a stored backpack is equipped
 * again when this component starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GuildHall.Communications;
using GuildHall.MetaStateData;
using Loot;
using Loot.Backpack;
using Loot.Consumables;
using Meta.MetaInformation;
using ReusableScripts.Generic;
using ReusableScripts.MonoBehaviours;
using UnityEngine;

namespace GuildHall.QuestSelectionData
{
    public class QuestSelectionInformation : SingletonMonoBehaviour<QuestSelectionInformation>
    {
        /// <summary>
        /// Static copy of the equipped backpack that can be read without an instance; only the
        /// EquippedBackpack setter writes it.
        /// </summary>
        private static BackpackItemData _globalBackpackReference;
        
        private BackpackItemData _equippedBackpack;
        private EquippedConsumables _equippedConsumables = new EquippedConsumables();
        private DifficultySetting.Difficulty _selectedDifficulty;
        private LevelData.LevelData _selectedQuest;
        private HeroSelection _heroSelection = new HeroSelection();

        public BackpackItemData EquippedBackpack
        {
            get
            {
                return _equippedBackpack;
            }
            set
            {
                
                // The previous backpack is kept so the unequip event can name it after the field
                // is overwritten; setting the same backpack again fires both events with that one
                // item.
                BackpackItemData old = _equippedBackpack;
                _equippedBackpack = value;
                // Trimming runs before the events, so listeners already see consumables that fit
                // the new backpack.
                BackpackUpdated();
                if (old != null)
                {
                    AutoGeneratingSingletonMonoBehaviour<CommunicationHub>.Instance.OnBackpackUnequipped.Invoke(old);
                }
                if (_equippedBackpack != null)
                {
                    AutoGeneratingSingletonMonoBehaviour<CommunicationHub>.Instance.OnBackpackEquipped.Invoke(value);
                }
                _globalBackpackReference = _equippedBackpack;
                Singleton<MetaInformation>.Instance.TempBackpackStorage = _equippedBackpack;
            }
        }

        public System.Collections.ObjectModel.ReadOnlyCollection<KeyValuePair<ConsumableItemData, int>>
            EquippedConsumables
        {
            get
            {
                return _equippedConsumables.EquippedConsumableItems;
            }
        }

        public static BackpackItemData GlobalBackpackReference
        {
            get
            {
                return _globalBackpackReference;
            }
        }
        public int NumberOfHeroesSelected
        {
            get
            {
                return _heroSelection.SelectedHeroes.Count;
            }
        }

        public int NumberOfHeroSlotsAvailable
        {
            get
            {
                // Reads MaximumHeroes from the selected quest, so a quest must be set first; for
                // example, a maximum of 4 with 1 hero selected gives 3.
                return _selectedQuest.MaximumHeroes - _heroSelection.SelectedHeroes.Count;
            }
        }

        public DifficultySetting.Difficulty SelectedDifficulty
        {
            get { return _selectedDifficulty; }
            set { _selectedDifficulty = value; AutoGeneratingSingletonMonoBehaviour<CommunicationHub>.Instance.OnDifficultySettingAssigned.Invoke(value);}
        }

        public System.Collections.ObjectModel.ReadOnlyCollection<HeroBuild> SelectedHeroes
        {
            get
            {
                return _heroSelection.SelectedHeroes;
            }
        }

        public LevelData.LevelData SelectedQuest
        {
            get
            {
                return _selectedQuest;
            }
            set
            {
                _selectedQuest = value;
                QuestUpdated();
                AutoGeneratingSingletonMonoBehaviour<CommunicationHub>.Instance.OnQuestSelected.Invoke(value);
            }
        }

        public void AddConsumableItem(ConsumableItemData consumableItem, int amount)
        {
            _equippedConsumables.AddConsumableItems(consumableItem, amount);
            AutoGeneratingSingletonMonoBehaviour<CommunicationHub>.Instance.OnConsumableItemEquipped.Invoke(consumableItem, amount);
        }

        public void AddSelectedHero(HeroBuild heroBuild)
        {
            _heroSelection.AddHeroToSelection(heroBuild);
            AutoGeneratingSingletonMonoBehaviour<CommunicationHub>.Instance.OnHeroAddedToQuest.Invoke(heroBuild);
        }
        
        public bool CanAddItem(ConsumableItemData consumableItem, int count)
        {
            // A count over the stack limit is refused with a warning, whether or not a backpack is
            // equipped.
            if (count > consumableItem.StackLimit)
            {
                Debug.LogWarning("Trying to equip a consumable item with an amount higher than its stack limit.");
                return false;
            }
            // Compares the slot count with the number of equipped entries; for example, a 3-slot
            // backpack holding 2 entries allows another, while no backpack always refuses.
            return _equippedBackpack != null && _equippedBackpack.SlotCount > _equippedConsumables.EquippedConsumableItems.Count;
        }
        
        public bool CanAddSelectedHero(HeroBuild heroBuild)
        {
            // Heroes count as duplicates when their HeroUnit identifiers match, even if the
            // HeroBuild objects differ; this also needs a selected quest for MaximumHeroes.
            return _heroSelection.SelectedHeroes.All(x=>x.HeroUnit.Identifier != heroBuild.HeroUnit.Identifier) && _heroSelection.SelectedHeroes.Count < _selectedQuest.MaximumHeroes;
        }

        public bool HeroIsSelected(HeroBuild heroBuild)
        {
            // Uses the collection's Contains, so the match is on HeroBuild equality, not on the
            // identifier compared in CanAddSelectedHero.
            return _heroSelection.SelectedHeroes.Contains(heroBuild);
        }

        public void RemoveConsumableItem(ConsumableItemData consumableItem, int amount)
        {
            _equippedConsumables.RemoveConsumableItems(consumableItem, amount);
            AutoGeneratingSingletonMonoBehaviour<CommunicationHub>.Instance.OnConsumableItemUnequipped.Invoke(consumableItem, amount);
        }

        public void RemoveSelectedHero(HeroBuild heroBuild)
        {
            _heroSelection.RemoveHeroFromSelection(heroBuild);
            AutoGeneratingSingletonMonoBehaviour<CommunicationHub>.Instance.OnHeroRemovedFromQuest.Invoke(heroBuild);
        }

        private void BackpackUpdated()
        {
            if (_equippedBackpack == null)
            {
                _equippedConsumables.ClearConsumableItems();
                return;
            }
            // Each pass calls RemoveItemByStacks with the item of the last entry and 1, until the
            // slots in use no longer exceed the backpack's SlotCount.
            while (_equippedConsumables.NumberOfEquipSlots > _equippedBackpack.SlotCount)
            {
                _equippedConsumables.RemoveItemByStacks(_equippedConsumables.EquippedConsumableItems[_equippedConsumables.EquippedConsumableItems.Count - 1].Key, 1);
            }
            
        }

        private int CalculateNumberOfSlotsNeeded(ConsumableItemData consumableItem, int count)
        {
            // Stacks needed, at least one: 25 items with a limit of 10 gives 2.5, rounded up to 3;
            // a count of 0 gives 0, raised to 1.
            return Mathf.Max(1, Mathf.CeilToInt((float)count / consumableItem.StackLimit));
        }

        private void QuestUpdated()
        {
            // A copy is iterated so removals do not change the collection being enumerated; each
            // removal fires OnHeroRemovedFromQuest before OnQuestSelected fires.
            List<HeroBuild> heroesToRemove = new List<HeroBuild>(_heroSelection.SelectedHeroes);
            foreach (HeroBuild heroToRemove in heroesToRemove)
            {
                RemoveSelectedHero(heroToRemove);
            }
            if (_selectedQuest == null)
            {
                _heroSelection.ClearSelectedHeroes();
            }
        }

        private void Start()
        {
            EquippedBackpack = Singleton<MetaInformation>.Instance.TempBackpackStorage;
        }
    }
}
