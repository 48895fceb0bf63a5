/*
 * Maps each weapon type to an animation index. The ten listed kinds map in order from Dagger at 0
 * to Staff at 9. None and any value without a case map to -1.
 */
namespace SolroRel.ItemSystems.Equipment
{
    public static class WeaponTypeExtensions
    {
        public static int AnimationIndex(this WeaponType weaponType)
        {
            switch (weaponType)
            {
                case WeaponType.None:
                    return -1;
                case WeaponType.Dagger:
                    return 0;
                case WeaponType.Axe:
                    return 1;
                case WeaponType.Hammer:
                    return 2;
                case WeaponType.Sword:
                    return 3;
                case WeaponType.Lance:
                    return 4;
                case WeaponType.Greatsword:
                    return 5;
                case WeaponType.Crossbow:
                    return 6;
                case WeaponType.Bow:
                    return 7;
                case WeaponType.Gun:
                    return 8;
                case WeaponType.Staff:
                    return 9;
                // This catches enum values with no case, such as an int cast outside the defined
                // members, and treats them like None.
                default:
                    return -1;
            }
        }
    }
}
