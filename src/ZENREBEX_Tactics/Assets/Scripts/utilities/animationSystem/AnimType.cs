namespace Selvefen.Animation
{
    /// <summary>
    /// The kinds of animation that Animate runs; an object runs at most one animation of each kind at a time.
    /// </summary>
    public enum AnimType
    {
        /// <summary>
        /// Values count from 0 in this order, so inserting a kind shifts later ones.
        /// </summary>
        Alpha,
        Position,
        PositionXZ,
        PositionY,
        Scale
    }
}
