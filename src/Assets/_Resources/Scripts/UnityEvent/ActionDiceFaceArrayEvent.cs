/*
 * Serializable event carrying an action die face array, so it can be wired in the inspector.
 */
namespace UnityEvent
{
    using SolroRel;
    using UnityEngine.Events;
    [System.Serializable]
    public class ActionDiceFaceArrayEvent : UnityEvent<ActionDiceFace[]> { }
}
