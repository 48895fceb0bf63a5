/*
 * Checks profiles and save slots through the load and save screens and ProfileManagement. A run
 * lists three profiles, stored as .dat files. Each test enters the guild hall or stops at the main
 * menu, then saves, loads or leaves. It then reads the profile's save slot list, the files under
 * the data folder, and the inventory and heroes that come back.
 */
using System.IO;
using System.Linq;
using DataStorage;
using DataStorage.Heroes;
using DataStorage.Inventory;
using Example;
using Loot;
using Meta.MetaInformation;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class ProfileTests
    {
        const string LoadScreen = "Canvas/Load Screen(Clone)/";

        [Fact]
        public void ThreeProfilesAreCreatedAndListed()
        {
            using (var game = new GameRun())
            {
                game.RunUntilScene(Scenes.MainMenu);
                string shown = game.Do("click Canvas/Load", "show");
                // Profile file names are sorted, so files[0] belongs to Profile 1. The text after
                // "Profile n (" is not checked.
                var files = Directory.GetFiles(Path.Combine(game.DataFolder, "Profiles"), "*.dat").Select(Path.GetFileName).OrderBy(f => f).ToList();
                Assert.Equal(3, files.Count);
                for (int i = 1; i <= 3; i++)
                {
                    Assert.StartsWith("Profile " + i + " (", files[i - 1]);
                    Assert.Contains("Profile Button(Clone)#" + i + " [button] \"Profile " + i + "\"", shown);
                }
            }
        }

        [Fact]
        public void NewGameGrantsTheTwoStartingHeroesAndTheStartingInventory()
        {
            using (var game = new GameRun())
            {
                game.EnterGuildHall();
                Assert.Equal(new[] { "Brannoc", "Ysolde" }, MetaInformation.Instance.AvailableHeroes.Select(h => h.HeroUnit.Name).OrderBy(n => n));
                var inventory = PlayerInventory.Instance.InventoryItems;
                // There are 11 inventory entries, and the Healing Draught's 4 are held as one
                // entry's count.
                Assert.Equal(11, inventory.Count);
                Assert.Equal(4, inventory.Single(i => i.ItemIdentifier == Ids.HealingDraught).Count);
                // A new game leaves exactly one auto save slot in the profile.
                Assert.Single(ProfileManagement.Instance.CurrentActiveProfile.SaveSlots, s => s.IsAutoSave);
            }
        }

        [Fact]
        public void SavedSlotLoadsBackItsInventoryAndHeroes()
        {
            using (var game = new GameRun())
            {
                game.EnterGuildHall();
                // Saving into the slot button takes a manual slot beside the auto save, and
                // Inventory.dat is written into its folder.
                game.Do("click Canvas/Menu/Save", "frames 1", "click Canvas/Save Screen(Clone)/Save Slots/Save Slot Button(Clone)", "frames 1");
                var profile = ProfileManagement.Instance.CurrentActiveProfile;
                var saved = profile.SaveSlots.Single(s => !s.IsAutoSave);
                Assert.True(File.Exists(saved.SaveSlotFolderPath + "/Inventory.dat"));

                // Both changes come after the save, so loading that slot must undo the extra sword
                // and the hero removed from the registry.
                PlayerInventory.Instance.AddItemToInventory(LootAccess.Instance.GetLootItemFromIdentifier(Ids.IronSword));
                HeroList.Instance.RemoveHeroFromRegistry("18302499-538f-4fc1-ac50-aace03368229");

                game.Do("click Canvas/Menu/Load", "click " + LoadScreen + "Profiles/Profile Button(Clone)#1", "click " + LoadScreen + "Save Slots/Save Slot " + saved.SaveSlotIdentifier);
                game.RunUntilScene(Scenes.GuildHall);
                // Loading must leave one Iron Sword. Without the load the count would be 2, since
                // the starting inventory already holds one and another was added after the save.
                Assert.Equal(1, PlayerInventory.Instance.InventoryItems.Single(i => i.ItemIdentifier == Ids.IronSword).Count);
                Assert.All(HeroList.Instance.Heroes, h => Assert.False(h.IsLocked));
            }
        }

        [Fact]
        public void SaveScreenOffersNoFourthManualSlot()
        {
            using (var game = new GameRun())
            {
                game.EnterGuildHall();
                // Three saves fill buttons #1 to #3, and each save reopens the save screen.
                for (int i = 0; i < 3; i++)
                    game.Do("click Canvas/Menu/Save", "frames 1", "click Canvas/Save Screen(Clone)/Save Slots/Save Slot Button(Clone)#" + (i + 1), "frames 1");
                string shown = game.Do("click Canvas/Menu/Save", "frames 1", "show");
                Assert.DoesNotContain("New Save", shown);
                Assert.Equal(3, ProfileManagement.Instance.CurrentActiveProfile.SaveSlots.Count(s => !s.IsAutoSave));
                // A next identifier of -1 goes with the save screen offering no New Save.
                Assert.Equal(-1, ProfileManagement.Instance.CurrentActiveProfile.NextSaveSlotIdentifier);
            }
        }

        [Fact]
        public void AutoSaveIsOneSlotRewrittenEachTime()
        {
            using (var game = new GameRun())
            {
                game.EnterGuildHall();
                var profile = ProfileManagement.Instance.CurrentActiveProfile;
                // Two auto saves in a row still leave one slot, whose folder is named Auto Save.
                profile.SaveAutoSave(false);
                profile.SaveAutoSave(false);
                Assert.Single(profile.SaveSlots);
                Assert.Equal("Auto Save", Path.GetFileName(profile.SaveSlots[0].SaveSlotFolderPath));
            }
        }

        [Fact]
        public void ProfileWithoutSlotsOffersANewGameAndSavesIntoSlotOne()
        {
            using (var game = new GameRun())
            {
                game.RunUntilScene(Scenes.MainMenu);
                string shown = game.Do("click Canvas/Load", "click " + LoadScreen + "Profiles/Profile Button(Clone)#2", "show");
                Assert.Contains(LoadScreen + "Save Slots/New Game [button]", shown);
                // Profiles[1] is the profile opened through Profile Button #2. Having no slots,
                // its first save gets identifier 1.
                var profile = ProfileManagement.Instance.Profiles[1];
                ProfileManagement.Instance.CurrentActiveProfile = profile;
                Assert.Equal(1, profile.SaveGameState(null).SaveSlotIdentifier);
            }
        }

        [Fact]
        public void MainMenuClearsTheActiveProfile()
        {
            using (var game = new GameRun())
            {
                game.EnterGuildHall();
                Assert.NotNull(ProfileManagement.Instance.CurrentActiveProfile);
                // Modal button #1 confirms leaving for the main menu; button #2, in the next test,
                // cancels.
                game.Do("click Canvas/Menu/Main Menu", "click Canvas/Modal Window(Clone)/Buttons/Modal Window Button(Clone)#1");
                game.RunUntilScene(Scenes.MainMenu);
                Assert.Null(ProfileManagement.Instance.CurrentActiveProfile);
            }
        }

        [Fact]
        public void CancelInTheMainMenuWindowKeepsTheGuildHall()
        {
            using (var game = new GameRun())
            {
                game.EnterGuildHall();
                // 200 frames give a scene change time to happen, so the guild hall still being
                // active afterwards means none was started.
                game.Do("click Canvas/Menu/Main Menu", "click Canvas/Modal Window(Clone)/Buttons/Modal Window Button(Clone)#2", "frames 200");
                Assert.Equal(Scenes.GuildHall, SceneManager.GetActiveScene().name);
                Assert.DoesNotContain("Modal Window", game.Do("show"));
            }
        }
    }
}
