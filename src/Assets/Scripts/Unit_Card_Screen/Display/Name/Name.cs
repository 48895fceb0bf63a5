/*
 * Writes a unit's display name into the TextMeshPro text on the same object. For a hero unit it
 * prefers the hero list entry whose UniqueIdentifier matches the unit's Identifier.
 */
using System.Linq;
using CharacterData.Hero;
using DataStorage.Heroes;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnitCard.Display.Name
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class Name : UIBehaviour
    {
        private TextMeshProUGUI _nameText;

        protected override void OnEnable()
        {
            base.OnEnable();

            _nameText = GetComponent<TextMeshProUGUI>();
        }

        public void UpdateName(Unit.UnitData unit)
        {
            if (_nameText == null)
            {
                _nameText = GetComponent<TextMeshProUGUI>();
            }

            // A hero with no match in the list falls back to its own Name; otherwise the first
            // matching entry's Name is used. A null unit fails this type test and takes the else
            // branch.
            if (unit is HeroUnitData)
            {
                if (HeroList.Instance.Heroes.All(x => x.UniqueIdentifier != unit.Identifier))
                {
                    _nameText.text = unit.Name;
                }
                else
                {
                    _nameText.text = HeroList.Instance.Heroes.First(x => x.UniqueIdentifier == unit.Identifier).Name;
                }
            }
            else
            {
                // A null unit gets a fixed placeholder string.
                _nameText.text = unit == null ? "没有选择单位" : unit.Name;
            }
        }
    }
}
