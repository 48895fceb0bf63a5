/*
 * Meta-game screens: none, quest map, hero selection, hero builder and item shop.
 */
namespace GuildHall.Scene
{
    public enum MetaSceneState
    {
        None,
        QuestMap,
        HeroSelection,
        HeroBuilder,
        ItemShop
    }
}
