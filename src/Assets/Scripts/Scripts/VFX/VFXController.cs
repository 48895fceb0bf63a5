/*
 * Holds effect prefabs set in the inspector and exposes them through static methods backed by a
 * single instance stored in Awake and cleared in OnDestroy. Every static entry point does nothing
 * while no instance exists, returning null where it returns a value. Ability and spawn visuals run
 * by adding an AbilityEffectsHandler component to this controller's own GameObject. Simple
 * one-shot prefabs are spawned by a coroutine after an optional delay.
 */
using SolroRel.Combat;
using SolroRel.Units;
using System.Collections;
using UnityEngine;

namespace SolroRel.VFX
{
    public class VFXController : MonoBehaviour
    {
        [Header("Unit Interaction Effects")]
        [SerializeField] GameObject _droppedUnit;
        [SerializeField] GameObject _soul;

        [Header("Spawn Effects")]
        [SerializeField] AbilityEffectsData _spawnCloudBlackEffects;

        [Header("Persistent Effects")]
        [SerializeField] GameObject _scatterParticle;

        /// ===========================================================================
        /// The one and only instance of the VFXController singleton
        /// ===========================================================================
        private static VFXController _instance = null;

        void Awake()
        {
            // The last VFXController to wake becomes the instance, replacing any earlier one.
            _instance       = this;
            useGUILayout    = false;
        }

        public static void PlayEffectsAt(VFXType type, Vector3 position, float delay = 0)
        {
            if (_instance)
            {
                // The coroutine runs on the instance, so the delay works from a static call.
                _instance.StartCoroutine(_instance.InsantiateEffectsAt(type, position, delay));
            }
        }

        IEnumerator InsantiateEffectsAt(VFXType type, Vector3 position, float delay = 0)
        {
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }

            var effectsPrefab = GetEffectsPrefab(type);
            Instantiate(effectsPrefab, position, Quaternion.identity);
        }

        GameObject GetEffectsPrefab(VFXType type)
        {
            // Only Soul and SmokePuffGround are mapped; any other type logs an error and yields
            // null.
            switch (type)
            {
                case VFXType.Soul:           return _soul;
                case VFXType.SmokePuffGround:    return _droppedUnit;
            }

            Debug.LogError($"GetEffectsPrefab no prefab of type {type} was found!");
            return null;
        }

        public static AbilityEffectsHandler CreateAbilityEffectsHandler(AbilityEffectsData abilityEffectsData, ICombatObject source, ISquareScript targetSquare, AbilityAction abilityAction)
        {
            if (_instance == null || abilityEffectsData == null) return null;

            // Each call adds a new handler component, so overlapping abilities each get their own
            // sequence on the same GameObject.
            var handler = _instance.gameObject.AddComponent<AbilityEffectsHandler>();
            // A source that is not an IUnitScript is passed as null, so its projectile is not
            // attached to a spellcast point.
            handler.Setup(abilityEffectsData, source as IUnitScript, source.CurrentSquare, targetSquare);
            handler.Activate();

            // The action's delay before resolving becomes the effect data's total duration;
            // AbilityAction reaches this call from Preresolve through CreateAbilityEffects.
            abilityAction.SetDelayBeforeResolve(abilityEffectsData.TotalDuration);

            return handler;
        }

        public static void CreateSpawnerEffects(ICombatObject source, ISquareScript targetSquare)
        {
            // Uses the fixed spawn cloud effect data instead of per-ability data, and sets no
            // action delay.
            if (_instance == null || _instance._spawnCloudBlackEffects == null) return;

            var handler = _instance.gameObject.AddComponent<AbilityEffectsHandler>();
            handler.Setup(_instance._spawnCloudBlackEffects, source as IUnitScript, source.CurrentSquare, targetSquare);
            handler.Activate();
        }

        //get the centralized Scatter Particle
        public static GameObject GetScatterVFX()
        {
            if (!_instance) return null;

            // Creates a new copy at the world origin on every call; the caller keeps and positions
            // it.
            return Instantiate(_instance._scatterParticle, Vector3.zero, Quaternion.identity) as GameObject;
        }

        private void OnDestroy()
        {
            _instance = null;
        }
    }
}
