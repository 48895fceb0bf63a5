#region Header
using System;
using SolroRel.CameraSystem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
#endregion Header

/// <summary>
/// This script initializes itself on start from the current PlayerSettings values.
/// Detects UI device press events and applies them onto setting changes.
/// </summary>
/// <remarks>
/// Requires respective Unity UI Button, Slider, and Label objects are assigned within Unity's inspector view.
/// </remarks>
namespace SolroRel.PlayerSettingsData
{
    public class OptionsMenuScript : MonoBehaviour
    {
        #region Buttons
        [Header("Game Speed Buttons")]
        [SerializeField]
        private Button _confirmButton;

        [Header("Game Speed Buttons")]
        [SerializeField]
        private Button _gameSpeedNormal;
        [SerializeField]
        private Button _gameSpeedFast;
        [SerializeField]
        private Button _gameSpeedInstant;

        [Header("Camera Focus Buttons")]
        [SerializeField]
        private Button _cameraFocusNone;
        [SerializeField]
        private Button _cameraFocusActiveHero;
        [SerializeField]
        private Button _cameraFocusActiveUnit;

        [Header("Auto Confirm Actions Buttons")]
        [SerializeField]
        private Button _autoConfirmOn;
        [SerializeField]
        private Button _autoConfirmOff;
        #endregion Buttons

        #region Volume Components
        [Header("Volume Slider Labels")]
        [SerializeField]
        private TextMeshProUGUI _masterVolLabel;
        [SerializeField]
        private TextMeshProUGUI _musicVolLabel;
        [SerializeField]
        private TextMeshProUGUI _sfxVolLabel;
        [SerializeField]
        private Slider _masterVolSlider;
        [SerializeField]
        private Slider _musicVolSlider;
        [SerializeField]
        private Slider _sfxVolSlider;
        #endregion Volume Components

        #region Private Variables
        private bool _settingInitialValues;
        private bool _changesWhereMade = false;


        private GameSpeed _initialGameSpeedSetting;
        private CameraFocusSetting _initialCameraFocusSetting = CameraFocusSetting.ActiveHero;
        private bool _initialShowActionConfirmationSetting = true;

        private float _initialMasterVolume = 0.6f;
        private float _initialMusicVolume = 0.4f;
        private float _initialSFXVolume = 0.8f;

        #endregion Private Variables

        #region Monobehaviour Lifecycle
        // Awake is called when the script instance is being loaded.
        void Awake()
        {
            useGUILayout = false;
        }

        // Called before the first frame update
        private void Start()
        {
            _settingInitialValues = true;

            _initialGameSpeedSetting = PlayerSettings.GameSpeed;
            _initialCameraFocusSetting = PlayerSettings.CameraFocusSetting;
            _initialShowActionConfirmationSetting = PlayerSettings.ShowActionConfirmation;

            _initialMasterVolume = PlayerSettings.MasterVolume;
            _initialMusicVolume = PlayerSettings.BaseMusicVolume;
            _initialSFXVolume = PlayerSettings.BaseSoundEffectsVolume;

            UpdateAllUIElements();

            SetChangeWhereMadeFlag(false);

            _settingInitialValues = false;


        }
        #endregion Monobehaviour Lifecycle

        /// <summary>
        /// Saves all setting value changes made to PlayerSettings, then closes the menu.
        /// </summary>
        private void ApplyChanges()
        {
            if(_changesWhereMade)
            {
                Debug.Log("Saving changes to Player Settings...");
                PlayerSettings.Save();
                SetChangeWhereMadeFlag(false);
            }
            Destroy(this.gameObject);
        }

        /// <summary>
        /// Cancels all changes made to setting value changes by resetting them back to what they were on start.
        /// </summary>
        private void CancelChanges()
        {
            if(_changesWhereMade)
            {
                Debug.Log("Reverting changes to Player Settings...");

                RevertToInitialSettings();
                SetChangeWhereMadeFlag(false);
            }
            Destroy(this.gameObject);
        }

        /// <summary>
        /// This is used internally to reset all setting changes to their initial values.
        /// </summary>
        private void RevertToInitialSettings()
        {
            SetChangeWhereMadeFlag(false);
            _settingInitialValues = true;

            PlayerSettings.GameSpeed = _initialGameSpeedSetting;
            PlayerSettings.CameraFocusSetting = _initialCameraFocusSetting;
            PlayerSettings.ShowActionConfirmation = _initialShowActionConfirmationSetting;

            PlayerSettings.MasterVolume = _initialMasterVolume;
            PlayerSettings.BaseMusicVolume = _initialMusicVolume;
            PlayerSettings.BaseSoundEffectsVolume = _initialSFXVolume;

            UpdateAllUIElements();

            _settingInitialValues = false;
        }

        /// <summary>
        /// Updates all UI display elements.
        /// <para>
        /// Should be called after assigning new setting values within PlayerSettings.
        /// </para>
        /// </summary>
        private void UpdateAllUIElements()
        {
            UpdateGameSpeedButtons();
            UpdateCameraFocusButtons();
            UpdateAutoConfirmButtons();

            _masterVolSlider.value = _initialMasterVolume * 100.0f;
            _musicVolSlider.value = _initialMusicVolume * 100.0f;
            _sfxVolSlider.value = _initialSFXVolume * 100.0f;

            _masterVolLabel.text = string.Format("Master Volume ({0}%)", _masterVolSlider.value);
            _musicVolLabel.text = string.Format("Music Volume ({0}%)", _musicVolSlider.value);
            _sfxVolLabel.text = string.Format("SFX Volume ({0}%)", _sfxVolSlider.value);
        }

        /// <summary>
        /// This is used internally to set a 'Have any settings changed?' flag.
        /// It helps reduces the overhead requirement of saving scenarios where no chance were made.
        /// </summary>
        private void SetChangeWhereMadeFlag(bool value)
        {
            _changesWhereMade = value;
        }

        #region Game Speed Setters
        /// <summary>
        /// Handles SolroRel.PlayerSettingsData.PlayerSettings property set commands for GameSpeed.
        /// Set change flag when appropriate.
        /// Update UI elements.
        /// </summary>
        private void SetGameSpeedSetting(GameSpeed gameSpeedSetting)
        {
            if(PlayerSettings.GameSpeed == gameSpeedSetting)
            {
                return;
            }
            PlayerSettings.GameSpeed = gameSpeedSetting;
            SetChangeWhereMadeFlag(true);
            UpdateGameSpeedButtons();
        }

        /// <summary>
        /// Updates UI of the UnityEngine.UI.Button satatus highlighting the appropriate button for SolroRel.PlayerSetting.GameSpeed.
        /// </summary>
        private void UpdateGameSpeedButtons()
        {
            _gameSpeedNormal.interactable = !(PlayerSettings.GameSpeed == GameSpeed.Normal);
            _gameSpeedFast.interactable = !(PlayerSettings.GameSpeed == GameSpeed.Fast);
            _gameSpeedInstant.interactable = !(PlayerSettings.GameSpeed == GameSpeed.Instant);
        }
        #endregion Game Speed Setters

        #region Camera Focus Setters

        /// <summary>
        /// Handles SolroRel.PlayerSettingsData.PlayerSettings property set commands for CameraFocusSetting.
        /// Set change flag when appropriate.
        /// Update UI elements.
        /// </summary>
        private void SetCameraFocusSetting(CameraFocusSetting cameraFocusSetting)
        {
            if(PlayerSettings.CameraFocusSetting == cameraFocusSetting)
            {
                return;
            }
            PlayerSettings.CameraFocusSetting = cameraFocusSetting;
            SetChangeWhereMadeFlag(true);
            UpdateCameraFocusButtons();
        }

        /// <summary>
        /// Updates UI of the UnityEngine.UI.Button satatus highlighting the appropriate button for SolroRel.PlayerSetting.CameraFocusSetting.
        /// </summary>
        private void UpdateCameraFocusButtons()
        {
            _cameraFocusNone.interactable = !(PlayerSettings.CameraFocusSetting == CameraFocusSetting.None);
            _cameraFocusActiveHero.interactable = !(PlayerSettings.CameraFocusSetting == CameraFocusSetting.ActiveHero);
            _cameraFocusActiveUnit.interactable = !(PlayerSettings.CameraFocusSetting == CameraFocusSetting.ActiveUnit);
        }
        #endregion Camera Focus Setters

        #region Show Action Confirmation Setters

        /// <summary>
        /// Handles SolroRel.PlayerSettingsData.PlayerSettings property setcommands for ShowActionConfirmation.
        /// Set change flag when appropriate.
        /// Update UI elements.
        /// <para>
        /// NOTE:  The naming convention of the setters within this script is inaccurate to the intent of SolroRel.PlayerSettingsData.PlayerSettings.ShowActionConfirmation.
        /// This is due to how the submenu options are labeled and phrased.
        /// Setting the flag to true technically correlates to Auto Confirm is off.
        /// Setting the flag to false technically correlates to Auto Confirm is on.
        /// </para>
        /// </summary>
        private void SetShowActionConfirmationSetting(bool showActionConfirmation)
        {
            if(PlayerSettings.ShowActionConfirmation == showActionConfirmation)
            {
                return;
            }
            PlayerSettings.ShowActionConfirmation = showActionConfirmation;
            SetChangeWhereMadeFlag(true);
            UpdateAutoConfirmButtons();
        }

        /// <summary>
        /// Updates UI of the UnityEngine.UI.Button satatus highlighting the appropriate button for SolroRel.PlayerSetting.ShowActionConfirmation.
        /// NOTE:  Although the corresponding backend value of SolroRel.PlayerSetting.ShowActionConfirmation is reversed with respect to off/on setting,
        /// the interactable properties of this function remain consistent with respect to the off/on setting.
        /// </summary>
        private void UpdateAutoConfirmButtons()
        {
            _autoConfirmOn.interactable = PlayerSettings.ShowActionConfirmation;
            _autoConfirmOff.interactable = !PlayerSettings.ShowActionConfirmation;
        }
        #endregion Show Action Confirmation Setters

        #region Volume Setters

        /// <summary>
        /// Handles SolroRel.PlayerSettingsData.PlayerSettings property set commands for MasterVolume wiht automatic division of 100.
        /// Set change flag when appropriate.
        /// Update corresponding MasterVolume Label.
        /// </summary>
        private void SetMasterVolumeSetting(int sliderValue)
        {
            float volume = sliderValue / 100.0f;
            PlayerSettings.MasterVolume = volume;
            SetChangeWhereMadeFlag(true);
            _masterVolLabel.text = string.Format("Master Volume ({0}%)", sliderValue);
        }

        /// <summary>
        /// Handles SolroRel.PlayerSettingsData.PlayerSettings property set commands for MusicVolume wiht automatic division of 100.
        /// Set change flag when appropriate.
        /// Update corresponding MusicVolume Label.
        /// </summary>
        private void SetMusicVolumeSetting(int sliderValue)
        {
            float volume = sliderValue / 100.0f;
            PlayerSettings.BaseMusicVolume = volume;
            SetChangeWhereMadeFlag(true);
            _musicVolLabel.text = string.Format("Music Volume ({0}%)", sliderValue);
        }

        /// <summary>
        /// Handles SolroRel.PlayerSettingsData.PlayerSettings property set commands for SFXVolume wiht automatic division of 100.
        /// Set change flag when appropriate.
        /// Update corresponding SFXVolume Label.
        /// </summary>
        private void SetSFXVolumeSetting(int sliderValue)
        {
            float volume = sliderValue / 100.0f;
            PlayerSettings.BaseSoundEffectsVolume = volume;
            SetChangeWhereMadeFlag(true);
            _sfxVolLabel.text = string.Format("SFX Volume ({0}%)", sliderValue);
        }
        #endregion  Volume Setters


        #region Button Event Handlers (UnityEngine.UI.Button)

        /// <summary>
        /// The event handler function to be called when pressing the Confirm submenu button.
        /// </summary>
        public void ConfirmButtonPressed()
        {
            ApplyChanges();
        }

        /// <summary>
        /// The event handler function to be called when pressing the Cancel submenu button.
        /// </summary>
        public void CancelButtonPressed()
        {
            CancelChanges();
        }

        #region Game Speed - Call Backs
        /// <summary>
        /// The event handler function to be called when pressing the Game Speed Normal setting button.
        /// </summary>
        public void ToggleGameSpeedNormal()
        {
            SetGameSpeedSetting(GameSpeed.Normal);
        }

        /// <summary>
        /// The event handler function to be called when pressing the Game Speed Fast setting button.
        /// </summary>
        public void ToggleGameSpeedFast()
        {
            SetGameSpeedSetting(GameSpeed.Fast);
        }

        /// <summary>
        /// The event handler function to be called when pressing the Game Speed Instant setting button.
        /// </summary>
        public void ToggleGameSpeedInstant()
        {
            SetGameSpeedSetting(GameSpeed.Instant);
        }
        #endregion Game Speed - Call Backs

        #region Camera Focus - Call Backs
        /// <summary>
        /// The event handler function to be called when pressing the Camera Focus None setting button.
        /// </summary>
        public void ToggleCameraFocusNone()
        {
            SetCameraFocusSetting(CameraFocusSetting.None);
        }

        /// <summary>
        /// The event handler function to be called when pressing the Camera Focus Active Hero setting button.
        /// </summary>
        public void ToggleCameraFocusActiveHero()
        {
            SetCameraFocusSetting(CameraFocusSetting.ActiveHero);
        }
        
        /// <summary>
        /// The event handler function to be called when pressing the Camera Focus Active Unit setting button.
        /// </summary>
        public void ToggleCameraFocusActiveUnit()
        {
            SetCameraFocusSetting(CameraFocusSetting.ActiveUnit);
        }
        #endregion Camera Focus - Call Backs

        #region Autom Confirm - Call Backs
        /// <summary>
        /// The event handler function to be called when pressing the Auto Confirm On setting button.
        /// </summary>
        public void ToggleShowActionConfirmationOn()
        {
            SetShowActionConfirmationSetting(true);
        }

        /// <summary>
        /// The event handler function to be called when pressing the Auto Confirm Off setting button.
        /// </summary>
        public void ToggleShowActionConfirmationOff()
        {
            SetShowActionConfirmationSetting(false);
        }

        #endregion Auto Confirm - Call Backs

        #region Slider Call Backs
        /// <summary>
        /// The event handler function to be called when changing the Master Volume slider setting.
        /// </summary>
        public void MasterVolumeSliderValueChanged()
        {
            if(_settingInitialValues)
            {
                return;
            }
            SetMasterVolumeSetting((int)_masterVolSlider.value);
        }

        /// <summary>
        /// The event handler function to be called when changing the Music Volume slider setting.
        /// </summary>
        public void MusicVolumeSliderValueChanged()
        {
            if(_settingInitialValues)
            {
                return;
            }
            SetMusicVolumeSetting((int)_musicVolSlider.value);
        }

        /// <summary>
        /// The event handler function to be called when changing the Sound Effects Volume slider setting.
        /// </summary>
        public void SFXVolumeSliderValueChanged()
        {
            if(_settingInitialValues)
            {
                return;
            }
            SetSFXVolumeSetting((int)_sfxVolSlider.value);
        }
        #endregion Slider Call Backs
        #endregion Button Event Handlers (UnityEngine.UI.Button)
    }
}
