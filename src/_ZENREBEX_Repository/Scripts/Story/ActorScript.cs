/*
 * Drives one story actor's portrait on a UI canvas. Awake resolves which ActorData to show and
 * sets the first sprite, then hides the actor or moves it off-screen according to its entrance
 * flags. OnSlideStart and OnSlideEnd run coroutines that fade and slide the actor in or out and
 * raise OnStateChanged when they finish. ForceShow jumps straight to the final state, and Reset
 * restores the starting one.
 */
using SolroRel.Adventures;
using ReusableScripts.MonoBehaviours;
using System.Collections;
using System.Linq;
using Selvefen.Animation;
using UnityEngine;
using UnityEngine.UI;

namespace SolroRel.Story
{
    public class ActorScript : MonoBehaviour, IStoryElement
    {
        public event StateChanged OnStateChanged;

        /// <summary>
        /// False from the start of an entrance or exit coroutine until its wait ends. ForceShow and
        /// Reset also clear it.
        /// </summary>
        public bool AnimationIsComplete { get { return !_transitioning; } }

        private RectTransform _rectTransform;
        private CanvasGroup _canvasGroup;
        private Image _image;

        private bool _active;
        private bool _transitioning;

        [Header("General Properties")]
        [SerializeField]
        private ActorData _actorData;
        [SerializeField]
        private ActorEmotion _initialEmotion;

        [Header("On Start Behaviour")]
        [SerializeField]
        private bool _fadeIn;
        [SerializeField]
        private bool _enterLeft;
        [SerializeField]
        private bool _enterRight;
        [SerializeField]
        private ActorEmotion _emotion;

        [Header("On End Behaviour")]
        [SerializeField]
        private bool _fadeOut;
        [SerializeField]
        private bool _exitLeft;
        [SerializeField]
        private bool _exitRight;

        /// <summary>
        /// Captured in Awake before Setup moves the actor, so slides and resets return to this
        /// resting position.
        /// </summary>
        private Vector2 _initialAnchoredPos = new Vector2();
        [SerializeField]
        private ActorFacing _initialFacing = ActorFacing.Right;
        [SerializeField]
        private ActorFacing _facing = ActorFacing.Right;

        private void Awake()
        {
            useGUILayout = false;

            _rectTransform = transform as RectTransform;
            _canvasGroup = GetComponent<CanvasGroup>();
            _image = GetComponent<Image>();

            _initialAnchoredPos = _rectTransform.anchoredPosition;

            Setup();
        }

        private void Setup()
        {
            // A contextual actor is replaced by the ActorData of the hero at its index in the
            // available party: index 1 in a three-hero party picks the second hero. For -1 (the
            // default) or an index past the end, it only logs a warning and keeps the contextual
            // asset.
            ContextualPartyMemberActor contextualActor = _actorData as ContextualPartyMemberActor;
            if (contextualActor != null)
            {
                int partyMemberIndex = contextualActor.PartyMemberIndex;
                System.Collections.Generic.List<GameHeroData> availableParty
                    = SingletonMonoBehaviour<AdventureManager>.Instance.GetAvailableHeroParty();
                if (partyMemberIndex < 0 || partyMemberIndex >= availableParty.Count)
                {
                    Debug.LogWarning(string.Format("Warning! ContextualPartyMemberActor party index of {0}"
                        + " is not valid!", partyMemberIndex));
                }
                else
                {
                    _actorData = availableParty[partyMemberIndex].BaseHeroData.ActorData;
                }
            }

            // Set up the initial sprite
            if (_actorData)
            {
                _active = true;
                UpdateActorSprite(_initialEmotion, _initialFacing);
            }
            else
            {
                // Without actor data the object is disabled and _active stays false, so slide
                // calls are ignored. The fade and position setup below still runs.
                gameObject.SetActive(false);
            }

            // Set up the initial fade-in details
            if (_enterLeft || _enterRight)
                _fadeIn = true;

            if (_exitLeft || _exitRight)
                _fadeOut = true;

            // Any entrance or exit slide also turns on the matching fade. An actor that fades in
            // starts fully transparent, and an entrance slide starts 500 units left or right of
            // the resting position.
            if (_fadeIn)
                _canvasGroup.alpha = 0;

            // Set up the initial entrance details
            if (_enterLeft)
                _rectTransform.anchoredPosition = _initialAnchoredPos + new Vector2(-500, 0);
            else if (_enterRight)
                _rectTransform.anchoredPosition = _initialAnchoredPos + new Vector2(500, 0);
        }

        private void UpdateActorSprite(ActorEmotion emotion, ActorFacing facing)
        {
            if (_image == null || _actorData == null)
                return;

            _image.sprite = _actorData.GetEmotionSprite(emotion);

            // Facing left mirrors the same sprite with a negative x scale.
            if (facing == ActorFacing.Right)
                _rectTransform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            else
                _rectTransform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
        }

        public void OnSlideStart(float duration)
        {
            if (!_active)
                return;

            StartCoroutine(AnimateIn(duration));
        }

        /// <summary>
        /// The fade and slide are handed to Animate and run during the wait. The sprite changes to
        /// the target emotion 0.2 s after they end, so a 1 s slide shows it at 1.2 s.
        /// </summary>
        private IEnumerator AnimateIn(float duration)
        {
            _transitioning = true;

            if (_fadeIn)
            {
                _canvasGroup.alpha = 0;
                Animate.Alpha(_canvasGroup, 1, duration);
            }

            if (_enterLeft || _enterRight)
            {
                Animate.AnchoredPosition(_rectTransform, _initialAnchoredPos, duration);
            }

            const float briefDelay = 0.2f; // We have a brief artificial delay before the new image comes in.

            yield return new WaitForSeconds(duration + briefDelay);

            UpdateActorSprite(_emotion, _facing);

            _transitioning = false;

            // Listeners are notified after _transitioning is cleared, so AnimationIsComplete
            // already reads true inside the handler.
            if (OnStateChanged != null)
                OnStateChanged();
        }

        public void OnSlideEnd(float duration)
        {
            if (!_active)
                return;

            StartCoroutine(AnimateOut(duration));
        }

        private IEnumerator AnimateOut(float duration)
        {
            _transitioning = true;

            if (_fadeOut)
            {
                _canvasGroup.alpha = 1;
                Animate.Alpha(_canvasGroup, 0, duration);
            }

            // If both exit flags are set, the left exit is used.
            if (_exitLeft)
            {
                Animate.AnchoredPosition(_rectTransform, _initialAnchoredPos + new Vector2(-500, 0), duration);
            }
            else if (_exitRight)
            {
                Animate.AnchoredPosition(_rectTransform, _initialAnchoredPos + new Vector2(500, 0), duration);
            }

            yield return new WaitForSeconds(duration);

            _transitioning = false;

            if (OnStateChanged != null)
                OnStateChanged();
        }

        public void ForceShow()
        {
            // Running coroutines and Animate tweens are stopped first, or they would keep
            // overwriting the alpha and position set below.
            StopAllCoroutines();

            _transitioning = false;

            Animate.StopAllAnimationsForObject(gameObject);

            _canvasGroup.alpha = 1;
            _rectTransform.anchoredPosition = _initialAnchoredPos;

            UpdateActorSprite(_emotion, _facing);

            if (OnStateChanged != null)
                OnStateChanged();
        }

        /// <summary>
        /// Restores the start-of-slide state even when the actor is inactive. Running coroutines
        /// are not stopped.
        /// </summary>
        public void Reset()
        {
            _transitioning = false;

            UpdateActorSprite(_initialEmotion, _initialFacing);

            if (_fadeIn)
                _canvasGroup.alpha = 0;
            else
                _canvasGroup.alpha = 1;

            // An exit leaves the actor away from its resting position, so it is moved back first.
            // An entrance offset below then takes precedence.
            if (_exitLeft || _exitRight)
                _rectTransform.anchoredPosition = _initialAnchoredPos;

            if (_enterLeft)
                _rectTransform.anchoredPosition = _initialAnchoredPos + new Vector2(-500, 0);
            else if (_enterRight)
                _rectTransform.anchoredPosition = _initialAnchoredPos + new Vector2(500, 0);
        }
    }
}
