/*
 * Records finished quests, each with the identifiers of the heroes used and the local time of
 * completion, and persists the records as a LoadSaveItem. QuestCompletionDetails controls its own
 * binary form: GetObjectData writes three named values and the deserialization constructor reads
 * them back by the same keys. QuestCompletion loads lazily on the first read of CompletedQuests,
 * in the same way as the inventory: it writes an autosave when the profile has no slots, then
 * loads from the slot with the lowest identifier. The RegisterCompletedQuest overloads turn hero
 * objects into identifier strings and append one record per call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using CharacterData.Hero;
using ReusableScripts.Generic;

namespace DataStorage
{
    [Serializable]
    public class QuestCompletionDetails : ISerializable
    {
        /// <summary>
        /// These keys link GetObjectData to the deserialization constructor. Changing any key stops
        /// existing save files from being read back.
        /// </summary>
        private const string _heroesUsedSerializationIdentifier = "Heroes Used";
        private const string _questIdentifierSerializationIdentifier = "Quest Identifier";
        private const string _timeCompletedSerializationIdentifier = "Time Completed";

        private List<string> _heroesUsed;
        private string _questIdentifier;
        private DateTime _timeCompleted;

        /// <summary>
        /// The hero list is copied, so later changes to the caller's array do not affect the
        /// record. With no heroes given, params yields an empty list.
        /// </summary>
        public QuestCompletionDetails(string questIdentifier, params string[] heroesUsed)
        {
            _questIdentifier = questIdentifier;
            _heroesUsed = new List<string>(heroesUsed);
            // DateTime.Now records local time, not UTC.
            _timeCompleted = DateTime.Now;
        }

        /// <summary>
        /// Invoked by the formatter during deserialization. The keys must match those written in
        /// GetObjectData.
        /// </summary>
        public QuestCompletionDetails(SerializationInfo info, StreamingContext context)
        {
            _questIdentifier = info.GetString(_questIdentifierSerializationIdentifier);
            _heroesUsed = (List<string>) info.GetValue(_heroesUsedSerializationIdentifier, typeof (List<string>));
            _timeCompleted = info.GetDateTime(_timeCompletedSerializationIdentifier);
        }

        public ReadOnlyCollection<string> HeroesUsed
        {
            // The wrapper is read-only but reflects the live list.
            get { return _heroesUsed.AsReadOnly(); }
        }

        public string QuestIdentifier
        {
            get { return _questIdentifier; }
        }

        public DateTime TimeCompleted
        {
            get { return _timeCompleted; }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(_questIdentifierSerializationIdentifier, _questIdentifier);
            info.AddValue(_heroesUsedSerializationIdentifier, _heroesUsed);
            info.AddValue(_timeCompletedSerializationIdentifier, _timeCompleted);
        }
    }

    public class QuestCompletion : LoadSaveItem<QuestCompletionData, QuestCompletion>
    {
        private List<QuestCompletionDetails> _completedQuests;
        public ReadOnlyCollection<QuestCompletionDetails> CompletedQuests
        {
            get
            {
                if (_completedQuests != null)
                {
                    return _completedQuests.AsReadOnly();
                }

                if (Singleton<ProfileManagement>.Instance.CurrentActiveProfile.SaveSlots == null ||
                    Singleton<ProfileManagement>.Instance.CurrentActiveProfile.SaveSlots.Count <= 0)
                {
                    Singleton<ProfileManagement>.Instance.CurrentActiveProfile.SaveAutoSave();
                }

                Load(Singleton<ProfileManagement>.Instance.CurrentActiveProfile.SaveSlots.Aggregate((x, curMin) => x.SaveSlotIdentifier < curMin.SaveSlotIdentifier ? x : curMin).SaveSlotFolderPath);

                // This relies on Load having set _completedQuests through CreateDefaults or
                // OnObjectDeserialized.
                return _completedQuests.AsReadOnly();
            }
        }

        protected override string _fileName
        {
            get { return "Quests.dat"; }
        }

        protected override void ClearInformation()
        {
            if (_completedQuests != null)
            {
                _completedQuests.Clear();
                // Setting the list to null makes the next read of CompletedQuests reload from the
                // save slot.
                _completedQuests = null;
            }
        }

        protected override void CreateDefaults()
        {
            _completedQuests = new List<QuestCompletionDetails>();
        }

        protected override QuestCompletionData CreateSerializableObject()
        {
            // This needs _completedQuests to be loaded or defaulted first; unlike the inventory,
            // there is no empty-list fallback here.
            return new QuestCompletionData(_completedQuests.ToArray());
        }

        protected override void OnObjectDeserialized(QuestCompletionData deserializedObject)
        {
            // The deserialized list is adopted as it is, not copied.
            _completedQuests = deserializedObject.CompletedQuests;
        }

        /// <summary>
        /// There is no duplicate check, so registering the same quest again appends a second
        /// record. The list must already be loaded.
        /// </summary>
        public void RegisterCompletedQuest(string questIdentifier, params string[] usedHeroIdentifiers)
        {
            _completedQuests.Add(new QuestCompletionDetails(questIdentifier, usedHeroIdentifiers));
        }

        public void RegisterCompletedQuest(string questIdentifier, params IHeroData[] usedHeroes)
        {
            // Each hero is reduced to its Identifier, and the call then goes to the string
            // overload.
            RegisterCompletedQuest(questIdentifier, usedHeroes.Select(x => x.Identifier).ToArray());
        }

        public void RegisterCompletedQuest(string questIdentifier, params IHeroSummaryData[] usedHeroes)
        {
            RegisterCompletedQuest(questIdentifier, usedHeroes.Select(x => x.Identifier).ToArray());
        }

        private string GetFileLocation(string folderLocation)
        {
            // Joins the folder and the file name with a forward slash. For example, "Saves/Slot1"
            // becomes "Saves/Slot1/Quests.dat".
            return string.Format("{0}/{1}", folderLocation, _fileName);
        }
    }
}
