/*
 * Serializable wrapper for one guild hall state. The constructor's default argument yields the
 * enum's default value.
 */
namespace DataStorage.GuildHall
{
    [System.Serializable]
    public class GuildHallStateData
    {
        public Meta.GuildHallState GuildHallState;

        public GuildHallStateData(Meta.GuildHallState guildHallState = default(Meta.GuildHallState))
        {
            GuildHallState = guildHallState;
        }
    }
}
