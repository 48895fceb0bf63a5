// Stand-in for UnityEngine.UI.Graphic, Image and Text: UI elements that keep their colour, material, sprite and text and
// draw nothing. CrossFadeAlpha fades the CanvasRenderer's alpha over the frames, as Unity's tween does.
using System.Collections;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        static Material _defaultMaterial;

        [SerializeField] Color m_Color = Color.white;
        [SerializeField] Material m_Material;
        Coroutine _fade;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
        public virtual void SetNativeSize() { }

        /// <summary>The material set on the graphic, else the one default UI material that all share.</summary>
        public virtual Material material
        {
            get
            {
                if (m_Material != null) return m_Material;
                if (_defaultMaterial == null) _defaultMaterial = new Material("Default UI Material");
                return _defaultMaterial;
            }
            set { m_Material = value; }
        }

        public CanvasRenderer canvasRenderer
        {
            get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); }
        }

        /// <summary>Fades the CanvasRenderer's alpha to the value over the duration; at once if it is 0 or the graphic is inactive.</summary>
        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            var target = canvasRenderer;
            if (_fade != null) StopCoroutine(_fade);
            _fade = null;
            if (duration <= 0f || !isActiveAndEnabled) target.SetAlpha(alpha);
            else _fade = StartCoroutine(Fade(target, target.GetAlpha(), alpha, duration, ignoreTimeScale));
        }

        static IEnumerator Fade(CanvasRenderer target, float from, float to, float duration, bool ignoreTimeScale)
        {
            for (float elapsed = 0f; elapsed < duration;)
            {
                yield return null;
                elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                target.SetAlpha(Mathf.Lerp(from, to, elapsed / duration));
            }
        }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

        public override void SetNativeSize()
        {
            if (m_Sprite != null) rectTransform.sizeDelta = m_Sprite.rect.size;
        }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = string.Empty;

        public virtual string text { get { return m_Text; } set { m_Text = value; } }
    }
}
