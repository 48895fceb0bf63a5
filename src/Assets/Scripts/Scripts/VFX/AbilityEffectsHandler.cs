/*
 * Plays the casting, projectile and landing visuals and sounds for one ability use, as a component
 * added at runtime. Setup stores the data and squares, works out the cast and land positions, and
 * spawns the effect instances with the landing effect hidden. Activate must come after Setup,
 * because the coroutine it starts reads that stored data. RunSequence waits the cast delay, plays
 * the cast effects, flies the projectile over the land delay, shows the landing effect, then
 * clears its references and removes itself. PlayLandSoundEffects is called separately with damage
 * totals to pick a hit sound.
 */
using UnityEngine;
using SolroRel.SFX;
using SolroRel.Units;
using System.Collections;

namespace SolroRel.VFX
{
    public class AbilityEffectsHandler : MonoBehaviour
    {
        /// <summary>
        /// Effect data for one ability use; set in Setup and set back to null by Clear when the
        /// sequence ends.
        /// </summary>
        AbilityEffectsData _abilityEffectsData; 
        IUnitScript        _castingUnit;
        ISquareScript      _sourceSquare;  
        ISquareScript      _targetSquare;  
        
        ParticleSystem _castingEffectInstance;
        ParticleSystem _landingEffectInstance;
        GameObject     _projectileInstance;
        ParticleSystem _projectileEffect;        
        
        /// <summary>
        /// World positions computed once in Setup; every spawned instance, the projectile path and
        /// each sound use them.
        /// </summary>
        Vector3 _castPosition = new Vector3();
        Vector3 _landPosition = new Vector3();

        void Awake()
        {
            useGUILayout = false;
        }

        public void Setup(AbilityEffectsData abilityEffectsData, IUnitScript castingUnit, ISquareScript sourceSquare, ISquareScript targetSquare)
        {
            _abilityEffectsData = abilityEffectsData;
            _castingUnit        = castingUnit;
            _sourceSquare       = sourceSquare;
            _targetSquare       = targetSquare;

            // Positions are computed before the Create calls because each of those spawns at one
            // of them. The landing offset applies only when something occupies the target square.
            // With an offset of (0,1,0), an occupied square at (2,0,3) lands at (2,1,3) and an
            // empty one at (2,0,3).
            _castPosition = _sourceSquare.WorldPos + _abilityEffectsData.CastingOffset;
            _landPosition = _targetSquare.IsOccupied? _targetSquare.WorldPos + _abilityEffectsData.LandingOffset: _targetSquare.WorldPos;

            CreateCastingEffects();
            CreateLandingEffects();
            CreateProjectileEffects();
        }

        void CreateCastingEffects()
        {
            if (_abilityEffectsData.CastingParticleEffectPrefab)
            {
                // Each prefab is optional; a missing one leaves its instance field null, and later
                // steps check the field before using it.
                var castingEffect  = Instantiate(_abilityEffectsData.CastingParticleEffectPrefab, _castPosition, Quaternion.identity);
                _castingEffectInstance = castingEffect.GetComponent<ParticleSystem>();                
            }
        }

        void CreateLandingEffects()
        {
            if (_abilityEffectsData.LandingParticleEffectPrefab)
            {                
                var landingEffect = Instantiate(_abilityEffectsData.LandingParticleEffectPrefab, _landPosition, Quaternion.identity);
                // The landing particle system may sit on a child object; it is switched off now so
                // it stays hidden until RunSequence reaches the land step.
                _landingEffectInstance = landingEffect.GetComponentInChildren<ParticleSystem>();
                _landingEffectInstance.gameObject.SetActive(false);
            }
        }

        void CreateProjectileEffects()
        {
            if (_abilityEffectsData.ProjectilePrefab)
            {
                _projectileInstance = Instantiate(_abilityEffectsData.ProjectilePrefab, _castPosition, Quaternion.identity);
                _projectileEffect   = _projectileInstance.GetComponent<ParticleSystem>();

                // When the caster is a unit with a spellcast transform, the projectile is parented
                // there at zero local offset, so it follows that point until AnimateProjectile
                // detaches it. A non-unit source arrives here as null and the projectile keeps the
                // cast position.
                if (_castingUnit != null)
                {
                    var unitGraphics = _castingUnit.GameObject.GetComponent<UnitGraphics>();
                    if (unitGraphics && unitGraphics.spellcastTransform)
                    {
                        _projectileInstance.transform.SetParent(unitGraphics.spellcastTransform, false);
                        _projectileInstance.transform.localPosition = new Vector3();
                    }
                }
            }
        }

        public void Activate()
        {
            // Must run after Setup, since the sequence reads the stored effect data and instances.
            StartCoroutine(RunSequence(_abilityEffectsData.DelayUnitCast, _abilityEffectsData.DelayUnitLand));
        }

        IEnumerator RunSequence(float delayUntilCast, float delayUntilLand)
        {
            if (delayUntilCast > 0)
            {
                yield return new WaitForSeconds(delayUntilCast);
            }

            // Play casting effects
            PlayOnCastEffects();

            // With no land delay the projectile is never animated or detached, and the landing
            // effect starts in the same frame as the cast effects.
            if (delayUntilLand > 0)
            {
                if (_projectileInstance)
                {
                    // Runs as its own coroutine, so the flight and the wait below proceed side by
                    // side over the same duration.
                    StartCoroutine(AnimateProjectile(delayUntilLand));
                }
                yield return new WaitForSeconds(delayUntilLand);
            }

            if (_landingEffectInstance)
            {
                _landingEffectInstance.gameObject.SetActive(true);
                _landingEffectInstance.Play();
            }

            yield return new WaitForEndOfFrame();

            // A projectile with a particle system is told to stop emitting, children included,
            // rather than destroyed; one without a particle system is destroyed outright.
            if (_projectileEffect)
            {
                _projectileEffect.Stop(true);
            }
            else if (_projectileInstance)
            {
                Destroy(_projectileInstance);
            }

            // Only this component is destroyed, not the GameObject it was added to; afterwards
            // Unity's implicit bool check on the handler reads false.
            Clear();
            Destroy(this);
        }

        void PlayOnCastEffects()
        {
            if (_abilityEffectsData.OnCastSoundEffect)
            {
                AudioController.PlaySoundEffect(_abilityEffectsData.OnCastSoundEffect, _castPosition);
            }

            if (_castingEffectInstance)
            {
                _castingEffectInstance.Play();
            }
        }

        IEnumerator AnimateProjectile(float animationDuration)
        {
            // Counts down from the duration, and percent is the elapsed fraction. For example, a
            // duration of 0.5 with a 0.1 frame gives counter 0.4 and percent 0.2. On the last
            // frame counter can drop below zero and percent can exceed 1, which Vector3.Lerp
            // clamps to the end point.
            float counter = animationDuration;

            // Detaching first makes the flight start from wherever the spellcast point currently
            // is in world space, and stops the caster's movement from carrying the projectile
            // along.
            _projectileInstance.transform.parent = null;
            Vector3 startPos = _projectileInstance.transform.position;
            Vector3 endPos = _landPosition;

            _projectileInstance.transform.LookAt(endPos);

            while (counter > 0)
            {
                counter -= Time.deltaTime;

                float percent = (animationDuration - counter) / animationDuration;

                // Stops early if the projectile object has been destroyed mid-flight.
                if (_projectileInstance == null)
                {
                    yield break;
                }

                if (_projectileInstance)
                {
                    _projectileInstance.transform.position = Vector3.Lerp(startPos, endPos, percent);
                }

                yield return null;
            }
        }

        public void PlayLandSoundEffects(int totalBlockDamage, int totalArmorDamage, int totalHealthDamage)
        {
            // Picks one clip by priority: block damage first, then armor, then health, and the
            // plain landing sound only when all three totals are zero. For example, block 0, armor
            // 3 and health 5 selects HitArmor. Any nonzero value counts, negatives included.
            AudioClip soundEffect = null;
            if (totalBlockDamage != 0)
            {
                soundEffect = _abilityEffectsData.HitBlock;
            }
            else if (totalArmorDamage != 0)
            {
                soundEffect = _abilityEffectsData.HitArmor;
            }
            else if (totalHealthDamage != 0)
            {
                soundEffect = _abilityEffectsData.HitWound;
            }
            else
            {
                soundEffect = _abilityEffectsData.OnLandSoundEffect;
            }

            // A null clip for the chosen case plays nothing; there is no fallback to the next
            // case.
            if (soundEffect)
            {
                AudioController.PlaySoundEffect(soundEffect, _landPosition);
            }
        }

        /// ===========================================================================
        /// Clear references to ability effect data
        /// ===========================================================================
        void Clear()
        {
            _abilityEffectsData = null;
            _castingUnit        = null;
            _sourceSquare       = null;
            _targetSquare       = null;
            _castingEffectInstance = null;
            _landingEffectInstance = null;
            _projectileInstance = null;
            _projectileEffect   = null;
        }
    }
}
