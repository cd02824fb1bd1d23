// Stand-in for Unity's engine (UnityEngine), not Unity itself: the static services the scripts
// call (Time, Input, PlayerPrefs, Resources, Application, Screen, Debug, Physics2D, GUI, Graphics,
// Gizmos) and the yield instructions. Input, Resources and scenes are fed by EngineHost; nothing is
// drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static float gameTime;
        internal static float frameLength;
        internal static float realTime;

        /// <summary>Scales deltaTime and game time; 0 freezes both.</summary>
        public static float timeScale = 1f;

        /// <summary>This frame's length times timeScale.</summary>
        public static float deltaTime { get { return frameLength * timeScale; } }

        /// <summary>Game seconds since the start.</summary>
        public static float time { get { return gameTime; } }

        /// <summary>Unscaled seconds since the start.</summary>
        public static float realtimeSinceStartup { get { return realTime; } }
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> buttonsDown = new HashSet<string>();
        internal static bool mouseDown;

        /// <summary>The pointer's screen position in pixels, origin bottom left.</summary>
        public static Vector3 mousePosition;

        public static float GetAxis(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        public static bool GetButtonDown(string buttonName)
        {
            return buttonsDown.Contains(buttonName);
        }

        /// <summary>True during the frame the button went down.</summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown;
        }
    }

    /// <summary>Stored player data, kept in memory.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
    }

    /// <summary>The assets of the Resources folder, as the host registered them.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset;
            return assets.TryGetValue(path, out asset) ? asset : null;
        }
    }

    public static class Application
    {
        /// <summary>The name of the scene loaded last.</summary>
        public static string loadedLevelName { get { return Engine.sceneName; } }

        /// <summary>Loads the scene at the end of this frame.</summary>
        public static void LoadLevel(string name)
        {
            Engine.pendingScene = name;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation operation = new AsyncOperation { sceneName = name };
            Engine.loads.Add(operation);
            return operation;
        }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            return LoadLevelAsync(EngineHost.SceneName(index));
        }
    }

    public class YieldInstruction
    {
    }

    /// <summary>
    /// A background scene load: progress rises to 0.9 over a few frames, then waits for
    /// allowSceneActivation, then the scene loads and it is done.
    /// </summary>
    public sealed class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        public bool allowSceneActivation = true;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    /// <summary>Prints to the console; drawing calls draw nothing.</summary>
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform;
    }

    /// <summary>There is no physics world beyond trigger contacts: a ray hits nothing.</summary>
    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return new RaycastHit2D();
        }
    }

    public static class GUI
    {
        public static void Label(Rect position, string text) { }
    }

    public static class Graphics
    {
        internal static Rect drawnRect;

        public static void DrawTexture(Rect screenRect, Texture texture) { drawnRect = screenRect; }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
