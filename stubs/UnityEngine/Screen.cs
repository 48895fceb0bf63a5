// Stand-in for UnityEngine.Screen: the size of the game's window in pixels, 1920×1080 unless the start sets it.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }
}
