using System;
using ExtensionMethods;

namespace SolroRel.Units
{
    [Flags]
    public enum Faction : int
    {
        Kobald = 1,
        GlauerdoomMoor = 2,

        Heroes = 4,
        Consul = 8
    }
}
