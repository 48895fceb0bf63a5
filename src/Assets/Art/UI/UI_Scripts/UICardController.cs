/*
 * Builds and tracks the on-screen cards for heroes, monsters and spawn points, reusing card
 * objects from a pool instead of destroying them. Callers use static methods that act on the
 * single instance recorded in Awake and cleared in OnDestroy, so those methods need a live
 * controller in the scene. A request takes a CardManager from the pool, parents it to the hero or
 * monster root, scales it, attaches the matching card component, and records it in both its type
 * list and the shared all-cards list. RemoveDeadUICard undoes that bookkeeping and hands the
 * object back to the pool. Hero cards are laid out again whenever their list changes.
 */
using UnityEngine;
using System.Collections.Generic;
using UnitCard.Data;
using System.Linq;


namespace SolroRel.UI.UnitUI
{
    [RequireComponent(typeof(RectTransform))]
    public class UICardController : MonoBehaviour
    {
        private const float CARD_WIDTH = 192.0f;
        private const float PREFAB_CARD_WIDTH = 240.70f;
        /// <summary>
        /// Uniform scale that shrinks the prefab's card width to the displayed width: 192 / 240.70
        /// ≈ 0.798, applied on all three axes.
        /// </summary>
        private const float TARGET_CARD_SCALE = (CARD_WIDTH / PREFAB_CARD_WIDTH);

        #region Properties and Variables
        [SerializeField]
        [Header("Card Prefabs")]
        protected GameObject unitCardPrefab;
        [SerializeField]
        protected GameObject spawnerCardPrefab;

        [SerializeField]
        [Header("Roots")]
        private RectTransform _cardPoolRoot;
        [SerializeField]
        protected RectTransform heroCardRoot;
        [SerializeField]
        protected RectTransform monsterCardRoot;

        [Header("Audio Events")]
        [SerializeField]
        private SFX.AudioEvent _monsterDisplayAudioEvent;
        [SerializeField]
        private SFX.AudioEvent _heroCardExtendAudioEvent;
        [SerializeField]
        private SFX.AudioEvent _heroCardRetractAudioEvent;

        // The Single UI Card Controller in the scene
        private static UICardController _instance = null;

        /// <summary>
        /// Every live card regardless of type, in the order it was added; kept in step with the
        /// three typed lists and searched by GetMouseOverCombatObject.
        /// </summary>
        private List<UICardScript> _allCards = new List<UICardScript>();
        private List<HeroCardUI> _heroCardList = new List<HeroCardUI>();
        private List<MonsterCardUI> _monsterCardList = new List<MonsterCardUI>();
        private List<SpawnerCardUI> _spawnerCardList = new List<SpawnerCardUI>();
        /// <summary>
        /// GetCardManagerFromPool reuses entries from the front of this list before instantiating a
        /// new card.
        /// </summary>
        private List<CardManager> _cardManagerPool = new List<CardManager>();
        #endregion

        #region Methods

        private void Awake()
        {
            // Records this as the instance every static method works through; a controller that
            // awakes later replaces it.
            _instance = this;
            useGUILayout = false;
        }

        /// <summary>
        /// Lays the hero cards out left to right at y = -78, 196 apart, or 166.08 apart once there
        /// are more than eight. For example, with nine cards the last one sits at x = 8 × 166.08 =
        /// 1328.64.
        /// </summary>
        private void UpdateHeroCardPositions()
        {
            Vector2 position = new Vector2(0, 0);
            float spacing = 196;
            float yPosition = -78;

            if (_heroCardList.Count > 8)
            {
                spacing = 166.08f;
            }

            for (int i = 0; i < _heroCardList.Count; i++)
            {
                Vector2 cardPosition = position;
                cardPosition.x = cardPosition.x + spacing * i;
                cardPosition.y = yPosition;

                _heroCardList[i].SetDockedPosition(cardPosition);
                // Reverse sibling order: with three cards the indices are 2, 1, 0, so the earliest
                // card is drawn last and overlaps the later ones.
                _heroCardList[i].SetTargetSiblingIndex(_heroCardList.Count - 1 - i);
            }
        }

        #region Static
        /// <summary>
        /// Dispatches on rank: only UnitRank.Hero gets a hero card and every other rank gets a
        /// monster card. A null unit is ignored.
        /// </summary>
        public static void RequestUnitCard(Units.IUnitScript unit)
        {
            if (unit == null)
            {
                return;
            }

            if (unit.Rank == Units.UnitRank.Hero)
            {
                GetHeroCard(unit);
            }
            else
            {
                GetMonsterCard(unit);
            }
        }

        private static void GetHeroCard(Units.IUnitScript unit)
        {
            if (unit == null)
            {
                return;
            }

            CardManager cardManager = _instance.GetCardManagerFromPool();
            RectTransform cardTransform = cardManager.transform as RectTransform;
            cardTransform.SetParent(_instance.heroCardRoot, false);
            // Anchor and pivot at the bottom-left corner, so the docked positions from
            // UpdateHeroCardPositions are measured from the root's bottom-left.
            cardTransform.anchorMax = new Vector2(0, 0);
            cardTransform.anchorMin = new Vector2(0, 0);
            cardTransform.pivot = new Vector2(0, 0);
            // Front of the sibling list for now; UpdateHeroCardPositions then assigns each card
            // its target index.
            cardTransform.SetAsFirstSibling();

            cardTransform.localScale = new Vector3(TARGET_CARD_SCALE, TARGET_CARD_SCALE, TARGET_CARD_SCALE);
            HeroCardUI newCard = cardManager.gameObject.AddComponent<HeroCardUI>();
            newCard.Setup(unit, cardManager, _instance._heroCardExtendAudioEvent, _instance._heroCardRetractAudioEvent);
            _instance._heroCardList.Add(newCard);
            _instance._allCards.Add(newCard);
            // The whole row is laid out again because one more card can change the spacing and
            // sibling index of every card.
            _instance.UpdateHeroCardPositions();
        }

        private static void GetMonsterCard(Units.IUnitScript unit)
        {
            if (unit == null)
            {
                return;
            }

            CardManager cardManager = _instance.GetCardManagerFromPool();
            RectTransform cardTransform = cardManager.transform as RectTransform;
            cardTransform.SetParent(_instance.monsterCardRoot, false);
            // Anchored at the right edge and centred vertically, so the docked x of 550 and
            // full-view x of -8 set later are offsets from that point.
            cardTransform.anchorMax = new Vector2(1, 0.5f);
            cardTransform.anchorMin = new Vector2(1, 0.5f);
            cardTransform.pivot = new Vector2(1, 0.5f);

            cardTransform.localScale = new Vector3(TARGET_CARD_SCALE, TARGET_CARD_SCALE, TARGET_CARD_SCALE);
            MonsterCardUI newCard = cardManager.gameObject.AddComponent<MonsterCardUI>();
            newCard.Setup(unit, cardManager, _instance._monsterDisplayAudioEvent);
            _instance._monsterCardList.Add(newCard);
            _instance._allCards.Add(newCard);

            newCard.SetDockedPosition(new Vector2(550, -64));
            newCard.SetFullViewPosition(new Vector2(-8, -64));
        }

        public static void RequestSpawnerCard(Units.ISpawnPoint spawnPoint)
        {
            if (spawnPoint == null)
            {
                return;
            }

            GetSpawnPointCard(spawnPoint);
        }

        /// <summary>
        /// Spawner cards share the monster root, its anchoring and its docked and full-view
        /// positions, and come from the same pool as unit cards.
        /// </summary>
        private static void GetSpawnPointCard(Units.ISpawnPoint spawnPoint)
        {
            CardManager cardManager = _instance.GetCardManagerFromPool();
            RectTransform cardTransform = cardManager.transform as RectTransform;
            cardTransform.SetParent(_instance.monsterCardRoot, false);
            cardTransform.anchorMax = new Vector2(1, 0.5f);
            cardTransform.anchorMin = new Vector2(1, 0.5f);
            cardTransform.pivot = new Vector2(1, 0.5f);

            cardTransform.localScale = new Vector3(TARGET_CARD_SCALE, TARGET_CARD_SCALE, TARGET_CARD_SCALE);
            SpawnerCardUI newCard = cardManager.gameObject.AddComponent<SpawnerCardUI>();
            newCard.Setup(spawnPoint, cardManager);
            _instance._spawnerCardList.Add(newCard);
            _instance._allCards.Add(newCard);

            newCard.SetDockedPosition(new Vector2(550, -64));
            newCard.SetFullViewPosition(new Vector2(-8, -64));
        }

        /// <summary>
        /// Removes the card from its type list and the shared list, then returns cardManager to the
        /// pool. A missing controller or a null card makes this a no-op. Only hero removals trigger
        /// a new layout, since monster and spawner positions are fixed when the card is made.
        /// </summary>
        public static void RemoveDeadUICard(UICardScript deadCard, CardManager cardManager)
        {
            if (_instance == null || deadCard == null)
            {
                return;
            }

            if (deadCard is HeroCardUI)
            {
                _instance._heroCardList.Remove(deadCard as HeroCardUI);
                _instance.UpdateHeroCardPositions();
            }
            else if (deadCard is MonsterCardUI)
            {
                _instance._monsterCardList.Remove(deadCard as MonsterCardUI);
            }
            else if (deadCard is SpawnerCardUI)
            {
                _instance._spawnerCardList.Remove(deadCard as SpawnerCardUI);
            }

            _instance._allCards.Remove(deadCard);
            _instance.ReturnCardToPool(cardManager);
        }

        /// <summary>
        /// Reactivates the first pooled CardManager, or instantiates unitCardPrefab under the pool
        /// root when the pool is empty. Either way the result is marked active, and the caller must
        /// still parent and position it.
        /// </summary>
        private CardManager GetCardManagerFromPool()
        {
            CardManager cardManager = null;

            if (_cardManagerPool.Count > 0)
            {
                cardManager = _cardManagerPool[0];
                _cardManagerPool.RemoveAt(0);
                cardManager.gameObject.SetActive(true);
            }
            else
            {
                GameObject cardObject = Instantiate(_instance.unitCardPrefab, new Vector3(0, 0, 0), Quaternion.identity);
                cardManager = cardObject.GetComponent<CardManager>();
                RectTransform cardObjectTransform = cardObject.GetComponent<RectTransform>();
                cardObjectTransform.SetParent(_instance._cardPoolRoot, false);
                cardObjectTransform.localPosition = Vector3.zero;
            }

            cardManager.IsActiveCard = true;
            return cardManager;
        }

        private void ReturnCardToPool(CardManager cardManager)
        {
            // Clears the unit and the four item slots so a reused card starts without stale data,
            // then parks it inactive under the pool root.
            cardManager.IsActiveCard = false;
            cardManager.UnitData = null;
            cardManager.CrystalItem = null;
            cardManager.WeaponItem = null;
            cardManager.ArmorItem = null;
            cardManager.TrinketItem = null;

            RectTransform cardObjectTransform = cardManager.gameObject.GetComponent<RectTransform>();
            cardObjectTransform.SetParent(_instance._cardPoolRoot, false);
            cardObjectTransform.localPosition = Vector3.zero;

            cardManager.gameObject.SetActive(false);
        }

        public static Units.ICombatObject GetMouseOverCombatObject()
        {
            if (_instance != null)
            {
                // If any of the cards has a unit is being moused over, return it
                if (_instance._allCards.Any(card => card.UnitIsMousedOver))
                {
                    return _instance._allCards.FirstOrDefault(card => card.UnitIsMousedOver).CombatObject;
                }
            }

            return null;
        }
        #endregion
        #endregion

        private void OnDestroy()
        {
            // With the static reference cleared, RemoveDeadUICard and GetMouseOverCombatObject
            // return early once the controller is gone.
            _instance = null;
        }
    }
}
