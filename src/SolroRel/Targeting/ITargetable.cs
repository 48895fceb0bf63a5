namespace SolroRel.Targeting
{
    public interface ITargetable
    {
        GridPoint GridPoint { get; }
        
        string Name { get; } //Needed for targeting checks
        bool IsValidTarget { get; } //Needed for targeting checks
    }
}
