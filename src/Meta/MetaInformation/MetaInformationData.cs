/*
 * Serializable snapshot of meta progress that MetaInformation builds in CreateSerializableObject
 * and reads back in OnObjectDeserialized: the hero information object, the equipped backpack
 * reduced to its unique identifier, and five tutorial-shown flags.
 */
using System;
using DataStorage;
using DataStorage.Inventory;
using GuildHall.MetaStateData;
using Loot;
using Loot.Backpack;

namespace Meta.MetaInformation
{
    [Serializable]
    public class MetaInformationData
    {
        public readonly AvailableHeroInformation AvailableHeroes;
        public readonly string BackpackIdentifier;
        public bool HeroBuilderTutorialDisplayed;
        public bool HeroSelectionTutorialDisplayed;
        public bool ItemBarTutorialDisplayed;
        public bool MetaTutorialDisplayed;
        public bool QuestSelectionTutorialDisplayed;

        /// <summary>
        /// Parameter order (quest selection, hero selection, hero builder, item bar, meta) differs
        /// from field order, so positional callers must follow it.
        /// </summary>
        public MetaInformationData( AvailableHeroInformation heroInformation , BackpackItemData equippedIdentifier, 
                                    bool questSelectionTutorialShown, bool heroSelectionTutorialShown, bool heroBuilderTutorialShown, bool itemBarTutorialShown, 
                                    bool metaTutorialShown )
        {
            AvailableHeroes = heroInformation;
            // A null backpack is stored as an empty string, which OnObjectDeserialized treats as
            // no backpack to look up.
            BackpackIdentifier = equippedIdentifier == null ? string.Empty : equippedIdentifier.UniqueIdentifier;
            QuestSelectionTutorialDisplayed = questSelectionTutorialShown;
            HeroSelectionTutorialDisplayed = heroSelectionTutorialShown;
            HeroBuilderTutorialDisplayed = heroBuilderTutorialShown;
            ItemBarTutorialDisplayed = itemBarTutorialShown;
            MetaTutorialDisplayed = metaTutorialShown;
        }
    }
}
