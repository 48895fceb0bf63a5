/*
 * Declares concrete serializable UnityEvent subclasses so Unity can show and store them as
 * inspector fields. They carry meta-scene state, level data, difficulty or level location, plus an
 * item-and-amount pair.
 */
using DifficultySetting;
using GuildHall.Scene;
using LevelData;
using Loot;

namespace UnityEvent
{
    [System.Serializable]
    public class MetaSceneStateEvent : UnityEngine.Events.UnityEvent<MetaSceneState> { }
    
    [System.Serializable]
    public class LevelDataEvent : UnityEngine.Events.UnityEvent<LevelData.LevelData> { }
    
    [System.Serializable]
    public class DifficultySettingEvent : UnityEngine.Events.UnityEvent<Difficulty> { }
    
    [System.Serializable]
    public class LevelLocationEvent : UnityEngine.Events.UnityEvent<LevelLocation> { }

    [System.Serializable]
    public class ItemAmountEvent : UnityEngine.Events.UnityEvent<LootItemData, int> { }
}
