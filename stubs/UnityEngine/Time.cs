// Stand-in for the Unity engine (UnityEngine): simulated Time (advanced only by EngineHost.Frame, no wall clock). Not Unity's code.
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_time, s_unscaled, s_real, s_levelLoadTime;
        static float s_timeScale = 1f;

        public static float time => (float)s_time;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Advances only by the simulated steps in this stub, unlike Unity, where it follows the
        /// real clock.
        /// </summary>
        public static float realtimeSinceStartup => (float)s_real;
        public static int frameCount { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get => s_timeScale; set => s_timeScale = value < 0f ? 0f : value; }

        internal static void Advance(double step)
        {
            frameCount++;
            unscaledDeltaTime = (float)step;
            deltaTime = (float)(step * s_timeScale);
            s_time += step * s_timeScale;
            s_unscaled += step;
            s_real += step;
        }

        internal static void Reset()
        {
            s_time = s_unscaled = s_real = s_levelLoadTime = 0;
            s_timeScale = 1f;
            deltaTime = unscaledDeltaTime = 0f;
            frameCount = 0;
            fixedDeltaTime = 0.02f;
        }
    }
}
