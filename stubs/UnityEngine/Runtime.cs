// Stand-in for UnityEngine's runtime services: Time, Input, Screen, Debug, Application, SystemInfo,
// Handheld, LayerMask, and the yield instructions that coroutines wait on.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float time { get; private set; }
        /// <summary>
        /// Each frame lasts exactly Step scaled by timeScale here, unlike Unity, where deltaTime is
        /// the measured length of the last frame.
        /// </summary>
        public static float deltaTime { get { return PlayerLoop.Step * timeScale; } }
        public static float fixedDeltaTime { get { return PlayerLoop.Step; } }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get { return PlayerLoop.frameCount; } }
        internal static void Advance() { time += deltaTime; realtimeSinceStartup += PlayerLoop.Step; }
        internal static void Reset() { time = 0; realtimeSinceStartup = 0; timeScale = 1; }
    }

    public enum KeyCode { None = 0, Escape = 27, Space = 32, Q = 113, Home = 278, Menu = 319 }

    /// <summary>Keys come from the player's commands: a key pressed is down for the next frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static void PressKey(KeyCode key) { down.Add(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        internal static void EndFrame() { down.Clear(); }
        internal static void Reset() { down.Clear(); }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Debug
    {
        /// <summary>Every line logged since the start, for the player and the tests to read.</summary>
        public static readonly List<string> lines = new List<string>();
        public static TextWriter output = Console.Error;
        static void Write(string kind, object message)
        {
            string line = kind + message;
            lock (lines) lines.Add(line);
            output?.WriteLine(line);
        }
        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogException(Exception e) { Write("Exception: ", e); }
    }

    public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static int targetFrameRate;
        /// <summary>The save folder: the setting GAME_DATA, else a folder under the user's home.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".runner-game");
                Directory.CreateDirectory(path);
                return path;
            }
        }
        public static void LoadLevel(string name) { PlayerLoop.RequestLoad(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return PlayerLoop.RequestLoad(name); }
        /// <summary>
        /// Only logs the address in this stub; Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        public static void Quit() { Debug.Log("Application.Quit"); PlayerLoop.quitRequested = true; }
    }

    public static class SystemInfo
    {
        /// <summary>The device id: the setting GAME_DEVICE, else this machine's name.</summary>
        public static string deviceUniqueIdentifier
        {
            get { return Environment.GetEnvironmentVariable("GAME_DEVICE") ?? Environment.MachineName; }
        }
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

    /// <summary>The phone: no movie is played.</summary>
    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode mode)
        {
            Debug.Log("Handheld.PlayFullScreenMovie " + path + " (no movie player)");
            return false;
        }
    }

    public static class LayerMask
    {
        static readonly List<string> names = new List<string> { "Default" };
        public static int NameToLayer(string layerName)
        {
            // An unknown name is added and its new index returned in this stub, unlike Unity,
            // which returns -1 for a layer that is not defined.
            if (!names.Contains(layerName)) names.Add(layerName);
            return names.IndexOf(layerName);
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<System.Collections.IEnumerator> stack = new Stack<System.Collections.IEnumerator>();
        internal object waitingFor;
        internal float resumeAt;
        internal int frame;
        internal bool done;
    }
    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation = true;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public readonly Type type; public RequireComponent(Type type) { this.type = type; } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
}
