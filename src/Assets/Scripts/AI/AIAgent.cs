/*
 * Holds one unit's AI state: the unit script found on the same GameObject at Awake and the current
 * goal, which callers replace through SetNewGoal.
 */
using SolroRel.Units;
using UnityEngine;

namespace SolroRel.AI
{
    public class AIAgent : MonoBehaviour
    {
        private IUnitScript _unit;
        private Goal _goal;

        public IUnitScript Unit { get { return _unit; } }
        public Goal Goal { get { return _goal; } }

        private void Awake()
        {
            useGUILayout = false;

            _unit = GetComponent<IUnitScript>();
        }

        public void SetNewGoal(Goal newGoal)
        {
            _goal = newGoal;
        }
    }
}
