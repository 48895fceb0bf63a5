/*
 * Item registry pointing at the Backpack Items folder under the items Resources directory.
 */
namespace Loot.Backpack
{
    public class BackpackItemRegistry : ItemRegistry
    {
        protected override string _assetsFolderPath
        {
            get { return "Assets/_GARRALIA Assets/Data Entry Storage/Items/Resources/Backpack Items"; }
        }
    }
}
