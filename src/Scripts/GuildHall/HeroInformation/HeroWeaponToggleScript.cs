namespace GuildHall.HeroInformation {
    using SolroRel.ItemSystems.Equipment;

    using UnityEngine;

    /// <summary>
    /// Marks a weapon model on a hero's model: it is shown while the hero holds a weapon of its type.
    /// </summary>
    public class HeroWeaponToggleScript : MonoBehaviour {
        [SerializeField]
        private WeaponType _weaponType;

        public WeaponType WeaponType {
            get { return _weaponType; }
        }
    }
}
