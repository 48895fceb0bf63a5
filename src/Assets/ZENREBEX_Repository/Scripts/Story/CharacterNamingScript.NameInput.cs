namespace SolroRel.Story
{
    /// <summary>
    /// The name select menu's input: keeps the name typed so far, which the confirm gives the hero
    /// </summary>
    public partial class CharacterNamingScript
    {
        #region Public/Non-Automated Methods

        /// <summary>
        /// Called when the input field's text changes; an empty name falls back to the hero's default name
        /// </summary>
        /// <param name="newName">The text of the input field</param>
        public void NameStringChanged(string newName)
        {
            if (_confirmedName || _targetCharacter == null) { return; }

            string trimmedName = newName.Trim();
            _lastUsedName = trimmedName.Length > 0 ? trimmedName : _targetCharacter.DefaultName;
            _displayText.text = _lastUsedName;
        }

        #endregion
    }
}
