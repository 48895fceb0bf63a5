namespace SolroRel.Spawning
{
    /// <summary>
    /// Record that describes an enemy to spawn and it's spawn location
    /// </summary>
    public class SpawnQueueToken
    {
        public SpawnQueueToken(SpawnToken spawnToken, int playerIndex, GridPoint gridPos)
        {
            this.spawnToken = spawnToken;
            this.playerIndex = playerIndex;
            this.gridPos = gridPos;
        }

        public SpawnToken spawnToken;
        public int        playerIndex;
        public GridPoint  gridPos   = default(GridPoint);
    }
}
