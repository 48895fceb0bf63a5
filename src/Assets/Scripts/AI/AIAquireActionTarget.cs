namespace SolroRel.AI
{
    public class AIAquireActionTarget
    {
        void Update()
        {

        }

        public SolroRel.GridSystem.ISquareScript AimedActionTarget()
        {
            return null;
        }

        public SolroRel.GridSystem.ISquareScript MoveTarget()
        {
            return null;
        }
    }
}
