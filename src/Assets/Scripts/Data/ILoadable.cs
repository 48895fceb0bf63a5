/*
 * Types that can load themselves from a given folder location.
 */
namespace DataStorage
{
    public interface ILoadable
    {
        void Load(string folderLocation);
    }
}
