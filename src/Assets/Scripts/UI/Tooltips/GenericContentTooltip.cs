using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace SolroRel.UI
{
    /// <summary>
    /// A tooltip with an icon, a title and a description: abilities, dice faces, status and tile effects,
    /// consumables and turn order tokens.
    /// </summary>
    public class GenericContentTooltip : UITooltip
    {
        [SerializeField]
        protected Image icon;
        [SerializeField]
        protected TextMeshProUGUI titleText;
        [SerializeField]
        protected TextMeshProUGUI descriptionText;

        public void Setup(Sprite iconSprite, string title, string description)
        {
            name = string.Format("Tooltip - {0}", title);

            icon.sprite = iconSprite;
            icon.enabled = iconSprite != null;

            titleText.text = title;
            descriptionText.text = description;
        }
    }
}
