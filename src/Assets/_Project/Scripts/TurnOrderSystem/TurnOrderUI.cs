/*
 * Builds the turn order bar and points at the current turn. Setup creates one icon per token from
 * the prefab under the icon root, spaced along x, and hands each token its icon; icon indices
 * match queue indices, which MoveIndicator and SetDiceIcon rely on. The static methods go through
 * the instance set in Awake, so this component must have awoken before they are called. Each
 * rebuild destroys the old icons and hides the indicator.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolroRel.TurnOrderSystem
{
    /// <summary>
    /// The turn order bar on the game screen: one icon per turn order token, in turn order, with an indicator over the
    /// current turn and the dice icon assigned to each turn.
    /// </summary>
    public class TurnOrderUI : MonoBehaviour
    {
        /// <summary>
        /// Set by the most recent Awake and cleared in OnDestroy.
        /// </summary>
        private static TurnOrderUI _instance = null;
        public static TurnOrderUI Instance { get { return _instance; } }

        [Header("Icons")]
        [SerializeField]
        private GameObject _iconPrefab;
        [SerializeField]
        private RectTransform _iconRoot;
        [SerializeField]
        private Vector2 _iconSize = new Vector2(64f, 64f);
        [SerializeField]
        private float _iconSpacing = 72f;

        [Header("Indicator")]
        [SerializeField]
        private RectTransform _indicator;

        private List<TurnOrderUIIcon> _icons = new List<TurnOrderUIIcon>();

        private void Awake()
        {
            _instance = this;
            useGUILayout = false;
        }

        public static void Setup(List<TurnOrderToken> turnQueue)
        {
            // With no awoken instance this throws a NullReferenceException.
            _instance.CreateIcons(turnQueue);
        }

        public static void ShowTurnOrderIndicator(int turnIndex)
        {
            _instance.MoveIndicator(turnIndex);
        }

        private void CreateIcons(List<TurnOrderToken> turnQueue)
        {
            ClearIcons();

            for (int i = 0; i < turnQueue.Count; i++)
            {
                GameObject iconGO = Instantiate(_iconPrefab, Vector3.zero, Quaternion.identity);
                // Passing false keeps the icon's local transform relative to the root, so
                // SetPosition places it within the bar.
                iconGO.transform.SetParent(_iconRoot, false);

                TurnOrderUIIcon icon = iconGO.GetComponent<TurnOrderUIIcon>();
                icon.Setup(turnQueue[i]);
                icon.SetSize(_iconSize);
                // Icon i sits at i times the spacing: with the default 72, the third token (i = 2)
                // is at x = 144.
                icon.SetPosition(i * _iconSpacing, 0f);

                turnQueue[i].SetUIIcon(icon);
                _icons.Add(icon);
            }

            // Right after a rebuild no turn is current, so -1 hides the indicator.
            MoveIndicator(-1);
        }

        private void ClearIcons()
        {
            for (int i = 0; i < _icons.Count; i++)
            {
                Destroy(_icons[i].gameObject);
            }
            // Destroy takes effect at the end of the frame, but the list is emptied at once, so no
            // stale icon is reachable.
            _icons.Clear();
        }

        private void MoveIndicator(int turnIndex)
        {
            // An index outside the icons, e.g. -1 or one equal to the count, hides the indicator
            // instead of throwing.
            if (turnIndex < 0 || turnIndex >= _icons.Count)
            {
                _indicator.gameObject.SetActive(false);
                return;
            }

            _indicator.gameObject.SetActive(true);
            _indicator.position = _icons[turnIndex].GetWorldPosition();
        }

        public void SetDiceIcon(int turnIndex, Sprite diceSprite)
        {
            // Out-of-range indices are ignored.
            if (turnIndex < 0 || turnIndex >= _icons.Count)
            {
                return;
            }

            _icons[turnIndex].ShowDiceIcon(diceSprite);
        }

        public void HideAllDiceIcons()
        {
            for (int i = 0; i < _icons.Count; i++)
            {
                _icons[i].HideDiceIcon();
            }
        }

        private void OnDestroy()
        {
            _instance = null;
        }
    }
}
