using UnityEngine;

namespace Selvefen.DiceRoller
{
	/// <summary>
	/// A die thrown by the DiceRoller. It tumbles across the tray to its resting spot, keeps the side it landed on,
	/// and can then be aligned to a slot (x, y) of the dice line-up.
	/// </summary>
	public class Die : MonoBehaviour
	{
		[Header("Motion")]
		[SerializeField]
		private float _bounceHeight = 0.6f;
		[SerializeField]
		private float _spinSpeed = 720f;
		[SerializeField]
		private float _alignDuration = 0.4f;

		private int _sides = 6;
		private int _result = -1;

		private bool _rolling;
		private float _rollTime;
		private float _rollDuration;
		private Vector3 _rollStart;
		private Vector3 _rollEnd;
		private Vector3 _spinAxis = Vector3.up;

		private bool _aligning;
		private float _alignTime;
		private Vector3 _alignStart;
		private Vector3 _alignTarget;
		private Quaternion _alignStartRotation;

		// Whether the die moves on its own (rolling in the tray). Turned off once the dice are lined up.
		public bool Physics { get; set; }

		// The die's slot in the dice line-up: x is its column, y its row.
		public int x { get; set; }
		public int y { get; set; }

		public int Sides { get { return _sides; } set { _sides = value; } }

		// The index of the side the die landed on, -1 until it has been rolled.
		public int Result { get { return _result; } }

		public bool IsRolling { get { return _rolling; } }

		private void Awake()
		{
			useGUILayout = false;
		}

		public void Roll(int result, Vector3 restPosition, float duration)
		{
			_result = result;
			_rollStart = transform.position;
			_rollEnd = restPosition;
			_rollDuration = duration;
			_rollTime = 0f;
			_spinAxis = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
			_aligning = false;
			_rolling = true;
		}

		public void AllignDie(Vector3 position)
		{
			_rolling = false;
			_alignStart = transform.position;
			_alignTarget = position;
			_alignStartRotation = transform.rotation;
			_alignTime = 0f;
			_aligning = true;
		}

		private void Update()
		{
			if(_rolling && Physics)
			{
				UpdateRoll();
			}
			else if(_aligning)
			{
				UpdateAlign();
			}
		}

		private void UpdateRoll()
		{
			_rollTime += Time.deltaTime;
			float percent = Mathf.Clamp01(_rollTime / _rollDuration);

			// Slow down across the tray, bouncing lower each time
			float travel = 1f - (1f - percent) * (1f - percent);
			float bounce = Mathf.Abs(Mathf.Sin(percent * Mathf.PI * 3f)) * _bounceHeight * (1f - percent);

			transform.position = Vector3.Lerp(_rollStart, _rollEnd, travel) + Vector3.up * bounce;
			transform.Rotate(_spinAxis, _spinSpeed * (1f - percent) * Time.deltaTime);

			if(percent >= 1f)
			{
				transform.position = _rollEnd;
				_rolling = false;
			}
		}

		private void UpdateAlign()
		{
			_alignTime += Time.deltaTime;
			float percent = Mathf.Clamp01(_alignTime / _alignDuration);
			float eased = percent * percent * (3f - 2f * percent);

			// Glide to the slot, turning the side it landed on up towards the camera
			transform.position = Vector3.Lerp(_alignStart, _alignTarget, eased);
			transform.rotation = Quaternion.Slerp(_alignStartRotation, Quaternion.identity, eased);

			if(percent >= 1f)
			{
				_aligning = false;
			}
		}
	}
}
