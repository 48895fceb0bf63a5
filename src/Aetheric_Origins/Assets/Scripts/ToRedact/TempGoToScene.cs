#region Header
using SolroRel.SceneTransitions;
using UnityEngine;
using UnityEngine.SceneManagement;
#endregion Header

/// <summary>
/// This script serves as a basic UnityEvent handler to go to a new scene based on its name.
/// </summary>
public class TempGoToScene : MonoBehaviour
{
    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        useGUILayout = false;
    }

    #region Public Functions
    /// <summary>
    /// Proceeds to load a new scene.
    /// Intended to be used as a UnityEvent handler.
    /// </summary>
    public void GoToScene(string sceneName)
    {
         SceneManager.LoadScene(sceneName);
    }
    #endregion Public Functions
}
