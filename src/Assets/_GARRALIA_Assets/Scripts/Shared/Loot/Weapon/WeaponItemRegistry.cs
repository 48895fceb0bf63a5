/*
 * Points the item registry at the Resources folder that holds weapon item assets.
 */
namespace Loot.Weapon
{
    public class WeaponItemRegistry : ItemRegistry
    {
        protected override string _assetsFolderPath
        {
            get { return "Assets/_GARRALIA Assets/Data Entry Storage/Items/Resources/Weapon Items"; }
        }
    }
}
