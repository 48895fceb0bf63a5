using UnityEngine;

namespace SolroRel.Adventures
{
    /// <summary>
    /// The music that an encounter plays.
    /// </summary>
    public class EncounterMusicData : ScriptableObject
    {
    }
}
