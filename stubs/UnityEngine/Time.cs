// Stand-in for UnityEngine.Time: game time advanced by a fixed step of 1/60 s a frame, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }

        /// <summary>The stand-in's frames are fixed steps, so real time is the unscaled time of the frames run.</summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = Engine.FrameTime;
            unscaledTime += unscaledDeltaTime;
            deltaTime = Engine.FrameTime * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = Engine.FrameTime;
            time = unscaledTime = 0f;
            frameCount = 0;
        }
    }
}
