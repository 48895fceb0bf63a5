#region Header
using ReusableScripts.MonoBehaviours;
using SolroRel.Adventures;
using SolroRel.SceneTransitions;
using UnityEngine;
using UnityEngine.SceneManagement;
#endregion Header

/// <summary>
/// This script serves as a demo and quick testing solution to proceed/go to the active game scene.
/// </summary>
public class TempGoToGameScene : MonoBehaviour
{
    #region Monobehaviour Lifecycle
    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        useGUILayout = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Space))
        {
            GoToScene();
        }
    }
    #endregion Monobehaviour Lifecycle

    /// <summary>
    /// Proceeds to load the active game scene.
    /// </summary>
    public void GoToScene()
    {
        if(!AdventureManager.Instance)
        {
            Debug.LogWarning("Warning! There is no adventure manager in the scene!");
            return;
        }
        if(AdventureManager.Instance.CurrentLevelData == null)
        {
            Debug.LogWarning("Warning! There is no Level Data on the adventure manager in the scene!");
            return;
        }
        if(AdventureManager.Instance.CurrentTileData == null)
        {
            Debug.LogWarning("Warning! There is no Tile Data within the Level Data for the current completion index!");
            return;
        }

        SceneTransition.LoadGameScene(AdventureManager.Instance.CurrentTileData.SceneName);
    }
}
