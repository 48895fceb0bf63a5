using UnityEngine;

namespace SolroRel.SFX
{
    /// <summary>
    /// The stings and loops that every encounter of the game scene shares.
    /// </summary>
    public class GameSceneMusic : ScriptableObject
    {
        public AudioClip IntroToBattle;
        public AudioClip RoundStart;
        public AudioClip EncounterEndLoop;
        public AudioClip PlayerWinSting;
        public AudioClip PlayerLoseSting;
    }
}
