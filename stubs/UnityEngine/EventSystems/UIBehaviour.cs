// Stand-in for UnityEngine.EventSystems.UIBehaviour: the base of UI scripts, whose messages are overridable methods.
// The player sends OnRectTransformDimensionsChange when the RectTransform's size changes, and OnTransformParentChanged
// when a parent above it does.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnRectTransformDimensionsChange() { }
        protected virtual void OnTransformParentChanged() { }
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }
}
