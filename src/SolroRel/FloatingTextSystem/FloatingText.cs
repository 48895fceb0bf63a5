/*
 * Animates one short text popup: it starts at zero scale, is placed under a parent, and on
 * Activate scales up, then rises 140 units while fading out, and destroys its own GameObject.
 * Until the scale-up delay passes, Moving stays false, and Bump can push the still-waiting text
 * up.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using TMPro;
using Selvefen.Animation;

namespace SolroRel.FloatingTextSystem
{
    public class FloatingText : MonoBehaviour
    {
        [SerializeField]
        [Header("UI Elements")]
        protected RectTransform rectTransform = default;
        [SerializeField]
        protected CanvasGroup canvasGroup = default;
        [SerializeField]
        protected TextMeshProUGUI text = default;

        [Header("Animation Curve")]
        public AnimationCurve curve = default;
        
        protected bool moving;
        public bool Moving { get { return moving; } }

        private void Awake()
        {
            useGUILayout = false;

            // Zero scale hides the text until Activate scales it up to one.
            rectTransform.localScale = new Vector3(0f, 0f, 0f);
        }

        public void Setup(string text)
        {
            this.text.text = text;
        }

        public void SetParent(RectTransform parent, Vector3 position)
        {
            rectTransform.SetParent(parent, false);
            rectTransform.localPosition = position;
        }

        public void Activate()
        {
            // The 0.4 s scale-up is also the offset handed to the rise and fade, and the delay
            // before Moving turns true; the fade gets 0.4 + 0.2 = 0.6 s, and the object is
            // destroyed 2.2 + 0.2 = 2.4 s after Activate.
            float scaleTime = 0.4f;
            Animate.Scale(rectTransform, new Vector3(1f, 1f, 1f), scaleTime, 0f, curve);

            StartCoroutine(BeganMoving(scaleTime));

            float moveTime = 2.2f;
            float fadeTime = 2f;
            float fadeDelay = 0.2f;
            
            Animate.AnchoredPosition(rectTransform, rectTransform.anchoredPosition + new Vector2(0f, 140f), moveTime, scaleTime);
            Animate.Alpha(canvasGroup, 0f, fadeTime, scaleTime + fadeDelay);
            StartCoroutine(DestroySelf(moveTime + fadeDelay));
        }

        private IEnumerator BeganMoving(float delay)
        {
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }

            moving = true;
        }

        private IEnumerator DestroySelf(float delay)
        {
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }

            Destroy(gameObject);
        }

        public void Bump(float y)
        {
            rectTransform.anchoredPosition += new Vector2(0f, y);
        }
    }
}
