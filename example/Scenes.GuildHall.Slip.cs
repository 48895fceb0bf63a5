/*
 * Builds the quest slip and hero selection panels and the prefabs they use. BuildQuestSlip takes
 * the QuestSlipCommunication already on its panel and hangs listeners on its events. A chosen
 * level fills the quest details, the hero grid and the difficulty display. A hero added or
 * removed, or a change of loot, updates the hero grid and then calls the ReadyButton's
 * UpdateNoGearWarning. Backpack and consumable changes go to the item grid. The difficulty section
 * and the Ready button start inactive. BuildHeroSelection only places a HeroesDisplay with
 * HeroItemPrefab, whose items show a hero through one update event.
 */
using System;
using GuildHall.Communications;
using GuildHall.HeroSelection;
using GuildHall.MetaStateData;
using GuildHall.QuestSlip;
using UnityEngine;
using UnityEngine.UI;
using static Example.Inspector;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>The quest slip: the quest chosen, its heroes, the backpack, the difficulty and Ready.</summary>
        static void BuildQuestSlip(Transform panel)
        {
            // The Panel call in BuildGuildHall adds this component and, for this panel, names
            // _onCanvasGroupInteractability as its interactable event.
            var communication = panel.GetComponent<QuestSlipCommunication>();

            var quest = Element("Quest Information", panel, 220, 520).AddComponent<QuestInformationManager>();
            // The name sits at y 520 and the summary 30 below it; both start empty.
            quest.Set("_questName", Label("Name", quest.transform, string.Empty, 220, 520))
                .Set("_questDescription", Label("Summary", quest.transform, string.Empty, 220, 490));

            var heroes = Element("Heroes", panel, 220, 440).AddComponent<HeroGridManager>();
            // Hero icons from HeroIconPrefab are parented to the grid's own object.
            heroes.Set("_heroIconParent", heroes.transform).Set("_heroIconPrefab", HeroIconPrefab());

            var items = Element("Items", panel, 220, 380).AddComponent<ItemGridManager>().Set("_itemIconPrefab", ItemIconPrefab());

            // The difficulties are shown once a quest is chosen; their toggles are made when the section first shows.
            var difficulty = Element("Difficulty", panel, 220, 320).AddComponent<DifficultyDisplay>();
            var options = Element("Options", difficulty.transform, 220, 320);
            // The Options child holds both the population component and the ToggleGroup handed to
            // it, under the DifficultyDisplay's object.
            options.AddComponent<DifficultyPopulation>()
                .Set("_difficultyUIPrefab", DifficultyTogglePrefab())
                .Set("_toggleGroup", options.AddComponent<ToggleGroup>());
            // The section is deactivated only after its options and their components are in place.
            difficulty.gameObject.SetActive(false);

            // A fixed-text warning, hidden at first, that the ReadyButton holds as _noGearWarning.
            var warning = Label("No Gear Warning", panel, "Some heroes carry no gear", 220, 220).gameObject;
            warning.SetActive(false);
            // The button is made with no click action; ReadyButtonPressed is joined two steps
            // later, once the ReadyButton exists on the same object.
            var readyButton = Button("Ready", panel, null, 220, 260);
            var ready = readyButton.gameObject.AddComponent<ReadyButton>().Set("_noGearWarning", warning);
            readyButton.onClick.AddPersistentListener((Action)ready.ReadyButtonPressed);
            // Ready starts hidden, and the communication gets its object as _readyButton.
            readyButton.gameObject.SetActive(false);

            communication.Set("_readyButton", readyButton.gameObject);
            // This is the event held in the communication's _onLevelSelected; its LevelData
            // reaches the quest details, the hero grid and the difficulty display, in that order.
            var level = Event(communication, "_onLevelSelected");
            level.AddPersistentListener((Action<LevelData.LevelData>)quest.UpdateQuestSelection);
            level.AddPersistentListener((Action<LevelData.LevelData>)heroes.UpdateSelectedQuest);
            level.AddPersistentListener((Action<LevelData.LevelData>)difficulty.UpdateDisplay);
            // Adding or removing a hero first updates the grid with that hero's build, then runs
            // the warning update, which takes no argument.
            var added = Event(communication, "_onHeroAddedToQuest");
            added.AddPersistentListener((Action<HeroBuild>)heroes.HeroAddedToQuest);
            added.AddPersistentListener((Action)ready.UpdateNoGearWarning);
            var removed = Event(communication, "_onHeroRemovedFromQuest");
            removed.AddPersistentListener((Action<HeroBuild>)heroes.HeroRemovedFromQuest);
            removed.AddPersistentListener((Action)ready.UpdateNoGearWarning);
            // A change in the loot items refreshes the equipped heroes before the warning is
            // updated.
            var gear = Event(communication, "_lootItemsUpdated");
            gear.AddPersistentListener((Action)heroes.UpdateEquippedHeroes);
            gear.AddPersistentListener((Action)ready.UpdateNoGearWarning);
            // Backpack equipping and consumable changes reach only the item grid.
            Event(communication, "_onBackpackEquipped").AddPersistentListener((Action<Loot.LootItemData>)items.UpdateBackpackEquipped);
            Event(communication, "_onEquippedConsumableItemsChanged").AddPersistentListener((Action)items.ConsumableItemsChanged);
        }

        /// <summary>The heroes to choose for the quest.</summary>
        static void BuildHeroSelection(Transform panel)
        {
            // The display's hero items come from HeroItemPrefab.
            Element("Heroes", panel, 220, 500).AddComponent<HeroesDisplay>().Set("_heroItemPrefab", HeroItemPrefab());
        }


        /// <summary>A hero's place on the slip: the hero's card, and a mark while the hero has no gear.</summary>
        static GameObject HeroIconPrefab()
        {
            var prefab = Engine.CreatePrefab("Hero Icon");
            // The no-gear mark is a child Image, while the HeroIcon's _heroIcon is the Image on
            // the prefab itself.
            var noGear = Element("No Gear", prefab.transform).AddComponent<Image>();
            noGear.sprite = Placeholder("No Gear");
            prefab.AddComponent<HeroIcon>()
                .Set("_heroIcon", prefab.AddComponent<Image>())
                .Set("_heroNoGearImage", noGear);
            return prefab;
        }

        /// <summary>A consumable's place in the backpack on the slip: its image and how many.</summary>
        static GameObject ItemIconPrefab()
        {
            var prefab = Engine.CreatePrefab("Item Icon");
            // The item's Image sits on the prefab itself, and its count on an empty child label.
            prefab.AddComponent<ItemIcon>()
                .Set("_itemImage", prefab.AddComponent<Image>())
                .Set("_itemCountText", Label("Count", prefab.transform, string.Empty));
            return prefab;
        }

        /// <summary>A difficulty's toggle; hovering it shows the difficulty's settings beside it.</summary>
        static GameObject DifficultyTogglePrefab()
        {
            var prefab = Engine.CreatePrefab("Difficulty Toggle");
            prefab.AddComponent<Image>().sprite = Placeholder("Toggle");
            prefab.AddComponent<Toggle>();
            // Each toggle carries its own Information parent at (400, 320) and an information
            // prefab built anew by each call of this method.
            prefab.AddComponent<DifficultyItem>()
                .Set("_toggleText", Label("Label", prefab.transform, string.Empty))
                .Set("_difficultyInformationDisplayParent", Element("Information", prefab.transform, 400, 320).transform)
                .Set("_difficultyInformationPrefab", DifficultyInformationPrefab());
            return prefab;
        }

        /// <summary>
        /// Builds the panel of a difficulty's settings: ten value labels in one column and a line
        /// about enemy dice.
        /// </summary>
        static GameObject DifficultyInformationPrefab()
        {
            var prefab = Engine.CreatePrefab("Difficulty Information");
            var display = prefab.AddComponent<DifficultyInformationDisplay>();
            // Labels step down 20 from 320, so Tile Death Recovery is at 320 and Mystic Drops at
            // 140.
            float y = 320;
            foreach (var (name, field) in new[]
            {
                ("Tile Death Recovery", "_tileDeathRecoveryText"), ("Player Health", "_playerHealthModificationText"),
                ("Player Armor", "_playerArmorModificationText"), ("Player Movement", "_playerMovementModificationText"),
                ("Enemy Health", "_enemyHealthModificationText"), ("Enemy Armor", "_enemyArmorModificationText"),
                ("Enemy Movement", "_enemyMovementModificationText"), ("Common Drops", "_commonRarityMultiplierText"),
                ("Rare Drops", "_rareRarityMultiplierText"), ("Mystic Drops", "_mysticRarityMultiplierText"),
            })
            {
                // Each label is named by its display text and set on the field paired with it, and
                // starts empty.
                display.Set(field, Label(name, prefab.transform, string.Empty, 400, y));
                y -= 20;
            }
            // After ten steps y is 120, so this fixed-text label sits just under the last value.
            display.Set("_showsEnemyDiceText", Label("Enemy Dice Hidden", prefab.transform, "Enemy dice are hidden", 400, y));
            return prefab;
        }

        /// <summary>A hero to choose: portrait, name, level, a no-gear warning and a mark while chosen.</summary>
        static GameObject HeroItemPrefab()
        {
            var prefab = Engine.CreatePrefab("Hero Item");
            var item = prefab.AddComponent<HeroItem>();

            // Portrait, name and level each get a display component on the image or label they
            // belong to.
            var portrait = Element("Portrait", prefab.transform).AddComponent<Image>().gameObject.AddComponent<HeroImageDisplay>();
            var name = Label("Name", prefab.transform, string.Empty).gameObject.AddComponent<HeroName>();
            var level = Label("Level", prefab.transform, string.Empty).gameObject.AddComponent<HeroLevelDisplay>();
            var noGear = Label("No Gear", prefab.transform, "No gear").gameObject;
            var chosen = Label("Chosen", prefab.transform, "Chosen").gameObject;
            // The chosen mark starts hidden, while the no-gear label starts shown.
            chosen.SetActive(false);

            item.Set("_noGearWarning", noGear);
            // One event updates the portrait, the name and the level from the same HeroBuild.
            var updated = Event(item, "_heroBuildUpdated");
            updated.AddPersistentListener((Action<HeroBuild>)portrait.UpdateHeroImage);
            updated.AddPersistentListener((Action<HeroBuild>)name.UpdateName);
            updated.AddPersistentListener((Action<HeroBuild>)level.UpdateHeroLevel);
            // There is no fixed argument, so the bool raised by _onHeroSelect shows or hides the
            // chosen mark directly.
            Event(item, "_onHeroSelect").AddPersistentListener((Action<bool>)chosen.SetActive);
            return prefab;
        }
    }
}
