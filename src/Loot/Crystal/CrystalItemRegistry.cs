/*
 * Item registry pointing at the Crystal Items folder under the items Resources directory.
 */
namespace Loot.Crystal
{
    public class CrystalItemRegistry : ItemRegistry
    {
        protected override string _assetsFolderPath
        {
            get { return "Assets/_GARRALIA Assets/Data Entry Storage/Items/Resources/Crystal Items"; }
        }
    }
}
