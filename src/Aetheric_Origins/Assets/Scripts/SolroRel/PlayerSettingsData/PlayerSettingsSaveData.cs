#region Header
using System;
using SolroRel.CameraSystem;
using UnityEngine;
#endregion Header

/// <summary>
/// This script holds player settings data intended for use with XMLManager.
/// </summary>
namespace SolroRel.PlayerSettingsData
{
    #region Data Implementation
    [Serializable]
    public class PlayerSettingsSaveData
    {
        /// <summary>
        /// Normal, Fast or Instant Speed
        /// </summary>
        public GameSpeed GameSpeed;

        /// <summary>
        /// Normalized value in the range [0.0f, 1.0f]
        /// </summary>
        public float MasterVolume = 0.7f;

        /// <summary>
        /// Normalized value in the range [0.0f, 1.0f]
        /// </summary>
        public float MusicVolume = 0.5f;

        /// <summary>
        /// Normalized value in the range [0.0f, 1.0f]
        /// </summary>
        public float SFXVolume = 0.8f;

        /// <summary>
        /// None, Active Hero, or Active Unit (In other words: Turn Order, combat, interactions)
        /// </summary>
        public CameraFocusSetting CameraFocusSetting = CameraFocusSetting.ActiveHero;

        /// <summary>
        /// False - [Auto Confirm] on; More fluid action: With action deemed confirmed regardless.
        /// True - [Auto Confirm] off; Safer action: With user control to confirm/cancel action.
        /// </summary>
        public bool ShowActionConfirmation = true;

        public PlayerSettingsSaveData() { }
        public PlayerSettingsSaveData(float masterVolume, float musicVolume, float sfxVolume, GameSpeed gameSpeed, CameraFocusSetting cameraFocusSetting, bool showActionConfirmation)
        {
            MasterVolume = masterVolume;
            MusicVolume = musicVolume;
            SFXVolume = sfxVolume;
            GameSpeed = gameSpeed;
            CameraFocusSetting = cameraFocusSetting;
            ShowActionConfirmation = showActionConfirmation;
        }
    }
    #endregion Data Implementation
}
