
/*
 * Identifies heroes: None at 0, eight basic heroes at 1–8 and eight ranked ones at 9–16, each
 * listed in pairs.
 */
namespace SolroRel.Units
{
    public enum HeroID : int
    {
        None = 0,

        // -- Basic -- 

        QuestingKnight = 1,
        RoyalWarden = 2,

        EmberMage = 3,
        DragonBlade = 4,

        ClawTribeBarbarian = 5,
        RoyalPaladin = 6,

        GlimmerDuskRanger = 7,
        RiftlingRogue = 8,

        // -- Ranked -- 

        HexcastSorceress = 9,
        SisterOfLight = 10,

        StarGuildSapper = 11,
        WanderingMinstrel = 12,

        MistmournShaman = 13,
        TwilightKnight = 14,

        NetherAssassin = 15,
        WyrmClawTemplar = 16
    }
}
