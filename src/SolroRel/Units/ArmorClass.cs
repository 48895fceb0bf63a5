/*
 * Lists armor classes ordered from lightest to heaviest, backed by int values.
 */
namespace SolroRel.Units
{
    public enum ArmorClass : int
    {
        /// <summary>
        /// Zero is the enum default, so unset values read as None.
        /// </summary>
        None = 0,

        Light = 1,
        Medium = 2,
        Heavy = 3
    }
}
