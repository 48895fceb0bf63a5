/*
 * Editor data items carry a settable name and can produce a copy of themselves.
 */
namespace EditorData
{
    public interface IDataItem
    {
        string Name { get; set; }

        IDataItem Copy();
    }
}
