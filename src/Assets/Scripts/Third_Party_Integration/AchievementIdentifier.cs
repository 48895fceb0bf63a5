namespace ThirdPartyIntegration
{
    /// <summary>
    /// The achievements that a platform knows, by the names their ids are written in; DEFAULT stands for an id that
    /// names none of them.
    /// </summary>
    public enum AchievementIdentifier
    {
        DEFAULT,
        ACH_WIN_ONE_GAME,
        ACH_TRAVEL_FAR_SINGLE
    }
}
