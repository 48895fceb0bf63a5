/*
 * Serializable abstract base for objects placed on the dungeon grid, carrying an owning player
 * index and a grid position that only subclasses can set.
 */
using UnityEngine;

namespace SolroRel.DungeonSystem
{
    [System.Serializable]
    public abstract class ObjectToken
    {
        /// <summary>
        /// Holds -1 until a subclass or serialized data assigns a player.
        /// </summary>
        [SerializeField]
        protected int playerIndex = -1;
        [SerializeField]
        protected GridPoint gridPos = default(GridPoint);

        protected ObjectToken()
        {

        }

        public int PlayerIndex
        {
            get
            {
                return playerIndex;
            }
        }

        public GridPoint GridPos
        {
            get
            {
                return gridPos;
            }
        }
    }
}
