using UnityEngine;

namespace SolroRel.TileObjectives
{
	/// <summary>
	/// One square of an objective zone on the board: a flat sprite in the objective's color whose shape
	/// (sprite and rotation) the zone picks from its neighbours, and which follows the objective's state.
	/// </summary>
	public class ObjectiveZoneSquare : MonoBehaviour
	{
		private const float NormalAlpha = 0.5f;
		private const float HighlightedAlpha = 0.8f;

		private SpriteRenderer _spriteRenderer;
		private GridPoint _gridPoint;
		private Color _color = Color.white;

		public GridPoint GridPoint { get { return _gridPoint; } }
		public Sprite Sprite { get { return _spriteRenderer.sprite; } }

		private void Awake()
		{
			useGUILayout = false;
			_spriteRenderer = GetComponentInChildren<SpriteRenderer>();
		}

		public void Setup(GridPoint gridPoint, Color color)
		{
			_gridPoint = gridPoint;
			_color = color;

			SetState(ObjectiveObjectState.Normal);
		}

		public void SetSprite(Sprite sprite)
		{
			_spriteRenderer.sprite = sprite;
		}

		// Turns the square about the board's vertical axis (0, 90, 180 or 270 degrees).
		public void SetRotation(float rotation)
		{
			transform.rotation = Quaternion.Euler(0f, rotation, 0f);
		}

		// Hidden while the objective is inactive, brighter while it is highlighted.
		public void SetState(ObjectiveObjectState state)
		{
			Color color = _color;

			switch (state)
			{
				case ObjectiveObjectState.Inactive:
					_spriteRenderer.enabled = false;
					return;
				case ObjectiveObjectState.Highlighted:
					color.a = HighlightedAlpha;
					break;
				default:
					color.a = NormalAlpha;
					break;
			}

			_spriteRenderer.color = color;
			_spriteRenderer.enabled = true;
		}
	}
}
