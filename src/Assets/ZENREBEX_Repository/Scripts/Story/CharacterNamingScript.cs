using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using ReusableScripts.MonoBehaviours;
using SolroRel.Adventures;
using CharacterData.Hero;

namespace SolroRel.Story
{
    /// <summary>
    /// Functions as the minimal logic necessary to name a character at the name select menu 
    /// </summary>
    public partial class CharacterNamingScript : MonoBehaviour
    {
        /// <summary>
        /// Monobehaviour constructor called before the Awake method 
        /// </summary>
        public CharacterNamingScript()
        {
        }

        #region Inspector Visible Variables
        
        [Header("Hero To Name")]
        [SerializeField]
        private HeroUnitData _heroToName;                                                   //The hero associated with the character data selected
        private GameHeroData _targetCharacter;
        
        [Header("Display Text")]
        [SerializeField]
        private TextMeshProUGUI _displayText;                                               //Contains the output text field, named text
        [SerializeField]
        private Text _placeholderText;                                                      //The placeholder text, i.e. Enter name here 
        [SerializeField]
        private InputField _inputField;                                                     //Input field reference, in order to get the input field text
        
        #endregion
        
        private bool _confirmedName;    //Whether the name has already been confirmed
        private string _lastUsedName = string.Empty; //Name given to the hero when the name is confirmed

        #region Automatic Methods

        /// <summary>
        /// Called before the start method, turns off the legacy GUI layout pass
        /// </summary>
        private void Awake()
        {
            useGUILayout = false;
        }

        /// <summary>
        /// Called before update and after awake, finds the hero to name
        /// and shows its default name as the placeholder
        /// </summary>
        private void Start()
        {
            if (_heroToName != null)
            {
                string uniqueID = _heroToName.Identifier;
                _targetCharacter = ReusableScripts.MonoBehaviours.SingletonMonoBehaviour<AdventureManager>.Instance.AllHeroes.FirstOrDefault(hero => hero.BaseHeroData.Identifier.Equals(uniqueID));
                
                if (_targetCharacter != null)
                {
                    _placeholderText.text = _targetCharacter.DefaultName;
                    NameStringChanged(string.Empty);
                }
                else
                {
                    Debug.LogWarning(string.Format("Warning! Could not find a hero to name matching the class of {0}!", _heroToName.Name));
                }
            }
            else
            {
                Debug.LogWarning("Warning! The hero we are trying to name is null!");
            }
        }

        #endregion

        #region Public/Non-Automated Methods

        /// <summary>
        /// Confirms the name of the character
        /// </summary>
        public void ConfirmCharacterName()
        {
            if (_confirmedName) { return; }
            _confirmedName = true;
            _targetCharacter.SetPlayerGivenName(_lastUsedName);
        }

        #endregion
    }
}
