using UnityEngine;

namespace SolroRel.SFX
{
    /// <summary>
    /// A sound asset that plays one of its clips, picked at random, as a one-shot on the given audio source.
    /// </summary>
    [CreateAssetMenu(fileName = "New Simple Audio Event", menuName = "GARRALIA/Audio/Simple Audio Event")]
    public class SimpleAudioEvent : AudioEvent
    {
        [SerializeField]
        private AudioClip[] _clips = new AudioClip[0];

        public override void Play(AudioSource source, float volumeMultiplier, bool forcePlay = false)
        {
            // An empty clip array plays nothing.
            if (_clips.Length == 0)
            {
                return;
            }

            // The int overload of Random.Range excludes its max, so any index 0..Length-1 can be
            // picked.
            source.PlayOneShot(_clips[Random.Range(0, _clips.Length)], volumeMultiplier);
        }
    }
}
