/*
 * Defines one difficulty preset as a Unity asset: stat modifiers for enemies and players, the
 * share of max health restored after death, whether enemy dice assignment is visible, and
 * per-rarity drop-rate factors. Values are edited in the Inspector within 0 to 2.5. CreateCopy
 * produces a separate instance that can be changed at runtime, and the two ref helpers apply the
 * preset in place to a caller's health or drop value.
 */
namespace DifficultySetting
{
    using Loot;

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using UnityEngine;

    [Serializable]
    public class Difficulty : ScriptableObject
    {
        /// <summary>
        /// This is the fraction of max health that GetRecoveryHealth gives back, so 0.5 restores
        /// half. The Range attribute only bounds Inspector edits; the setter accepts any value.
        /// </summary>
        [SerializeField, Range(0f, 2.5f)] float _deathRecoveryAmount;

        [SerializeField, Range(0f, 2.5f)] float _enemyArmorStatModifier;
        [SerializeField, Range(0f, 2.5f)] float _enemyHealthStatModifier;
        [SerializeField, Range(0f, 2.5f)] float _enemyMovementStatModifier;

        [SerializeField, Range(0f, 2.5f)] float _playerArmorStatModifier;
        [SerializeField, Range(0f, 2.5f)] float _playerHealthStatModifier;
        [SerializeField, Range(0f, 2.5f)] float _playerMovementStatModifier;

        [SerializeField] bool _seeEnemyDiceAssignment;

        [SerializeField] string _displayName = string.Empty;

        [SerializeField] List<DifficultyDropRateMultiplier> _dropRateMultipliers = new List<DifficultyDropRateMultiplier>();

        [SerializeField] string _name = string.Empty;

        public float DeathRecoveryAmount
        {
            get
            {
                return _deathRecoveryAmount;
            }

            set
            {
                _deathRecoveryAmount = value;
            }
        }

        /// <summary>
        /// Contains the string that is shown to the user.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return _displayName;
            }

            set
            {
                _displayName = value;
            }
        }

        public List<DifficultyDropRateMultiplier> DropRateMultipliers
        {
            get { return _dropRateMultipliers; }
        }

        public float EnemyArmorStatModifier
        {
            get
            {
                return _enemyArmorStatModifier;
            }

            set
            {
                _enemyArmorStatModifier = value;
            }
        }

        public float EnemyHealthStatModifier
        {
            get
            {
                return _enemyHealthStatModifier;
            }

            set
            {
                _enemyHealthStatModifier = value;
            }
        }

        public float EnemyMovementStatModifier
        {
            get
            {
                return _enemyMovementStatModifier;
            }

            set
            {
                _enemyMovementStatModifier = value;
            }
        }

        /// <summary>
        /// This is the string that should never be changed as it is used as an identifier. This is not to be displayed to the player.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }

        public float PlayerArmorStatModifier
        {
            get
            {
                return _playerArmorStatModifier;
            }

            set
            {
                _playerArmorStatModifier = value;
            }
        }

        public float PlayerHealthStatModifier
        {
            get
            {
                return _playerHealthStatModifier;
            }

            set
            {
                _playerHealthStatModifier = value;
            }
        }

        public float PlayerMovementStatModifier
        {
            get
            {
                return _playerMovementStatModifier;
            }

            set
            {
                _playerMovementStatModifier = value;
            }
        }

        public bool SeeEnemyDiceAssignment
        {
            get
            {
                return _seeEnemyDiceAssignment;
            }

            set
            {
                _seeEnemyDiceAssignment = value;
            }
        }

        /// <summary>
        /// Every serialized field of this class is copied by value. The drop-rate list is a new
        /// list, but it holds the same DifficultyDropRateMultiplier objects. Adding or removing
        /// entries on the copy leaves the original alone, while changing a shared entry's
        /// Multiplier affects both. A null original throws ArgumentNullException.
        /// </summary>
        public static Difficulty CreateCopy(Difficulty original)
        {
            if(original == null)
            {
                throw new ArgumentNullException("original", "Can't pass a null value to be copied.");
            }

            Difficulty copy = CreateInstance<Difficulty>();

            copy._deathRecoveryAmount = original._deathRecoveryAmount;
            copy._displayName = original._displayName;
            copy._enemyArmorStatModifier = original._enemyArmorStatModifier;
            copy._enemyHealthStatModifier = original._enemyHealthStatModifier;
            copy._enemyMovementStatModifier = original._enemyMovementStatModifier;
            copy._name = original._name;
            copy._playerArmorStatModifier = original._playerArmorStatModifier;
            copy._playerHealthStatModifier = original._playerHealthStatModifier;
            copy._playerMovementStatModifier = original._playerMovementStatModifier;
            copy._seeEnemyDiceAssignment = original._seeEnemyDiceAssignment;
            copy._dropRateMultipliers = new List<DifficultyDropRateMultiplier>(original._dropRateMultipliers);

            return copy;
        }

        /// <summary>
        /// Acts only when currentHealth is exactly 0; any other value, negatives included, is left
        /// alone. Example: maxHealth 40 with a recovery amount of 0.25 sets currentHealth to 10.
        /// </summary>
        public void GetRecoveryHealth(ref int currentHealth, int maxHealth)
        {
            if(currentHealth != 0)
            {
                return;
            }

            int recoveryAmount = Mathf.RoundToInt(maxHealth * _deathRecoveryAmount);

            // This guarantees at least 1 health on recovery. Example: maxHealth 3 at 0.1 gives
            // 0.3, which rounds to 0 and is lifted to 1.
            if(recoveryAmount < 1)
            {
                recoveryAmount = 1;
            }

            currentHealth = recoveryAmount;
        }

        /// <summary>
        /// Scales value by the factor of the first entry whose rarity matches, or leaves it
        /// unchanged when none match. Example: a value of 0.2 with a matching entry of 1.5 becomes
        /// 0.3. When a rarity has duplicate entries, only the first one counts.
        /// </summary>
        public void RarityMultiplier(ref float value, LootRarity rarity)
        {
            value *= _dropRateMultipliers.All(x => x.Rarity != rarity) ? 1f : _dropRateMultipliers.First(x => x.Rarity == rarity).Multiplier;
        }
    }
}
