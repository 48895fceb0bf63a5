using UnityEngine;

namespace SolroRel.Zones {

	/// <summary>
	/// One square of the movement zone drawn on the board: a flat sprite whose
	/// shape (sprite and rotation) the board display picks from its neighbours,
	/// tinted with the zone's color and shown or hidden as the zone changes.
	/// </summary>
	public class MovementZoneSquare : MonoBehaviour {

		private SpriteRenderer _spriteRenderer;

		private bool _active;

		public bool Active {
			get {
				return _active;
			}
		}

		private void Awake() {
			useGUILayout = false;
			_spriteRenderer = GetComponentInChildren<SpriteRenderer>();
		}

		// Shows or hides the square, tinted with the given color when shown.
		public void SetActive(bool active, Color color) {
			_active = active;
			gameObject.SetActive(active);
			if (active) {
				SetColor(color);
			}
		}

		public void SetColor(Color color) {
			_spriteRenderer.color = color;
		}

		public void SetSprite(Sprite sprite) {
			_spriteRenderer.sprite = sprite;
		}

		// Turns the square about the board's vertical axis (0, 90, 180 or 270 degrees).
		public void SetRotation(int rotation) {
			transform.rotation = Quaternion.Euler(0f, rotation, 0f);
		}
	}
}
