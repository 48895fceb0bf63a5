/*
 * Holds a target priority and an integer threshold as a Unity-serialized value; the fields are set
 * only by the constructor or the inspector, and the properties expose them read-only.
 */
using SolroRel.Units;
using UnityEngine;

namespace CharacterData
{
    [System.Serializable]
    public struct AITarget
    {
        [SerializeField]
        private AITargetPriority _targetPriority;
        [SerializeField]
        private int _threshold;

        public AITarget(AITargetPriority targetPriority, int threshold)
        {
            _targetPriority = targetPriority;
            _threshold = threshold;
        }

        public AITargetPriority TargetPriority
        {
            get { return _targetPriority; }
        }

        public int Threshold
        {
            get { return _threshold; }
        }
    }
}
