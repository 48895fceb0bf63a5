/*
 * Persists the guild hall progress state under "Guild Hall State.dat" through the LoadSaveItem
 * base. Clearing and creating defaults both reset it to Start. Saving wraps the value in a
 * GuildHallStateData, and loading copies it back.
 */
namespace DataStorage.GuildHall
{
    public class GuildHall : LoadSaveItem<GuildHallStateData, GuildHall>
    {
        private Meta.GuildHallState _guildHallState;

        protected override string _fileName
        {
            get
            {
                return "Guild Hall State.dat";
            }
        }

        protected override void ClearInformation()
        {
            _guildHallState = Meta.GuildHallState.Start;
        }

        protected override void CreateDefaults()
        {
            _guildHallState = Meta.GuildHallState.Start;
        }

        protected override GuildHallStateData CreateSerializableObject()
        {
            return new GuildHallStateData(_guildHallState);
        }

        protected override void OnObjectDeserialized(GuildHallStateData deserializedObject)
        {
            _guildHallState = deserializedObject.GuildHallState;
        }

        private string GetFilePath(string folderLocation)
        {
            // Joins with a forward slash: "Saves/Slot1" gives "Saves/Slot1/Guild Hall State.dat".
            return string.Format("{0}/{1}", folderLocation, _fileName);
        }
    }
}
