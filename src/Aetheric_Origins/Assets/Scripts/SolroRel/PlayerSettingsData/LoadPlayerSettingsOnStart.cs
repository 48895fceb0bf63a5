#region Header
using UnityEngine;
#endregion Header

/// <summary>
/// This script ensures the SolroRel.PlayerSettingsData.PlayerSettingsSavedData is assigned to the SolroRel.PlayerSettingsData.PlayerSettings object.
/// </summary>
namespace SolroRel.PlayerSettingsData
{
    #region Monobehaviour Implementation
    public class LoadPlayerSettingsOnStart : MonoBehaviour
    {
        #region Monobehaviour Lifecycle

        // Start is called before the first frame update
        void Start()
        {
            PlayerSettings.Load();
        }
        #endregion Monobehaviour Lifecycle
    }
    #endregion Monobehaviour Implementation
}
