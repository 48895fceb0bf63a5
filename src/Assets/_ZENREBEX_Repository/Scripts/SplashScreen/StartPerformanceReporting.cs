using UnityEngine;

namespace SplashScreen
{
    /// <summary>
    /// Starts performance reporting when the component awakes.
    /// </summary>
    public class StartPerformanceReporting : MonoBehaviour
    {
        public const string VersionNumber = "1.1.1"; 

        private void Awake()
        {
            UnityEngine.CrashLog.CrashReporting.Init("YOUR_CRASH_REPORTING_PROJECT_ID", VersionNumber, string.Empty);
        }
    }
}
