// Stands in for the Unity engine, which can't run here: only the members that src/ calls, plus the
// few that the host (example/) and the tests use to play the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only null is false here; Unity also treats a destroyed object as false.
        /// </summary>
        public static implicit operator bool(Object exists) => exists != null;
    }

    public class MonoBehaviour : Object
    {
        public static void print(object message) => Debug.Log(message);

        /// <summary>Every operation a routine yields is complete already, so it runs to its end at once.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            try
            {
                while (routine.MoveNext()) { }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        /// <summary>Calls the method of that name, private ones too; does nothing when there is none.</summary>
        public void SendMessage(string methodName)
        {
            try
            {
                // Only this object's own method is called, and a missing one is ignored; Unity
                // sends the message to every script on the GameObject and by default logs an error
                // when none receives it.
                GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }

    public enum LogType { Exception, Log }

    /// <summary>The log goes to standard error, so standard output keeps what the host prints.</summary>
    public static class Debug
    {
        public static void Log(object message) => Write(message?.ToString(), "", LogType.Log);

        public static void LogException(Exception exception) => Write(exception.Message, exception.StackTrace, LogType.Exception);

        static void Write(string condition, string stackTrace, LogType type)
        {
            Console.Error.WriteLine(type == LogType.Log ? condition : $"{type}: {condition}\n{stackTrace}");
            Application.logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static string GetString(string key) => prefs.TryGetValue(key, out var value) ? value as string : "";

        public static void SetString(string key, string value) => prefs[key] = value;

        public static int GetInt(string key) => prefs.TryGetValue(key, out var value) && value is int i ? i : 0;

        public static void SetInt(string key, int value) => prefs[key] = value;

        public static void DeleteKey(string key) => prefs.Remove(key);

        /// <summary>
        /// Nothing is written, so prefs last only for this process, while Unity keeps them on disk
        /// between runs.
        /// </summary>
        public static void Save() { }
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static LogCallback logMessageReceived;

        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>The build output, which holds Resources/ and StreamingAssets/.</summary>
        public static string dataPath = AppContext.BaseDirectory;

        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");

        /// <summary>
        /// A new temporary folder for each run, where Unity gives the same folder every time.
        /// </summary>
        public static string persistentDataPath = Directory.CreateTempSubdirectory("qrapp").FullName;
    }

    public static class Resources
    {
        /// <summary>Resources/&lt;path&gt;.&lt;any extension&gt; under Application.dataPath, named after the file; null when there is none.</summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            string folder = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path));
            string name = Path.GetFileName(path);
            if (name == "" || !Directory.Exists(folder) || Directory.GetFiles(folder, name + ".*").Length == 0)
            {
                return null;
            }
            // Returns an empty object that carries only the file's name; Unity loads the asset's
            // content.
            return new T { name = name };
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public class GameObject : Object
    {
        public bool activeInHierarchy { get; private set; } = true;

        public void SetActive(bool value) => activeInHierarchy = value;
    }

    public class AudioClip : Object { }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = texture.name };
    }

    /// <summary>PlayOneShot keeps the clip it plays in clip, for the host to read.</summary>
    public class AudioSource
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null)
            {
                this.clip = clip;
                isPlaying = true;
            }
        }

        public void Stop() => isPlaying = false;
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color green => new Color(0, 1, 0, 1);
        public static Color blue => new Color(0, 0, 1, 1);
        public static Color red => new Color(1, 0, 0, 1);
        public static Color white => new Color(1, 1, 1, 1);
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public void Normalize()
        {
            float magnitude = MathF.Sqrt(x * x + y * y);
            (x, y) = magnitude > 1e-5f ? (x / magnitude, y / magnitude) : (0, 0);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y)
        {
            this.x = x;
            this.y = y;
            z = 0;
        }

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public enum TouchPhase { Began, Ended }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>The host feeds touches here before it sends Update.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920; Unity reports the device's real screen height.
        /// </summary>
        public static int height = 1920;
    }
}
