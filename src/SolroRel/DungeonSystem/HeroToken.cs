using System;

namespace SolroRel.DungeonSystem
{
    /// <summary>
    /// A hero's starting square on an encounter's grid; heroes take the tokens in the order of their index.
    /// </summary>
    [Serializable]
    public class HeroToken
    {
        public GridPoint GridPos;
        public int HeroIndex;
    }
}
