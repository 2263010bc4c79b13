// Stand-in for Unity's static services (Time, Input, Screen, Application, Debug, SystemInfo, Handheld) and its script attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Frame time, advanced by Host.Step: game time scales with timeScale, the rest does not.
    /// </summary>
    public class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            unscaledTime += dt;
            realtimeSinceStartup += dt;
            frameCount++;
        }

        internal static void Reset()
        {
            time = 0f;
            deltaTime = 0f;
            unscaledTime = 0f;
            unscaledDeltaTime = 0f;
            realtimeSinceStartup = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    public enum KeyCode
    {
        Escape = 27,
    }

    /// <summary>
    /// Keys pressed and the mouse released through Host, seen during the next frame.
    /// </summary>
    public sealed class Input
    {
        internal static readonly HashSet<KeyCode> s_pressed = new HashSet<KeyCode>();
        internal static bool s_released;
        private static readonly HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();
        private static bool s_mouseUp;

        public static bool GetKeyDown(KeyCode key)
        {
            return s_keysDown.Contains(key);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && s_mouseUp;
        }

        internal static void BeginFrame()
        {
            s_keysDown.UnionWith(s_pressed);
            s_pressed.Clear();
            s_mouseUp = s_released;
            s_released = false;
        }

        internal static void EndFrame()
        {
            s_keysDown.Clear();
            s_mouseUp = false;
        }

        internal static void Reset()
        {
            s_pressed.Clear();
            s_released = false;
            EndFrame();
        }
    }

    public sealed class Screen
    {
        public static int width { get; internal set; } = 1136;
        public static int height { get; internal set; } = 640;
    }

    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11,
    }

    public class Application
    {
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.Android;

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// The folder named by GAME_DATA_DIR, else data/ beside the program; made when missing.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(AppContext.BaseDirectory, "data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Records that the game asked to quit (Host.QuitRequested).
        /// </summary>
        public static void Quit()
        {
            Host.QuitRequested = true;
        }

        /// <summary>
        /// Prints the address and keeps it (Host.LastUrl).
        /// </summary>
        public static void OpenURL(string url)
        {
            Host.LastUrl = url;
            Console.WriteLine("OpenURL: " + url);
        }
    }

    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    public class Logger : ILogger
    {
        public bool logEnabled { get; set; } = true;
    }

    /// <summary>
    /// Log prints only with the environment variable GAME_LOG=1; errors go to the error
    /// stream. Nothing prints while logger.logEnabled is false.
    /// </summary>
    public class Debug
    {
        private static readonly Logger s_logger = new Logger();

        public static ILogger logger
        {
            get { return s_logger; }
        }

        public static void Log(object message)
        {
            if (s_logger.logEnabled && Environment.GetEnvironmentVariable("GAME_LOG") == "1")
                Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            if (s_logger.logEnabled)
                Console.Error.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            if (s_logger.logEnabled)
                Console.Error.WriteLine("Exception: " + exception);
        }
    }

    public sealed class SystemInfo
    {
        /// <summary>
        /// A hex id made from this machine's and user's names, the same on every run.
        /// </summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }

    public enum FullScreenMovieControlMode
    {
        Hidden = 3,
    }

    public class Handheld
    {
        /// <summary>
        /// No video output here: the movie is over at once.
        /// </summary>
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            return true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    public class PropertyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    /// <summary>
    /// AddComponent adds the required components first.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type[] m_types;

        public RequireComponent(Type requiredComponent)
        {
            m_types = new[] { requiredComponent };
        }
    }
}
