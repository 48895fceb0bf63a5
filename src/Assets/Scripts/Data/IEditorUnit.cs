/*
 * Editor units expose a settable identifier and display name.
 */
namespace CharacterData
{
    public interface IEditorUnit
    {
        string Identifier { get; set; }
        string Name { get; set; }
    }
}
