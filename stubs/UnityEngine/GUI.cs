// Stand-in for UnityEngine.GUI, Unity's immediate-mode GUI: the stand-in's player sends no OnGUI and draws nothing.
namespace UnityEngine
{
    public static class GUI
    {
        public static void Label(Rect position, string text) { }
    }
}
