using System.Collections.ObjectModel;
using System.Linq;
using DataStorage;
using DataStorage.Inventory;
using GuildHall;
using GuildHall.Communications;
using GuildHall.MetaStateData;
using GuildHall.QuestSelectionData;
using GuildHall.Scene;
using LevelData;
using Loot;
using Loot.Backpack;
using ReusableScripts.Generic;
using ReusableScripts.MonoBehaviours;
using SolroRel.Adventures;
using UnityEngine;
using UnityEngine.UI;

namespace Meta.MetaInformation
{
    /// <summary>
    /// Meta-scene state. Only the values handed to MetaInformationData are persisted. Loot and
    /// quest lists are rebuilt on demand.
    /// </summary>
    public class MetaInformation : LoadSaveItem<MetaInformationData , MetaInformation>
    {
        private AvailableHeroInformation _availableHeroInformation;
        private AvailableLootItems _availableLootItems;
        private AvailableQuestInformation _availableQuestInformation;
        private HeroBuild _currentlySelectedHero;
        private MetaSceneState _currentMetaSceneState;

        private bool _heroBuilderTutorialDisplayed;
        private bool _heroSelectionTutorialDisplayed;
        private bool _itemBarTutorialDisplayed;
        private bool _metaTutorialDisplayed;
        private bool _questSelectionTutorialDisplayed;
        private BackpackItemData _tempBackpackStorage;

        public MetaInformation()
        {
            _availableHeroInformation = new AvailableHeroInformation();
            _availableLootItems = new AvailableLootItems();
            _availableQuestInformation = new AvailableQuestInformation();
        }

        public ReadOnlyCollection<HeroBuild> AvailableHeroes
        {
            get { return _availableHeroInformation.AvailableHeroes; }
        }

        public ReadOnlyCollection<InventoryItem> AvailableLootItems
        {
            get
            {
                // Null after ClearInformation. The list is rebuilt on first access instead of
                // being restored from the save.
                if ( _availableLootItems == null )
                {
                    _availableLootItems = new AvailableLootItems();
                }
                return _availableLootItems.InventoryItems;
            }
        }

        public ReadOnlyCollection<LevelData.LevelData> AvailableQuests
        {
            get
            {
                if ( _availableQuestInformation == null )
                {
                    _availableQuestInformation = new AvailableQuestInformation();
                }
                return _availableQuestInformation.AvailableQuests;
            }
        }

        public HeroBuild CurrentlySelectedHero
        {
            get { return _currentlySelectedHero; }
            set
            {
                // Null is ignored, so the previous hero stays selected and no notification goes
                // out.
                if ( value == null )
                {
                    return;
                }

                _currentlySelectedHero = value;
                // Announce the new hero selected for downline notification
                CommunicationHub.Instance.OnHeroSelected.Invoke( value );
            }
        }

        public MetaSceneState CurrentMetaSceneState
        {
            get { return _currentMetaSceneState; }
            set
            {
                _currentMetaSceneState = value;
                // Raised on every assignment, including when the state is unchanged.
                CommunicationHub.Instance.OnMetaSceneStateChanged.Invoke( value );
            }
        }

        public bool HeroBuilderTutorialDisplayed
        {
            get { return _heroBuilderTutorialDisplayed; }
            set { _heroBuilderTutorialDisplayed = value; }
        }

        public bool HeroSelectionTutorialDisplayed
        {
            get { return _heroSelectionTutorialDisplayed; }
            set { _heroSelectionTutorialDisplayed = value; }
        }

        public bool ItemBarTutorialDisplayed
        {
            get { return _itemBarTutorialDisplayed; }
            set { _itemBarTutorialDisplayed = value; }
        }

        public bool MetaTutorialDisplayed
        {
            get { return _metaTutorialDisplayed; }
            set { _metaTutorialDisplayed = value; }
        }

        public bool QuestSelectionTutorialDisplayed
        {
            get { return _questSelectionTutorialDisplayed; }
            set { _questSelectionTutorialDisplayed = value; }
        }

        public BackpackItemData TempBackpackStorage
        {
            get { return _tempBackpackStorage; }
            set { _tempBackpackStorage = value; }
        }

        protected override string _fileName
        {
            get { return "Meta Information.dat"; }
        }

        /// <summary>
        /// Leaves collections null. Loot and quest getters recreate theirs lazily.
        /// </summary>
        protected override void ClearInformation()
        {
            _availableHeroInformation = null;
            _availableLootItems = null;
            _availableQuestInformation = null;
            _currentlySelectedHero = null;
            _currentMetaSceneState = MetaSceneState.None;
            _heroBuilderTutorialDisplayed = false;
            _heroSelectionTutorialDisplayed = false;
            _itemBarTutorialDisplayed = false;
            _metaTutorialDisplayed = false;
            _questSelectionTutorialDisplayed = false;
            _tempBackpackStorage = null;
        }

        /// <summary>
        /// Only hero information and tutorial flags are reset. Loot, quests, the selected hero and
        /// the backpack keep whatever they held.
        /// </summary>
        protected override void CreateDefaults()
        {
            _availableHeroInformation = new AvailableHeroInformation();

            _metaTutorialDisplayed = false;
            _questSelectionTutorialDisplayed = false;
            _heroSelectionTutorialDisplayed = false;
            _heroBuilderTutorialDisplayed = false;
            _itemBarTutorialDisplayed = false;
        }

        protected override MetaInformationData CreateSerializableObject()
        {
            BackpackItemData backpackData;

            /* FUNKY LOGIC DUE TO TUTORIAL SCENE WORKFLOW 
             * 
             * Checks to see if quest selection information is not null.  If it isn't null that means we are either in
             * the Guild Hall and fully loaded, OR we are in the middle of a battle.
             * 
             * If we are not in the guild hall, the selecteddata on quest selection will be set, so we need to verify
             * if we are still in battle by checking adventure manager.
             * 
             * Lastly, if we're still in battle, we will save off the global backpack reference contained within quest
             * selection that always contains the equipped data contained globally.
             */
            if ( !SingletonMonoBehaviour<QuestSelectionInformation>.InstanceIsNull )
            {
                // The priority order matters. Quest selection's equipped backpack wins, then the
                // global reference during a battle. With neither present, no backpack is saved.
                backpackData = SingletonMonoBehaviour<QuestSelectionInformation>.Instance.EquippedBackpack;
            }
            else if ( !SingletonMonoBehaviour<AdventureManager>.InstanceIsNull )
            {
                backpackData = QuestSelectionInformation.GlobalBackpackReference;
            }
            else
            {
                backpackData = null;
            }

            return new MetaInformationData( _availableHeroInformation , backpackData , _questSelectionTutorialDisplayed ,
                                            _heroSelectionTutorialDisplayed , _heroBuilderTutorialDisplayed , _itemBarTutorialDisplayed ,  _metaTutorialDisplayed);
        }

        protected override void OnObjectDeserialized( MetaInformationData deserializedObject )
        {
            _availableHeroInformation = deserializedObject.AvailableHeroes;

            // With an empty identifier the previous backpack value is kept. The cast yields null
            // if the loot item is not a backpack.
            if ( !string.IsNullOrEmpty( deserializedObject.BackpackIdentifier ) )
            {
                _tempBackpackStorage = LootAccess.Instance.GetLootItemFromIdentifier( deserializedObject.BackpackIdentifier ) as BackpackItemData;
            }

            _metaTutorialDisplayed = deserializedObject.MetaTutorialDisplayed;
            _questSelectionTutorialDisplayed = deserializedObject.QuestSelectionTutorialDisplayed;
            _heroSelectionTutorialDisplayed = deserializedObject.HeroSelectionTutorialDisplayed;
            _heroBuilderTutorialDisplayed = deserializedObject.HeroBuilderTutorialDisplayed;
            _itemBarTutorialDisplayed = deserializedObject.ItemBarTutorialDisplayed;

            /* INTERESTING
             * 
             * This is a little backwards but we need to in case the user quits in the middle of whatever battle
             * they're in at the time, we won't know on full initialization of Quest Selection Information which unit
             * to populate initially.  The safeguard here therefore is to populate the currently selected hero once
             * the data is set from the actual save file.
             */
            if ( _availableHeroInformation.AvailableHeroes.Count > 0 )
            {
                // Goes through the property setter so OnHeroSelected fires for the first hero.
                CurrentlySelectedHero = _availableHeroInformation.AvailableHeroes[0];
            }
        }

        public bool ItemCurrentlyEquipped( LootItemData lootItem )
        {
            // True if any available hero has the item equipped.
            return _availableHeroInformation.AvailableHeroes.Any( curHeroBuild => curHeroBuild.ItemIsEquipped( lootItem ) );
        }
    }
}
