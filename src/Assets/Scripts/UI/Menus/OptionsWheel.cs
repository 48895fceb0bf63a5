/*
 * Abstract base for a wheel-style menu that subclasses populate with items. It holds references to
 * the item root, the highlight element and the item prefab, plus the layout spacing and size and
 * which item was last highlighted. Callers can move the whole wheel with SetPosition.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace SolroRel.UI.Menus
{
    public abstract class OptionsWheel : MenuScript, IMenuScript
    {
        [SerializeField, Header("Base Components")]
        protected RectTransform itemsRoot;
        [SerializeField]
        protected RectTransform highlightElement;
        [SerializeField, Header("Wheel Item Prefab")]
        protected GameObject wheelItemPrefab;

        protected WheelItem lastHighlightedItem;
        protected float iconDistance = 172;
        protected Vector2 iconSize = new Vector2(72, 72);
        /// <summary>
        /// A value of -1 marks that no item has been highlighted yet, since valid item indices
        /// start at 0.
        /// </summary>
        protected int lastHighlightedItemIndex = -1;

        protected OptionsWheel() { }

        protected override void Awake()
        {
            base.Awake();
        }

        public void SetPosition(Vector3 position)
        {
            // Sets the world-space position rather than the anchored position.
            rectTransform.position = position;
        }

        public override void Show()
        {
        }

        public override void Hide()
        {
        }

        public override void SetToNonInteractable()
        {
        }

        public override void CloseAndDestroy()
        {
        }


        public override void GamepadConfirm()
        {
            Debug.Log("Options Wheel Confirm");
        }

        public override void GamepadCancel()
        {
            Debug.Log("Options Wheel Cancel");
        }

        public override void Navigation(NavDir navDir, Vector2 axisInput)
        {
        }
    }

}
