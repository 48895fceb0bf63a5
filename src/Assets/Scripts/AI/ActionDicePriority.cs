/*
 * Pairs an action dice face with an integer priority in a small value type.
 */
namespace SolroRel.AI
{
    public struct ActionDicePriority
    {
        public ActionDiceFace diceFace;
        public int priority;

        public ActionDicePriority(ActionDiceFace diceFace, int priority)
        {
            this.diceFace = diceFace;
            this.priority = priority;
        }
    }
}
