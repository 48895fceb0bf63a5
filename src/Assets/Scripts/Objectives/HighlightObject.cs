/*
 * A highlight marker is placed on a grid point and hidden again when no longer needed. It has two
 * setup paths: one shows a tinted mesh, particles and a billboard image, and the other shows a
 * tinted sprite. Awake starts it hidden through Disable. Disable turns off every visual part and
 * stops the billboard pulse, so each setup call must switch on the parts it uses.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolroRel.TileObjectives
{
	public class HighlightObject : MonoBehaviour
	{
		[SerializeField] private MeshRenderer _meshRenderer;
		[SerializeField] private SpriteRenderer _spriteRenderer;
		[SerializeField] private GameObject _billboardObject;
		[SerializeField] private Image _billboardImage;
		[SerializeField] private ParticleSystem _particleSystem;

		private ObjectiveObject _targetObject;
		public ObjectiveObject TargetObject { get { return _targetObject; } }


		private void Awake()
		{
			useGUILayout = false;

			Disable();
		}

		public void SetupMeshAndBillboard(ObjectiveObject targetObject,
		                                  Color meshColor, Color billboardColor, Vector2 billboardImageSize,
		                                  float alpha, GridPoint gridPoint, bool animate = false)
		{
			_targetObject = targetObject;

			// The alpha argument replaces whatever alpha the passed colour had.
			meshColor.a = alpha;
			_meshRenderer.material.SetColor("_TintColor", meshColor);

			// The particles take the mesh hue but keep their own start alpha.
			meshColor.a = _particleSystem.startColor.a;
			_particleSystem.startColor = meshColor;

			//SetOnGrid
			transform.position = new Vector3(gridPoint.x, 0.05f, gridPoint.y);

			//Setup And Enable
			gameObject.SetActive(true);
			_meshRenderer.enabled = true;
			_particleSystem.gameObject.SetActive(true);

			//Setup and Enable Billboard
			_billboardObject.SetActive(true);
			_billboardImage.color = billboardColor;
			_billboardImage.rectTransform.sizeDelta = billboardImageSize;

			// Passing false resets the scale to 1, which clears any scale left by an earlier
			// pulse.
			if (animate)
				AnimateBillboardImage();
			else
				_billboardImage.rectTransform.localScale = Vector3.one;
		}

		public void SetupSpriteRenderer(ObjectiveObject targetObject, Color color, float alpha, GridPoint gridPoint,
		                                Sprite sprite, Transform transform)
		{
			_targetObject = targetObject;

			color.a = alpha;
			_spriteRenderer.color = color;
			_spriteRenderer.sprite = sprite;

			//SetOnGrid
			this.transform.position = new Vector3(gridPoint.x, 0.05f, gridPoint.y);
			// The parameter named transform hides Component.transform, so this.transform is the
			// marker itself. Only the rotation is copied from the passed transform.
			this.transform.rotation = transform.rotation;

			//Setup and Enable
			gameObject.SetActive(true);
			_spriteRenderer.enabled = true;
		}

		public void SetBillboardSprite(Sprite sprite)
		{
			// Unity's bool conversion is false for a missing or destroyed Image.
			if (_billboardImage)
				_billboardImage.sprite = sprite;
		}

		public void AnimateBillboardImage()
		{
			_billboardImage.rectTransform.localScale = Vector3.one;

			StartCoroutine(AnimateBillboardScale());
		}

		private System.Collections.IEnumerator AnimateBillboardScale()
		{
			float duration = 0.5f;
			float counter = duration;

			bool forward = true;

			Vector3 startScale = new Vector3(1.0f, 1.0f, 1.0f);
			Vector3 endScale = new Vector3(1.3f, 1.3f, 1.3f);

			// The loop never ends on its own. Only StopAllCoroutines in Disable ends it.
			while (true)
			{
				counter -= Time.deltaTime;

				// Percent runs from 0 to 1 over each half-second leg. For example, 0.25 s into a
				// forward leg gives percent 0.5 and scale 1.15.
				float percent = (duration-counter)/duration;

				Vector3 targetScale = Vector3.one;

				if (forward)
					targetScale = Vector3.Lerp(startScale, endScale, percent);
				else
					targetScale = Vector3.Lerp(endScale, startScale, percent);

				_billboardImage.rectTransform.localScale = targetScale;

				// On the frame that crosses zero, percent can pass 1, but Vector3.Lerp clamps it.
				// The timer then restarts and the direction flips, so the scale pulses 1 → 1.3 → 1
				// each second.
				if (counter <= 0.0f)
				{
					counter = duration;
					forward = !forward;
				}

				yield return null;
			}
		}

		public void Disable()
		{
			gameObject.SetActive(false);

			_spriteRenderer.enabled = false;

			_meshRenderer.enabled = false;
			_billboardObject.SetActive(false);
			_particleSystem.gameObject.SetActive(false);

			StopAllCoroutines();
		}
	}
}
