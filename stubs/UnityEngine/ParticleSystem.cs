// Stand-in for UnityEngine.ParticleSystem: no particles are made; it keeps its start colour and whether it is playing.
// Play and Stop reach the particle systems below it too unless told not to.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        [SerializeField] Color m_StartColor = Color.white;

        public Color startColor { get { return m_StartColor; } set { m_StartColor = value; } }
        public bool isPlaying { get; private set; }

        public void Play() { Play(true); }
        public void Play(bool withChildren) { ForEach(withChildren, system => system.isPlaying = true); }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { ForEach(withChildren, system => system.isPlaying = false); }

        /// <summary>Removes the particles alive; the stand-in has none, and a playing system goes on playing.</summary>
        public void Clear() { Clear(true); }
        public void Clear(bool withChildren) { }

        void ForEach(bool withChildren, System.Action<ParticleSystem> action)
        {
            if (!withChildren) action(this);
            else foreach (var system in GetComponentsInChildren<ParticleSystem>(true)) action(system);
        }
    }
}
