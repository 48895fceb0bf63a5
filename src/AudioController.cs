/*
 * Drives an encounter scene's music loops and one-shot sound effects from one scene object that
 * static methods reach through a stored instance. Start picks up the current tile's encounter
 * music data and subscribes to game-state and volume events, so later state changes swap loops and
 * play stings without callers asking. Effects are resolved from an enum to inspector-assigned
 * clips, then played through a coroutine with an optional delay. OnDestroy clears the instance and
 * unsubscribes, so static callers that check the instance stop reaching a dead object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SolroRel.GameStates;
using ReusableScripts.MonoBehaviours;
using SolroRel.Adventures;
using SolroRel.PlayerSettingsData;

namespace SolroRel.SFX
{
    public class AudioController : MonoBehaviour
    {
        #region Sound Effect Scriptable Objects

        /// <summary>
        /// Each Awake overwrites this, so the most recently awakened controller is the one all
        /// static methods use; it is null before any Awake and after OnDestroy.
        /// </summary>
        private static AudioController _instance = null;
        public static AudioController Instance { get { return _instance; } }

        /// <summary>
        /// Stays null when the tile has no music data; then the SetupPhase and PrimaryActionPhase
        /// loops and the formation loop are skipped, while cases that use _gameSceneMusic still
        /// play.
        /// </summary>
        private EncounterMusicData _encounterMusicData;

        [Header("Main Components")]
        public AudioSource musicLoopAudioSource;
        public AudioSource sfxAudioSource;


        [SerializeField, Header("Game Scene Music Object")]
        private GameSceneMusic _gameSceneMusic;

        [Header("General")]
        public AudioClip clickUI;
        public AudioClip confirmAction;
        public AudioClip cancelAction;

        [Header("Unit Interaction")]
        public AudioClip unitDropped;
        public AudioClip heroUnitSelected;
        public AudioClip consulUnitSelected;

        /// <summary>
        /// Played through PickedUpUnit rather than the SoundEffectID switch, so these have no enum
        /// entry.
        /// </summary>
        [SerializeField]
        private AudioEvent _heroUnitPickedUp;
        [SerializeField]
        private AudioEvent _consulUnitPickedUp;

        [Header("Combat")]
        public AudioClip meleeSwing;
        public AudioClip meleeWound;
        public AudioClip meleeHitArmor;

        [Space(8)]
        public AudioClip rangedSwing;
        public AudioClip rangedWound;
        public AudioClip rangedHitArmor;

        [Space(8)]
        public AudioClip magicSwing;
        public AudioClip magicWound;
        public AudioClip magicHitArmor;

        [Space(8)]
        public AudioClip hitBlocked;
        public AudioClip responseAction;
        public AudioClip interceptAction;

        [Space(8)]
        public AudioClip assignedRedDice;
        public AudioClip assignedBlueDice;
        public AudioClip assignedPowerDice;
        public AudioClip assignedBlockDice;
        public AudioClip assignedMovementDice;
        public AudioClip assignedHealDice;
        public AudioClip assignedSkullDice;
        public AudioClip assignedDiceConsul;
        public AudioClip diceTrayExtend;
        public AudioClip diceTrayRetract;

        [Space(8)]
        public AudioClip drinkPotion;

        #endregion

        #region Methods

        private void Awake()
        {
            _instance = this;
            useGUILayout = false;
        }

        private void Start()
        {
            // Each step relies on Unity's object truth test, so a missing or destroyed manager or
            // music asset counts as absent before the next member is read.
            if (SingletonMonoBehaviour<AdventureManager>.Instance && SingletonMonoBehaviour<AdventureManager>.Instance.CurrentTileData != null &&
                SingletonMonoBehaviour<AdventureManager>.Instance.CurrentTileData.EncounterMusicData)
            {
                _encounterMusicData = SingletonMonoBehaviour<AdventureManager>.Instance.CurrentTileData.EncounterMusicData;
            }
            else
            {
                Debug.LogWarning("Warning! No Encounter Music Data object was found in the Tile Data!");
            }

            // Subscribing here pairs with the removal in OnDestroy; both events are static, so an
            // unremoved handler would keep calling into this object after it is destroyed.
            GameController.OnGameStateChanged += OnGameStateChanged;
            PlayerSettings.OnVolumeChanged += OnVolumeChanged;

            if (_encounterMusicData)
            {
                // The fade ends at full loop volume scaled by the music setting, not at a fixed
                // level.
                FadeInMusicLoop(_encounterMusicData.FormationPhaseLoop, 0.4f);
            }
        }

        private void OnVolumeChanged()
        {
            // Sets the volume at once; if a fade is running, its next frame rewrites the music
            // volume from its own curve, which also reads the new setting.
            musicLoopAudioSource.volume = PlayerSettings.MusicVolume;
            sfxAudioSource.volume = PlayerSettings.SoundEffectsVolume;
        }

        private void OnGameStateChanged(GameStateID gameStateID)
        {
            switch (gameStateID)
            {
                case GameStateID.EncounterStart:
                    // Here 0.4 is the delay in seconds before the sting plays, unlike the fade
                    // calls where 0.4 is the fade length.
                    PlaySoundEffect(_gameSceneMusic.IntroToBattle, Vector3.zero, 0.4f);
                    break;
                case GameStateID.HeroFormationSetup:
                    break;
                case GameStateID.RoundStart:
                    PlaySoundEffect(_gameSceneMusic.RoundStart, Vector3.zero);
                    break;
                case GameStateID.SetupPhase:
                    if (_encounterMusicData)
                    {
                        FadeInMusicLoop(_encounterMusicData.DicePhaseLoop, 0.4f);
                        PlaySoundEffect(_encounterMusicData.DicePhaseSting, Vector3.zero);
                    }
                    break;
                case GameStateID.PrimaryActionPhase:
                    if (_encounterMusicData)
                    {
                        // The int overload of Random.Range excludes its upper bound, so with 3
                        // loops the index is 0, 1 or 2; the array needs at least one clip for the
                        // lookup to succeed.
                        FadeInMusicLoop(_encounterMusicData.MainPhaseMusicLoops[Random.Range(0, _encounterMusicData.MainPhaseMusicLoops.Length)], 0.4f);
                    }
                    break;
                case GameStateID.EncounterEnd:
                    // Uses the scene's shared music rather than the tile data, so it plays whether
                    // or not encounter data was found.
                    FadeInMusicLoop(_gameSceneMusic.EncounterEndLoop, 0.4f);
                    break;
            }
        }

        /// <summary>
        /// Returns quietly when no controller exists, so gameplay code can call it from any scene.
        /// </summary>
        public static void PlayHeroVictory()
        {
            if (!_instance) { return; }

            PlaySoundEffect(_instance._gameSceneMusic.PlayerWinSting, Vector3.zero);
        }

        public static void PlayConsulVictory()
        {
            if (!_instance) { return; }

            PlaySoundEffect(_instance._gameSceneMusic.PlayerLoseSting, Vector3.zero);
        }

        /// <summary>
        /// Starts at the full music setting with no fade, unlike FadeInMusicLoop.
        /// </summary>
        private void PlayMusicLoop(AudioClip clip)
        {
            musicLoopAudioSource.clip = clip;
            musicLoopAudioSource.loop = true;
            musicLoopAudioSource.volume = PlayerSettings.MusicVolume;
            musicLoopAudioSource.Play();
        }

        private void FadeInMusicLoop(AudioClip clip, float duration)
        {
            musicLoopAudioSource.clip = clip;
            musicLoopAudioSource.loop = true;
            musicLoopAudioSource.Play();
            // Volume is zeroed after Play so the new clip starts silent; AdjustVolumeOverTime then
            // reads this 0 as its start volume.
            musicLoopAudioSource.volume = 0f;

            StartCoroutine(AdjustVolumeOverTime(musicLoopAudioSource, 1f, duration));
        }

        /// <summary>
        /// Counts down from duration and lerps toward the target, scaling each step by the music
        /// setting. Example: duration 0.4 and a 0.1 s frame give counter 0.3, percent 0.25, so
        /// volume 0.25 × 0.8 = 0.2 with a music setting of 0.8. On the last frame counter drops to
        /// 0 or below, percent reaches 1 or more, Lerp clamps, and the volume lands on target ×
        /// setting. With a duration of 0 or less the loop never runs and the volume stays where it
        /// was.
        /// </summary>
        private IEnumerator AdjustVolumeOverTime(AudioSource audioSource, float targetVolume, float duration)
        {
            float counter = duration;
            float startVolume = audioSource.volume;

            while (counter > 0f)
            {
                counter -= Time.deltaTime;
                float percent = (duration - counter) / duration;
                audioSource.volume = Mathf.Lerp(startVolume, targetVolume, percent) * PlayerSettings.MusicVolume;

                yield return null;
            }
        }

        /// <summary>
        /// Requires a live instance, since every case reads its fields. An unknown ID logs an error
        /// and leaves clip null, and the clip overload then plays nothing.
        /// </summary>
        public static void PlaySoundEffect(SoundEffectID effectID, Vector3 position, float delay = 0)
        {
            AudioClip clip = null;

            switch(effectID)
            {
                case SoundEffectID.ClickUI:
                    clip = _instance.clickUI;
                    break;
                case SoundEffectID.ConfirmAction:
                    clip = _instance.confirmAction;
                    break;
                case SoundEffectID.CancelAction:
                    clip = _instance.cancelAction;
                    break;
                case SoundEffectID.UnitDropped:
                    clip = _instance.unitDropped;
                    break;
                case SoundEffectID.HeroUnitSelected:
                    clip = _instance.heroUnitSelected;
                    break;
                case SoundEffectID.ConsulUnitSelected:
                    clip = _instance.consulUnitSelected;
                    break;
                case SoundEffectID.MeleeSwing:
                    clip = _instance.meleeSwing;
                    break;
                case SoundEffectID.MeleeWound:
                    clip = _instance.meleeWound;
                    break;
                case SoundEffectID.MeleeHitArmor:
                    clip = _instance.meleeHitArmor;
                    break;
                case SoundEffectID.RangedSwing:
                    clip = _instance.rangedSwing;
                    break;
                case SoundEffectID.RangedWound:
                    clip = _instance.rangedWound;
                    break;
                case SoundEffectID.RangedHitArmor:
                    clip = _instance.rangedHitArmor;
                    break;
                case SoundEffectID.MagicSwing:
                    clip = _instance.magicSwing;
                    break;
                case SoundEffectID.MagicWound:
                    clip = _instance.magicWound;
                    break;
                case SoundEffectID.MagicHitArmor:
                    clip = _instance.magicHitArmor;
                    break;
                case SoundEffectID.HitBlocked:
                    clip = _instance.hitBlocked;
                    break;
                case SoundEffectID.ResponseAction:
                    clip = _instance.responseAction;
                    break;
                case SoundEffectID.InterceptAction:
                    clip = _instance.interceptAction;
                    break;
                case SoundEffectID.AssignedRedDice:
                    clip = _instance.assignedRedDice;
                    break;
                case SoundEffectID.AssignedBlueDice:
                    clip = _instance.assignedBlueDice;
                    break;
                case SoundEffectID.AssignedPowerDice:
                    clip = _instance.assignedPowerDice;
                    break;
                case SoundEffectID.AssignedBlockDice:
                    clip = _instance.assignedBlockDice;
                    break;
                case SoundEffectID.AssignedMovementDice:
                    clip = _instance.assignedMovementDice;
                    break;
                case SoundEffectID.AssignedHealDice:
                    clip = _instance.assignedHealDice;
                    break;
                case SoundEffectID.AssignedSkullDice:
                    clip = _instance.assignedSkullDice;
                    break;
                case SoundEffectID.AssignedDiceConsul:
                    clip = _instance.assignedDiceConsul;
                    break;
                case SoundEffectID.DiceTrayExtend:
                    clip = _instance.diceTrayExtend;
                    break;
                case SoundEffectID.DiceTrayRetract:
                    clip = _instance.diceTrayRetract;
                    break;
                case SoundEffectID.DrinkPotion:
                    clip = _instance.drinkPotion;
                    break;
                default:
                    Debug.LogError($"PlaySoundEffect of type {effectID} not found!");
                    break;
            }

            PlaySoundEffect(clip, position, delay);
        }

        public static void PlaySoundEffect(AudioClip clip, Vector3 position, float delay = 0)
        {
            // A null or destroyed clip is dropped here, which also covers inspector slots left
            // empty.
            if(!clip) { return; }
            else
            {
                // The coroutine runs on the controller, so a delayed sound is lost if the
                // controller is disabled or destroyed before the wait ends.
                _instance.StartCoroutine(_instance.PlaySoundClip(clip, position, delay));
            }
        }

        private IEnumerator PlaySoundClip(AudioClip clip, Vector3 position, float delay)
        {
            // With no positive delay the clip plays in the same frame as the request, without
            // waiting a frame.
            if(delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }

            // The effects volume is read when the sound actually plays, so a change made during
            // the delay applies to it.
            sfxAudioSource.PlayOneShot(clip, PlayerSettings.SoundEffectsVolume);
        }

        /// <summary>
        /// Any allegiance other than Heroes falls through to the consul sound.
        /// </summary>
        public void PickedUpUnit(Allegiance unitAlleigiance)
        {
            if(unitAlleigiance == Allegiance.Heroes)
            {
                PlayAudioEvent(_heroUnitPickedUp);
            }
            else
            {
                PlayAudioEvent(_consulUnitPickedUp);
            }
        }

        /// <summary>
        /// A null or destroyed event is ignored; the effects source and current effects volume are
        /// passed to the event, which does its own playing.
        /// </summary>
        public void PlayAudioEvent(AudioEvent audioEvent)
        {
            if (audioEvent)
            {
                audioEvent.Play(sfxAudioSource, PlayerSettings.SoundEffectsVolume, false);
            }
        }

        /// <summary>
        /// Like PlaySoundClip, the delay runs as a coroutine on this object and ends with the
        /// undelayed overload, so the same null check applies again after the wait.
        /// </summary>
        public void PlayAudioEvent(AudioEvent audioEvent, float delay)
        {
            if (audioEvent)
            {
                StartCoroutine(PlayAudioEventAfterDelay(audioEvent, delay));
            }
        }

        private IEnumerator PlayAudioEventAfterDelay(AudioEvent audioEvent, float delay)
        {
            if(delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }
            PlayAudioEvent(audioEvent);
        }

        private void OnDestroy()
        {
            // Clearing the instance first lets PlayHeroVictory and PlayConsulVictory detect that
            // no controller is left.
            _instance = null;
            GameController.OnGameStateChanged -= OnGameStateChanged;
            PlayerSettings.OnVolumeChanged -= OnVolumeChanged;

            // Asks Unity to release assets no longer referenced, such as clips held only by this
            // scene's controller.
            Resources.UnloadUnusedAssets();
        }

        #endregion
    }
}
