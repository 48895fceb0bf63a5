/*
 * Loads an environment scene additively when Initialize is called. On Start it looks for an
 * EnvironmentSettings object and, if one exists, pushes its lighting values into the global render
 * settings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace SolroRel.Environment
{
    public class EnvironmentController : MonoBehaviour
    {
        public EnvironmentController()
        {

        }

        public void Initialize(string sceneName)
        {
            // Additive mode keeps the current scene loaded and adds the environment scene
            // alongside it.
            SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
        }

        private void Start()
        {
            GetEnvironmentSettings();
        }

        private void GetEnvironmentSettings()
        {
            EnvironmentSettings environmentSettings = FindObjectOfType<EnvironmentSettings>();

            // With no settings object found, the render settings are left as they were.
            if (!environmentSettings)
            {
                return;
            }

            environmentSettings.PushData();
        }
    }
}
