// Stand-in for the Unity engine (Time): the engine can't be had here; time advances a fixed 1/30 s per host frame,
// realtimeSinceStartup is wall-clock time as in the engine.
namespace UnityEngine
{
    public static class Time
    {
        static float s_time, s_unscaledTime, s_levelLoadTime, s_deltaTime;
        static readonly System.Diagnostics.Stopwatch s_clock = System.Diagnostics.Stopwatch.StartNew();
        static int s_frameCount;
        static float s_timeScale = 1f;

        public static float time { get { return s_time; } }
        public static float deltaTime { get { return s_deltaTime; } }
        /// <summary>
        /// Returns the plain deltaTime in this stub, unlike Unity, which smooths it over recent
        /// frames.
        /// </summary>
        public static float smoothDeltaTime { get { return s_deltaTime; } }
        public static float unscaledTime { get { return s_unscaledTime; } }
        public static float unscaledDeltaTime { get { return s_frameCount > 0 ? Engine.FrameTime : 0f; } }
        public static float realtimeSinceStartup { get { return (float)s_clock.Elapsed.TotalSeconds; } }
        public static float timeSinceLevelLoad { get { return s_time - s_levelLoadTime; } }
        /// <summary>
        /// Equals time in this stub, unlike Unity, where fixedTime advances in steps of
        /// fixedDeltaTime.
        /// </summary>
        public static float fixedTime { get { return s_time; } }
        public static int frameCount { get { return s_frameCount; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static int captureFramerate { get; set; }
        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value < 0f ? 0f : value; }
        }

        internal static void BeginFrame()
        {
            s_frameCount++;
            s_deltaTime = Engine.FrameTime * s_timeScale;
            s_time += s_deltaTime;
            s_unscaledTime += Engine.FrameTime;
        }

        internal static void LevelLoaded() { s_levelLoadTime = s_time; }

        internal static void ResetTime()
        {
            s_time = s_unscaledTime = s_levelLoadTime = s_deltaTime = 0f;
            s_clock.Restart();
            s_frameCount = 0; s_timeScale = 1f; fixedDeltaTime = 0.02f;
        }
    }
}
