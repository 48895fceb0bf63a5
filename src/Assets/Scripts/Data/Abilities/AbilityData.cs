using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CharacterData.AbilityComponent;
using SolroRel;
using SolroRel.Abilities;
using UnityEngine;

namespace CharacterData.Ability
{
    /// <summary>
    /// An ability as authored: what it needs to be cast, when it triggers and the components it resolves.
    /// </summary>
    public class AbilityData : ScriptableObject, IAbilityData
    {
        [SerializeField]
        private string _name;
        [SerializeField]
        private string _description;
        [SerializeField]
        private Sprite _icon;
        [SerializeField]
        private ActionDiceFace _castingRequirement;
        [SerializeField]
        private AbilityTriggerType _triggerType;
        [SerializeField]
        private List<AbilityComponentData> _abilityComponents = new List<AbilityComponentData>();

        public ReadOnlyCollection<IAbilityComponentData> AbilityComponents
        {
            get { return _abilityComponents.Cast<IAbilityComponentData>().ToList().AsReadOnly(); }
        }

        public ActionDiceFace CastingRequirement
        {
            get { return _castingRequirement; }
        }

        public string Description
        {
            get { return _description; }
        }

        public Sprite Icon
        {
            get { return _icon; }
        }

        public string Name
        {
            get { return _name; }
        }

        public AbilityTriggerType TriggerType
        {
            get { return _triggerType; }
        }

        /// <summary>
        /// An ability with no casting requirement can always be cast; otherwise the die face must match it.
        /// </summary>
        public bool IsCastable(ActionDiceFace dieFace)
        {
            return _castingRequirement == ActionDiceFace.None || _castingRequirement == dieFace;
        }
    }
}
