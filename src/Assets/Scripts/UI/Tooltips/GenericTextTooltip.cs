using TMPro;
using UnityEngine;

namespace SolroRel.UI
{
    /// <summary>
    /// A tooltip that shows a single line of text, such as an objective's description.
    /// </summary>
    public class GenericTextTooltip : UITooltip
    {
        [SerializeField]
        protected TextMeshProUGUI displayText;

        public void Setup(string text)
        {
            name = "Text Tooltip";
            displayText.text = text;
        }
    }
}
