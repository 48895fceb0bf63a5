// Stand-in for what Unity's Instantiate does: copies a hierarchy with its components' serialized fields,
// pointing references inside the copy at the copied objects; assets such as ScriptableObjects are shared, not copied.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (original is ScriptableObject asset)
            {
                var copy = ScriptableObject.CreateUnawake(asset.GetType());
                CopyFields(asset, copy, map);
                ScriptableObject.Wake(copy);
                copy.name = asset.name + "(Clone)";
                return copy;
            }
            var sourceRoot = original as GameObject ?? ((Component)original).gameObject;
            GameObject rootCopy = null;
            Engine.Build(() =>
            {
                rootCopy = CopyHierarchy(sourceRoot, map);
                rootCopy.name = sourceRoot.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component source && !(source is Transform))
                    {
                        CopyFields(source, pair.Value, map);
                        FillSerializedNulls(pair.Value);
                    }
                if (parent != null) rootCopy.transform.SetParent(parent, worldSpace);
                if (position.HasValue)
                {
                    rootCopy.transform.position = position.Value;
                    rootCopy.transform.rotation = rotation.Value;
                }
            });
            return (Object)map[original];
        }

        static GameObject CopyHierarchy(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name, false, source.transform is RectTransform) { tag = source.tag, layer = source.layer };
            copy._activeSelf = source._activeSelf;
            map[source] = copy;
            copy.transform.CopyLocal(source.transform);
            if (source.transform is RectTransform rect) ((RectTransform)copy.transform).CopyRect(rect);
            map[source.transform] = copy.transform;
            foreach (var component in source._components.Where(c => !(c is Transform)))
            {
                var clone = (Component)Activator.CreateInstance(component.GetType(), true);
                clone.Attach(copy);
                copy._components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in source.transform._children)
                CopyHierarchy(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        internal static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            for (var type = source.GetType(); type != null && type != typeof(object); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(field) && IsSerializable(field.FieldType))
                        field.SetValue(target, Clone(field.GetValue(source), map));
        }

        /// <summary>
        /// Unity's serializer never leaves a serialized field of a serializable class, list or array null: it makes an
        /// empty one. A new component or asset gets the same.
        /// </summary>
        internal static void FillSerializedNulls(object target, int depth = 0)
        {
            if (depth > 7) return;
            for (var type = target.GetType(); type != null && type != typeof(object); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(field) || field.GetValue(target) != null) continue;
                    var fieldType = field.FieldType;
                    if (fieldType.IsArray && IsSerializable(fieldType.GetElementType())) field.SetValue(target, Array.CreateInstance(fieldType.GetElementType(), 0));
                    else if (fieldType == typeof(string)) field.SetValue(target, string.Empty);
                    else if (!fieldType.IsAbstract && !fieldType.IsValueType && !typeof(Object).IsAssignableFrom(fieldType) && fieldType != typeof(object)
                             && IsSerializable(fieldType) && fieldType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                    {
                        var value = Activator.CreateInstance(fieldType, true);
                        field.SetValue(target, value);
                        if (!(value is IList)) FillSerializedNulls(value, depth + 1);
                    }
                }
        }

        static bool IsSerialized(FieldInfo field)
        {
            return !field.IsInitOnly && !field.IsNotSerialized && (field.IsPublic || field.IsDefined(typeof(SerializeField), false));
        }

        static bool IsSerializable(Type type)
        {
            if (typeof(Delegate).IsAssignableFrom(type)) return false;
            if (type.IsArray) return IsSerializable(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(type.GetGenericArguments()[0]);
            // Unity's serializer skips fields typed object or as a reflection member, but here
            // they count as serialized, so Instantiate carries their values over to the copy.
            return type.IsValueType || type == typeof(string) || type == typeof(object) || typeof(Object).IsAssignableFrom(type)
                || typeof(MemberInfo).IsAssignableFrom(type) || typeof(UnityEventBase).IsAssignableFrom(type) || type.IsSerializable;
        }

        static object Clone(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (value is Object unityObject) return map.TryGetValue(unityObject, out var mapped) ? mapped : unityObject;
            var type = value.GetType();
            // A struct is copied whole, so a list or object reference inside it stays shared with
            // the original and is not pointed at the copy. Unity copies a serialized struct's
            // fields the way it copies a class's.
            if (type.IsValueType || value is string || value is MemberInfo) return value;
            if (map.TryGetValue(value, out var done)) return done;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                map[value] = copy;
                for (int i = 0; i < array.Length; i++) copy.SetValue(Clone(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                map[value] = copy;
                foreach (var item in list) copy.Add(Clone(item, map));
                return copy;
            }
            if (!IsSerializable(type)) return value;
            var instance = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : RuntimeHelpers.GetUninitializedObject(type);
            map[value] = instance;
            CopyFields(value, instance, map);
            return instance;
        }
    }
}
