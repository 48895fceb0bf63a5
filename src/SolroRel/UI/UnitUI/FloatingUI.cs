/*
 * Base class for panels that float over units: it turns each panel to the camera's rotation,
 * queues floating texts so they start 0.2 s apart, lays out armor and block icons in a pooled
 * two-row grid, and fades the panel in or out. Subclasses supply UpdateState, which reads
 * MouseOver, Selected, ForcedHighlight and HighlightCounter; the event handlers here set those
 * values and then call it. Update counts the highlight timer down and drives the text queue each
 * frame, and DestroySelf undoes the camera subscription before removing the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Selvefen.Animation;

using SolroRel.Units;
using SolroRel.FloatingTextSystem;
using SolroRel.CameraSystem;

namespace SolroRel.UI.UnitUI
{
    public abstract class FloatingUI : MonoBehaviour, IFloatingTextHost
    {
        /// <summary>
        /// Seconds a focus or selection keeps the panel highlighted.
        /// </summary>
        protected const float HIGHLIGHT_DURATION = 3f;
        /// <summary>
        /// Minimum highlight time, in seconds, left after each floating text starts.
        /// </summary>
        protected const float FLOATING_TEXT_DURATION = 2f;
        /// <summary>
        /// Gap between starting queued texts; also reused as the fade-in time in SetToHighlighted.
        /// </summary>
        private const float DELAY_BETWEEN_TEXT = 0.2f;

        protected bool showDiceAssignment;

        [Header("UI Elements")]
        [SerializeField]
        protected RectTransform iconsRoot = default;
        [SerializeField]
        protected TextMeshProUGUI nameText = default;
        [SerializeField]
        protected TextMeshProUGUI healthText = default;
        [SerializeField]
        protected Image heartFill = default;
        [SerializeField]
        protected CanvasGroup canvasGroup = default;

        [Header("Prefabs")]
        [SerializeField]
        protected GameObject UIIconPrefab = default;

        [Header("Sprites")]
        [SerializeField]
        protected Sprite armorSprite = default;
        [SerializeField]
        protected Sprite armorEmptySprite = default;
        [SerializeField]
        protected Sprite blockSprite = default;

        [Header("Action Dice Icon")]
        [SerializeField]
        protected Image actionDiceIcon = default;

        /// <summary>
        /// Icon images only ever grow in number; UpdateIcons disables the ones it doesn't need.
        /// </summary>
        private List<Image> _iconPool = new List<Image>();
        private List<FloatingText> _floatingTextQueue = new List<FloatingText>();
        
        private bool _mouseOver;
        private bool _forcedHighlight;
        private bool _selected;
        private float _highlightCounter;
        private float _floatingTextCounter;

        public bool MouseOver { get { return _mouseOver; } }
        public bool ForcedHighlight { get { return _forcedHighlight; } }
        public bool Selected { get { return _selected; } }
        public float HighlightCounter { get { return _highlightCounter; } }

        protected virtual void Awake()
        {
            useGUILayout = false;
            SimpleCameraControls.OnCameraMoved += CameraHasMoved;
            SimpleCameraControls.ForceCameraUpdate();
            // Panels start invisible; UpdateState decides whether they fade in.
            canvasGroup.alpha = 0f;
        }

        protected void Update()
        {
            if (_highlightCounter > 0f)
            {
                _highlightCounter -= Time.deltaTime;

                // UpdateState runs once, on the frame the timer crosses zero, so the subclass can
                // fade the panel out.
                if (_highlightCounter <= 0f)
                {
                    UpdateState();
                }
            }

            RunFloatingTextQueue();
        }

        protected void CameraHasMoved(Transform cameraTransform)
        {
            if (cameraTransform)
            {
                // Copying the camera's rotation keeps the panel facing the same way as the camera.
                transform.rotation = cameraTransform.rotation;
            }
        }

        protected abstract void UpdateState();

        ///////////////////////////////////
        // Floating Text Queue
        ///////////////////////////////////

        public void AddTextToQueue(FloatingText floatingText)
        {
            floatingText.SetParent(iconsRoot, new Vector3(0f, 48f, 0f));

            // Every text still waiting in the queue moves up 48 units, so the newest sits lowest
            // at y 48 and older ones stack above it; a third text puts the first at 144.
            if (_floatingTextQueue.Count > 0)
            {
                for (int i = 0; i < _floatingTextQueue.Count; i++)
                {
                    if (!_floatingTextQueue[i].Moving)
                    {
                        _floatingTextQueue[i].Bump(48f);
                    }
                }
            }

            _floatingTextQueue.Add(floatingText);
        }

        private void RunFloatingTextQueue()
        {
            if (_floatingTextQueue.Count > 0)
            {
                // The counter only runs while texts wait; after the last one starts it stays at
                // 0.2, so a text added later waits 0.2 s, while the first text ever starts on the
                // next frame.
                _floatingTextCounter -= Time.deltaTime;

                if (_floatingTextCounter <= 0f)
                {
                    _floatingTextQueue[0].Activate();
                    _floatingTextQueue.RemoveAt(0);
                    _floatingTextCounter = DELAY_BETWEEN_TEXT;

                    // Raising, never lowering, the timer keeps the panel visible for at least 2 s
                    // after each text starts.
                    if (_highlightCounter < FLOATING_TEXT_DURATION)
                    {
                        _highlightCounter = FLOATING_TEXT_DURATION;
                    }
                }
            }
        }

        ///////////////////////////////////
        // Update Icons
        ///////////////////////////////////

        protected void UpdateIcons(int health, int healthMax, float healthPercent, int armor, int armorMax, int block)
        {
            // Example: armorMax 3, armor 2, block 2 gives darkArmor 1 and total 5 plus 1 for the
            // odd count; sprites become armor, armor, empty, gap, block, block, so block starts on
            // a fresh column.
            int darkArmor = armorMax - armor;
            int total = armorMax + block;
            bool firstInRow = armorMax % 2 == 0;

            if (!firstInRow)
            {
                total++;
            }

            healthText.text = health.ToString();
            // The fill shows the missing share of health: 75% health fills a quarter of the heart.
            heartFill.fillAmount = 1f - healthPercent;

            while (_iconPool.Count < total)
            {
                Image image = CreateImage(_iconPool.Count);
                _iconPool.Add(image);
            }

            List<Sprite> sprites = new List<Sprite>();

            for (int i = 0; i < armor; i++)
            {
                sprites.Add(armorSprite);
            }

            for (int i = 0; i < darkArmor; i++)
            {
                sprites.Add(armorEmptySprite);
            }

            if (!firstInRow)
            {
                sprites.Add(null);
            }

            for (int i = 0; i < block; i++)
            {
                sprites.Add(blockSprite);
            }

            for (int i = 0; i < _iconPool.Count; i++)
            {
                // Gap entries and slots past the sprite list are disabled, which also hides pool
                // images left over from an earlier, longer layout.
                if (i < sprites.Count && _iconPool[i] != null && sprites[i] != null)
                {
                    _iconPool[i].sprite = sprites[i];
                    _iconPool[i].enabled = true;
                }
                else
                {
                    _iconPool[i].enabled = false;
                }
            }
        }

        protected void UpdateDiceIcon(ActionDiceFace diceFace)
        {
            if (showDiceAssignment && diceFace != ActionDiceFace.None)
            {
                actionDiceIcon.sprite = IconManager.GetSprite(diceFace);
                actionDiceIcon.enabled = true;
            }
            else
            {
                actionDiceIcon.sprite = null;
                actionDiceIcon.enabled = false;
            }
        }

        ///////////////////////////////////
        // Appearance Changes
        ///////////////////////////////////

        protected void SetToFaded()
        {
            Animate.Alpha(canvasGroup, 0f, 0.4f, 0f);
        }

        protected void SetToHighlighted()
        {
            Animate.Alpha(canvasGroup, 1f, DELAY_BETWEEN_TEXT, 0f);
        }

        ///////////////////////////////////
        // Delegates
        ///////////////////////////////////

        protected void OnMouseOverUnit(bool mouseOver)
        {
            _mouseOver = mouseOver;
            UpdateState();
        }

        protected void OnUnitFocused(bool focused)
        {
            // Focus restarts the 3 s timer whatever value is passed.
            _highlightCounter = HIGHLIGHT_DURATION;
            UpdateState();
        }

        protected void OnSelectedUnit(bool selected)
        {
            _selected = selected;

            // Only selecting restarts the timer; deselecting leaves it running.
            if (selected)
            {
                _highlightCounter = HIGHLIGHT_DURATION;
            }

            UpdateState();
        }

        ///////////////////////////////////
        // Forced Highlight
        ///////////////////////////////////

        public void ForceHighlight(bool forcedHighlight)
        {
            _forcedHighlight = forcedHighlight;
            UpdateState();
        }

        ///////////////////////////////////
        // Helper Methods
        ///////////////////////////////////

        protected Image CreateImage(int index)
        {
            GameObject image = Instantiate(UIIconPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            RectTransform rect = image.GetComponent<RectTransform>();
            rect.SetParent(iconsRoot, false);
            
            // Even indices take the upper slot at (48, -5) and odd ones the lower at (34, -30);
            // each pair shifts 30 units right, so index 3 lands at (64, -30).
            bool firstInRow = index % 2 == 0;
            int row = index / 2;

            Vector3 startPosition = new Vector3();
            Vector3 padding = new Vector3();

            rect.sizeDelta = new Vector2(28f, 28f);

            if (firstInRow)
            {
                startPosition = new Vector3(48f, -5f, 0f);
            }
            else
            {
                startPosition = new Vector3(34f, -30f, 0f);
            }

            padding = startPosition + new Vector3(row * 30f, 0f, 0f);

            rect.localPosition = padding;

            return image.GetComponent<Image>();
        }

        protected void DestroySelf()
        {
            // The camera event is static, so the handler must be removed before destruction or it
            // would still be called on the destroyed panel.
            SimpleCameraControls.OnCameraMoved -= CameraHasMoved;
            FloatingUIController.RemoveDeadUI(this);
            Destroy(gameObject);
        }
    }
}
