namespace CharacterData.Enemy
{
    /// <summary>
    /// The category that an enemy table is filed under.
    /// </summary>
    public enum EnemyTableCategory
    {
    }
}
