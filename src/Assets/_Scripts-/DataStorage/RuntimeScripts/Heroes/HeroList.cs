/*
 * Keeps the current profile's hero records and persists them under "Hero List.dat" through the
 * LoadSaveItem base. Reading Heroes loads the list lazily from the folder of the profile's
 * lowest-numbered save slot. The add and remove methods then change records in that in-memory
 * list, unlocking, renaming or locking them, and add a new record only when no identifier matches.
 * The overridden hooks reset, seed, snapshot and replace _heroes so it is non-null after defaults,
 * saving or loading.
 */
using System.Linq;
using CharacterData.Hero;
using ReusableScripts.Generic;
using UnityEngine;
using Unit.Registry;

namespace DataStorage.Heroes
{
    [System.Serializable]
    public class HeroList : LoadSaveItem<HeroListData, HeroList>
    {
        /// <summary>
        /// Null until first loaded or seeded. The add and remove methods dereference it directly,
        /// so Heroes must be read first.
        /// </summary>
        private System.Collections.Generic.List<HeroBaseInformation> _heroes;

        protected override string _fileName
        {
            get
            {
                return "Hero List.dat";
            }
        }

        public System.Collections.ObjectModel.ReadOnlyCollection<HeroBaseInformation> Heroes
        {
            get
            {
                if (_heroes == null)
                {
                    _heroes = new System.Collections.Generic.List<HeroBaseInformation>();

                    // Aggregate below throws on an empty sequence, so an autosave is requested
                    // first when the profile has no slots.
                    if (ProfileManagement.Instance.CurrentActiveProfile.SaveSlots == null || ProfileManagement.Instance.CurrentActiveProfile.SaveSlots.Count <= 0)
                    {
                        ProfileManagement.Instance.CurrentActiveProfile.SaveAutoSave(true, false);
                    }

                    // Picks the slot with the smallest SaveSlotIdentifier: for identifiers 2, 0, 5
                    // the result is slot 0. On a tie the later slot wins.
                    Load(ProfileManagement.Instance.CurrentActiveProfile.SaveSlots.Aggregate((x, curMin) => x.SaveSlotIdentifier < curMin.SaveSlotIdentifier ? x : curMin).SaveSlotFolderPath);
                }

                // Callers cannot add or remove through this wrapper, but they can still call
                // methods on the records it holds.
                return _heroes.AsReadOnly();
            }
        }

        public void AddHeroToRegistry(HeroUnitData heroUnit)
        {
            // A known hero is unlocked. A new record takes the constructor defaults, which are
            // locked with the unlock alert not shown.
            if (_heroes.Any(x => x.UniqueIdentifier == heroUnit.Identifier))
            {
                HeroBaseInformation existingInformation =
                    _heroes.First(x => x.UniqueIdentifier == heroUnit.Identifier);

                existingInformation.UnlockHero();
            }
            else
            {
                HeroBaseInformation newInformation = new HeroBaseInformation(heroUnit.Identifier, heroUnit.DefaultName, heroUnit.EditorName);
                _heroes.Add(newInformation);
            }
        }

        /// <summary>
        /// A known hero is only renamed and keeps its lock state. A new one is created unlocked
        /// with the name.
        /// </summary>
        public void AddHeroToRegistry(HeroUnitData heroUnit, string playerGivenName)
        {
            if (_heroes.Any(x => x.UniqueIdentifier == heroUnit.Identifier))
            {
                HeroBaseInformation existingInformation =
                    _heroes.First(x => x.UniqueIdentifier == heroUnit.Identifier);

                existingInformation.AssignPlayerName(playerGivenName);
            }
            else
            {
                HeroBaseInformation newInformation = new HeroBaseInformation(heroUnit.Identifier, heroUnit.DefaultName, heroUnit.EditorName, false);
                newInformation.AssignPlayerName(playerGivenName);

                _heroes.Add(newInformation);
            }
        }

        public void RemoveHeroFromRegistry(HeroUnitData heroUnit)
        {
            RemoveHeroFromRegistry(heroUnit.Identifier);
        }

        public void RemoveHeroFromRegistry(string heroUnitIdentifier)
        {
            // Removal only locks the record, so the hero stays in the list. An unknown identifier
            // just logs an error.
            if (!_heroes.Any(x => x.UniqueIdentifier == heroUnitIdentifier))
            {
                Debug.LogError("Trying to remove a hero from the registry that is not in the registry.");
                return;
            }

            HeroBaseInformation existingInformation =
                _heroes.First(x => x.UniqueIdentifier == heroUnitIdentifier);

            existingInformation.LockHero();
        }

        protected override void ClearInformation()
        {
            // Leaving _heroes null makes the next Heroes read load again.
            if (_heroes != null)
            {
                _heroes.Clear();
                _heroes = null;
            }
        }

        protected override void CreateDefaults()
        {
            if (_heroes == null)
            {
                _heroes = new System.Collections.Generic.List<HeroBaseInformation>();
            }

            // Only summaries matching these two identifiers are seeded, and they start unlocked.
            foreach (IHeroSummaryData hero in HeroUnitAssetRegistry.Instance.UnitSummaries.Where(x => x.Identifier == "f400eb43-56cc-4952-8f4c-7133b0682e1d" || x.Identifier == "18302499-538f-4fc1-ac50-aace03368229"))
            {
                _heroes.Add(new HeroBaseInformation(hero.Identifier, hero.DefaultName, hero.EditorName, false));
            }
        }

        protected override HeroListData CreateSerializableObject()
        {
            // Saving before any load writes an empty array rather than failing.
            if (_heroes == null)
            {
                _heroes = new System.Collections.Generic.List<HeroBaseInformation>();
            }

            return new HeroListData(_heroes.ToArray());
        }

        protected override void OnObjectDeserialized(HeroListData deserializedObject)
        {
            if (_heroes != null)
            {
                _heroes.Clear();
                _heroes = null;
            }

            // Replaces the list with a copy of the loaded records.
            _heroes = new System.Collections.Generic.List<HeroBaseInformation>(deserializedObject.Heroes);
        }
    }
}
