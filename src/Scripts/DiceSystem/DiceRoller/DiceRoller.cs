/*
 * Throws dice into the tray and reports when they have settled. RollDice stores the dice as the
 * active set and starts a coroutine that, die by die, places each at the spawn point, enables its
 * physics and rolls it to a random side toward a random rest point, pausing between throws. After
 * the last throw it waits until no die is rolling, then raises AllFinishedRolling if asked to.
 * RemoveAllDice stops that coroutine and destroys the active dice.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

namespace Selvefen.DiceRoller
{
	/// <summary>
	/// Throws dice into the tray one after another, each landing on a random side, and raises AllFinishedRolling once
	/// every die has come to rest.
	/// </summary>
	public class DiceRoller : MonoBehaviour
	{
		[Header("Throw")]
		[SerializeField]
		private Transform _spawnPoint;
		[SerializeField]
		private float _spawnInterval = 0.08f;
		[SerializeField]
		private float _minRollDuration = 0.6f;
		[SerializeField]
		private float _maxRollDuration = 1.2f;

		[Header("Tray")]
		[SerializeField]
		private Vector2 _trayHalfSize = new Vector2(2.5f, 1f);

		private Die[] _activeDie = new Die[0];

		public event Action ADieWasSpawned;
		public event Action AllFinishedRolling;

		public Die[] ActiveDie { get { return _activeDie; } }

		private void Awake()
		{
			useGUILayout = false;
		}

		public void RollDice(Die[] dice, RollCallBack callBack)
		{
			_activeDie = dice;
			StartCoroutine(ThrowDice(dice, callBack));
		}

		public void RemoveAllDice()
		{
			// Stopped first so the throw coroutine cannot touch dice destroyed below.
			StopAllCoroutines();

			for(int i = 0; i < _activeDie.Length; i++)
			{
				if(_activeDie[i])
				{
					Destroy(_activeDie[i].gameObject);
				}
			}
			_activeDie = new Die[0];
		}

		IEnumerator ThrowDice(Die[] dice, RollCallBack callBack)
		{
			Vector3 spawnPosition = _spawnPoint != null ? _spawnPoint.position : transform.position;

			for(int i = 0; i < dice.Length; i++)
			{
				Die die = dice[i];
				die.transform.position = spawnPosition;
				die.gameObject.SetActive(true);
				die.Physics = true;

				// The rest point lies within the half size around the roller: with the default
				// (2.5, 1), x offset in [-2.5, 2.5] and z offset in [-1, 1].
				Vector3 restPosition = transform.position + new Vector3(UnityEngine.Random.Range(-_trayHalfSize.x, _trayHalfSize.x), 0f, UnityEngine.Random.Range(-_trayHalfSize.y, _trayHalfSize.y));
				// The integer Random.Range excludes its maximum, so a six-sided die gets a side
				// from 0 to 5.
				die.Roll(UnityEngine.Random.Range(0, die.Sides), restPosition, UnityEngine.Random.Range(_minRollDuration, _maxRollDuration));

				if(ADieWasSpawned != null)
				{
					ADieWasSpawned();
				}

				yield return new WaitForSeconds(_spawnInterval);
			}

			// The die && check skips destroyed dice, so removed dice don't stall the wait.
			yield return new WaitWhile(() => dice.Any(die => die && die.IsRolling));

			// Any other callback value finishes the roll without raising the event.
			if(callBack == RollCallBack.allFinished && AllFinishedRolling != null)
			{
				AllFinishedRolling();
			}
		}
	}
}
