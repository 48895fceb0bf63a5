/*
 * Exposes two AI target queries, for an aimed action target and a move target, and each one
 * returns null.
 */
namespace SolroRel.AI
{
    public class AIAquireActionTarget
    {
        void Update()
        {

        }

        public SolroRel.ISquareScript AimedActionTarget()
        {
            return null;
        }

        public SolroRel.ISquareScript MoveTarget()
        {
            return null;
        }
    }
}
