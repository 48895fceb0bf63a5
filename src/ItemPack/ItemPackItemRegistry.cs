/*
 * Item registry whose asset folder is Item Packs under the items Resources directory.
 */
namespace ItemPack
{
    public class ItemPackItemRegistry : Loot.ItemRegistry
    {
        private ItemPack _firstItemPack;

        protected override string _assetsFolderPath
        {
            get { return "Assets/_GARRALIA Assets/Data Entry Storage/Items/Resources/Item Packs"; }
        }
    }
}
