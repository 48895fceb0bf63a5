using UnityEngine;

namespace SolroRel.SFX
{
    //Base class for sound assets that can be played on an AudioSource.
    public abstract class AudioEvent : ScriptableObject
    {
        /// <summary>
        /// Each subclass defines how it plays on source, using volumeMultiplier and forcePlay.
        /// </summary>
        public abstract void Play(AudioSource source, float volumeMultiplier, bool forcePlay = false);
    }
}
