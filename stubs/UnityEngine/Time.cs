// Stand-in for Unity's Time, Input, PlayerPrefs, Application, Debug and Gizmos (UnityEngine).
// Time is advanced by Host.Frame; the host sets Input.acceleration, Input.mouseButtonUp (the
// button released this frame) and Application's isMobilePlatform, isEditor and platform; PlayerPrefs
// are kept in memory; gizmos draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Every value here is a plain static field or in-memory table that the host and tests assign;
    /// unlike Unity, where Time.deltaTime, time and frameCount are read-only, any code can set
    /// them.
    /// </summary>
    public static class Time
    {
        public static float deltaTime, unscaledDeltaTime, time, unscaledTime, timeScale = 1, fixedDeltaTime = 0.02f;
        public static int frameCount;
    }

    public static class Input
    {
        public static Vector3 acceleration;
        public static int mouseButtonUp = -1;
        public static bool GetMouseButtonUp(int button) => button == mouseButtonUp;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
    }

    public static class Application
    {
        public static bool isMobilePlatform, isEditor;
        public static RuntimePlatform platform;
    }

    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
