// Stand-in for the Unity engine's transforms, time, input, screen, saved preferences, resources,
// scene loading and the editor's prefab saving (UnityEngine, UnityEngine.SceneManagement,
// UnityEditor), written from what the game and its start call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentTransform; } }
        public int childCount { get { return children.Count; } }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
            set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 up { get { return rotation * Vector3.up; } }

        Vector3 lossyScale
        {
            get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
        }

        public Matrix4x4 localToWorldMatrix
        {
            get { return Matrix4x4.TRS(position, rotation, lossyScale); }
        }

        internal Vector3 TransformPoint(Vector3 point)
        {
            return localToWorldMatrix.MultiplyPoint3x4(point);
        }

        Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = Quaternion.Inverse(rotation) * (point - position);
            Vector3 s = lossyScale;
            return new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public int GetSiblingIndex()
        {
            return parent == null ? Engine.objects.Where(g => g.transform.parent == null).ToList().IndexOf(gameObject) : parent.children.IndexOf(this);
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }
    }

    public sealed class RectTransform : Transform
    {
        /// <summary>
        /// A plain field with no link to position, unlike Unity, where setting anchoredPosition
        /// moves the rect.
        /// </summary>
        public Vector2 anchoredPosition;
    }

    public static class Time
    {
        internal const float step = 1f / 60f;
        public static float timeScale = 1;

        public static float time { get; private set; }
        internal static float unscaledTime { get; private set; }
        public static float deltaTime { get; private set; }
        /// <summary>
        /// Gives deltaTime unchanged, where Unity's smoothDeltaTime is a smoothed value over recent
        /// frames.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }

        /// <summary>
        /// Each call moves the clock by a fixed 1/60 second times timeScale, whatever real time has
        /// passed; Unity's clock follows real frame times.
        /// </summary>
        internal static void Advance()
        {
            deltaTime = step * timeScale;
            time += deltaTime;
            unscaledTime += step;
        }

        internal static void Reset()
        {
            time = unscaledTime = deltaTime = 0;
            timeScale = 1;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("ERROR: " + message);
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        /// <summary>PERSISTENT_DATA_PATH, else a folder under the user's home.</summary>
        internal static string persistentDataPath
        {
            get
            {
                return Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".standin-player-data");
            }
        }

        /// <summary>
        /// Only logs the URL, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("open URL: " + url);
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
        public static int sleepTimeout = -2;

        /// <summary>
        /// The fullscreen argument is ignored, where Unity applies it.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>Set each frame by the host's front end.</summary>
    public static class Input
    {
        internal static Touch[] touches = new Touch[0];
        internal static float mouseX;
        internal static float mouseY;
        internal static bool mouseButton;
        public static bool multiTouchEnabled = true;
        public static Vector3 mousePosition;

        public static int touchCount { get { return touches.Length; } }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static float GetAxis(string axisName)
        {
            // Only Mouse X and Mouse Y are read and any other name gives 0, where Unity reads its
            // input manager's axes and throws for an axis that is not set up.
            return axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0;
        }

        public static bool GetMouseButton(int button)
        {
            // Only button 0 can be down here; Unity also reports the right and middle buttons.
            return button == 0 && mouseButton;
        }

        internal static void Clear()
        {
            touches = new Touch[0];
            mouseX = mouseY = 0;
            mouseButton = false;
        }
    }

    /// <summary>Saved as lines of key, kind and value in a file under persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        internal static string loadedFrom;
        static Dictionary<string, object> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = new Dictionary<string, object>();
                    foreach (string line in File.Exists(loadedFrom) ? File.ReadAllLines(loadedFrom) : new string[0])
                    {
                        string[] part = line.Split('\t');
                        values[part[0]] = part[1] == "i" ? int.Parse(part[2]) : part[1] == "f" ? float.Parse(part[2], CultureInfo.InvariantCulture) : (object)part[2];
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out object v) && v is int i ? i : 0;
        }

        public static float GetFloat(string key)
        {
            return Values.TryGetValue(key, out object v) && v is float f ? f : 0;
        }

        public static string GetString(string key)
        {
            return Values.TryGetValue(key, out object v) && v is string s ? s : "";
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>A saved prefab under a Resources folder, else a text file under the output's Resources folder.</summary>
        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out Object asset))
            {
                return asset;
            }
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>How each scene is built, by name, as the build's scene list would hold them.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static void LoadScene(string sceneName)
        {
            Engine.Load(scenes[sceneName]);
        }
    }
}

namespace UnityEditor
{
    using UnityEngine;

    public static class PrefabUtility
    {
        /// <summary>Takes the object out of the scene as an asset; under a Resources folder Resources.Load finds it.</summary>
        public static GameObject SaveAsPrefabAsset(GameObject instanceRoot, string assetPath)
        {
            // Writes no file and returns the same object it was given, where Unity saves a prefab
            // file, returns the new asset and leaves the instance in the scene.
            Engine.MakeAsset(instanceRoot);
            int at = assetPath.IndexOf("/Resources/");
            if (at >= 0)
            {
                Resources.assets[Path.ChangeExtension(assetPath.Substring(at + 11), null)] = instanceRoot;
            }
            return instanceRoot;
        }
    }
}
