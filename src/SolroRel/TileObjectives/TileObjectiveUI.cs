/*
 * Shows one on-screen entry for a TileObjective. Setup binds the objective, subscribes
 * UpdateElement to its OnStateChanged event, gives both text fields a private copy of the font
 * material and fades the entry in. From then on, each state change rewrites the texts, starts a
 * glow animation toward the state's colour and resizes the layout. Hovering highlights the entry
 * and the objective while it is Active, and clicking an Active entry asks the objective to focus
 * itself. The pointer handlers use the bound objective without a null check, so Setup has to run
 * first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;
using TMPro;
using Selvefen.Animation;
using System.Collections;
using UnityEngine.EventSystems;

namespace SolroRel.TileObjectives
{
    public class TileObjectiveUI : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
    {
        private TileObjective _tileObjective;

        [SerializeField, Header("UI Elements")]
        protected TextMeshProUGUI idText;

        [SerializeField]
        protected TextMeshProUGUI displayText;

        [SerializeField]
        protected GameObject highlightBox;

        [SerializeField, Header("Canvas Groups")]
        protected CanvasGroup mainCanvasGroup;

        [SerializeField, Header("Layout")]
        private LayoutElement _layoutElement;

        private Material _uiMaterial;
        /// <summary>
        /// Guards against duplicate enter or exit events, so each highlight toggle happens once per
        /// hover.
        /// </summary>
        private bool _mouseOver = false;

        // Use this for initialization
        void Awake()
        {
            useGUILayout = false;
        }

        public void Setup(TileObjective tileObjective)
        {
            _tileObjective = tileObjective;
            _tileObjective.OnStateChanged += UpdateElement;

            // new Material(source) copies the font material, so the dilate and softness changes in
            // AnimateGlowText affect only this entry. Both texts share the one copy.
            _uiMaterial = new Material(idText.fontMaterial);
            _uiMaterial.name = "Tile Objective UI Mat";

            idText.fontMaterial = _uiMaterial;
            displayText.fontMaterial = _uiMaterial;

            UpdateElement();
            FadeIn();
        }

        private void OnEnable()
        {
            // Skips the refresh until Setup has bound an objective.
            if(_tileObjective != null)
            {
                UpdateElement();
            }
        }

        private void FadeIn()
        {
            mainCanvasGroup.alpha = 0;
            Animate.Alpha(mainCanvasGroup, 1, 1);
        }

        public void UpdateElement()
        {
            // DisplayState, not CurrentState, picks the colour and suffix, so a Consul objective
            // that completed is drawn red with the failed suffix.
            var stateToUse = _tileObjective.DisplayState;

            Color targetColor = Color.white;

            if(stateToUse == ObjectiveState.Active)
            {
                targetColor = Color.white;

                // Active and Queued differ only in colour. In both states an optional objective
                // gets a suffix after its name.
                if(_tileObjective.OptionalTag)
                {
                    idText.text = string.Format("{0} (可选)", _tileObjective.ObjectiveName);
                }
                else
                {
                    idText.text = string.Format("{0}", _tileObjective.ObjectiveName);
                }
                displayText.text = _tileObjective.DisplayText;
            }
            else if(stateToUse == ObjectiveState.Queued)
            {
                targetColor = Color.grey;

                if(_tileObjective.OptionalTag)
                {
                    idText.text = string.Format("{0} (可选)", _tileObjective.ObjectiveName);
                }
                else
                {
                    idText.text = string.Format("{0}", _tileObjective.ObjectiveName);
                }
                displayText.text = _tileObjective.DisplayText;
            }
            else if(stateToUse == ObjectiveState.Completed)
            {
                targetColor = Color.green;
                idText.text = string.Format("{0} (完成)", _tileObjective.ObjectiveName);
                displayText.text = _tileObjective.DisplayText;
            }
            else if(stateToUse == ObjectiveState.Failed)
            {
                targetColor = Color.red;
                idText.text = string.Format("{0} (失败)", _tileObjective.ObjectiveName);
                displayText.text = _tileObjective.DisplayText;
            }

            // Stops any glow or resize still running from an earlier update, so two animations
            // never write the same colours at once.
            this.StopAllCoroutines();
            this.StartCoroutine(AnimateGlowText(targetColor, 2f));
            this.StartCoroutine(UpdatePreferredHeight());

            // Leaving Active clears the highlight even with the pointer still over the entry.
            // _mouseOver stays true, so the highlight can return only after the pointer leaves and
            // re-enters.
            if(stateToUse != ObjectiveState.Active)
            {
                highlightBox.SetActive(false);
                _tileObjective.HighlightObjective(false);
            }
        }

        private IEnumerator UpdatePreferredHeight()
        {
            yield return new WaitForSeconds(0.05f);

            // Example: preferred heights of 24 and 40 give 24 + 40 + 11 = 75.
            _layoutElement.preferredHeight = idText.preferredHeight + displayText.preferredHeight + 11f;
        }

        private IEnumerator AnimateGlowText(Color targetColor, float duration)
        {
            var counter = duration;
            var flashColor = new Color(1f, 234f/255f, 54f/255f, 1f);

            idText.color = flashColor;
            displayText.color = flashColor;

            var startingDilate = 1f;
            var targetDilate = 0.1f;

            idText.fontMaterial.SetFloat("_FaceDilate", startingDilate);
            displayText.fontMaterial.SetFloat("_FaceDilate", startingDilate);

            var startingSoftness = 0.5f;
            var targetSoftness = 0f;

            idText.fontMaterial.SetFloat("_OutlineSoftness", startingSoftness);
            displayText.fontMaterial.SetFloat("_OutlineSoftness", startingSoftness);

            // Example with duration 2 and 0.5-second frames: percent goes 0.25, 0.5, 0.75, then
            // 1.0. Counter is now 0, so the loop runs once more at 1.25, which Color.Lerp and
            // Mathf.Lerp clamp to 1, ending exactly on the target values.
            while (counter >= 0f)
            {
                counter -= Time.deltaTime;
                var percent = (duration - counter)/duration;
                idText.color = Color.Lerp(flashColor, targetColor, percent);
                displayText.color = Color.Lerp(flashColor, targetColor, percent);

                idText.fontMaterial.SetFloat("_FaceDilate", Mathf.Lerp(startingDilate, targetDilate, percent));
                displayText.fontMaterial.SetFloat("_FaceDilate", Mathf.Lerp(startingDilate, targetDilate, percent));

                idText.fontMaterial.SetFloat("_OutlineSoftness", Mathf.Lerp(startingSoftness, targetSoftness, percent));
                displayText.fontMaterial.SetFloat("_OutlineSoftness", Mathf.Lerp(startingSoftness, targetSoftness, percent));

                yield return null;
            }            
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if(_mouseOver)
            {
                return;
            }
            
            _mouseOver = true;

            // Checks CurrentState while UpdateElement uses DisplayState. The inversion never
            // changes Active, so both agree on when highlighting is allowed.
            if(_tileObjective.CurrentState == ObjectiveState.Active)
            {
                highlightBox.SetActive(true);
                _tileObjective.HighlightObjective(true);
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if(!_mouseOver)
            {
                return;
            }

            _mouseOver = false;
            highlightBox.SetActive(false);
            _tileObjective.HighlightObjective(false);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Clicks on Queued, Completed or Failed entries are ignored.
            if(_tileObjective.CurrentState == ObjectiveState.Active)
            {
                _tileObjective.ObjectiveUIClicked();
            }
        }
    }
}
