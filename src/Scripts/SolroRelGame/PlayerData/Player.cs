/*
 * Holds one player's index, allegiance and type, all fixed at construction, plus an input player
 * index that SetRewiredPlayerIndex can change later.
 */
using SolroRel;

namespace SolroRel.PlayerData
{
    public class Player : IPlayer
    {
        public enum PlayerIndex
        {
            Player1 = 0,
            Player2 = 1
        }

        private readonly int _playerIndex;
        private readonly Allegiance _allegiance;
        private readonly PlayerType _type;

        // Rewired Player index
        private int _rewiredPlayerIndex;

        public Player(int playerIndex, Allegiance allegiance, PlayerType type)
        {
            _playerIndex = playerIndex;
            _allegiance = allegiance;
            _type = type;
        }

        /// <summary>
        /// This is an explicit interface member, so the index is readable only through an IPlayer
        /// reference. It is an int and is separate from the nested PlayerIndex enum.
        /// </summary>
        int IPlayer.PlayerIndex { get { return _playerIndex; } }
        public Allegiance Allegiance { get { return _allegiance; } }
        public PlayerType Type { get { return _type; } }
        /// <summary>
        /// Reads 0 until SetRewiredPlayerIndex is called.
        /// </summary>
        public int RewiredPlayerIndex { get { return _rewiredPlayerIndex; } }

        public void SetRewiredPlayerIndex(int rewiredIndex)
        {
            _rewiredPlayerIndex = rewiredIndex;
        }
    }
}
