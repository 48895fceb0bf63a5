/*
 * Holds one candidate target together with its priority, its distance from the acting unit and a
 * tag saying which rule chose it.
 */
namespace SolroRel.Targeting
{
    public class PriorityTarget
    {
        public ITargetable target;
        public int priority;
        public int distance;
        /// <summary>
        /// Stays "TAG" unless a caller overwrites it or the three-argument constructor sets it.
        /// </summary>
        public string priorityTag = "TAG";

        public PriorityTarget(ITargetable target)
        {
            this.target = target;
        }

        public PriorityTarget(ITargetable target, int priority, string priorityTag)
        {
            this.target = target;
            this.priority = priority;
            this.priorityTag = priorityTag;
        }
    }
}
