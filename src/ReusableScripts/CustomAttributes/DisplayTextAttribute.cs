namespace ReusableScripts.CustomAttributes {
    using System;

    /// <summary>
    /// The text shown to the player for an enum value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class DisplayTextAttribute : Attribute {
        public DisplayTextAttribute(string text) {
            Text = text;
        }

        public string Text { get; private set; }
    }
}
