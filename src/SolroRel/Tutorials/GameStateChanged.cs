/*
 * Tutorial slide that lets all input through and completes when GameController reports a change to
 * the configured target game state. It subscribes to OnGameStateChanged on activation and
 * unsubscribes on deactivation.
 */
using SolroRel.GameStates;
using SolroRel.UI;
using UnityEngine;

namespace SolroRel.Tutorials
{
	public class GameStateChanged : TutorialSlide
	{
		[SerializeField]
		[Header("Target Game State")]
		private GameStateID _targetGameState = GameStateID.SetupPhase;

		#region Activation and Deactivation

		public override void Activate()
		{
			base.Activate();

			allowInputCascade = true;

			GameController.OnGameStateChanged += OnGameStateChanged;
		}

		public override void Deactivate()
		{
			base.Deactivate();

			GameController.OnGameStateChanged -= OnGameStateChanged;
		}

		#endregion // End Activation and Deactivation

		#region Event Delegates

		private void OnGameStateChanged(GameStateID gameStateID)
		{
			if(gameStateID == _targetGameState)
			{
				Completed();
			}
		}

		#endregion // End Event Delegates
	}
}
