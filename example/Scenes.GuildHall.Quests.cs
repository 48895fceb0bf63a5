/*
 * Builds the guild hall's quest map and quest list panels in code, adding components to new
 * objects and joining them with persistent listeners. BuildQuestMap puts one inactive icon per
 * entry of MapLocations under a LocationsManager. Every icon's LocationIconManager listens to one
 * shared registration event, which the LocationsManager holds and which also reaches the hall's
 * tutorial. BuildQuestList adds a location name, a location image and a quest list whose items
 * come from QuestListItemPrefab. It then sends the panel communication's location change to the
 * list's filter, the name and the image.
 */
using System;
using GuildHall.Communications;
using GuildHall.QuestList;
using GuildHall.QuestList.ListItem;
using GuildHall.QuestMap;
using LevelData;
using ReusableScripts.CustomAttributes;
using UnityEngine;
using UnityEngine.UI;
using static Example.Inspector;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>The places on the map that the quests use.</summary>
        static readonly LevelLocation[] MapLocations = { LevelLocation.RiverFlats, LevelLocation.Caves, LevelLocation.EastBank };

        /// <summary>
        /// The quest map: one location icon per place on the map, hidden until a quest available there is registered.
        /// A click on an icon selects its place for the quest list.
        /// </summary>
        static void BuildQuestMap(Transform panel)
        {
            var locations = Element("Locations", panel, 200, 300).AddComponent<LocationsManager>();
            // One event serves all icons: each icon's manager listens to it, the LocationsManager
            // gets it as _onLevelRegistered and the tutorials get it too, so each registered quest
            // reaches every icon.
            var registered = new UnityEvent.LevelDataEvent();
            // Icons sit 170 apart on one row: RiverFlats at x 200, Caves at 370 and EastBank at
            // 540.
            float x = 200;
            foreach (var location in MapLocations)
            {
                var icon = Element(location.ToDisplay(), locations.transform, x, 300);
                icon.AddComponent<Image>().sprite = Placeholder(location.ToDisplay());
                // Ties the icon to its place through the LocationIdentifier's _levelLocation.
                icon.AddComponent<LocationIdentifier>().Set("_levelLocation", location);

                // The three tags share one spot, 30 below the icon row at (x, 270), as children of
                // the icon.
                var tags = icon.AddComponent<QuestTagManager>()
                    .Set("_storyTag", Tag(icon.transform, "Story Tag", x, 270))
                    .Set("_miniTag", Tag(icon.transform, "Mini Tag", x, 270))
                    .Set("_bountyTag", Tag(icon.transform, "Bounty Tag", x, 270));
                // Each icon has its own questAdded event, so the LocationIconManager's _questAdded
                // reaches only this icon's tags.
                var questAdded = new UnityEvent.LevelDataEvent();
                questAdded.AddPersistentListener((Action<LevelData.LevelData>)tags.UpdateStoryTags);
                var manager = icon.AddComponent<LocationIconManager>().Set("_questAdded", questAdded);
                // There is no fixed argument, so the registered LevelData passes straight to
                // RegisterQuestData.
                registered.AddPersistentListener((Action<LevelData.LevelData>)manager.RegisterQuestData);

                var marker = Element("Selected", icon.transform, x, 330);
                marker.AddComponent<Image>().sprite = Placeholder("Selected Location");
                // The marker starts hidden; the selected and deselected events below switch it
                // with the fixed arguments true and false.
                marker.SetActive(false);
                var selected = new UnityEngine.Events.UnityEvent();
                selected.AddPersistentListener((Action<bool>)marker.SetActive, true);
                var deselected = new UnityEngine.Events.UnityEvent();
                deselected.AddPersistentListener((Action<bool>)marker.SetActive, false);
                icon.AddComponent<SelectionManager>().Set("_onSelected", selected).Set("_onDeselected", deselected);

                // A location shows once a quest available there is registered.
                icon.SetActive(false);
                x += 170;
            }
            // The event is handed over after the loop, once every icon's manager is listening.
            locations.Set("_onLevelRegistered", registered);

            // panel.parent is the canvas that Panel built this panel under, so the tutorials sit
            // beside the panels.
            GuildHallTutorials(panel.parent, registered);
            // This needs the Navigation and Menu objects already on the canvas; BuildGuildHall
            // makes them before this panel.
            GuildHallSounds(panel.parent);
        }

        /// <summary>
        /// Makes a named Image child at the given position, with a sprite of the same name.
        /// </summary>
        static Image Tag(Transform icon, string name, float x, float y)
        {
            var tag = Element(name, icon, x, y).AddComponent<Image>();
            tag.sprite = Placeholder(name);
            return tag;
        }

        /// <summary>
        /// The quest list of the location chosen: its name and picture, and one item per available quest, of which
        /// the filter shows those of the location.
        /// </summary>
        static void BuildQuestList(Transform panel)
        {
            // The name label starts empty, and UpdateLocation is its only listener below.
            var name = Label("Location Name", panel, string.Empty, 600, 560).gameObject.AddComponent<LocationName>();
            var image = Element("Location Image", panel, 600, 520).AddComponent<Image>().gameObject.AddComponent<LocationImage>();
            // Twelve sprites, one per field of LocationImage, each named after a place; the field
            // names are used as they stand.
            foreach (var (field, sprite) in new[] { ("_baronsManorSprite", "Baron's Manor"), ("_cavesSprite", "Caves"), ("_dragonbkPeaksSprite", "Dragonbk Peak"),
                ("_eastBank", "East Bank"), ("_eternalGrounds", "Eternal Grounds"), ("_minesImage", "Mines"), ("_riverFlats", "River Flats"), ("_rockyPass", "Rocky Pass"),
                ("_superDungeon", "Super Dungeon"), ("_townImage", "Town"), ("_undergroundFortress", "Underground Fortress"), ("_woodTrails", "Wood Trails") })
                image.Set(field, Placeholder(sprite));

            var quests = Element("Quests", panel, 600, 480);
            // List items are made from QuestListItemPrefab and parented to the Quests object
            // itself, which also carries the filter.
            quests.AddComponent<ListItemManager>()
                .Set("_listItemPrefab", QuestListItemPrefab())
                .Set("_listParent", quests.transform);
            var filter = quests.AddComponent<QuestLocationFilter>();

            // One event drives the filter, the name and the image, in the order the listeners are
            // added.
            var locationChanged = new UnityEvent.LevelLocationEvent();
            locationChanged.AddPersistentListener((Action<LevelLocation>)filter.UpdateLocation);
            locationChanged.AddPersistentListener((Action<LevelLocation>)name.UpdateLocation);
            locationChanged.AddPersistentListener((Action<LevelLocation>)image.UpdateLocation);
            // The panel must already carry a QuestListCommunication, which its Panel call in
            // BuildGuildHall adds.
            panel.GetComponent<QuestListCommunication>().Set("_onLocationChanged", locationChanged);
        }

        /// <summary>A quest of the list: its name and type, coloured by type, with a mark once completed; a click selects it.</summary>
        static GameObject QuestListItemPrefab()
        {
            var prefab = Engine.CreatePrefab("Quest List Item");
            prefab.AddComponent<Image>();
            var button = prefab.AddComponent<Button>();
            var text = prefab.AddComponent<TextAssignment>()
                .Set("_questNameText", Label("Name", prefab.transform, string.Empty))
                .Set("_questTypeText", Label("Type", prefab.transform, string.Empty));
            var colors = prefab.AddComponent<QuestItemColors>();
            var completed = Element("Completed", prefab.transform).AddComponent<Image>();
            completed.sprite = Placeholder("Completed");
            // The completed mark starts disabled; the QuestListItem holds it as
            // _completedSignifier.
            completed.enabled = false;

            // A level assigned to an item passes its LevelData to both the texts and the colours,
            // texts first.
            var assigned = new UnityEvent.LevelDataEvent();
            assigned.AddPersistentListener((Action<LevelData.LevelData>)text.UpdateQuestItem);
            assigned.AddPersistentListener((Action<LevelData.LevelData>)colors.SwitchRegisteredColors);
            var item = prefab.AddComponent<QuestListItem>()
                .Set("_onLevelAssigned", assigned)
                .Set("_completedSignifier", completed);
            // A click on the item calls SelectLevel, with no argument.
            button.onClick.AddPersistentListener((Action)item.SelectLevel);
            return prefab;
        }
    }
}
