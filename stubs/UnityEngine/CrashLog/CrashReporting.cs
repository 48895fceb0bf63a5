// Stand-in for Unity's legacy Performance Reporting plug-in (UnityEngine.CrashLog): no crash service is reached; Init only logs what it was given.
namespace UnityEngine.CrashLog
{
    public static class CrashReporting
    {
        /// <summary>
        /// userMetadata is ignored and no reporting starts, unlike the real plug-in's Init.
        /// </summary>
        public static void Init(string cloudProjectId, string appVersion, string userMetadata)
        {
            Debug.Log("Crash reporting is not connected (project " + cloudProjectId + ", version " + appVersion + ").");
        }
    }
}
