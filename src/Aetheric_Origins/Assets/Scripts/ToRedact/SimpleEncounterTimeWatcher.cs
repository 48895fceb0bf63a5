#region Header
using System;
using SolroRel.GameStates;
using UnityEngine;
#endregion Header

/// <summary>
/// This instance simply tracks the time between when this script starts
/// and when the GameController switches to the 'EncounterEnd' state.
/// </summary>
namespace SolroRel
{
    public class SimpleEncounterTimeWatcher : MonoBehaviour
    {
        #region Private Variables
        private bool _trackingTime = false;
        private float _startingTimeStamp = 0.0f;
        #endregion Private Variables

        #region Monobehaviour Lifecycle
        // Awake is called when the script instance is being loaded.
        void Awake()
        {
            useGUILayout = false;
        }

        // Start is called before the first frame update
        void Start()
        {

            _trackingTime = true;
            _startingTimeStamp = Time.realtimeSinceStartup;

            GameController.OnGameStateChanged += OnGameStateChanged;
        }

        #endregion Monobehaviour Lifecycle

        private void OnGameStateChanged(GameStateID gameStateID)
        {
            if(_trackingTime && gameStateID == GameStateID.EncounterEnd)
            {

                _trackingTime = false;

                float totalSeconds = Time.realtimeSinceStartup - _startingTimeStamp;

                var timeSpan = TimeSpan.FromSeconds(totalSeconds);
                Debug.Log(String.Format("<color=yellow>Time to complete Encounter - {0:D2}h:{1:D2}m:{2:D2}s</color>",
                    timeSpan.Hours,
                    timeSpan.Minutes,
                    timeSpan.Seconds
                ));

                GameController.OnGameStateChanged -= OnGameStateChanged;
            }
        }
    }
}
