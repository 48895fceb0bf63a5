
/*
 * Names each menu the game scene can open, with None at 0 for no menu.
 */
namespace SolroRel.UI.Menus
{
    public enum GameSceneMenuID : int
    {
        None = 0,

        ConfirmationPopup = 1,
        UnitActionWheel = 2,
        ConsumableItems = 3,
        ActionConfirmation = 4,
        EncounterEndPopup = 5,
        StoryModuleWrapper = 6
    }
}
