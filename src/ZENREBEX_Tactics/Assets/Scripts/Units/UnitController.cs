/*
 * Spawns the heroes and monsters of an encounter onto the dungeon grid, keeps the spawned units in
 * lists keyed by player index, and answers queries about them through instance methods and static
 * wrappers. Awake stores the scene instance, and Initialize must run next, because it stores the
 * game controller and the hero and monster tokens. SpawnUnitsForEncounter then takes the hero
 * party from the tutorial or adventure manager and places heroes for player 0 and monsters for
 * player 1. SpawnUnit does the shared work: it builds the unit, registers it, occupies its square,
 * adds AI, group membership and the spawn event, and reports heroes back. Several static methods
 * dereference the instance without a check, so they require a live instance between Awake and
 * OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using SolroRel.AI;
using SolroRel.UnitGroups;
using SolroRel.DungeonSystem;
using SolroRel.DiceSystem;
using SolroRel.Adventures;
using SolroRel.GridSystem;
using SolroRel.Abilities;
using SolroRel.Tutorials;
using SolroRel.SFX;
using SolroRel.Spawning;

namespace SolroRel.Units
{
    /// <summary>
    /// Scene singleton; the static accessors below all read the one instance stored in Awake.
    /// </summary>
    public class UnitController : MonoBehaviour
    {
        [Header("Base Unit Prefab")]
        public GameObject baseUnitPrefab;

        /// <summary>
        /// Raised at the end of SpawnUnit, after the unit is registered, placed and grouped, and
        /// reset to null in OnDestroy, which drops every subscriber.
        /// </summary>
        public static UnitHasSpawned OnUnitHasSpawned;

        /// <summary>
        /// Set by the most recent Awake and cleared in OnDestroy; static members that test it
        /// return empty results when it is null.
        /// </summary>
        private static UnitController _instance = null;
        public static UnitController Instance
        {
            get { return _instance; }
        }

        private GameController _gameController;

        /// <summary>
        /// Units per player index; entries can turn null in Unity terms once destroyed, which
        /// GetAllUnits filters out.
        /// </summary>
        private Dictionary<int, List<UnitScript>> _units = new Dictionary<int, List<UnitScript>>();
        /// <summary>
        /// Both token arrays are emptied after spawning, so a repeated spawn call places nothing
        /// more from the encounter tokens.
        /// </summary>
        HeroToken[] _heroTokens = new HeroToken[0];
        MonsterToken[] _monsterTokens = new MonsterToken[0];

        /// <summary>
        /// Hero data copied into HeroData by SpawnHeroes and then cleared from this list.
        /// </summary>
        List<GameHeroData> _heroParty = new List<GameHeroData>();

        void Awake()
        {
            _instance = this;
            useGUILayout = false; //Not using the new GUI system, so disable gui layout to help performance
        }

        public void Initialize(GameController gameController, EncounterData encounter)
        {
            //set up reference to game controller
            _gameController = gameController;

            _heroTokens = encounter.HeroTokens;
            // The order matters beyond looks: SpawnHeroes puts the i-th hero of the party on the
            // i-th token of this sorted array.
            _heroTokens = _heroTokens.OrderBy(item => item.HeroIndex).ToArray(); //Order hero tokens by index so they appear in order each match

            _monsterTokens = encounter.MonsterTokens;
        }

        /// <summary>
        /// Needs Initialize first for the game controller and tokens. A tutorial party is used only
        /// when it is non-empty; if neither source applies, the party keeps its earlier contents
        /// and SpawnHeroes warns and returns.
        /// </summary>
        public void SpawnUnitsForEncounter()
        {
            // if there's a tutorial controller attached, and it has tutorial heroes
            if (TutorialController.Instance && TutorialController.Instance.TutorialHeroes.Count > 0)
            {
                _heroParty = TutorialController.Instance.TutorialHeroes;
            }
            else if(AdventureManager.Instance) // otherwise, attempt to load the heroes from the adventure manager
            {
                _heroParty = AdventureManager.Instance.GetAvailableHeroParty();
            }

            //Spawn heroes
            SpawnHeroes(_gameController.GetPlayer(0));

            //Spawn enemies
            SpawnMonsters(_gameController.GetPlayer(1));
        }

        #region Spawning
        /// <summary>
        /// Pairs heroes with token positions by index. For example, with 4 heroes and 3 hero
        /// tokens, the first three heroes go to the three tokens and the fourth is only logged as
        /// unspawned.
        /// </summary>
        void SpawnHeroes(IPlayer player)
        {
            List<UnitData> validHeroes = new List<UnitData>();
            
            if (_heroParty.Count > 0)
            {
                foreach (GameHeroData data in _heroParty)
                {
                    UnitData newHeroData = new HeroData(data);
                    validHeroes.Add(newHeroData);
                }
                _heroParty.Clear();
            }
            else
            {
                Debug.LogWarning(string.Format("Warning! No hero party was found! Either no heroes in the adventure manager, or no heroes with matching PartyID to the current tile!"));
                // Returning here skips both the new unit list for this player and the clearing of
                // the hero tokens.
                return;
            }
        
            List<GridPoint> heroStartPositions = new List<GridPoint>();

            //Build list of valid starting positions for heroes
            for (int i = 0; i < _heroTokens.Length; i++)
            {
                heroStartPositions.Add(_heroTokens[i].GridPos);
            }

            // Replaces any list already held for this player, so units registered earlier for it
            // stop being tracked here.
            _units[player.PlayerIndex] = new List<UnitScript>();

            for (int i = 0; i < validHeroes.Count; i++)
            {
                if (i < heroStartPositions.Count)
                {
                    // No group and no spawn sound for encounter heroes.
                    SpawnUnit(validHeroes[i], player, heroStartPositions[i], null, false);
                }
                else
                {
                    Debug.LogWarningFormat("Warning! Could not spawn {0} because no valid starting positions were found!", validHeroes[i].Name);
                }
            }

            _heroTokens = new HeroToken[0];
        }

        /// <summary>
        /// Each monster token resolves to a spawn token and is spawned at its grid position. A
        /// random token, or one without fixed summary data, draws from the linked spawner's pool
        /// filtered by the token's faction and rank.
        /// </summary>
        void SpawnMonsters(IPlayer player)
        {
            for (int i = 0; i < _monsterTokens.Length; i++)
            {
                MonsterToken monsterToken = _monsterTokens[i];

                CharacterData.Spawner.ISpawnerSummaryData summaryData;

                SpawnToken spawnToken = null;

                //If we want to pick a random enemy, pick one
                if (monsterToken.Random || monsterToken.SummaryData == null) 
                {
                    summaryData = monsterToken.LinkedSpawnerSummary;

                    // A token with neither its own summary data nor a linked summary cannot be
                    // resolved, so it is skipped and nothing is spawned for it.
                    if (summaryData == null)
                    {
                        Debug.LogWarningFormat("Warning! Could not spawn monster token because the summary data was null!");
                        continue;
                    }

                    SpawnActionFilter filter = new SpawnActionFilter(monsterToken.Faction, monsterToken.Rank);
                    // Get available spawn options from main spawner
                    List<SpawnToken> tokens = SpawnController.GetSpawnPool(summaryData);

                    // filter available options
                    tokens = new List<SpawnToken>(filter.GetSpawnTokens(tokens));
                    
                    // If the filter leaves no options, spawnToken stays null and is passed on as
                    // it is.
                    if (tokens.Count > 0)
                    {
                        // The integer overload of Range excludes its maximum, so 3 options give an
                        // index of 0, 1 or 2.
                        spawnToken = tokens[UnityEngine.Random.Range(0, tokens.Count)];
                    }
                }
                else //spawn normal monster
                {
                    spawnToken = new SpawnToken(monsterToken.SummaryData);
                }
                
                GridPoint pos = _monsterTokens[i].GridPos;
                SpawnController.SpawnMonsterFromToken(spawnToken, player, pos, null, false, true);
            }

            _monsterTokens = new MonsterToken[0];
        }

        //Called for monster ally or reinforcements
        public UnitScript SpawnUnit(UnitData unitData, IPlayer player, GridPoint gridPos, UnitGroup unitGroup, bool playSpawnSound)
        {
            // The square is looked up first because it supplies both the world spawn position and
            // the occupancy link made below.
            ISquareScript square = DungeonController.Instance.GetSquareScriptAt(gridPos);
            Vector3 spawnPos = square.WorldPos;

            UnitScript unit;
            // The base prefab provides the UnitScript; the unit data's graphics are instantiated
            // separately and handed to Setup.
            GameObject newUnitObject = Instantiate(baseUnitPrefab, spawnPos, Quaternion.identity) as GameObject;

            GameObject graphics = null;
            
            if (unitData.GraphicsPrefab != null)
            {
                graphics = Instantiate(unitData.GraphicsPrefab) as GameObject;

                // The spawn sound flag can only be set when graphics exist and contain a
                // CharacterSoundScript.
                if (playSpawnSound)
                {
                    CharacterSoundScript soundScript = graphics.GetComponentInChildren<CharacterSoundScript>();

                    if (soundScript)
                    {
                        soundScript.SetPlayOnSpawnSoundFlag(true);
                    }
                }
            }

            // The base prefab must carry a UnitScript, or Setup is called on null.
            unit = newUnitObject.GetComponent<UnitScript>();
            unit.Setup(unitData, player, graphics);


            // Players other than the hero side first get their list here, on their first spawned
            // unit.
            if (!_units.ContainsKey(player.PlayerIndex))
            {
                _units[player.PlayerIndex] = new List<UnitScript>();
            }
            _units[player.PlayerIndex].Add(unit);

            // Square and unit are linked in both directions so either side can find the other.
            square.Occupy(unit);
            unit.SetSquare(square);

            if (player.Type == PlayerType.AI)
            {
                // Only AI-controlled players get an agent, registered under the same player index.
                AIController.AddAgent(player.PlayerIndex, newUnitObject.AddComponent<AIAgent>());
            }

            //If a unit group has been passed in, and it's a valid member type, then add it to the group
            if (unitGroup != null && unit.CanBeRallied)
            {
                unitGroup.AddMember(unit);
            }

            if (OnUnitHasSpawned != null)
            {
                OnUnitHasSpawned.Invoke(unit);
            }

            //If the unit has now spawned and is a hero, and is not an npc, push it's hero data
            if (unit.Rank == UnitRank.Hero && !unit.IsNPC)
            {
                AdventureManager.Instance.AddHeroToParty(unit.PackageGameHeroData());
            }

            return unit;
        }
        #endregion

        /// <summary>
        /// Uses the player index stored on the unit; the private overload indexes the dictionary
        /// directly, so that player must already have a list.
        /// </summary>
        public void RemoveUnitFromList(UnitScript unit)
        {
            RemoveUnitFromList(unit, unit.Player.PlayerIndex);
        }

        void RemoveUnitFromList(UnitScript unit, int playerIndex)
        {
            _units[playerIndex].Remove(unit);
        }

        /// <summary>
        /// Does nothing when no instance exists, for example after OnDestroy.
        /// </summary>
        public static void ResetTurnPropertiesForAllUnits()
        {
            if (_instance == null)
                return;

            List<UnitScript> allUnits = _instance.GetAllUnits();
            for (int i = 0; i < allUnits.Count; i++)
            {
                allUnits[i].ResetTurnProperties();
            }
        }

        /// <summary>
        /// Counts the same units that GetActionDiceDataFromUnits collects dice data from, so the
        /// two results line up.
        /// </summary>
        public int NumberOfUnitsThatContributeDice()
        {
            int dieContributors = 0;
            List<UnitScript> allUnits = GetAllUnits();
            for (int i = 0; i < allUnits.Count; i++)
            {
                if (allUnits[i].ContributesActionDice)
                    dieContributors++;
            }

            return dieContributors;
        }

        public List<IActionDiceData> GetActionDiceDataFromUnits()
        {
            List<IActionDiceData> diceData = new List<IActionDiceData>();

            List<UnitScript> allUnits = GetAllUnits();
            for (int i = 0; i < allUnits.Count; i++)
            {
                if (allUnits[i].ContributesActionDice)
                    diceData.Add(allUnits[i].GetDiceData());
            }

            return diceData;
        }

        /// <summary>
        /// Returns an empty list rather than null when there is no instance.
        /// </summary>
        public static List<IUnitScript> GetUnits()
        {
            if (!_instance)
                return new List<IUnitScript>();

            return _instance.GetAllUnits().Cast<IUnitScript>().ToList();
        }

        /// <summary>
        /// Flattens every player's list into a new list, in dictionary order, skipping null or
        /// destroyed units; callers may change the result without touching the stored lists.
        /// </summary>
        public List<UnitScript> GetAllUnits()
        {
            List<UnitScript> allUnitsList = new List<UnitScript>();

            foreach (var keyValPair in _units)
            {
                List<UnitScript> playerUnits = keyValPair.Value;

                if (playerUnits != null && playerUnits.Count > 0)
                {
                    allUnitsList.AddRange(playerUnits.Where(unit => unit != null));
                }
            }

            return allUnitsList;
        }

        public static List<IUnitScript> GetUnitsOfPlayerIndex(int playerIndex)
        {
            if (!_instance)
                return new List<IUnitScript>();

            return _instance.GetPlayerUnits(playerIndex);
        }

        /// <summary>
        /// Keeps only units marked as valid targets, and returns a new list, empty for an unknown
        /// player index.
        /// </summary>
        public List<IUnitScript> GetPlayerUnits(int playerIndex)
        {
            if (!_units.ContainsKey(playerIndex))
            {
                return new List<IUnitScript>();
            }

            return new List<IUnitScript>(_units[playerIndex].Where(unit => unit.IsValidTarget).Cast<IUnitScript>());
        }

        public static List<IUnitScript> GetUnitsOfAllegiance(Allegiance allegiance)
        {
            // Unlike the other static wrappers, this returns null instead of an empty list when
            // there is no instance.
            if (!_instance)
                return null;

            return _instance.GetAllegianceUnits(allegiance);
        }

        /// <summary>
        /// Collects valid-target units of one allegiance across all players.
        /// </summary>
        public List<IUnitScript> GetAllegianceUnits(Allegiance allegiance)
        {
            List<IUnitScript> allegianceList = new List<IUnitScript>();

            foreach (var keyValPair in _units)
            {
                allegianceList.AddRange(keyValPair.Value.Where(unit => unit.Allegiance == allegiance && unit.IsValidTarget).Cast<IUnitScript>());
            }

            return allegianceList;
        }

        /// <summary>
        /// Candidates are the active group's valid, unactivated members while any remain, otherwise
        /// all of the player's unactivated units; the search starts just after the currently active
        /// one.
        /// </summary>
        public static IUnitScript GetNextUnitToActivate(int playerIndex, UnitGroup activeGroup)
        {
            List<IUnitScript> validUnits = new List<IUnitScript>();

            if (activeGroup != null && activeGroup.NonActivatedMemberCount > 0)
            {
                validUnits = activeGroup.GetAllUnitMembers().Where(member => member.IsValidTarget && !member.HasActivatedThisRound).ToList();
            }
            else//otherwise snag everything
            {
                validUnits = _instance.GetPlayerUnits(playerIndex).Where(item => !item.HasActivatedThisRound).ToList();
            }

            // FindIndex gives -1 when no candidate is active, so a forward search starts at index
            // 0.
            int currentIndex = validUnits.FindIndex(item => item.Active);
            return GetNextUnit(validUnits.ToArray(), currentIndex, true);
        }

        public static IUnitScript GetPrevUnitToActivate(int playerIndex, UnitGroup activeGroup)
        {
            List<IUnitScript> validUnits = new List<IUnitScript>();

            if (activeGroup != null && activeGroup.NonActivatedMemberCount > 0)
            {
                // Here group members are filtered only by whether they have activated this round.
                validUnits = activeGroup.GetAllUnitMembers().Where(member => !member.HasActivatedThisRound).ToList();
            }
            else//otherwise snag everything
            {   
                validUnits = _instance.GetPlayerUnits(playerIndex).Where(item => !item.HasActivatedThisRound).ToList();
            }

            // With no active candidate, the backward step from -1 goes to -2 and wraps to the last
            // candidate.
            int currentIndex = validUnits.FindIndex(item => item.Active);
            return GetNextUnit(validUnits.ToArray(), currentIndex, false);
        }

        /// <summary>
        /// Cycles through units that can be assigned dice, starting from the selected one.
        /// </summary>
        public static IUnitScript GetNextUnitForDiceSelection(int playerIndex)
        {
            List<IUnitScript> validUnits = _instance.GetPlayerUnits(playerIndex).Where(item => item.CanBeAssignedDice).ToList();

            int currentIndex = validUnits.FindIndex(item => item.Selected);
            return GetNextUnit(validUnits.ToArray(), currentIndex, true);
        }

        public static IUnitScript GetPrevUnitForDiceSelection(int playerIndex)
        {
            List<IUnitScript> validUnits = _instance.GetPlayerUnits(playerIndex).Where(item => item.CanBeAssignedDice).ToList();

            int currentIndex = validUnits.FindIndex(item => item.Selected);
            return GetNextUnit(validUnits.ToArray(), currentIndex, false);
        }

        /// <summary>
        /// Cycles through all of the player's valid units, starting from the currently selected
        /// one.
        /// </summary>
        public static IUnitScript GetNextUnit(int playerIndex)
        {
            List<IUnitScript> allUnits = _instance.GetPlayerUnits(playerIndex);

            int currentIndex = allUnits.FindIndex(item => item.Selected);
            return GetNextUnit(allUnits.ToArray(), currentIndex, true);
        }

        public static IUnitScript GetPrevUnit(int playerIndex)
        {
            List<IUnitScript> allUnits = _instance.GetPlayerUnits(playerIndex);

            int currentIndex = allUnits.FindIndex(item => item.Selected);
            return GetNextUnit(allUnits.ToArray(), currentIndex, false);
        }


        /// <summary>
        /// Steps around the array in a circle, trying at most as many entries as it holds and
        /// skipping null ones. For example, with 3 units starting at index 2, a forward step gives
        /// 3, which wraps to 0. If every other entry is null, the start entry is returned last; an
        /// empty or all-null array gives null.
        /// </summary>
        static IUnitScript GetNextUnit(IUnitScript[] unitList, int startingIndex, bool searchForward)
        {
            int unitCount = unitList.Length;
            int index = startingIndex;

            while (unitCount > 0)
            {
                if (searchForward)
                    index++;
                else
                    index--;

                if (index < 0)
                {
                    index = unitList.Length - 1;
                }
                else if (index > unitList.Length - 1)
                {
                    index = 0;
                }

                IUnitScript unit = unitList[index];
                if (unit != null)
                {
                    return unitList[index];
                }

                unitCount--;
            }

            return null;
        }

        /// <summary>
        /// Returns the unit that is currently active
        /// </summary>
        public static IUnitScript GetActiveUnit()
        {
            // Returns the first active unit in GetAllUnits order, or null if none is active.
            UnitScript[] allUnits = _instance.GetAllUnits().ToArray();

            for (int i = 0; i < allUnits.Length; i++)
            {
                if (allUnits[i].Active)
                {
                    return allUnits[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the average position of all units on the hero side. Useful for moving camera to a point of overall focus
        /// </summary>
        public static Vector3 GetAverageHeroPostion()
        {
            // Example: heroes at (0,0,0) and (4,0,2) sum to (4,0,2), and dividing by 2 gives
            // (2,0,1). With no heroes, the count is 0 and the float division gives NaN components.
            List<IUnitScript> allHeroes = _instance.GetAllegianceUnits(Allegiance.Heroes);
            Vector3 avgPosition = new Vector3();

            //add up all the values of hero positions
            for (int i = 0; i < allHeroes.Count; i++)
            {
                avgPosition += allHeroes[i].WorldPos;
            }

            //divide by number of heroes to get the average: sum/count = avg;
            avgPosition /= allHeroes.Count;

            return avgPosition;
        }

        //Simple function to hide all unit circles (for example, when moving the camera into dice rolling, we want to hide all circles, which have their own yaw)
        public static void HideUnitCircles()
        {
            // Does nothing when there is no instance.
            if (!_instance)
                return;

            List<UnitScript> allUnits = _instance.GetAllUnits();
            for (int i = 0; i < allUnits.Count; i++)
            {
                allUnits[i].HideActivationCircle();
            }
        }


        //Simple function to update the state of all unit circles
        public static void UpdateUnitCircles()
        {
            if (!_instance)
                return;

            List<UnitScript> allUnits = _instance.GetAllUnits();
            for (int i = 0; i < allUnits.Count; i++)
            {
                allUnits[i].UpdateActivationCircleState();
            }
        }

        /// <summary>
        /// Every tracked unit gets the trigger, and each unit decides which of its passive
        /// abilities respond.
        /// </summary>
        public void TriggerAbilitiesOfTriggerType(AbilityTriggerType triggerType)
        {
            List<UnitScript> allUnits = GetAllUnits();
            foreach(UnitScript unit in allUnits)
            {
                unit.TriggerPassiveAbilities(triggerType);
            }
        }

        /// <summary>
        /// Here, we iterate all Status Effects on all units - we need to remove the Just Applied bool that's there
        /// for a single update due to the fact that it's set before the update in the dice rolling sequence
        /// </summary>
        public void TickStatusEffects()
        {
            // Ticks each unit's status effects.
            List<UnitScript> allUnits = GetAllUnits();
            foreach (UnitScript unit in allUnits)
            {
                unit.Status.TickStatusEffects();
            }
        }

        // Called from Administrator to push all updated hero data back to the adventure manager so it can update it's internal game hero data
        public static void UpdateGameHeroData()
        {
            // The cast back to UnitScript works because the allegiance list is built from stored
            // UnitScript objects. NPC heroes are not excluded here, unlike the party push in
            // SpawnUnit.
            List<UnitScript> heroUnits = _instance.GetAllegianceUnits(Allegiance.Heroes).Where(hero => hero.Rank == UnitRank.Hero).Cast<UnitScript>().ToList();

            foreach(UnitScript unit in heroUnits)
            {
                unit.UpdateGameHeroData();
            }
        }

        /// <summary>
        /// Clearing the statics makes the guarded static methods return empty results afterwards,
        /// and stops the event from holding old subscribers.
        /// </summary>
        private void OnDestroy()
        {
            OnUnitHasSpawned = null;
            _instance = null;
        }
    }
}
