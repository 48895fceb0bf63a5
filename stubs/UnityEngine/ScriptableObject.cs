// Stand-in for UnityEngine.ScriptableObject: a data asset object, made with CreateInstance or loaded through Resources.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        /// <summary>A new instance: it is sent Awake and OnEnable, as Unity does.</summary>
        public static ScriptableObject CreateInstance(Type type)
        {
            var instance = CreateUnawake(type);
            Wake(instance);
            return instance;
        }

        internal static ScriptableObject CreateUnawake(Type type)
        {
            var instance = (ScriptableObject)Activator.CreateInstance(type, true);
            instance.name = string.Empty;
            return instance;
        }

        internal static void Wake(ScriptableObject instance)
        {
            Cloner.FillSerializedNulls(instance);
            Engine.Send(instance, "Awake");
            Engine.Send(instance, "OnEnable");
        }
    }
}
