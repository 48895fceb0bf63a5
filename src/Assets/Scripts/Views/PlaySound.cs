using GuildHall.Scene;
using ReusableScripts.MonoBehaviours;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.SoundManager
{
    public class PlaySound : UIBehaviour
    {
        [SerializeField]
        private AudioClip _soundClip;
        /// <summary>
        /// Sets the Sound Clip for a SoundProvider to play
        /// </summary>
        public AudioClip SoundClip
        {
            get { return _soundClip; }
            set { _soundClip = value; }
        }


        /// <summary>
        /// Plays the sound clip in the sound provider
        /// </summary>
        public void Play()
        {
            if (_soundClip == null)
            {
                Debug.LogError("There was no sound clip associated!");
                return;
            }

            AutoGeneratingSingletonMonoBehaviour<GuildHall.SoundManager.SoundManager>.Instance.PlaySound(_soundClip);
        }
    }
}
