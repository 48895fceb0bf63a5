/*
 * Runs as a single auto-created MonoBehaviour that drives AI turns. It keeps the list of AI agents
 * and at most one activation handler, either for a unit or a spawn point. The game state creates
 * the handler, and the Continue calls then forward to it. Handler components are added to this
 * controller's own game object. The static helpers pass work on to other types: choosing dice
 * after a short delay, updating agent goals, picking an agent action, and turning solved moves and
 * aims into move and aim handler components on the target square.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ReusableScripts.MonoBehaviours;
using SolroRel.Abilities;
using SolroRel.AI.ActionSolvers;
using SolroRel.DiceSystem;
using SolroRel.GameStates;
using SolroRel.GridSystem;
using SolroRel.Targeting;
using SolroRel.UnitGroups;
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.AI
{
	public class AIController : AutoGeneratingSingletonMonoBehaviour<AIController>
	{
		protected override string _gameObjectName
		{
			get
			{
				return "AIController";
			}
		}

		protected override void AdvancedAwake()
		{
			// Turning off useGUILayout stops Unity from running the OnGUI layout pass for this
			// component.
			base.useGUILayout = false;
			this._agents = new List<AIAgent>();
		}

		public static void AddAgent(int playerIndex, AIAgent agent)
		{
			// AddAgent can run before AdvancedAwake has set the list, so it creates one when it is
			// missing; playerIndex plays no part in it.
			if (AutoGeneratingSingletonMonoBehaviour<AIController>.Instance._agents == null)
			{
				AutoGeneratingSingletonMonoBehaviour<AIController>.Instance._agents = new List<AIAgent>();
			}
			AutoGeneratingSingletonMonoBehaviour<AIController>.Instance._agents.Add(agent);
		}

		public void UnitHasDied(IUnitScript deadUnit)
		{
			if (deadUnit == null)
			{
				return;
			}
			// FirstOrDefault gives null when no agent owns the unit, and the truth test below then
			// skips the removal.
			AIAgent deadAgent = (from agent in this._agents
				where agent.Unit == deadUnit
				select agent).FirstOrDefault<AIAgent>();
			if (deadAgent)
			{
				this._agents.Remove(deadAgent);
			}
			// If the current activation belongs to the dead unit, it is ended here so the handler
			// stops working on a removed unit.
			if (this._activationHandlerScript && this._activationHandlerScript.HandlerTarget == deadUnit)
			{
				this.EndExistingHandler();
			}
		}

		/// <summary>
		/// Spawn points get their own handler type; every other group type goes through the unit
		/// activation handler.
		/// </summary>
		public static void CreateAIActivationHandler(PrimaryActivationPhase gameState,
			UnitGroupType unitGroupType)
		{
			Debug.Log(string.Format("AI Controller creating activation handler for a {0}", unitGroupType));
			if (unitGroupType == UnitGroupType.SpawnPoint)
			{
				AutoGeneratingSingletonMonoBehaviour<AIController>.Instance.CreateSpawnPointActivationHandler(gameState);
			}
			else
			{
				AutoGeneratingSingletonMonoBehaviour<AIController>.Instance.CreateAIUnitActivationScript(gameState);
			}
		}

		/// <summary>
		/// EndActivation runs before the reference is cleared, so the old handler can finish up
		/// while it is still reachable.
		/// </summary>
		private void EndExistingHandler()
		{
			if (this._activationHandlerScript)
			{
				this._activationHandlerScript.EndActivation();
				this._activationHandlerScript = null;
			}
		}

		public static void EndAIActivation()
		{
			if (AutoGeneratingSingletonMonoBehaviour<AIController>.Instance._activationHandlerScript == null)
			{
				return;
			}
			AutoGeneratingSingletonMonoBehaviour<AIController>.Instance._activationHandlerScript.EndActivation();
			AutoGeneratingSingletonMonoBehaviour<AIController>.Instance._activationHandlerScript = null;
		}

		/// <summary>
		/// Any running handler is ended first, so only one activation handler is tracked at a time.
		/// </summary>
		private void CreateAIUnitActivationScript(PrimaryActivationPhase gameState)
		{
			this.EndExistingHandler();
			this._activationHandlerScript = base.gameObject.AddComponent<AIUnitActivation>();
			this._activationHandlerScript.StartActivation(gameState);
		}

		/// <summary>
		/// No null check: this must only be called while a handler exists, or it throws
		/// NullReferenceException.
		/// </summary>
		public static void ContinueAIUnitActivation()
		{
			AutoGeneratingSingletonMonoBehaviour<AIController>.Instance._activationHandlerScript.ContinueActivation();
		}

		/// <summary>
		/// Same rule as ContinueAIUnitActivation: a handler must be active.
		/// </summary>
		public static void ContinueAIUnitActionSequence(int actionSequenceIndex)
		{
			AutoGeneratingSingletonMonoBehaviour<AIController>.Instance._activationHandlerScript.ContinueActionSequence(actionSequenceIndex);
		}

		private void CreateSpawnPointActivationHandler(PrimaryActivationPhase gameState)
		{
			this.EndExistingHandler();
			this._activationHandlerScript = base.gameObject.AddComponent<AISpawnPointActivation>();
			this._activationHandlerScript.StartActivation(gameState);
		}

		public static void ChooseDice(DiceController diceController)
		{
			AutoGeneratingSingletonMonoBehaviour<AIController>.Instance.StartCoroutine(AutoGeneratingSingletonMonoBehaviour<AIController>.Instance.WaitAndChooseDice(diceController));
		}

		/// <summary>
		/// Building AIChooseDice is the whole step, and the instance is not kept; the 0.1 second
		/// delay runs it on a later frame, not inside the caller's call.
		/// </summary>
		private IEnumerator WaitAndChooseDice(DiceController diceController)
		{
			yield return new WaitForSeconds(0.1f);
			new AIChooseDice(diceController);
			yield break;
		}

		public static void UpdateAllAgentGoals()
		{
			new AIAgentGoals().UpdateAgentGoals(AutoGeneratingSingletonMonoBehaviour<AIController>.Instance._agents);
		}

		public static IAgentAction ChooseAgentAction(IUnitScript unit, IAbilityComponent abilityComponent, Goal goal, UnitActivationType activationType, TargetInRangeStatus targetInRangeStatus)
		{
			AIChooseAgentAction agentActionChooser = new AIChooseAgentAction();
			Debug.Log(string.Format("AI choosing action for {0} with ability component {1} ({2} - {3}) and goal {4}, for activation {5}",
				unit.Name, abilityComponent.ComponentName, abilityComponent.AbilityName, abilityComponent.Type, goal.Type, activationType));
			// A movement-type component goes through ChooseMove even when the activation type is
			// Action, so walking and aimed-movement abilities are always solved as moves.
			if (activationType == UnitActivationType.Move ||
			    abilityComponent.Type == AbilityType.MovementWalk ||
			    abilityComponent.Type == AbilityType.MovementAim)
			{
				return agentActionChooser.ChooseMove(unit, abilityComponent, goal, targetInRangeStatus);
			}
			return agentActionChooser.ChooseAction(unit, abilityComponent, goal);
		}

		public static void HandleMove(SolvedMoveAction solvedMoveAction)
		{
			AutoGeneratingSingletonMonoBehaviour<AIController>.Instance.CreateMoveHandler(solvedMoveAction.unit, solvedMoveAction.target);
		}

		/// <summary>
		/// A new MoveActionHandler is added on each call, and the solved grid point is resolved to
		/// its dungeon square before the move starts.
		/// </summary>
		private void CreateMoveHandler(IUnitScript unit, GridPoint targetPoint)
		{
			MoveActionHandler movedAction = base.gameObject.AddComponent<MoveActionHandler>();
			ISquareScript squareScript = DungeonController.GetSquareScript(targetPoint.x, targetPoint.y);
			movedAction.StartMove(unit, squareScript);
		}

		public static void HandleAction(SolvedAimedAction solvedAimAction)
		{
			AutoGeneratingSingletonMonoBehaviour<AIController>.Instance.CreateActionHandler(solvedAimAction.unit, solvedAimAction.ability, solvedAimAction.target);
		}

		/// <summary>
		/// Like CreateMoveHandler, this adds a fresh AimedActionHandler and aims at the square
		/// found at the solved point.
		/// </summary>
		private void CreateActionHandler(IUnitScript unit, IAbilityComponent abilityComponent, GridPoint targetPoint)
		{
			AimedActionHandler aimHandler = base.gameObject.AddComponent<AimedActionHandler>();
			ISquareScript squareScript = DungeonController.GetSquareScript(targetPoint.x, targetPoint.y);
			aimHandler.StartAim(unit, abilityComponent, squareScript);
		}

		private List<AIAgent> _agents = new List<AIAgent>();

		private AIActivationHandler _activationHandlerScript;
	}
}
