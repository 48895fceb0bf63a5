/*
 * Reacts to unit deaths by rolling loot for each dead Consul-allegiance unit, using the current
 * adventure tile's item pack and the difficulty setting. It then records the drop with the
 * AdventureManager, raises the static OnLootWasDropped event, and plays a timed coroutine. The
 * coroutine spawns a world effect, then shows the LootDropUI panel and creates the item's UI entry
 * at the effect's position. Drops that overlap are staggered through a shared count of active
 * effects.
 */
using UnityEngine;
using System.Collections;

using DataStorage.Inventory;
using ReusableScripts.Generic;
using ReusableScripts.MonoBehaviours;

using Selvefen.Animation;

using SolroRel;
using SolroRel.Adventures;
using SolroRel.CombatEvent;
using SolroRel.SFX;
using SolroRel.Units;
using SolroRel.UI.LootUI;

namespace Loot
{
    public class LootDropController : MonoBehaviour
    {
        /// <summary>
        /// Static, so it outlives any one controller. OnDestroy clears it and removes every
        /// subscriber at once.
        /// </summary>
        public static event LootWasDropped OnLootWasDropped;








        [SerializeField][Header("Loot Drop Effect Prefab")]
        private GameObject _lootDropGraphicPrefab;

        /// <summary>
        /// A consumable drop adds this many copies to the adventure's loot, while any other item
        /// adds one copy.
        /// </summary>
        private const int _numberOfConsumablesToDrop = 3;

        private LootDropUI _lootDropUI;
        /// <summary>
        /// Counts drop animations that are still running. Each new drop waits an extra 0.1 s for
        /// every one of them, so effects that happen together do not overlap.
        /// </summary>
        private int _activeDropItemEffects;



        private void Awake()
        {
            // Turns off Unity's OnGUI layout pass for this component.
            useGUILayout = false;
        }

        private void Start()
        {
            _lootDropUI = FindObjectOfType<LootDropUI>();
            // Subscribes in Start, which needs a matching unsubscribe in OnDestroy. The LootDropUI
            // is looked up once here, and the animation uses it later.
            CombatEvents.OnUnitHasDied += UnitHasDied;
        }

        private void UnitHasDied(ICombatObject deadUnit)
        {
            // Only units of the Consul allegiance give loot. Null and all other allegiances are
            // ignored.
            if (deadUnit == null || deadUnit.Allegiance != Allegiance.Consul) {return;}

            // The grid x and y become world x and z on the ground. The 0.44 s delay is the base
            // wait before the drop effect appears.
            GenerateALootDrop(deadUnit.Rank, new Vector3(deadUnit.GridPoint.x, 0, deadUnit.GridPoint.y), 0.44f);
        }

        private void GenerateALootDrop(UnitRank rank, Vector3 position, float animationDelay)
        {
            // Does nothing if there is no AdventureManager or current tile. A missing item pack or
            // difficulty setting logs a warning and also drops nothing.
            if(AdventureManager.Instance == null || AdventureManager.Instance.CurrentTileData == null) {return;}

            ItemPack.ItemPack currentItemPack = AdventureManager.Instance.CurrentTileData.ItemPack;

            if(currentItemPack == null) 
            {
                Debug.LogWarning("Warning! LootDropController could not find a valid ItemPack on AdventureManager!");
                return;
            }
            
            DifficultySetting.Difficulty difficultySetting = AdventureManager.Instance.DifficultySetting;

            if (difficultySetting == null)
            {
                Debug.LogWarning("Warning! LootDropController could not find a valid DifficultySetting on AdventureManager!");
                return;
            }
            
            LootDrop lootTable = new LootDrop();
            ILoot loot = lootTable.GetLootItem(currentItemPack, difficultySetting, rank);

            if(loot != null)
            {
                Debug.Log(string.Format("<color=cyan>Loot Drop! {0} ({1} - {2})</color>", loot.Name, loot.Rarity, loot.Type));
                
                if (loot.Type == ItemType.Consumable)
                {
                    for (int i = 0; i < _numberOfConsumablesToDrop; i++)
                    {
                        AdventureManager.Instance.AddLootItem(loot);
                    }
                }
                else
                {
                    AdventureManager.Instance.AddLootItem(loot);
                }

                // The event fires right after the coroutine starts, well before the visual effect
                // or the UI entry appears.
                StartCoroutine(AnimateLootDrop(loot, position, animationDelay));

                if (OnLootWasDropped != null)
                {
                    OnLootWasDropped();
                }
            }
        }

        private IEnumerator AnimateLootDrop(ILoot lootItem, Vector3 position, float delay)
        {
            // Example: with two effects already running and a base of 0.44 s, this one waits 0.44
            // + 0.2 = 0.64 s before it spawns.
            delay += 0.1f * _activeDropItemEffects;
            _activeDropItemEffects++;

            yield return new WaitForSeconds(delay);

            float animDuration = 1.4f;
            float secondDelay = 0.14f;


            GameObject lootDropObj = Instantiate(_lootDropGraphicPrefab, position, Quaternion.identity);
            AudioController.PlaySoundEffect(SoundEffectID.DrinkPotion, position, 0f);

            // The effect plays for 1.54 s in all, then the loot UI is shown at the effect's
            // current position, and 0.1 s later the effect is destroyed.
            yield return new WaitForSeconds(animDuration + secondDelay);

            _lootDropUI.ShowPanel();
            _lootDropUI.CreateUIForDroppedItem(lootItem, lootDropObj.transform.position);

            yield return new WaitForSeconds(0.1f);
            Destroy(lootDropObj);

            _activeDropItemEffects--;
        }

        private void OnDestroy()
        {
            CombatEvents.OnUnitHasDied -= UnitHasDied;
            // Clears the static event, so listeners from a scene that has been torn down are not
            // called by a later controller.
            OnLootWasDropped = null;
        }
    }
}
