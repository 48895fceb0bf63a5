using System;
using System.Collections;

using SolroRel.PlayerSettingsData;

using UnityEngine;


namespace Audio
{
    [RequireComponent(typeof (AudioSource))]
    public class AudioSourceFadeIn : MonoBehaviour
    {
        private AudioSource _audioSource;

        [SerializeField] private bool _fadeInMusic;
        private bool _playing;

        [SerializeField] private float _fadeInTime = 1.0f;
        [Range(0f, 1.0f)]
        [SerializeField] private float _maxAudioVolume = 1.0f;

        private Coroutine _fadeCoroutine;

        private float _audioVolumeGoal
        {
            get
            {
                // A music setting of 0.5 with a max of 0.8 gives a goal of 0.4.
                return PlayerSettings.MusicVolume * _maxAudioVolume;
            }
        }

        private void Awake()
        {
            _audioSource = GetComponent<AudioSource>();
            // Starts silent so the first fade rises from 0.
            _audioSource.volume = 0.0f;
            
			// Call 'FadeMusic' the PlayerSettings.OnVolumeChange Event fires.
			PlayerSettings.OnVolumeChanged += FadeMusicVolume;
        }
		
		/// <summary>
		/// Fades to the music volume setting within
		/// </summary>
		/// <returns>The audio source.</returns>
		private IEnumerator FadeAudioSource() {
			// Completed before we got here.
			if(Mathf.Abs(_audioSource.volume - _audioVolumeGoal) < 0.001f){
				_audioSource.volume = _audioVolumeGoal;
				yield break;
			}
			else if(Math.Abs(_audioVolumeGoal) < 1e-07f){
				_audioSource.volume = _audioVolumeGoal;
				yield break;
			}
			else{
                // The Volume is Increasing...
                if(_audioSource.volume < _audioVolumeGoal) {
                    while(_audioSource.volume < _audioVolumeGoal) {
                        // The step scales with the goal, so rising from 0 takes about _fadeInTime.
                        // With a goal of 0.4, a fade time of 1 and a deltaTime of 0.02, each step
                        // is 0.008.
                        _audioSource.volume += _audioVolumeGoal*(Time.deltaTime/_fadeInTime);
                        
                        yield return null;
                    }
                }
                    
                // The volume is Decreasing...
                else {
					while(_audioSource.volume > _audioVolumeGoal){
				        _audioSource.volume -= _audioVolumeGoal*(Time.deltaTime/_fadeInTime);
						
                        yield return null;
                    }
                }

            // Clamps any overshoot left by the last step.
            _audioSource.volume = _audioVolumeGoal;
			}
		}

		
        /// <summary>
        /// Fades the audio source in over a given time to it's specified maxVolume.
        /// </summary>
        /// <returns>
        /// The audio source in.
        /// </returns>
		private IEnumerator FadeAudioSourceIn() {
			while(_audioSource.volume < _audioVolumeGoal){
				_audioSource.volume += _audioVolumeGoal*(Time.deltaTime/_fadeInTime);
				
				yield return null;
			}
			
			_audioSource.volume = _audioVolumeGoal;
		}
		
		
		/// <summary>
		/// Fades the music volume in or out - changing the master music volume on the Volume Audio Source of the parent object.
		/// </summary>
		private void FadeMusicVolume(){
			
			Debug.LogFormat("Player Settings Music Volume Raw: {0}\nPlayer Settings Music Volume Calculated: {1}\nVolume Goal: {2}",
			                PlayerSettings.BaseMusicVolume, 
			                PlayerSettings.MusicVolume,
			                _audioVolumeGoal);
			
			// Stops the fade that is running so two fades do not push the volume in opposite
			// directions.
			if(_fadeCoroutine != null)
				StopCoroutine(_fadeCoroutine);
			_fadeCoroutine = StartCoroutine(FadeAudioSource());
		}

        private void FixedUpdate()
        {
            // Latches after the source first starts playing, so the initial fade or set runs only
            // once.
            if (_playing)
                return;

            if (!_audioSource.isPlaying)
                return;

            if(!_fadeInMusic)
            {
                _audioSource.volume = _audioVolumeGoal;
                _playing = true;
            }
            else
            {
                _playing = true;
                StartCoroutine(FadeAudioSourceIn());
            }
        }

        private void OnDestroy()
		{
			// Pairs with the subscription in Awake so a destroyed component is not called.
			PlayerSettings.OnVolumeChanged -= FadeMusicVolume;
		}
    }
}
