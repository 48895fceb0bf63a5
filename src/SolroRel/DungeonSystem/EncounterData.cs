using System;

namespace SolroRel.DungeonSystem
{
    /// <summary>
    /// What an encounter places on its grid.
    /// </summary>
    [Serializable]
    public class EncounterData
    {
        public EncounterData Clone
        {
            get { return (EncounterData)MemberwiseClone(); }
        }
    }
}
