/*
 * Grants a story reward through AdventureManager's singleton instance. It passes the hero unlock
 * data and the loot items to that instance.
 */
using UnityEngine;

using Loot;
using ReusableScripts.MonoBehaviours;
using SolroRel.Adventures;
using SolroRel.TileObjectives;


namespace SolroRel.Story
{
  public class StoryRewardScript : MonoBehaviour
  {
    [SerializeField] private HeroUnlocksData _heroUnlocksData;
    [SerializeField] private LootItemData[] _lootRewards = new LootItemData[0];
    private bool _canHandleReward = true;

    private void Awake()
    {
      useGUILayout = false;
    }

    public void AddRewardToAdventureManager()
    {
      // The flag is cleared before granting, so the reward is applied at most once per component
      // instance. Later calls do nothing.
      if (_canHandleReward)
      {
        _canHandleReward = false;

        AdventureManager.Instance.HandleHeroLocksAndUnlocks(_heroUnlocksData);
        AdventureManager.Instance.AddLootItems(_lootRewards);
      }
    }
  }
}
