/*
 * Draws a turn order token in the UI and reacts to pointer hover. Setup binds the token, gives the
 * icon its own material copy and resets it to the normal look. After that, TurnOrderToken calls
 * UpdateState, which picks the dead, faded or normal sprite, with broken variants for the last
 * two. Hovering enables the outline and shows a tooltip for the token beside the icon; leaving
 * clears both. Helper methods position and size the RectTransform, and fade a dice icon in or out.
 */
using SolroRel.UI;
using SolroRel.UnitGroups;
using Selvefen.Animation;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SolroRel.TurnOrderSystem
{
	public class TurnOrderUIIcon : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
	{
		[SerializeField]
		protected Image icon;

		public Sprite Sprite
		{
			get { return icon.sprite; }
		}

		[SerializeField]
		protected RectTransform rectTransform;

		private Material _spriteMat;
		private bool broken;

		protected TurnOrderToken turnOrderToken;

		#region UI Components
		[Header("Components")]
		public Image deadOverlay;
		public Image outline;

		[SerializeField]
		private Image _diceIcon;
		#endregion // End UI Components

		#region Sprites
		[Header("Sprites")]
		[SerializeField]
		protected Sprite normalSprite;
		public Sprite NormalSprite
		{
			get
			{
				return normalSprite;
			}
		}

		[SerializeField]
		protected Sprite fadedSprite;
		[SerializeField]
		protected Sprite deadSprite;
		[SerializeField]
		protected Sprite brokenSprite;
		[SerializeField]
		protected Sprite fadedBrokenSprite;
		#endregion // End Sprites

		protected bool mouseOver;
		#region Instantiation and Destruction

		/// <summary>
		/// Overwrites the serialized icon and rectTransform with the components on this object, and
		/// hides the outline so that it appears only on hover.
		/// </summary>
		void Awake()
		{
			useGUILayout = false;
			icon = GetComponent<Image>();
			rectTransform = GetComponent<RectTransform>();
			outline.enabled = false;
		}

		/// <summary>
		/// Initialises the UI elements for the given turn order token.
		/// </summary>
		/// <param name="turnOrderToken"></param>
		public void Setup(TurnOrderToken turnOrderToken)
		{
			this.turnOrderToken = turnOrderToken;

			name = string.Format("Turn Order - {0}", turnOrderToken.GroupType);

            // Copying the material lets this icon change its material value without affecting
            // other images that share the original material.
            _spriteMat = new Material(icon.material);
			icon.material = _spriteMat;
			UpdateState(false, false, false);

			_diceIcon.enabled = false;
		}

		#endregion // End Instantiation and Destruction

		/// <summary>
		/// Dead takes priority: a dead token shows the dead sprite whatever its activated or broken
		/// state. The broken flag is stored first because SetToNormal and SetToFaded read it.
		/// </summary>
		public void UpdateState(bool activated, bool dead, bool broken)
		{
			this.broken = broken;
			if (dead)
			{
				SetToDead();
			}
			else if (activated)
			{
				SetToFaded();
			}
			else
			{
				SetToNormal();
			}
		}

		private void SetToNormal()
		{
			if(!broken)
				icon.sprite = normalSprite;
			else
				icon.sprite = brokenSprite;

			deadOverlay.enabled = false;

			// Only the normal state writes this material value; the faded and dead states leave
			// whatever value was last set.
			_spriteMat.SetFloat("_EffectAmount", 0);
		}

		private void SetToFaded()
		{
			if (!broken)
				icon.sprite = fadedSprite;
			else
				icon.sprite = fadedBrokenSprite;

			deadOverlay.enabled = false;
		}

		private void SetToDead()
		{
			icon.sprite = deadSprite;
			deadOverlay.enabled = true;
		}

		public void SetPosition(float x, float y)
		{
			rectTransform.anchoredPosition = new Vector3(x, y, 0f);
		}

		public Vector3 GetWorldPosition()
		{
			return rectTransform.position;
		}

		public void SetSize(Vector2 size)
		{
			rectTransform.sizeDelta = size;
		}

		public void ShowDiceIcon(Sprite diceIconSprite)
		{
			_diceIcon.enabled = true;
			// The image is enabled here because HideDiceIcon only fades alpha to zero and leaves
			// the image enabled.
			_diceIcon.CrossFadeAlpha(1f, 0.20f, true);
			_diceIcon.sprite = diceIconSprite;
		}

		public void HideDiceIcon()
		{
			_diceIcon.CrossFadeAlpha(0f, 0.16f, true);
		}

		#region Event Handling

		#region Pointer Enter

		public void OnPointerEnter(PointerEventData eventData)
		{
			// The mouseOver flag stops repeated enter events from showing the tooltip again; the
			// exit handler clears it.
			if(!mouseOver)
			{
				mouseOver = true;
				outline.enabled = true;

				// Places the tooltip 8 units right of and 8 units below the icon's world position.
				Vector3 localIconPos = rectTransform.position + Vector3.right * 8f + Vector3.down * 8f;
				Tooltips.ShowTooltip(turnOrderToken, localIconPos);
			}
		}

		#endregion // End Pointer Enter

		#region Pointer Exit

			public void OnPointerExit(PointerEventData eventData)
			{
			if(mouseOver)
			{
				mouseOver = false;
				outline.enabled = false;
				Tooltips.Clear();
			}
		}

		#endregion // End Pointer Exit

		#endregion // End Event Handling
	}
}
