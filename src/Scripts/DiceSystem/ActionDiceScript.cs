using Selvefen.DiceRoller;
using UnityEngine;

namespace SolroRel.DiceSystem
{
	/// <summary>
	/// An action die in the dice tray: it carries the faces of the unit or spawn point that contributed it, reads the
	/// rolled face off its Die, and shows whether it can still be picked (active), is hovered or is still rolling.
	/// </summary>
	public class ActionDiceScript : MonoBehaviour
	{
		[Header("Colours")]
		[SerializeField]
		private Color _normalColor = Color.white;
		[SerializeField]
		private Color _mouseOverColor = new Color(1f, 0.85f, 0.4f, 1f);
		[SerializeField]
		private Color _inactiveColor = new Color(0.35f, 0.35f, 0.35f, 1f);

		private Die _die;
		private Renderer _renderer;

		private ActionDiceFace[] _faces = new ActionDiceFace[0];
		private Allegiance _allegiance;
		private Texture2D _texture;

		private bool _active = true;
		private bool _mouseOver;
		private bool _rolling;

		public Die Die { get { return _die; } }

		// The face the die landed on; None until it has been rolled (and for blank faces)
		public ActionDiceFace DiceFace
		{
			get
			{
				if(_die.Result < 0 || _die.Result >= _faces.Length)
				{
					return ActionDiceFace.None;
				}
				return _faces[_die.Result];
			}
		}

		// Active dice can still be picked and assigned
		public bool IsActive { get { return _active && !_rolling; } }

		// The die's slot in the dice line-up
		public int X { get { return _die.x; } }
		public int Y { get { return _die.y; } }

		private void Awake()
		{
			useGUILayout = false;

			_die = GetComponent<Die>();
			_renderer = GetComponentInChildren<Renderer>();
		}

		public void Setup(IActionDiceData data, Texture2D texture)
		{
			_faces = data.Faces;
			_allegiance = data.Allegiance;
			_texture = texture;

			_die.Sides = _faces.Length;

			name = string.Format("Action Dice - d{0} ({1})", _faces.Length, _allegiance);
			UpdateVisuals();
		}

		public void SetActiveState(bool active)
		{
			_active = active;
			if(!active)
			{
				_mouseOver = false;
			}
			UpdateVisuals();
		}

		public void SetMouseOverState(bool mouseOver)
		{
			_mouseOver = mouseOver;
			UpdateVisuals();
		}

		public void SetRollingState(bool rolling)
		{
			_rolling = rolling;
			UpdateVisuals();
		}

		private void UpdateVisuals()
		{
			if(!_renderer)
			{
				return;
			}

			if(_rolling)
			{
				_renderer.material.color = _normalColor;
			}
			else if(!_active)
			{
				_renderer.material.color = _inactiveColor;
			}
			else if(_mouseOver)
			{
				_renderer.material.color = _mouseOverColor;
			}
			else
			{
				_renderer.material.color = _normalColor;
			}
		}
	}
}
