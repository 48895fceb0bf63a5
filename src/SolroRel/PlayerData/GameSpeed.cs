/*
 * Player setting for pacing: normal, fast or instant.
 */
namespace SolroRel.PlayerSettingsData
{
    public enum GameSpeed : int
    {
        Normal = 0,
        Fast = 1,
        Instant = 2
    }
}
