namespace SolroRel
{
    public interface IPlayer
    {
        // Index of this player within the game
        int PlayerIndex { get; }

        // Side this player fights for
        Allegiance Allegiance { get; }

        // Whether this player is controlled by a person or the AI
        PlayerType Type { get; }

        // Index of the input player assigned to this player
        int RewiredPlayerIndex { get; }
    }

    public enum Allegiance
    {
        None = 0,
        NotSet = None,
        Heroes = 1,
        Consul = 2
    }

    public enum PlayerType
    {
        Human = 0,
        AI = 1
    }
}
