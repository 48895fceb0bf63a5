using System.Collections;

using UnityEngine;

using ReusableScripts.MonoBehaviours;

using Loot;

namespace SolroRel.UI.LootUI
{
    /// <summary>
    /// Slides the loot panel in, adds a row per drop, and flies an icon from the drop's screen
    /// point to that row.
    /// </summary>
    public class LootDropUI : MonoBehaviour
    {
        [SerializeField]
        private RectTransform _lootUIItemRoot;
        [SerializeField]
        private GameObject _lootUIItemPrefab;

        private const float PANEL_DISPLAY_DURATION = 3.2f; 
        private bool _panelIsActive = false;
        private float _panelDisplayCounter;

        private void Awake()
        {
            useGUILayout = false;
        }

        public void ShowPanel()
        {
            // Every call restarts the 3.2 s countdown, so back-to-back drops keep the panel open.
            // Only the first call starts the hide coroutine.
            _panelDisplayCounter = PANEL_DISPLAY_DURATION;

            if(_panelIsActive) {return;}

            _panelIsActive = true;

            // The panel root sits at x 0 when shown and x 100 when hidden.
            Selvefen.Animation.Animate.AnchoredPosition(_lootUIItemRoot, new Vector3(0, 250, 0), 0.3f, 0);

            StartCoroutine(HidePanelWhenCounterStops());
        }

        private void HidePanel()
        {
            if(!_panelIsActive) {return;}

            _panelIsActive = false;

            Selvefen.Animation.Animate.AnchoredPosition(_lootUIItemRoot, new Vector3(100, 250, 0), 0.24f, 0);
        }

        private IEnumerator HidePanelWhenCounterStops()
        {
            while(_panelDisplayCounter > 0)
            {
                _panelDisplayCounter -= Time.deltaTime;
                yield return null;
            }
            HidePanel();
        }

        public void CreateUIForDroppedItem(ILoot lootItem, Vector3 worldPosition)
        {
            GameObject lootItemObj = Instantiate(_lootUIItemPrefab, Vector3.zero, Quaternion.identity);

            RectTransform rectTransform = lootItemObj.GetComponent<RectTransform>();
            LootDropUIItem lootDropUIItem = lootItemObj.GetComponent<LootDropUIItem>();

            // Grab the LootDropUIItem and set its content.
            lootDropUIItem.Setup(lootItem);
            lootDropUIItem.AddLayoutElementComponent();

            // With Loot Drop UI Item set up, now do some basic settings to its RectTransform.
            rectTransform.SetParent(_lootUIItemRoot, false);
            // The row stays invisible at scale zero until the flying icon reaches it and sets
            // scale one.
            rectTransform.localScale = Vector3.zero;

            // Now that we have an "in-world" version of our loot, create a new loot item in the LootPanelUI which will get sent 
            // Back to the Inventory Item Root.
            StartCoroutine(CreatedAnimatedIcon(lootItem, worldPosition, rectTransform));
        }

        private IEnumerator CreatedAnimatedIcon(ILoot lootItem, Vector3 worldPosition, RectTransform targetTransform)
        {
            Vector3 screenPos = Camera.main.WorldToScreenPoint(worldPosition);

            // Create the loot item and initialize it at the proper screen position.
            GameObject animObj = Instantiate(_lootUIItemPrefab, Vector3.zero, Quaternion.identity);
            RectTransform animRectTransform = animObj.GetComponent<RectTransform>();

            // Parenting to the root's parent keeps the flying icon from being a child among the
            // rows.
            animRectTransform.SetParent(_lootUIItemRoot.parent, false);
            animRectTransform.position = screenPos;

            LootDropUIItem script = animObj.GetComponent<LootDropUIItem>();
            script.Setup(lootItem);

            animRectTransform.localScale = Vector3.zero;
            Selvefen.Animation.Animate.Scale(animRectTransform, Vector3.one, 0.2f, 0, null);

            yield return new WaitForSeconds(0.14f);

            // Now, move the loot item to the proper place in the InventoryItems Root.
            Selvefen.Animation.Animate.Position(animRectTransform, targetTransform.position, 0.4f, 0);

            // After the animation is done playing, we can safetly destroy the visual element of our loot pickup.
            yield return new WaitForSeconds(0.4f); // Wait time should align with the transition time.
            animObj.SetActive(false);

            targetTransform.localScale = Vector3.one;

            Destroy(animObj);
        }
    }
}
