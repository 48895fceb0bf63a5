/*
 * String keys naming unit kinds. The values are what get compared, not the member names:
 * KnuckleHead holds "Knucklehead", and GougerFodder, FlingerFodder and SerSnapjaw hold two words
 * separated by a space. Use the constants rather than retyping the strings.
 */
namespace SolroRel.UnitDataManagement
{
    public static class UnitIdentifier
    {
        public const string Lance = "Lance";
        public const string Mage = "Mage";
        public const string Support = "Support";
        public const string Barbarian = "Barbarian";
        public const string Ranger = "Ranger";
        public const string Paladin = "Paladin";
        public const string KnuckleHead = "Knucklehead";
        public const string Gouger = "Gouger";
        public const string GougerFodder = "Gouger Fodder";
        public const string Flinger = "Flinger";
        public const string FlingerFodder = "Flinger Fodder";
        public const string Knifer = "Knifer";
        public const string Archer = "Archer";
        public const string Ironscales = "Ironscales";
        public const string Priest = "Priest";
        public const string SerSnapjaw = "Ser Snapjaw";
    }
}
