using Rewired.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
#if UNITY_5_1 || UNITY_5_2 || UNITY_5_3 || UNITY_5_3_OR_NEWER

namespace Rewired.UI.ControlMapper {
    public interface ICustomSelectable : ICancelHandler {
        event UnityAction CancelEvent; // called when cancel is pressed while on this control

        // Empty button support

        /// <summary>
        /// Empty buttons support: The Sprite used for the control's button background when the button is selected and has no value assigned to it. Leave empty to not highlight the button sprite when empty.
        /// </summary>
        Sprite disabledHighlightedSprite { get; set; }

        /// <summary>
        /// Empty buttons support: The Color used for the control's button background when the button is selected and has no value assigned to it. Leave empty to not highlight the button color when empty.
        /// </summary>
        Color disabledHighlightedColor { get; set; }

        /// <summary>
        /// Empty buttons support: The Animation trigger to send when the control's button is selected and has no value assigned to it. Leave empty to not highlight the button animation trigger when empty.
        /// </summary>
        string disabledHighlightedTrigger { get; set; }

        /// <summary>
        /// Sets this control to auto-use another control for navigation.
        /// </summary>
        bool autoNavUp { get; set; }
        bool autoNavDown { get; set; }
        bool autoNavLeft { get; set; }
        bool autoNavRight { get; set; }
    }
}
#endif
