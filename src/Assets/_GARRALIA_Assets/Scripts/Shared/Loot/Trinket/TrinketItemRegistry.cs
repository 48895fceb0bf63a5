/*
 * Points the item registry at the Resources folder that holds trinket item assets.
 */
namespace Loot.Trinket
{
    public class TrinketItemRegistry : ItemRegistry
    {
        protected override string _assetsFolderPath
        {
            get { return "Assets/_GARRALIA Assets/Data Entry Storage/Items/Resources/Trinket Items"; }
        }
    }
}
