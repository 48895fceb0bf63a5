/*
 * Item registry pointing at the Armor Items folder under the items Resources directory.
 */
namespace Loot.Armor
{
    public class ArmorItemRegistry : ItemRegistry
    {
        protected override string _assetsFolderPath
        {
            get { return "Assets/_GARRALIA Assets/Data Entry Storage/Items/Resources/Armor Items"; }
        }
    }
}
