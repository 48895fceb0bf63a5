/*
 * Types that can save themselves to a given folder location.
 */
namespace DataStorage
{
    public interface ISaveable
    {
        void Save(string folderLocation);
    }
}
