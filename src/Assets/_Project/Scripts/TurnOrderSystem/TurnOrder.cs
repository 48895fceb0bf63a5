/*
 * Builds a per-round turn queue with one token for each usable unit group and sorts it by rolled
 * initiative, highest first. It then walks the queue through a dice assignment phase and a unit
 * activation phase. Tokens start unbound and are tied to a matching group of the same type and
 * player only when needed: by player commitment, by random choice, or when a group breaks or
 * disbands. Phase changes and turn advances raise OnTurnOrderChanged, and the static accessors
 * expose the current turn's state through the last-awakened instance.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using SolroRel.UnitGroups;
using SolroRel.Units;

namespace SolroRel.TurnOrderSystem
{
    public class TurnOrder : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy; while it is null every static accessor below
        /// returns false, -1 or None.
        /// </summary>
        private static TurnOrder _instance = null;
        public static TurnOrder Instance { get { return _instance; } }
        public event TurnOrderChanged OnTurnOrderChanged;

        private int _currentTurnIndex = 0;
        public int CurrentTurnIndex { get { return _currentTurnIndex; } }

        private List<TurnOrderToken> _turnQueue = new List<TurnOrderToken>();
        private List<UnitGroup> _availableUnitGroups = new List<UnitGroup>();

        /// <summary>
        /// Null when the queue is empty or the index has run past the end, which ForceNextTurn
        /// allows by clamping to Count rather than Count - 1.
        /// </summary>
        private TurnOrderToken _currentToken
        {
            get
            {
                if (_turnQueue == null || _turnQueue.Count <= 0 || _currentTurnIndex < 0 || _currentTurnIndex >= _turnQueue.Count)
                    return null;

                return _turnQueue[_currentTurnIndex];
            }
        }

        private IPlayer _currentPlayer
        {
            get
            {
                return (_currentToken != null && _currentToken.Player != null) ? _currentToken.Player : null;
            }
        }

        /// <summary>
        /// Also true for an empty queue, since Count - 1 is then -1, and when the index sits at
        /// Count after the last token.
        /// </summary>
        public static bool FinalTurn { get { return (_instance != null && _instance._currentTurnIndex >= (_instance._turnQueue.Count - 1)); } }
        /// <summary>
        /// A turn is valid only if the current token has not yet activated and either its bound
        /// group, or some free group of its type and player, still has non-activated members.
        /// </summary>
        public static bool ValidTurn { get { return (_instance != null && _instance._currentToken != null && _instance._currentToken.CanBeActivated && _instance.ValidGroupExistsForToken(_instance._currentToken)); } }
        public static int CurrentPlayerIndex { get { return (_instance != null && _instance._currentPlayer != null ? _instance._currentPlayer.PlayerIndex : -1); } }
        public static UnitGroupType CurrentTokenType { get { return (_instance != null && _instance._currentToken != null ? _instance._currentToken.GroupType : UnitGroupType.None); } }
        public static bool IsHumanTurn { get { return (_instance != null && _instance._currentPlayer != null ? _instance._currentPlayer.Type == PlayerType.Human : false); } }
        public static bool IsAITurn { get { return (_instance != null && _instance._currentPlayer != null ? _instance._currentPlayer.Type == PlayerType.AI : false); } }

        private void Awake()
        {
            _instance = this;
        }

        /// <summary>
        /// Clearing also unbinds every group from its token, so groups from the previous round
        /// become free again before new tokens are made.
        /// </summary>
        public void SetupTokensForNewRound()
        {
            Debug.Log("Setting up Turn Order...");

            // Clear turn queue
            ClearTurnOrderQueue();

            // Handle groups that got broken in the previous turn
            UnitGroupController.HandleBrokenGroups();

            // Update list of available unit groups
            _availableUnitGroups = UnitGroupController.GetAllGroups();

            // Create a token for each available group
            for (int i = 0; i < _availableUnitGroups.Count; i++)
            {
                UnitGroup unitGroup = _availableUnitGroups[i];

                // Groups with no type, broken groups and disbanded groups get no token this round.
                if (unitGroup.Type == UnitGroupType.None || unitGroup.IsBroken || unitGroup.WasDisbanded)
                    continue;

                TurnOrderToken newTurnOrderToken = new TurnOrderToken(unitGroup.Player, unitGroup.Type);
                newTurnOrderToken.RollInitiative();
                _turnQueue.Add(newTurnOrderToken);
            }

            // OrderByDescending is a stable sort, so tokens with equal initiative keep the order
            // of the group list; the field now refers to a new list, which is what the UI
            // receives.
            _turnQueue = _turnQueue.OrderByDescending(item => item.InitiativeValue).ToList();

            TurnOrderUI.Setup(_turnQueue);
        }

        private void ClearTurnOrderQueue()
        {
            _turnQueue.Clear();
            _currentTurnIndex = 0;
            UnitGroupController.ClearAllTurnOrderBindings();
        }

        private void BindTokenToRandomSuitableUnitGroup(TurnOrderToken token)
        {
            // Candidates must be unbound and match the token's type and player index; Random.Range
            // with ints excludes the upper bound, so any candidate can be picked.
            List<UnitGroup> availableGroups = _availableUnitGroups.Where(group => !group.BoundToToken && group.Type == token.GroupType && group.Player.PlayerIndex == token.Player.PlayerIndex).ToList();
            if (availableGroups.Count > 0)
            {
                token.BindGroup(availableGroups[Random.Range(0, availableGroups.Count)]);
            }
            else
            {
                Debug.LogWarning("Warning! Could not find a suitable group to bind the token to!");
            }
        }

        public ICombatObject GetNextCombatObjectToActivate()
        {
            // A token that is still unbound when activation is requested gets a random suitable
            // group at this point.
            if (!_currentToken.BoundToGroup)
            {
                BindTokenToRandomSuitableUnitGroup(_currentToken);
            }
            return _currentToken.BoundGroup.NextMemberToActivate();
        }


        // event TurnOrderChanged
        public void StartDiceAssignmentPhase()
        {
            // Rewinds to the first token and marks every token as already activated;
            // UpdateTokensForDiceAssignment then reopens only as many as the dice allow.
            _currentTurnIndex = 0;
            DisableAllTokens(); // NOTE: must come before TurnOrderChanged()!
            TurnOrderChanged();
            ShowIndicator();
        }

        // event TurnOrderChanged
        public void StartUnitActivationPhase()
        {
            // Rewinds to the first token and reopens every token for activation.
            _currentTurnIndex = 0;
            EnableAllTokens(); // NOTE: must come before TurnOrderChanged()!
            TurnOrderChanged();
            ShowIndicator();
        }

        public void CheckForNewTurn()
        {
            // Refreshes the token's state after an activation; once it can no longer activate, the
            // turn passes on.
            _currentToken.UpdateActivatedState();

            if (!_currentToken.CanBeActivated)
            {
                ForceNextTurn();
            }

            ShowIndicator();
        }

        // event TurnOrderChanged
        public void ForceNextTurn()
        {
            // Skips tokens whose turn is not valid. For example, with three tokens and index 1,
            // index becomes 2, which is the final turn, so the loop stops even if that turn is
            // invalid. With an empty queue the index is clamped back to 0, and FinalTurn ends the
            // loop.
            do
            {
                _currentTurnIndex++;
                _currentTurnIndex = Mathf.Clamp(_currentTurnIndex, 0, _turnQueue.Count);
            }
            while ((!ValidTurn && !FinalTurn));

            TurnOrderChanged();
        }

        private void TurnOrderChanged()
        {
            if (OnTurnOrderChanged != null)
            {
                OnTurnOrderChanged();
            }
        }

        /// <summary>
        /// Binds the current token to the group the player chose, so later activations come from
        /// that group instead of a random one.
        /// </summary>
        public void CommittedToActivation(UnitGroup unitGroup)
        {
            if (!_currentToken.BoundToGroup)
                _currentToken.BindGroup(unitGroup);
        }

        public void GetDisbandingTokenAssignment(UnitGroup disbandingGroup)
        {
            if (!_availableUnitGroups.Contains(disbandingGroup))
                return;

            // LastOrDefault takes the matching unbound token latest in the queue, which is the one
            // with the lowest initiative.
            TurnOrderToken disbandedToken = _turnQueue.LastOrDefault(token => token.BoundGroup == null && token.GroupType == disbandingGroup.Type && token.Player.PlayerIndex == disbandingGroup.Player.PlayerIndex);
            if (disbandedToken != null)
            {
                disbandedToken.BindGroup(disbandingGroup);
            }
        }

        public void GetBrokenTokenAssignment(UnitGroup brokenGroup)
        {
            if (!_availableUnitGroups.Contains(brokenGroup))
                return;

            // Unlike disbanding, a broken group is bound to a random matching unbound token.
            List<TurnOrderToken> possibleBrokenTokens = _turnQueue.Where(token => token.BoundGroup == null && token.GroupType == brokenGroup.Type && token.Player.PlayerIndex == brokenGroup.Player.PlayerIndex).ToList();
            if (possibleBrokenTokens.Count > 0)
            {
                possibleBrokenTokens[Random.Range(0, possibleBrokenTokens.Count)].BindGroup(brokenGroup);
            }
            else
            {
                Debug.LogWarning(string.Format("Warning! We couldn't find a suitable token to bind the broken group to! {0}", brokenGroup.Type));
            }
        }

        /// <summary>
        /// This method checks for existence of a valid group when the token is not bound. Whenever possible it is better to check with TurnOrderToken.BoundGroup.NonActivatedMemberCount!
        /// </summary>
        private bool ValidGroupExistsForToken(TurnOrderToken token)
        {
            // A bound token checks only its own group; an unbound one succeeds if any free
            // matching group still has non-activated members.
            if (token.BoundToGroup)
            {
                return token.BoundGroup.NonActivatedMemberCount > 0;
            }
            else
            {
                List<UnitGroup> availableGroups = _availableUnitGroups.Where(group => !group.BoundToToken && group.Type == token.GroupType && group.Player.PlayerIndex == token.Player.PlayerIndex && group.NonActivatedMemberCount > 0).ToList();
                return (availableGroups.Count > 0);
            }
        }


        public void UpdateTokensForDiceAssignment(int diceCount)
        {
            // Walks tokens in initiative order and reopens them until the dice run out, with
            // separate caps for hero tokens and squad or spawn point tokens. For example, with 3
            // dice, 1 hero and 1 dice taker, the queue [Hero, Hero, Squad, Squad] reopens the
            // first Hero and the first Squad and leaves the other two closed.
            int availableDice = diceCount;
            int availableHeroes = UnitGroupController.HeroCount();
            int availableDiceTakers = UnitGroupController.ConsulDiceTakerCount();

            for (int i = 0; i < _turnQueue.Count; i++)
            {
                if (availableDice <= 0)
                    break;

                // A Hero token left without a hero count falls through to the else branch and is
                // skipped, because its type is neither Squad nor SpawnPoint.
                if (_turnQueue[i].GroupType == UnitGroupType.Hero && availableHeroes > 0)
                {
                    _turnQueue[i].SetActivatedState(false);
                    availableHeroes--;
                    availableDice--;
                }
                else if ((_turnQueue[i].GroupType == UnitGroupType.Squad || _turnQueue[i].GroupType == UnitGroupType.SpawnPoint))
                {
                    if (availableDiceTakers > 0)
                    {
                        _turnQueue[i].SetActivatedState(false);
                        availableDiceTakers--;
                        availableDice--;
                    }
                }
            }
        }

        private void EnableAllTokens()
        {
            // Activated state false means not yet activated, so the token becomes available.
            for (int i = 0; i < _turnQueue.Count; i++)
            {
                _turnQueue[i].SetActivatedState(false);
            }
        }

        private void DisableAllTokens()
        {
            // Marking each token as activated makes CanBeActivated false for all of them.
            for (int i = 0; i < _turnQueue.Count; i++)
            {
                _turnQueue[i].SetActivatedState(true);
            }
        }

        public void ShowIndicator()
        {
            // The indicator follows the queue index; HideIndicator passes -1 to show no position.
            TurnOrderUI.ShowTurnOrderIndicator(_currentTurnIndex);
        }

        public void HideIndicator()
        {
            TurnOrderUI.ShowTurnOrderIndicator(-1);
        }

        /// <summary>
        /// NOTE: Important to clear static variables on destruction!!
        /// </summary>
        private void OnDestroy()
        {
            // Dropping the queue and the subscribers keeps this destroyed instance's state and
            // listeners from carrying into a later one.
            _instance = null;
            _turnQueue = new List<TurnOrderToken>();
            _currentTurnIndex = 0;
            OnTurnOrderChanged = null;
        }
    }
}
