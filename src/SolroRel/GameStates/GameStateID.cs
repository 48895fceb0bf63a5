
/*
 * Orders game states from encounter start, through the round phases, to encounter end. None is 9,
 * so default(GameStateID) is EncounterStart.
 */
namespace SolroRel.GameStates
{
    public enum GameStateID : int
    {
        EncounterStart = 0,
        HeroFormationSetup = 1,
        
        RoundStart = 2,
        SetupPhase = 3,
        PrimaryActionPhase = 4,
        SecondaryActionPhase = 5,
        RoundReset = 6,
        RoundEnd = 7,
        
        EncounterEnd = 8,
        
        None = 9
    }
}
