/*
 * Runs combat as one queue of pending actions that a single scene instance works through one at a
 * time. The static Add methods build action objects and append them to the queue. Only
 * AddAbilityAction also starts a run, after queuing defensive responses from enemy units on the
 * target squares. The CombatSequence coroutine keeps taking the queued action with the lowest
 * CombatPhase, pre-resolves it, highlights its squares, waits out its delays and resolves it, so
 * actions queued during resolution are played in the same run. When the queue is empty, EndCombat
 * clears the in-progress flag and either hands the stored callback to a queued story module or
 * calls it.
 */
using SolroRel.Abilities;
using SolroRel.Abilities.TileEffects;
using SolroRel.CombatEvent;
using SolroRel.Story;
using SolroRel.Units;
using SolroRel.Zones;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SolroRel.Combat
{
    public class CombatController : MonoBehaviour
    {
        /// <summary>
        /// Set by the latest Awake and cleared in OnDestroy. Every static entry point returns
        /// without effect while it is null, so actions queued before the component wakes are
        /// dropped.
        /// </summary>
        static CombatController _instance = null;
        /// <summary>
        /// True from StartCombat until EndCombat. While it is set, RunCombatSequence will not start
        /// a second coroutine on the same queue.
        /// </summary>
        bool _combatInProgress;

        /// <summary>
        /// Kept in insertion order. GetNextAction sorts by CombatPhase on every pull, so insertion
        /// order only breaks ties.
        /// </summary>
        List<CombatAction> _pendingActionQueue = new List<CombatAction>();

        /// <summary>
        /// Holds one callback at a time, and a new assignment replaces the old one rather than
        /// adding to it. EndCombat does not clear it, so a later RunCombatQueue with a null
        /// callback reuses the last one.
        /// </summary>
        CombatEnd OnCombatEnd;

        public static bool InProgress => _instance != null ? _instance._combatInProgress : false;

        public static int PendingActionsCount => _instance != null ? _instance._pendingActionQueue.Count : 0;

        void Awake()
        {
            _instance = this;
            useGUILayout = false;
        }
        
        /// <summary>
        /// Queues the ability, then its defensive responses when the component triggers defenses,
        /// then tries to start a run. If combat is already running, RunCombatSequence only logs a
        /// warning. The new actions still play, because the running loop checks the queue after
        /// each action. The callback is replaced in either case.
        /// </summary>
        public static void AddAbilityAction(IUnitScript source, IAbilityComponent abilityComponent, ISquareScript targetSquare, List<AreaEffectPoint> damageZone, CombatEnd callbackDelegate)
        {
            if (_instance == null)
            {
                return;
            }
            _instance.OnCombatEnd = null;
            _instance.OnCombatEnd = callbackDelegate;

            AbilityAction abilityAction = new AbilityAction(source, abilityComponent, targetSquare, damageZone);
            _instance.AddActionToQueue(abilityAction);

            if (abilityComponent.TriggersDefenses)
            {
                _instance.CreateResponsiveActions(source, abilityAction.targetSquares);
            }            
                        
            _instance.RunCombatSequence();
        }

        /// <summary>
        /// Sets no callback, adds no defenses and starts no run, so the action waits until
        /// something else runs the queue.
        /// </summary>
        public static void AddPassiveAbilityAction(IUnitScript source, IAbilityComponent abilityComponent, ISquareScript targetSquare, List<AreaEffectPoint> damageZone)
        {
            if (_instance == null)
            {
                return;
            }
            
            AbilityAction abilityAction = new AbilityAction(source, abilityComponent, targetSquare, damageZone);
            _instance.AddActionToQueue(abilityAction);
        }

        public static void AddDirectAction(ICombatObject source, ICombatObject target, DirectActionData directActionData)
        {
            if (_instance == null)
            {
                return;
            }

            // Direct actions always enter at the Instant phase. Queuing one never starts a run by
            // itself.
            DirectAction directAction = new DirectAction(source, target, directActionData, CombatPhase.Instant);
            _instance.AddActionToQueue(directAction);
        }

        public static void AddDeathAction(ICombatObject deadCombatObject)
        {
            if (_instance == null)
            {
                return;
            }

            CombatAction deathAction = new DeathAction(deadCombatObject);
            // The dead object's pending actions are dropped before the death action is queued, so
            // it neither acts nor stays the target of a direct action afterwards.
            _instance.RemoveActions(deadCombatObject);
            _instance.AddActionToQueue(deathAction);
        }

        public static void AddRallyAction(ICombatObject source, ICombatObject[] targets)
        {
            if (_instance == null)
            {
                return;
            }

            CombatAction rallyAction = new RallyAction(source, targets);
            _instance.AddActionToQueue(rallyAction);
        }

        public static void AddSpawnAction(ICombatObject source, List<Spawning.SpawnToken> spawnTokens, GridPoint spawnCenter, GameObject spawnEffectPrefab)
        {
            if (_instance == null)
            {
                return;
            }

            CombatAction spawnAction = new SpawnAction(source, spawnTokens, spawnCenter, spawnEffectPrefab);
            _instance.AddActionToQueue(spawnAction);
        }

        public static void AddWaitAction(float duration)
        {
            if (_instance == null)
            {
                return;
            }

            // Waits go in at the Response phase, so where they play depends on that phase's place
            // in the sort, not on when they were added.
            CombatAction waitAction = new WaitAction(duration, CombatPhase.Response);
            _instance.AddActionToQueue(waitAction);
        }

        /// <summary>
        /// Skips empty squares, occupants that are not units, and units that share the attacker's
        /// allegiance. Each remaining unit is focused and gets its on-hit responses queued, so an
        /// attack covering three enemy units draws responses from all three.
        /// </summary>
        void CreateResponsiveActions(IUnitScript source, ISquareScript[] targets)
        {
            for (int i = 0; i < targets.Length; i++)
            {
                ICombatObject combatObject = targets[i].OccupyingObject;
                if (combatObject == null || !(combatObject is IUnitScript))
                {
                    continue;
                }

                if (source.Allegiance == combatObject.Allegiance)
                {
                    continue;
                }

                IUnitScript targetUnit = targets[i].OccupyingObject as IUnitScript;
                targetUnit.Focus();
                CreateDefensiveActionsForTarget(targetUnit, source);
            }
        }

        /// <summary>
        /// Each component of each on-hit ability becomes its own AbilityAction aimed at the
        /// attacker's current square, and its own CombatPhase decides when it plays. Null abilities
        /// and walking components are skipped, so an ability with two components, one of them
        /// MovementWalk, queues one response.
        /// </summary>
        void CreateDefensiveActionsForTarget(IUnitScript defender, IUnitScript attacker)
        {
            List<IAbility> onHitAbilities = defender.GetActiveAbilities(AbilityTriggerType.OnHit);
            Debug.Log(string.Format("Defender {0} has {1} on hit abilities!", defender.Name, onHitAbilities.Count));

            for (int i = 0; i < onHitAbilities.Count; i++)
            {                
                IAbility ability = onHitAbilities[i];
                if (ability == null)
                {
                    continue;
                }

                for (int c = 0; c < ability.Length; c++)
                {
                    IAbilityComponent abilityComponent = ability.Get(c);
                    Debug.Log(string.Format("Creating {0} defensive action for {1} (speed {2})", abilityComponent.Type, defender.Name, abilityComponent.CombatPhase));
                    if (abilityComponent.Type != AbilityType.MovementWalk)
                    {
                        AddActionToQueue(new AbilityAction(defender, abilityComponent, attacker.CurrentSquare));
                    }
                }
            }
        }
        /// <summary>
        /// The callback is replaced only when one is given. A run starts only when none is in
        /// progress, since a running loop picks up new actions itself. With an empty queue,
        /// RunCombatSequence goes straight to EndCombat, so the callback fires at once.
        /// </summary>
        public static void RunCombatQueue(CombatEnd callbackDelegate)
        {
            if (_instance == null)
            {
                return;
            }
            if (callbackDelegate != null)
            {
                _instance.OnCombatEnd = null;
                _instance.OnCombatEnd = callbackDelegate;
            }
            if (!InProgress)
            {
                _instance.RunCombatSequence();
            }
        }
        void RunCombatSequence()
        {
            Debug.Log("Run Combat Sequence...");
            if (_combatInProgress)
            {
                Debug.LogWarning("RunCombatSequence Warning! combat is already in progress!");
                return;
            }
            
            
            if (AnyRemainingCombatActions)
            {
                StartCoroutine(CombatSequence());
            }
            else
            {
                EndCombat();
            }
        }

        /// <summary>
        /// Each delay is skipped when it is not positive. An action with delays of 0.5 before, 0
        /// after and 1 default holds the loop for 1.5 seconds. An action with all delays at zero
        /// lets the next action run in the same frame.
        /// </summary>
        IEnumerator CombatSequence()
        {
            StartCombat();

            while (AnyRemainingCombatActions)
            {                
                CombatAction action = GetNextAction();

                // Preresolve runs before the zone is drawn, and the highlight stays up through
                // every wait until ClearCombatZone.
                action.Preresolve();
                ShowCombatZone(action);

                if (action.DelayBeforeResolve > 0)
                {
                    yield return new WaitForSeconds(action.DelayBeforeResolve);
                }
                
                action.Resolve();
                if (action.DelayAfterResolve > 0)
                {
                    yield return new WaitForSeconds(action.DelayAfterResolve);
                }
                if (action.DefaultDelayTime > 0)
                {
                    yield return new WaitForSeconds(action.DefaultDelayTime);
                }

                ClearCombatZone();
            }
            EndCombat();
        }

        CombatAction GetNextAction()
        {
            // OrderBy is a stable sort, so among equal phases the earliest queued action goes
            // first. Taking index 0 needs a non-empty queue, which the loop condition guarantees.
            CombatAction nextAction = _pendingActionQueue.OrderBy(action => action.CombatPhase).ToList()[0];
            _pendingActionQueue.Remove(nextAction);
            return nextAction;
        }

        void AddActionToQueue(CombatAction action)
        {
            _pendingActionQueue.Add(action);
        }

        /// <summary>
        /// Walks backwards so that RemoveAt does not shift entries not yet visited. Ability actions
        /// are matched by their source and direct actions by their target. Death, rally, spawn and
        /// wait actions are always kept.
        /// </summary>
        void RemoveActions(ICombatObject source)
        {
            if (_pendingActionQueue.Count == 0)
            {
                return;
            }

            Debug.Log(string.Format("Combat Queue, removing actions from source {0}", source.Name));
            for (int i = _pendingActionQueue.Count - 1; i >= 0; i--)
            {
                CombatAction action = _pendingActionQueue[i];
                if (action is AbilityAction)
                {
                    if (action.Source == source)
                    {
                        _pendingActionQueue.RemoveAt(i);
                    }
                }
                else if (action is DirectAction)
                {
                    if ((action as DirectAction).DirectTarget == source)
                    {
                        _pendingActionQueue.RemoveAt(i);
                    }
                }
            }
        }

        bool AnyRemainingCombatActions => _pendingActionQueue.Count > 0;

        /// <summary>
        /// Clears board overlays and the current selection before the first action plays.
        /// </summary>
        void StartCombat()
        {
            _combatInProgress = true;
            BoardInformationDisplay.ClearAll();
            SelectionController.ClearSelection(false);
        }

        /// <summary>
        /// When a story module is queued, it is passed the callback instead of the callback being
        /// called here.
        /// </summary>
        void EndCombat()
        {
            _combatInProgress = false;
            
            if (StoryController.Instance && StoryController.Instance.HasQueuedStoryModule)
            {
                StoryController.Instance.CreateQueuedStoryModule(OnCombatEnd);
            }
            else if (OnCombatEnd != null)
            {
                OnCombatEnd();
            }
            else
            {
                Debug.LogWarning("Warning! Combat Queue Ended without any listeners!");
            }
        }

        void ShowCombatZone(CombatAction action)
        {
            // Highlight the squares affected by the action
            if (action == null)
            {
                return;
            }
            
            BoardInformationDisplay.ClearCombatZone();

            // The colour comes from the action's effect type with no dice face, and every square
            // in allSquares is drawn.
            Color color = BoardInformationDisplay.GetColorForAbilityPreview(action.EffectType, ActionDiceFace.None);
            List<GridPoint> gridPoints = action.allSquares.Select(square => square.GridPoint).ToList();
            BoardInformationDisplay.DrawCombatZone(gridPoints, color);
        }
        
        void ClearCombatZone()
        {
            BoardInformationDisplay.ClearCombatZone();
        }

        /// <summary>
        /// Clearing the static instance turns later static calls into no-ops. The stored callback
        /// and all combat events are cleared with it.
        /// </summary>
        void OnDestroy()
        {
            _instance = null;
            OnCombatEnd = null;
            CombatEvents.ClearEvents();
        }
    }
}
