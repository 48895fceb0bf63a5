// Stand-in for SteamManager, the Steamworks.NET sample script (global namespace) that starts the Steam API: no Steam
// client runs here, so it is never initialized.
public class SteamManager : UnityEngine.MonoBehaviour
{
    public static bool Initialized { get { return false; } }
}
