// Stand-in for UnityEngine.GameObject: a named, taggable object holding components under a Transform hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _isAsset;
        internal SceneData _scene;
        Transform _transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = components.Any(t => typeof(RectTransform).IsAssignableFrom(t));
            _transform = rect ? new RectTransform() : new Transform();
            _transform.Attach(this);
            _components.Add(_transform);
            Engine.Register(this);
            foreach (var type in components)
                if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
        }

        internal GameObject(string name, bool isAsset, bool rect)
        {
            this.name = name;
            _isAsset = isAsset;
            _transform = rect ? new RectTransform() : new Transform();
            _transform.Attach(this);
            _components.Add(_transform);
            if (!isAsset) Engine.Register(this);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Here any int is stored, while Unity reports an error for a layer outside 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf { get { return _activeSelf; } }
        public Scene scene { get { return new Scene(Root._scene); } }

        internal GameObject Root { get { return _transform.root.gameObject; } }
        internal bool IsAsset { get { return Root._isAsset; } }

        public bool activeInHierarchy { get { return !_destroyed && ActiveChain && !IsAsset; } }

        internal bool ActiveChain { get { return _activeSelf && (_transform.parent == null || _transform.parent.gameObject.ActiveChain); } }

        /// <summary>
        /// Here this only compares the strings, while Unity also reports an error when the tag is
        /// not one of the project's defined tags.
        /// </summary>
        public bool CompareTag(string tag) { return this.tag == tag; }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            bool now = activeInHierarchy;
            if (!was && now) Engine.Activate(this);
            else if (was && !now) Engine.Deactivate(this);
        }

        internal void ReplaceTransform(Transform replacement)
        {
            _components[_components.IndexOf(_transform)] = replacement;
            _transform = replacement;
        }

        #region Components
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (typeof(RectTransform).IsAssignableFrom(type))
            {
                if (!(_transform is RectTransform)) _transform.BecomeRectTransform();
                return _transform;
            }
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var required in require.Types)
                    if (GetComponent(required) == null) AddComponent(required);
            var component = (Component)Activator.CreateInstance(type, true);
            Cloner.FillSerializedNulls(component);
            component.Attach(this);
            _components.Add(component);
            Engine.ComponentAdded(component);
            return component;
        }

        public T GetComponent<T>() { return _components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return _components.FirstOrDefault(type.IsInstanceOfType); }
        public T[] GetComponents<T>() { return _components.OfType<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return _components.Where(type.IsInstanceOfType).ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Descendants(includeInactive).SelectMany(g => g._components.OfType<T>()).ToArray(); }
        public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type, false).FirstOrDefault(); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return Descendants(includeInactive).SelectMany(g => g._components.Where(type.IsInstanceOfType)).ToArray(); }

        public T GetComponentInParent<T>() { return Ancestors().Where(g => g.ActiveChain).SelectMany(g => g._components.OfType<T>()).FirstOrDefault(); }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return Ancestors().Where(g => includeInactive || g.ActiveChain).SelectMany(g => g._components.OfType<T>()).ToArray(); }

        internal IEnumerable<GameObject> Descendants(bool includeInactive)
        {
            if (!includeInactive && !ActiveChain) yield break;
            yield return this;
            foreach (var child in _transform._children.ToList())
                foreach (var g in child.gameObject.Descendants(includeInactive))
                    yield return g;
        }

        IEnumerable<GameObject> Ancestors()
        {
            for (var t = _transform; t != null; t = t.parent) yield return t.gameObject;
        }
        #endregion

        #region Find
        public static GameObject Find(string name) { return Engine.Find(name); }
        /// <summary>
        /// Here a tag that is not defined gives null, unlike Unity, which throws a UnityException
        /// for it.
        /// </summary>
        public static GameObject FindWithTag(string tag) { return Engine.LiveObjects().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
        /// <summary>
        /// Here a tag that is not defined gives an empty array, unlike Unity, which throws a
        /// UnityException for it.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.LiveObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray(); }
        #endregion
    }
}
