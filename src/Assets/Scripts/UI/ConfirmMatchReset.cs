/*
 * Runs a modal confirm box over a background through static ShowPanel and HidePanel, which act on
 * the one instance that Awake registers and OnDestroy clears. Show fades both canvas groups in,
 * scales the box up from 0.6 and turns input on. Hide animates back over the same 0.3 seconds and
 * uses Invoke to call SetInactive at the end, which disables the images and all input.
 */
using UnityEngine;
using UnityEngine.UI;
using Selvefen.Animation;

namespace SolroRel.UI
{
    public class ConfirmMatchReset : MonoBehaviour
    {

        [Header("Main Components")]
        public Image confirmBox;
        public Image background;

        public CanvasGroup confirmBoxCanvasGroup;
        public CanvasGroup backgroundCanvasGroup;

        bool _active = false;

        private static ConfirmMatchReset _instance = null;

        public static bool Active
        {
            get
            {
                if (!_instance)
                {
                    return false;
                }
                return _instance._active;
            }
        }

        public static void ShowPanel()
        {
            // Active reads false while a fade-out is still running, so the box can be shown again
            // during it.
            if (!_instance || Active)
            {
                return;
            }

            _instance.Show();
        }

        public static void HidePanel()
        {
            if (!_instance)
                return;

            _instance.Hide();
        }

        void Awake()
        {
            _instance = this;

            useGUILayout = false;
        }

        public void Show()
        {
            // Stops a SetInactive left over from Hide from switching the box off just after it is
            // shown again.
            CancelInvoke("SetInactive");
            confirmBox.enabled = true;
            background.enabled = true;

            confirmBoxCanvasGroup.alpha = 0f;
            backgroundCanvasGroup.alpha = 0f;

            Animate.Alpha(confirmBoxCanvasGroup, 1f, 0.3f);
            Animate.Alpha(backgroundCanvasGroup, 1f, 0.3f);

            confirmBox.rectTransform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            Animate.Scale(confirmBox.rectTransform, Vector3.one, 0.3f);

            confirmBoxCanvasGroup.interactable = true;
            confirmBoxCanvasGroup.blocksRaycasts = true;
            backgroundCanvasGroup.blocksRaycasts = true;

            _active = true;
        }

        public void Hide()
        {
            Animate.Alpha(confirmBoxCanvasGroup, 0f, 0.3f);
            Animate.Alpha(backgroundCanvasGroup, 0f, 0.3f);

            Animate.Scale(confirmBox.rectTransform, new Vector3(0.6f, 0.6f, 0.6f), 0.3f);

            // Cleared at once, so Active is false for the whole fade-out.
            _active = false;
            Invoke("SetInactive", 0.3f);
        }

        void SetInactive()
        {
            confirmBox.enabled = false;
            background.enabled = false;

            confirmBoxCanvasGroup.alpha = 0f;
            backgroundCanvasGroup.alpha = 0f;

            confirmBoxCanvasGroup.interactable = false;
            confirmBoxCanvasGroup.blocksRaycasts = false;
            backgroundCanvasGroup.blocksRaycasts = false;
        }


        void OnDestroy()
        {
            _instance = null;
        }
    }
}
