// Stand-in for Unity's Animator: it keeps its parameters and the triggers set; no animation plays, and nothing raises
// animation events unless the start does, where the animation would.
using System.Collections.Generic;
using UnityEngine.Experimental.Director;

namespace UnityEngine
{
    public struct AnimatorStateInfo { }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> _parameters = new Dictionary<int, object>();
        readonly HashSet<int> _triggers = new HashSet<int>();

        public static int StringToHash(string name) { return name.GetHashCode(); }

        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { return _parameters.TryGetValue(id, out var value) && (bool)value; }
        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        public void SetBool(int id, bool value) { _parameters[id] = value; }
        public int GetInteger(string name) { return _parameters.TryGetValue(StringToHash(name), out var value) ? (int)value : 0; }
        public void SetInteger(string name, int value) { SetInteger(StringToHash(name), value); }
        public void SetInteger(int id, int value) { _parameters[id] = value; }
        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void SetTrigger(int id)
        {
            _triggers.Add(id);
            triggerSet?.Invoke(id);
        }

        /// <summary>Raised when a trigger is set: the stand-in plays no animation, so a scene raises the animation's events here.</summary>
        public event System.Action<int> triggerSet;
        public void ResetTrigger(string name) { ResetTrigger(StringToHash(name)); }
        public void ResetTrigger(int id) { _triggers.Remove(id); }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, AnimatorControllerPlayable controller) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, AnimatorControllerPlayable controller) { }
    }
}

namespace UnityEngine.Experimental.Director
{
    public struct AnimatorControllerPlayable { }
}
