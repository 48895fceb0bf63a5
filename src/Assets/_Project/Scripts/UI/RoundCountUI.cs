/*
 * Shows the round number in a persistent label and a splash. The display is driven by
 * GameController.OnRoundStart while the component is enabled. Each round start writes the count
 * into both labels and resets the splash to transparent and half scale. A coroutine then animates
 * the splash in, holds it, fades it and deactivates it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;

namespace SolroRel.UI
{
    public class RoundCountUI : MonoBehaviour
    {
        [Header("UI Elements")]
        [SerializeField] private TextMeshProUGUI _persistentRoundCount;
        [SerializeField] private TextMeshProUGUI _splashRoundCount;
        [SerializeField] private RectTransform _splashRectTransform;
        [SerializeField] private CanvasGroup _splashCanvasGroup;

        [Header("UI Elements")]
        [SerializeField] private AnimationCurve animCurve;

        private void Awake()
        {
            useGUILayout = false;
        }

        private void OnEnable()
        {
            // Removing the handler in OnDisable keeps the static event from calling this component
            // while it is disabled.
            GameController.OnRoundStart += BeganNewRound;
        }

        private void OnDisable()
        {
            GameController.OnRoundStart -= BeganNewRound;
        }

        private void BeganNewRound()
        {
            _persistentRoundCount.text = string.Format("第{0}回合", GameController.Instance.RoundCount);
            _splashRoundCount.text     = string.Format("第{0}回合", GameController.Instance.RoundCount);

            // Resetting alpha and scale before the coroutine makes every splash start from the
            // same state.
            _splashRectTransform.gameObject.SetActive(true);
            _splashCanvasGroup.alpha = 0.0f;
            _splashRectTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            StartCoroutine(AnimateRoundSplash());
        }

        private IEnumerator AnimateRoundSplash()
        {
            Selvefen.Animation.Animate.Alpha(_splashCanvasGroup, 1.0f, 0.4f, 0.0f);
            Selvefen.Animation.Animate.Scale(_splashRectTransform, Vector3.one, 0.4f, 0.0f, animCurve);

            // This 1.4 s starts with the intro animation calls, not after them.
            yield return new WaitForSeconds(1.4f);

            Selvefen.Animation.Animate.Alpha(_splashCanvasGroup, 0.0f, 1.0f, 0.0f);

            // Waiting before deactivating lets the fade started above run first.
            yield return new WaitForSeconds(1.0f);

            _splashRectTransform.gameObject.SetActive(false);
        }
    }
}
