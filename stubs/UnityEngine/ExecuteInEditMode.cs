// Stand-in for UnityEngine.ExecuteInEditMode: marks scripts that run in the editor; the stand-in has no editor.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}
