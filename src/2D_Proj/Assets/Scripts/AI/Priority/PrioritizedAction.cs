/*
 * Pairs an agent action with an integer priority that starts at zero.
 */
namespace SolroRel.AI.Priority {
    public class PrioritizedAction {
        public IAgentAction action;
        public int priority;
        public PrioritizedAction(IAgentAction action) {
            this.action = action;
        }
    }
}
