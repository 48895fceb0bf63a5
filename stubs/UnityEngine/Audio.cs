// Stand-in for Unity's audio: a clip is a blank placeholder, and an AudioSource keeps its clip, volume and playing flag,
// and the last one-shot it played with its volume (not Unity's API: what the start's show prints in place of the sound).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] bool m_Loop;
        [SerializeField] bool m_PlayOnAwake = true;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = m_Clip != null; }
        public void Stop() { isPlaying = false; }
        public AudioClip lastOneShot { get; private set; }
        public float lastOneShotVolume { get; private set; }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            lastOneShot = clip;
            lastOneShotVolume = volumeScale * m_Volume;
        }
    }
}
