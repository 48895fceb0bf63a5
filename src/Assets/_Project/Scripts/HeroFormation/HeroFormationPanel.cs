/*
 * Slides a UI panel vertically between two local Y positions and removes it once it has slid away.
 * Awake places it at the hidden height, ShowPanel animates it toward the shown height, and
 * HidePanel animates it back and then destroys the GameObject. The auto-assign button forwards to
 * whichever HeroFormationController is in the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace SolroRel.HeroFormation
{
    public class HeroFormationPanel : MonoBehaviour
    {
        protected RectTransform rectTransform;
        public Button confirmButton;

        [SerializeField] protected AnimationCurve animCurve;
        
        private float _shownPosY  =  26.0f;
        private float _hiddenPosY = 180.0f;

        private void Awake()
        {
            useGUILayout = false;
            rectTransform = GetComponent<RectTransform>();
            // Starting at the hidden height gives ShowPanel a fixed point to animate from.
            rectTransform.localPosition = new Vector3(0.0f, _hiddenPosY, 0.0f);
        }

        public void ShowPanel()
        {
            Selvefen.Animation.Animate.PositionY(rectTransform, _shownPosY, _shownPosY, 0.7f, 0.4f, animCurve);
        }

        public void HidePanel()
        {
            Selvefen.Animation.Animate.PositionY(rectTransform, _hiddenPosY, _hiddenPosY, 0.5f, 0.0f, animCurve);

            // The 0.5 s delay equals the 0.5 passed to the hide animation, so destruction follows
            // that call.
            StartCoroutine(DestroySelf(0.5f));
        }

        public void AutoAssignButtonPressed()
        {
            HeroFormationController cont = FindObjectOfType<HeroFormationController>();
            // With no controller in the scene, the press does nothing.
            if (cont)
            {
                cont.ReadyButtonPressed();
            }
        }

        private IEnumerator DestroySelf(float delay)
        {
            if (delay > 0.0f)
            {
                yield return new WaitForSeconds(delay);
            }

            // This wait runs even when the delay is zero, so destruction always happens at the end
            // of a frame.
            yield return new WaitForEndOfFrame();

            Destroy(gameObject);
        }
    }
}
