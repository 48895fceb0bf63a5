/*
 * Shows the stack count only when it exceeds one; a count of 0 or 1 hides the text.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.Inventory
{
    public class CountControl : UIBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI _countText;

        public void UpdateCount(int count)
        {
            _countText.gameObject.SetActive(count > 1);
            _countText.text = count + "";
        }
    }
}
