using ReusableScripts.Generic;
using UnityEngine.SceneManagement;

namespace SolroRel.SceneTransitions
{
    /// <summary>
    ///      Manages scene transitions for the SolroRel game.
    /// </summary>
    
    public static class SceneTransition
    {
        /// <summary>
        ///      Loads in the given scenes through the loading scene.
        /// </summary>
        /// <param name="loadAsync"> True if we want to async load the levels.</param>
        /// <param name="sceneNames"> The name of all the levels we want loaded in.</param>
        
        /// <remarks>
        ///      Has multiple names so if we want to load in an environment onto it that works.
        ///      The first name will be what is set as the active scene.
        /// </remarks>
        
        public static void Load(bool loadAsync = true, params string[] sceneNames)
        {
            AsyncLoadScene.SetLoadData(sceneNames, loadAsync);
            SceneManager.LoadScene("LoadingScene");
        }

        /// <summary>
        ///      Loads in the game scene.
        /// </summary>
        /// <param name="environmentScene"> The name of the environment to load in.</param>
        
        public static void LoadGameScene(string environmentScene)
        {
            AsyncLoadScene.SetLoadData(new[] { "GameScene", environmentScene }, true);
            SceneManager.LoadScene("LoadingScene");
        }
    }
}
