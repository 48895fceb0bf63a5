/*
 * Bit-flag factions: Player is 0 and the rest are single bits, so Heroes | Consul is 12.
 */
using System;

namespace SolroRel.Units
{
    [Flags]
    public enum Faction : int
    {
        Player = 0,
        Kobald = 1,
        GlauerdoomMoor = 2,

        Heroes = 4,
        Consul = 8
    }
}
