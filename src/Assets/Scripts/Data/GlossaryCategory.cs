/*
 * Glossary categories, numbered in steps of ten: Glossary 0, Tips 10, Lore 20.
 */
namespace Glossary
{
    public enum GlossaryCategory
    {
        Glossary = 0,
        Tips = 10,
        Lore = 20
    }
}
