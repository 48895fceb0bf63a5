/*
 * Plays a spawner's sounds by listening to the SpawnPoint on this object or a parent. Start
 * subscribes to three of its events, and each handler sends the matching event from the
 * SpawnerSounds asset to the AudioController singleton, but only when both exist. Death plays
 * once, unsubscribes all three handlers and drops the spawn point.
 */
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.SFX
{
    /// <summary>
    /// This script is attached to each spawner and is used to communicate with its sound playing entity.
    /// </summary>

    public class SpawnerSoundScript : MonoBehaviour
    {
        [Header("Spawner Sounds")]
        [SerializeField]
        private SpawnerSounds _spawnerSounds;
        /// <summary>
        /// Null until Start finds it, and null again after death, which lets OnUnitDied ignore
        /// later calls.
        /// </summary>
        private SpawnPoint _spawnPoint;

        private void Awake()
        {
            useGUILayout = false;
        }

        private void Start()
        {
            _spawnPoint = GetComponentInParent<SpawnPoint>();

            if (_spawnPoint == null || _spawnerSounds == null)
            {
                // Removes only this component, not the GameObject.
                Destroy(this);
                return;
            }

            _spawnPoint.OnUnitDied += OnUnitDied;
            _spawnPoint.OnSpawnerReceivedDamage += OnSpawnerReceivedDamage;
            _spawnPoint.OnSpawnerGainedPower += OnSpawnerGainedPower;
        }

        private void OnUnitDied()
        {
            if (_spawnPoint == null)
            {
                return;
            }

            if (_spawnerSounds.Death && AudioController.Instance)
            {
                AudioController.Instance.PlayAudioEvent(_spawnerSounds.Death);
            }

            // Unsubscribing before dropping the reference stops the dead spawner from calling back
            // into this script.
            _spawnPoint.OnUnitDied -= OnUnitDied;
            _spawnPoint.OnSpawnerReceivedDamage -= OnSpawnerReceivedDamage;
            _spawnPoint.OnSpawnerGainedPower -= OnSpawnerGainedPower;
            _spawnPoint = null;     // Remove the reference to the spawnPoint as we are no longer using it or watching it.
        }

        private void OnSpawnerReceivedDamage()
        {
            if (_spawnerSounds.Damage && AudioController.Instance)
            {
                AudioController.Instance.PlayAudioEvent(_spawnerSounds.Damage, 0.26f);
            }
        }

        private void OnSpawnerGainedPower()
        {
            if (_spawnerSounds.GainPower && AudioController.Instance)
            {
                AudioController.Instance.PlayAudioEvent(_spawnerSounds.GainPower, 0.35f);
            }
        }
    }
}
