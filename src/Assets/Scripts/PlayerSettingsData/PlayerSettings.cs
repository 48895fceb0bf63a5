/*
 * Holds player preferences in static fields and saves them as XML in the persistent data folder.
 * The volume setters raise OnVolumeChanged, and the effective music and effects volumes are scaled
 * by the master volume. Load reads the file, first creating it from default save data if it is
 * absent. Load writes the fields directly, so it raises no volume event.
 */
using SolroRel.CameraSystem;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace SolroRel.PlayerSettingsData
{
	public static class PlayerSettings
	{
		public static event VolumeChanged OnVolumeChanged;

		/// <summary>
		/// Has no initializer, so until Load runs it holds the enum's default value.
		/// </summary>
		static GameSpeed _gameSpeed;

		private static float _masterVolume = .7f;
		public static float MasterVolume
		{
			get
			{
				return _masterVolume;
			}
			set
			{
				_masterVolume = value;
				if(OnVolumeChanged != null)
				{
					OnVolumeChanged();
				}
			}
		}

		private static float _musicVolume = .5f;
		/// <summary>
		/// Effective level; with the defaults this is 0.5 × 0.7 = 0.35.
		/// </summary>
		public static float MusicVolume
		{
			get
			{
				return _musicVolume * _masterVolume;
			}
		}

		/// <summary>
		/// Unscaled music level. This is the value that is saved, while MusicVolume applies the
		/// master factor.
		/// </summary>
		public static float BaseMusicVolume
		{
			get
			{
				return _musicVolume;
			}
			set
			{
				_musicVolume = value;
				if (OnVolumeChanged != null)
				{
					OnVolumeChanged();
				}
			}
		}

		private static float _soundEffectsVolume = .8f;
		/// <summary>
		/// Effective level; with the defaults this is 0.8 × 0.7 = 0.56.
		/// </summary>
		public static float SoundEffectsVolume
		{
			get
			{
				return _soundEffectsVolume * _masterVolume;
			}
		}

		public static float BaseSoundEffectsVolume
		{
			get
			{
				return _soundEffectsVolume;
			}
			set
			{
				_soundEffectsVolume = value;
				if (OnVolumeChanged != null)
				{
					OnVolumeChanged();
				}
			}
		}

		public static GameSpeed GameSpeed
		{
			get
			{
				return _gameSpeed;
			}
			set
			{
				_gameSpeed = value;
			}
		}

		static CameraFocusSetting _cameraFocusSetting = CameraFocusSetting.ActiveHero;
		public static CameraFocusSetting CameraFocusSetting
		{
			get
			{
				return _cameraFocusSetting;
			}
			set
			{
				_cameraFocusSetting = value;
			}
		}

		static bool _showActionConfirmation = true;
		public static bool ShowActionConfirmation
		{
			get
			{
				return _showActionConfirmation;
			}
			set
			{
				_showActionConfirmation = value;
			}
		}
		
		public static void Save()
		{
			Debug.Log("Saved Player Settings.");

			// Saves the base volumes rather than the master-scaled ones, so Load restores them
			// unchanged.
			PlayerSettingsSaveData saveData = new PlayerSettingsSaveData(PlayerSettings.MasterVolume, PlayerSettings.BaseMusicVolume, PlayerSettings.BaseSoundEffectsVolume, PlayerSettings.GameSpeed, PlayerSettings.CameraFocusSetting, PlayerSettings.ShowActionConfirmation);

			SaveToXML(saveData);
		}
		
		public static void Load()
		{
			Debug.Log("Loaded Player Settings.");

			PlayerSettingsSaveData loadData = LoadFromXML();

			// Fields are set directly, bypassing the setters, so OnVolumeChanged listeners are not
			// told about the loaded volumes.
			_masterVolume = loadData.MasterVolume;
			_musicVolume = loadData.MusicVolume;
			_soundEffectsVolume = loadData.SFXVolume;
			_gameSpeed = loadData.GameSpeed;
			_cameraFocusSetting = loadData.CameraFocusSetting;
			_showActionConfirmation = loadData.ShowActionConfirmation;
		}

		private static void SaveToXML(PlayerSettingsSaveData saveData)
		{
			string filePath = GetSaveDataPath();

			XMLManager.SerializeToXmlDocument(saveData, filePath);
		}

		public static string GetSaveDataPath()
		{
			return Application.persistentDataPath + "/PlayerSettings.xml";
		}

		private static PlayerSettingsSaveData LoadFromXML()
		{
			string filePath = GetSaveDataPath();

			// A missing file is first written from the save data's parameterless constructor, so
			// the read below finds a file.
			if (!File.Exists(filePath))
			{
				SaveToXML(new PlayerSettingsSaveData());
			}

			return XMLManager.Deserialize<PlayerSettingsSaveData>(filePath).XmlObject;
		}
	}
}
