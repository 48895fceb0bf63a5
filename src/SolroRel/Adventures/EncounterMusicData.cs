using UnityEngine;

namespace SolroRel.Adventures
{
    /// <summary>
    /// The music that an encounter plays: a loop for the hero formation, one for the dice phase with its sting, and
    /// the loops that the main phase picks from.
    /// </summary>
    public class EncounterMusicData : ScriptableObject
    {
        public AudioClip FormationPhaseLoop;
        public AudioClip DicePhaseLoop;
        public AudioClip DicePhaseSting;
        public AudioClip[] MainPhaseMusicLoops = new AudioClip[0];
    }
}
