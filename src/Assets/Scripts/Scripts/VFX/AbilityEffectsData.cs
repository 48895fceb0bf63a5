using UnityEngine;

namespace SolroRel.VFX
{
    /// <summary>
    /// The visual and sound effects of an ability component: what appears where it is cast and where it lands, the
    /// projectile between, the sounds of a hit, and the timing of it all.
    /// </summary>
    public class AbilityEffectsData : ScriptableObject
    {
        public GameObject CastingParticleEffectPrefab;
        public Vector3 CastingOffset;
        public GameObject ProjectilePrefab;
        public GameObject LandingParticleEffectPrefab;
        public Vector3 LandingOffset;
        public float DelayUnitCast;
        public float DelayUnitLand;
        public float TotalDuration;
        public AudioClip OnCastSoundEffect;
        public AudioClip OnLandSoundEffect;
        public AudioClip HitBlock;
        public AudioClip HitArmor;
        public AudioClip HitWound;
    }
}
