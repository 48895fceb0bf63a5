using SolroRel.Adventures;
using SolroRel.GridSystem;
using SolroRel.SFX;
using UnityEngine;

namespace SolroRel.DungeonSystem
{
    public enum TileSet : int
    {
        None = 0,

        Farm = 1,
        Tavern = 2,
        Town = 3,

        Caves = 4,

        NormalDungeon = 5
    }

    //Holds data about a Dungeon/Tile, to be accessed by DungeonManager.
    //How the data is stored can vary depending on whether it's a scriptable or saved object.
    public interface ITileData
    {
        string TileName { get; }
        string TileDescription { get; }
        Sprite LoadingScreenImage { get; }
        Sprite VictoryImage { get; }
        Sprite DefeatImage { get; }
        DungeonType DungeonType { get; }
        TileSet TileSet { get; }
        bool IsRandom { get; }
        PartyID[] AcceptedParties { get; }
        ItemPack.ItemPack ItemPack { get; }
        string SceneName { get; }
        EncounterMusicData EncounterMusicData { get; }
        SquaresGridData GridData { get; }
        Color GridColor { get; }

        EncounterData EncounterData { get; }  
    }
}
