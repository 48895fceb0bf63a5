/*
 * Runs the physical dice roll. After a delay it clears the roller, builds dice from the data and
 * rolls them. When the roller reports that all dice have finished, they are laid out in one or two
 * shuffled rows, blank dice are destroyed, and the rest go to the DiceController to begin
 * assignment. Setup must be called first, because it stores the controller, finds the unit card
 * dock, prepares the camera and subscribes to the finish event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SolroRel.UI;
using SolroRel.SFX;
using Selvefen.DiceRoller;
using UnityEngine;

namespace SolroRel.DiceSystem
{
	public class PhysicalDiceController : MonoBehaviour
	{
		private DiceController _diceController;

		[SerializeField]
		private DiceBuilder _diceBuilder;
		[SerializeField]
		private DiceRoller _diceRoller;

		[SerializeField]
		private Transform _diceLineUpTarget;

		[SerializeField]
		private DiceCameraRaycaster _diceCamera;
		private UnitCardDock _unitCardDock;

		[Header("Audio Events")]
		[SerializeField]
		private AudioEvent _diceSpawnAudio;
		[SerializeField]
		private AudioEvent _diceGatherAudio;

		public DiceCameraRaycaster DiceCamera { get { return _diceCamera; } }

		// DiceGridMaxX is how many dice are in a row, Y is how many rows there are.

		private int _diceGridMaxX;
		public int DiceGridX { get { return _diceGridMaxX; } }

		private int _diceGridMaxY;
		public int DiceGridY { get { return _diceGridMaxY; } }

		// Gamepad Stuff
		[Header("Gamepad Stuff")]
		public RectTransform selectedDiceCursor;

		private void Awake()
		{
			useGUILayout = false;
		}

		public void Setup(DiceController diceController)
		{
			_diceController = diceController;

			_unitCardDock = FindObjectOfType<UnitCardDock>();

			_diceCamera.Setup(_diceController);

			// This subscription is made once here, and DoneRolling then handles the layout after
			// every roll.
			_diceRoller.AllFinishedRolling += DoneRolling;
		}

		public void AnimateIn(float duration)
		{
			_unitCardDock.AnimateIn(duration);
			_diceCamera.AnimateIn(duration);
			AudioController.PlaySoundEffect(SoundEffectID.DiceTrayExtend, Vector3.zero, 0f);
		}

		public void AnimateOut(float duration)
		{
			_unitCardDock.AnimateOut(duration);
			_diceCamera.AnimateOut(duration);
			AudioController.PlaySoundEffect(SoundEffectID.DiceTrayRetract, Vector3.zero, 0f);
		}

		public void CreateAndRollDice(List<IActionDiceData> diceData, float delay)
		{
			StartCoroutine(RollDice(diceData, delay));
		}

		IEnumerator RollDice(List<IActionDiceData> diceData, float delay)
		{
			yield return new WaitForSeconds(delay);

			_diceRoller.RemoveAllDice();

			List<ActionDiceScript> builtDice = _diceBuilder.CreateDice(diceData);

			for(int i = 0; i < builtDice.Count; i++)
			{
				// Rolling state is set before the Die components go to the roller, and it is
				// cleared again after layout.
				builtDice[i].SetRollingState(true);
			}

			Die[] dice = new Die[builtDice.Count];

			for (int i = 0; i < dice.Length; i++)
			{
				dice[i] = builtDice[i].Die;
			}

			_diceRoller.ADieWasSpawned += ADieWasSpawned;
			_diceRoller.RollDice(dice, RollCallBack.allFinished);
		}

		private void ADieWasSpawned()
		{
			if(_diceSpawnAudio)
			{
				AudioController.Instance.PlayAudioEvent(_diceSpawnAudio);
			}
		}

		private void DoneRolling()
		{
			StartCoroutine(LineUpDice());
		}

		IEnumerator LineUpDice()
		{
			Die[] activeDie = _diceRoller.ActiveDie;
			Vector3[] positions = new Vector3[activeDie.Length];

			Vector3 center = _diceLineUpTarget.position;
			float diceLayoutWidth = 0.7f;
			float widthOffset = 0.45f;
			float diceLayoutRowOffset = 0.28f;

			int diceCount = activeDie.Length;
			// Up to five dice sit in one row; more are split over two rows. For example, 7 dice
			// give ceil(3.5) = 4 in the first row (z + 0.28) and 3 in the second (z - 0.28).
			if(diceCount <= 5) {
				_diceGridMaxX = diceCount;
				_diceGridMaxY = 1;

				float totalLength = _diceGridMaxX * diceLayoutWidth;
				float halfLength	= totalLength * 0.5f;
				Vector3 startingPos = center;
				startingPos.x -= halfLength;

				for (int i = 0; i < positions.Length; i++)
				{
					Vector3 newPos = startingPos;
					// With 3 dice the total width is 2.1, so the start is center x - 1.05, and the
					// dice land at -0.6, 0.1 and 0.8 relative to the center.
					newPos.x += diceLayoutWidth * i + widthOffset;

					activeDie[i].x = i;
					activeDie[i].y = 0;

					positions[i] = newPos;
				}
			}
			else
			{
				_diceGridMaxX = Mathf.CeilToInt(diceCount * 0.5f);
				_diceGridMaxY = 2;

				float totalLength 	= _diceGridMaxX * diceLayoutWidth;
				float halfLength	= totalLength * 0.5f;
				Vector3 startingPos = center;
				startingPos.x -= halfLength;

				for(int i = 0; i < positions.Length; i++)
				{
					Vector3 newPos = startingPos;
					if(i < _diceGridMaxX)
					{
						newPos.x += diceLayoutWidth * i + widthOffset;
						newPos.z += diceLayoutRowOffset;

						activeDie[i].x = i;
						activeDie[i].y = 0;
					}
					else
					{
						newPos.x += diceLayoutWidth * (i - _diceGridMaxX) + widthOffset;
						newPos.z -= diceLayoutRowOffset;

						activeDie[i].x = i - _diceGridMaxX;
						activeDie[i].y = 1;
					}
					
					positions[i] = newPos;
				}
			}


			// Shuffling the slots before alignment gives each die a random place in the grid.
			ShufflePositions(positions);

			for(int i = 0; i < activeDie.Length; i++)
			{
				activeDie[i].Physics = false;
				activeDie[i].AllignDie(positions[i]);
			}

			if(_diceGatherAudio)
			{
				AudioController.Instance.PlayAudioEvent(_diceGatherAudio);
			}

			// The routine waits one second after alignment starts before it reads the faces and
			// hands the dice on.
			yield return new WaitForSeconds(1);

			// Dice are gathered from this object's children, not from the roller's list. Any die
			// showing None is destroyed and kept out of the assignment phase.
			List<ActionDiceScript> actionDice 		= new List<ActionDiceScript>(GetComponentsInChildren<ActionDiceScript>());
			List<ActionDiceScript> blankDice 		= actionDice.Where(die => die.DiceFace == ActionDiceFace.None).ToList();
			actionDice 	= actionDice.Where(die => die.DiceFace != ActionDiceFace.None).ToList();

			while (blankDice.Count > 0)
			{
				ActionDiceScript dieToDestroy = blankDice[0];
				blankDice.RemoveAt(0);

				Destroy(dieToDestroy.gameObject);	
			}

			for(int i = 0; i < actionDice.Count; i++)
			{
				actionDice[i].SetRollingState(false);
			}

			_diceController.BeginDiceAssignmentPhase(actionDice);
		}

		void ShufflePositions(Vector3[] positions)
		{
			for (int i = positions.Length - 1; i > 0; i--)
			{
				// Integer Random.Range excludes its upper bound, so slot i always swaps with a
				// lower index; with two slots, the slots always trade places.
				int randomPos = UnityEngine.Random.Range(0, i);

				Vector3 store = positions[i];
				positions[i] = positions[randomPos];
				positions[randomPos] = store;
			}
		}

		public void ClearAndDestroySelf()
		{
			_diceController = null;
			_unitCardDock = null;
			Destroy(gameObject);
		}
	}
}
