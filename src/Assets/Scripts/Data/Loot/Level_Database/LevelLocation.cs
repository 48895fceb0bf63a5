/*
 * Quest locations numbered from Town = 1, each later member one higher, so Mines is 2 and
 * WoodTrails is 12.
 */
using ReusableScripts.CustomAttributes;

namespace LevelData
{
    public enum LevelLocation
    {
        /// <summary>
        /// Starting at 1 leaves 0 unused, so a default LevelLocation value matches no member;
        /// DisplayText supplies spaced names for joined words.
        /// </summary>
        Town = 1,
        Mines,
        [DisplayText("Baron's Manor")]
        BaronsManor,
        Caves,
        [DisplayText("Dragonbk Peak")]
        DragonbkPeak,
        [DisplayText("East Bank")]
        EastBank,
        [DisplayText("Eternal Grounds")]
        EternalGrounds,
        [DisplayText("River Flats")]
        RiverFlats,
        [DisplayText("Rocky Pass")]
        RockyPass,
        [DisplayText("Super Dungeon")]
        SuperDungeon,
        [DisplayText("Underground Fortress")]
        UndergroundFortress,
        [DisplayText("Wood Trails")]
        WoodTrails
    }
}
