using ReusableScripts.CustomAttributes;

namespace SolroRel.Abilities
{
    public enum SpawnLocationRequirement
    {
        // Places spawn as close to user as possible (starting in front of them)
        Strick,

        // Places spawn on the users square (if it is empty)
        CenterStrick,

        // Force spawn location to nearest valid square
        Nearest,

        // Forcefully target a unit in one of the spawn locations
        Force,
    }
}
