/*
 * Shows a unit's name with a level prefix in a TextMeshPro label, rebuilding the text whenever the
 * unit or one of its equipped items changes. Each Update method stores one value and then calls
 * UpdateTextDisplay, so the calls may come in any order. A player unit's level is the sum of its
 * armor, crystal, weapon and trinket item levels. An enemy unit instead shows its own level and
 * rank. A spawner shows only its name.
 */
using Loot;
using SolroRel.Units;
using TMPro;
using Unit;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnitCard.Display.CenterSection
{
    /// <summary>
    /// ExecuteInEditMode makes OnEnable run in the editor as well, so the label can be set up
    /// outside play mode.
    /// </summary>
    [ExecuteInEditMode]
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class LevelName : UIBehaviour
    {
        private int _armorLevel;
        private int _assignedLevel;
        private int _crystalLevel;
        [SerializeField]
        private bool _displayZeroLevel = true;
        private bool _isEnemy;
        private UnitRank _enemyRank;
        private bool _isSpawner;
        private TextMeshProUGUI _nameText;
        private int _trinketLevel;
        private string _unitName;
        private int _weaponLevel;

        /// <summary>
        /// Example: armor 3, weapon 5 and no crystal or trinket gives 8.
        /// </summary>
        private int _currentLevel
        {
            get { return _armorLevel + _crystalLevel + _weaponLevel + _trinketLevel; }

        }
        protected override void OnEnable()
        {
            base.OnEnable();

            _nameText = GetComponent<TextMeshProUGUI>();
        }

        public void UpdateArmorItem(LootItemData item)
        {
            _armorLevel = (item == null) ? 0 : item.Level;
            UpdateTextDisplay();
        }

        public void UpdateCrystalItem(LootItemData item)
        {
            _crystalLevel = (item == null) ? 0 : item.Level;
            UpdateTextDisplay();
        }

        public void UpdateTrinketItem(LootItemData item)
        {
            _trinketLevel = (item == null) ? 0 : item.Level;
            UpdateTextDisplay();
        }

        public void UpdateUnit(Unit.UnitData unit)
        {
            // With no unit, a fixed placeholder name is shown and all item levels and flags are
            // reset. The enemy level and rank are kept, but they are not shown while _isEnemy is
            // false.
            if (unit == null)
            {
                _unitName = "没有选择单位";
                _armorLevel = 0;
                _crystalLevel = 0;
                _weaponLevel = 0;
                _trinketLevel = 0;
                _isEnemy = false;
                _isSpawner = false;
            }
            else
            {
                _unitName = unit.Name;
                _isEnemy = unit is CharacterData.Enemy.EnemyUnitData;
                _isSpawner = unit is CharacterData.Spawner.SpawnerUnitData;

                // The level and rank are only refreshed for enemies. Other units read neither
                // value.
                if (_isEnemy)
                {
                    _assignedLevel = ((CharacterData.Enemy.EnemyUnitData)unit).Level;
                    _enemyRank = ((CharacterData.Enemy.EnemyUnitData)unit).Rank;
                }
            }

            UpdateTextDisplay();
        }

        public void UpdateWeaponItem(LootItemData item)
        {
            _weaponLevel = (item == null) ? 0 : item.Level;
            UpdateTextDisplay();
        }

        private void UpdateTextDisplay()
        {
            // The Update methods can run before OnEnable has cached the component, so it is
            // fetched here if missing.
            if (_nameText == null)
            {
                _nameText = GetComponent<TextMeshProUGUI>();
            }

            // The checks run in this order: a zero level hidden by _displayZeroLevel, or a
            // spawner, gives the name alone, even for an enemy. Otherwise an enemy with level 4
            // shows "Lvl 4 - " followed by its rank. A player unit with level 8 shows "Lvl 8 - "
            // followed by its name.
            var formattedText = (_displayZeroLevel==false && _currentLevel == 0) || _isSpawner
                                    ? "{1}"
                                    : _isEnemy
                                        ? "Lvl {2} - {3}"
                                        : "Lvl {0} - {1}";

            _nameText.text = string.Format(formattedText, _currentLevel, _unitName, _assignedLevel, _enemyRank);
        }
    }
}
