/*
 * Item registry pointing at the Consumable Items folder under the items Resources directory.
 */
namespace Loot.Consumables
{
    public class ConsumableItemRegistry : ItemRegistry
    {
        protected override string _assetsFolderPath
        {
            get { return "Assets/_GARRALIA Assets/Data Entry Storage/Items/Resources/Consumable Items"; }
        }
    }
}
