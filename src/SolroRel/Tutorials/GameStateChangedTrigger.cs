/*
 * Runs a tutorial trigger the first time the game controller reports a change into the configured
 * game state, and fires it only at the end of that frame. Activate and Deactivate add and remove
 * the static state-change subscription, and OnDestroy removes it as well.
 */
using SolroRel.GameStates;
using System.Collections;
using UnityEngine;

namespace SolroRel.Tutorials
{
	public class GameStateChangedTrigger : GenericTrigger
	{
		[SerializeField]
		[Header("Target Game State")]
		private GameStateID _targetGameState = GameStateID.SetupPhase;

		/// <summary>
		/// Set once a matching state change is seen and never cleared, so this component fires at
		/// most once in its lifetime.
		/// </summary>
		private bool _invoked = false;

		public override void Activate()
		{
			GameController.OnGameStateChanged += OnGameStateChanged;
		}

		public override void Deactivate()
		{
			GameController.OnGameStateChanged -= OnGameStateChanged;
		}

		private void OnDestroy()
		{
			GameController.OnGameStateChanged -= OnGameStateChanged;
		}

		private void OnGameStateChanged(GameStateID gameStateID)
		{
			// Checking the flag here stops a second matching change from starting a second
			// coroutine.
			if (gameStateID == _targetGameState && !_invoked)
			{
				StartCoroutine(InvokeTrigger());
			}
		}

		private IEnumerator InvokeTrigger()
		{
			// The flag is set before the yield so that a repeat change during the same frame is
			// already refused.
			_invoked = true;
			yield return new WaitForEndOfFrame();
			Trigger();
		}
	}
}
