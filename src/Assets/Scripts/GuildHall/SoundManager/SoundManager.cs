using ReusableScripts.MonoBehaviours;
using SolroRel.PlayerSettingsData;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GuildHall.SoundManager
{
	/// <summary>
	/// This class manages handling the sound in between scenes.
	/// </summary>
	public class SoundManager : AutoGeneratingSingletonMonoBehaviour<SoundManager>
	{
		[SerializeField]
		private float _checkFinishedAudioRate = 1f;

		private List<AudioSource> _audioSources = new List<AudioSource>();

		protected override string _gameObjectName
		{
			get
			{
				return "Sound Manager";
			}
		}

		/// <summary>
		/// Start a coroutine in advanced awake.
		/// </summary>
		protected override void AdvancedAwake()
		{
			base.AdvancedAwake();
			StartCoroutine(CheckForFinishedAudioSources());
		}

		public void PlaySound(AudioClip clip)
		{
			// Create a new audio source that we will play the clip on for that sound.
			AudioSource audioSource = gameObject.AddComponent<AudioSource>();

			// Set the clip and other audio source properties.
			audioSource.clip = clip;
			audioSource.loop = false;
			audioSource.playOnAwake = false;
			audioSource.volume = PlayerSettings.SoundEffectsVolume;

			// Add that audio source to the list of audio sources.
			_audioSources.Add(audioSource);

			// Play the clip.
			audioSource.Play();
		}

		/// <summary>
		/// This method will check to see if any audio sources have finished playing and it will destroy them.
		/// </summary>
		private IEnumerator CheckForFinishedAudioSources()
		{
			while (true)
			{
				// Cache the audio sources that are no longer playing.
				AudioSource[] sourcesToDestroy = _audioSources.Where(x => !x.isPlaying).ToArray();

				// Iterate backward over the array to remove those audio
				// sources from the list and destroy them properly.
				int destroyCounter = sourcesToDestroy.Length - 1;
				while (destroyCounter >= 0)
				{
					_audioSources.Remove(sourcesToDestroy[destroyCounter]);
					Destroy(sourcesToDestroy[destroyCounter]);

					destroyCounter -= 1;
				}

				yield return new WaitForSeconds(_checkFinishedAudioRate);
			}
		}
	}
}
