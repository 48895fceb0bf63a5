/*
 * Represents one button on the unit action wheel. Setup fills it from a UnitActionItemData,
 * records its ring slot and index, and fades it either to the ring or to the centre. Its look
 * comes from UpdateState, where unselectable outranks highlighted and highlighted outranks normal,
 * and it is refreshed whenever SetSelectableState or SetHighlighted changes the state. Pointer
 * enter and exit report to the owning UnitActionWheel, which sets the highlight on every ring
 * item, and FadeOut turns off input and destroys the object once the fade has run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Selvefen.Animation;

namespace SolroRel.UI.Menus
{
    public class WheelItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        const float ANIM_DURATION = .3f;

        //Rect Transform
        protected RectTransform rectTransform;

        UnitActionWheel _unitActionWheel;

        protected int itemIndex;
        protected UnitActionItemData data;

        //Wheel Item Components
        [SerializeField, Header("Base Components")]
        protected Image icon;
        [SerializeField]
        protected TMPro.TextMeshProUGUI nameText;
        [SerializeField]
        protected TMPro.TextMeshProUGUI descriptionText;
        [SerializeField]
        protected CanvasGroup canvasGroup;
        [SerializeField]
        protected CanvasGroup infoCanvasGroup;

        [SerializeField, Header("Subitem Element")]
        protected GameObject subitemPrefab;
        [SerializeField]
        protected RectTransform subitemRoot;

        /// <summary>
        /// Per-item copy of the icon material made in Awake, so setting _EffectAmount on one item
        /// leaves others sharing the original material unchanged.
        /// </summary>
        Material _iconMaterial;

        bool _highlighted = false;

        /// <summary>
        /// Guards against repeated enter or exit events for the same pointer state.
        /// </summary>
        bool _mouseOver = false;

        /// <summary>
        /// Stored even when the item starts at the centre, so it can later be faded back to its
        /// ring slot.
        /// </summary>
        Vector3 _ringPosition = new Vector3();

        bool _selectable = true;

        public Vector3 RingPosition { get { return _ringPosition; } }

        public int ItemIndex { get { return itemIndex; } }

        public UnitActionItemData Data { get { return data; } }

        public Image Icon { get { return icon; } }

        public bool IsSelectable { get { return _selectable; } }

        void Awake()
        {
            useGUILayout = false;

            //get rect transform
            rectTransform = GetComponent<RectTransform>();

            //instantiate material
            _iconMaterial = new Material(icon.material);
            icon.material = _iconMaterial;

            // Invisible until FadeIn raises the alpha.
            canvasGroup.alpha = 0;
        }

        public void Setup(UnitActionItemData data, UnitActionWheel unitActionWheel, int itemIndex, Vector3 ringPosition, bool animateToRing)
        {
            this.data = data;
            name = data.Name;

            icon.sprite = data.ItemSprite;
            // With no sprite, the icon Image is disabled.
            icon.enabled = icon.sprite != null;

            nameText.text = data.Name;

            descriptionText.text = data.Description;

            infoCanvasGroup.alpha = 0;

            this._unitActionWheel = unitActionWheel;

            // The centre item receives -1; ring items receive their position in the wheel's list.
            this.itemIndex = itemIndex;

            //create subitems if needed
            if (data.Type == WheelItemType.Subcategory)
            {
                CreateSubItemDots();
            }


            _ringPosition = ringPosition;
            if (animateToRing)
            {
                FadeIn(ringPosition);
            }
            else
            {
                FadeIn(Vector3.zero);
            }

            // Applies the look for the current state right away; SetSelectableState may change it
            // again after Setup.
            UpdateState();
        }

        public void SetSelectableState(bool selectable)
        {
            _selectable = selectable;
            UpdateState();
        }

        /// <summary>
        /// Creates one dot per child, 120 units from this item's centre in that child's direction.
        /// </summary>
        void CreateSubItemDots()
        {
            for (int i = 0; i < data.Children.Count; i++)
            {
                //get angle to use
                float angle = data.Children[i].NavDir.GetAngle();
                
                //get distance from center
                float distFromCenter = 120;

                //calc new position in the circle for new item
                float x = Mathf.Cos(angle * Mathf.Deg2Rad) * distFromCenter;
                float y = Mathf.Sin(angle * Mathf.Deg2Rad) * distFromCenter;

                Vector3 newPosition = new Vector3(x, y);

                GameObject newObj = GameObject.Instantiate(subitemPrefab, newPosition, Quaternion.identity);
                newObj.name = data.Children[i].Name;

                //parent obj under this transform
                RectTransform subItemTransform = newObj.GetComponent<RectTransform>();
                // Instantiate placed the dot at newPosition with no parent; keeping local values
                // leaves it offset by newPosition from subitemRoot.
                subItemTransform.SetParent(subitemRoot, false);
            }
        }

        public void FadeIn(Vector3 targetPos)
        {
            Animate.Alpha(canvasGroup, 1f, ANIM_DURATION);
            Animate.LocalPosition(rectTransform, targetPos, ANIM_DURATION);
            // Input is enabled at once, before the fade-in completes.
            canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;
        }

        public void FadeOut()
        {
            // Input is turned off first so a fading item cannot be hovered or clicked.
            canvasGroup.interactable = false;
            canvasGroup.blocksRaycasts = false;
            Animate.Alpha(canvasGroup, 0f, ANIM_DURATION);
            StartCoroutine(DestroySelf(ANIM_DURATION));
        }

        IEnumerator DestroySelf(float delay)
        {
            yield return new WaitForSeconds(delay);
            // Destroy runs at the end of a frame after the delay.
            yield return new WaitForEndOfFrame();

            Destroy(gameObject);
        }

        void UpdateState()
        {
            // Unselectable takes priority over highlighted.
            if (!IsSelectable)
            {
                SetToInactive();
            }
            else if (_highlighted)
            {
                SetToHighlighted();
            }
            else
            {
                SetToNormal();
            }
        }

        void SetToInactive()
        {
            // A highlighted unselectable item grows only to 1.1, less than the 1.2 of a selectable
            // one, and shows no info.
            if (!_highlighted)
            {
                Animate.Scale(rectTransform, new Vector3(1f, 1f, 1f), 0.2f);
            }
            else
            {
                Animate.Scale(rectTransform, new Vector3(1.1f, 1.1f, 1.1f), 0.2f);
            }
            Animate.Alpha(infoCanvasGroup, 0f, 0.2f);
            // _EffectAmount is 1 for unselectable items and 0 in the other two states.
            _iconMaterial.SetFloat("_EffectAmount", 1);
            icon.color = new Color(1f, 1f, 1f, 0.8f);
        }

        void SetToNormal()
        {
            Animate.Scale(rectTransform, new Vector3(1f, 1f, 1f), 0.2f);
            Animate.Alpha(infoCanvasGroup, 0f, 0.2f);
            _iconMaterial.SetFloat("_EffectAmount", 0);
            icon.color = new Color(1f, 1f, 1f, 1f);
        }

        void SetToHighlighted()
        {
            Animate.Scale(rectTransform, new Vector3(1.2f, 1.2f, 1.2f), 0.2f);
            nameText.enabled = true;
            descriptionText.enabled = true;
            Animate.Alpha(infoCanvasGroup, 1f, 0.2f);
            _iconMaterial.SetFloat("_EffectAmount", 0);
            icon.color = new Color(1f, 1f, 1f, 1f);
        }


        public void SetHighlighted(bool highlight)
        {
            //check if we're already in this state
            if (_highlighted == highlight) return;

            _highlighted = highlight;

            UpdateState();
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (_mouseOver) return;

            // The wheel updates every ring item, so entering this one unhighlights the rest; the
            // centre item's -1 clears them all.
            _mouseOver = true;

            //notify mouse over wheel item
            _unitActionWheel.HighlightItem(ItemIndex);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (!_mouseOver) return;

            // Leaving an item sends -1, clearing whatever is highlighted on the wheel.
            _mouseOver = false;

            //notify mouse off wheel item
            _unitActionWheel.HighlightItem(-1);
        }

        void OnDestroy()
        {
        }
    }
}
