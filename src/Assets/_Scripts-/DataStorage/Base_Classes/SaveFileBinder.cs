using System;
using System.Linq;
using System.Runtime.Serialization;

namespace DataStorage
{
    /// <summary>
    /// Lets a save file bring back only the game's own types, the strings and dates they hold, and the generic
    /// collections of these: any other type in a file that was replaced or shared is refused.
    /// </summary>
    public sealed class SaveFileBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsSaveType(type))
                throw new SerializationException("Unexpected type in save file: " + typeName);
            return type;
        }

        private static bool IsSaveType(Type type)
        {
            if (type.IsArray)
                return IsSaveType(type.GetElementType());
            if (type.IsGenericType)
                return type.Namespace == "System.Collections.Generic" && type.GetGenericArguments().All(IsSaveType);
            return type.Assembly == typeof(SaveFileBinder).Assembly || type.IsPrimitive || type == typeof(string) || type == typeof(DateTime);
        }
    }
}
