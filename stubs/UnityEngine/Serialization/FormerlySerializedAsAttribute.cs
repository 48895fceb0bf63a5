// Stand-in for UnityEngine.Serialization.FormerlySerializedAs: marks the old name of a serialized field; the stand-in reads nothing from it.
using System;

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}
