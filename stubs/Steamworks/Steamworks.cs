// Stand-in for Steamworks.NET (the Steamworks namespace): no Steam client runs here, so every call into Steam fails as
// Steamworks.NET fails before SteamAPI.Init has succeeded.
using System;

namespace Steamworks
{
    public enum EPersonaState
    {
        k_EPersonaStateOffline = 0,
        k_EPersonaStateOnline = 1,
        k_EPersonaStateBusy = 2,
        k_EPersonaStateAway = 3,
        k_EPersonaStateSnooze = 4,
        k_EPersonaStateLookingToTrade = 5,
        k_EPersonaStateLookingToPlay = 6,
    }

    public struct CSteamID
    {
        public ulong m_SteamID;

        public override string ToString() { return m_SteamID.ToString(); }
    }

    public static class SteamFriends
    {
        public static EPersonaState GetPersonaState() { throw NoClient.Error(); }
        public static string GetPersonaName() { throw NoClient.Error(); }
    }

    public static class SteamUser
    {
        public static CSteamID GetSteamID() { throw NoClient.Error(); }
    }

    static class NoClient
    {
        public static InvalidOperationException Error() { return new InvalidOperationException("Steamworks is not initialized."); }
    }
}
