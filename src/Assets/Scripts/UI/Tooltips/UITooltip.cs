using System.Collections;
using Selvefen.Animation;
using UnityEngine;

namespace SolroRel.UI
{
    /// <summary>
    /// The base of the tooltips that Tooltips shows: a panel that fades in through its CanvasGroup,
    /// and fades out and destroys itself when it is removed.
    /// </summary>
    [RequireComponent(typeof(CanvasGroup))]
    public abstract class UITooltip : MonoBehaviour
    {
        protected CanvasGroup canvasGroup;

        private bool _active;

        // True from the moment the tooltip is shown until it starts to fade out.
        public bool Active { get { return _active; } }

        protected virtual void Awake()
        {
            useGUILayout = false;

            canvasGroup = GetComponent<CanvasGroup>();
            canvasGroup.alpha = 0;
            canvasGroup.interactable = false;
            canvasGroup.blocksRaycasts = false;
        }

        public void FadeIn(float duration)
        {
            _active = true;
            Animate.Alpha(canvasGroup, 1f, duration);
        }

        public void FadeOut(float duration)
        {
            _active = false;
            Animate.Alpha(canvasGroup, 0f, duration);
            StartCoroutine(DestroySelf(duration));
        }

        private IEnumerator DestroySelf(float delay)
        {
            yield return new WaitForSeconds(delay);
            yield return new WaitForEndOfFrame();

            Destroy(gameObject);
        }
    }
}
