namespace ReusableScripts.CustomAttributes {
    using System;
    using System.Reflection;

    public static class DisplayTextExtensions {
        /// <summary>
        /// The text shown to the player for an enum value: its DisplayText, else its name.
        /// </summary>
        public static string ToDisplay(this Enum value) {
            FieldInfo field = value.GetType().GetField(value.ToString());
            DisplayTextAttribute displayText = field == null ? null : field.GetCustomAttribute<DisplayTextAttribute>();

            return displayText == null ? value.ToString() : displayText.Text;
        }
    }
}
