// Stand-in for Unity's device and platform side (UnityEngine): time, input, the application,
// saved preferences, the sound device and the Android plugin bridge. The sound device and the
// plugin print what they are asked; input is set by the start (example/) and the tests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        public static Vector3 acceleration, mousePosition;
        /// <summary>The key that goes up in the current frame.</summary>
        public static KeyCode? keyUp;
        public static bool GetKeyUp(KeyCode key) => keyUp == key;
    }

    public enum SystemLanguage { English = 10, Russian = 30 }

    public static class Application
    {
        public static SystemLanguage systemLanguage =>
            CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian : SystemLanguage.English;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        public static void Quit()
        {
            Console.WriteLine("Quit");
            Engine.quit = true;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    /// <summary>Saved in a key=value file: PLAYERPREFS, else playerprefs.txt in the working folder.</summary>
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";
                if (path != loadedFrom)
                {
                    loadedFrom = path;
                    values = File.Exists(path)
                        ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                }
                return values;
            }
        }

        static void Save() => File.WriteAllLines(loadedFrom, Values.Select(p => p.Key + "=" + p.Value));

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }
        public static bool HasKey(string key) => Values.ContainsKey(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public class Sprite : Object { }

    public class Camera : Behaviour { }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class Collision { }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    /// <summary>No sound device: Play and Stop print the clip's name.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute, playOnAwake = true;
        public float volume = 1, pitch = 1;
        bool playing;
        double startedAt;

        public bool isPlaying => playing && (loop || clip == null || Engine.time < startedAt + clip.length);

        public void Play()
        {
            playing = true;
            startedAt = Engine.time;
            Console.WriteLine("Play " + clip?.name);
        }

        public void Stop()
        {
            if (playing)
                Console.WriteLine("Stop " + clip?.name);
            playing = false;
        }
    }

    /// <summary>No Android: each call prints the class, the method and its arguments.</summary>
    public class AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }
        public void CallStatic(string method, params object[] args) =>
            Console.WriteLine($"Android {className}.{method}({string.Join(", ", args)})");
        public T GetStatic<T>(string field)
        {
            Console.WriteLine($"Android {className}.{field}");
            return (T)Activator.CreateInstance(typeof(T), className + "." + field);
        }
        public override string ToString() => className;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class RectTransformUtility
    {
        /// <summary>No canvas scaling: the local point is the screen point less the rectangle's position.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera camera, out Vector2 localPoint)
        {
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }
}
