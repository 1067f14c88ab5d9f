// Stand-in for Unity's engine services (host engine, not rebuilt): time, input, the device's
// figures, PlayerPrefs, Resources, rendering and audio components, only as the scripts use them.
// Members with a setter that Unity lacks are set by the host, as a device or the project would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool anyKey { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];

        /// <summary>
        /// An axis that was never set reads 0 here, whereas Unity throws an ArgumentException for
        /// an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;

        /// <summary>Host only: the value that the named axis reads.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static bool isEditor => false;

        /// <summary>
        /// Only prints the address, whereas Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL: " + url);

        /// <summary>Ends the scene as Unity does: OnDestroy runs, then PlayerPrefs are saved.</summary>
        public static void Quit()
        {
            // Unlike Unity's Quit, this does not end the process: it destroys the scene's objects
            // and saves PlayerPrefs, and Main returns after it.
            Host.Clear();
            PlayerPrefs.Save();
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Fixed at 1024 unless the host sets it, whereas Unity reports the device's graphics
        /// memory in megabytes.
        /// </summary>
        public static int graphicsMemorySize { get; set; } = 1024;
    }

    public static class QualitySettings
    {
        /// <summary>The project's quality levels; a level set outside them is clamped into range.</summary>
        public static string[] names = { "Fastest", "Fast", "Standard", "High", "Ultra" };
        static int level;

        public static int GetQualityLevel() => level;

        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = Mathf.Clamp(index, 0, names.Length - 1);
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
    }

    /// <summary>Ints, floats and strings by key, kept in PlayerPrefs.txt in the working folder.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static readonly Dictionary<string, object> prefs = Read();

        static Dictionary<string, object> Read()
        {
            Dictionary<string, object> read = new Dictionary<string, object>();
            if (!System.IO.File.Exists(FileName)) return read;
            foreach (string[] p in System.IO.File.ReadAllLines(FileName).Select(l => l.Split('\t')).Where(p => p.Length == 3))
            {
                string v = Uri.UnescapeDataString(p[2]);
                read[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
                    : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : v;
            }
            return read;
        }

        public static void Save() => System.IO.File.WriteAllLines(FileName, prefs.Select(p =>
            (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(p.Key) + "\t" +
            Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));

        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() => prefs.Clear();
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Always done, since every load here finishes at once; in Unity such operations can take
        /// frames.
        /// </summary>
        public bool isDone => true;
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    /// <summary>Prefabs are the files Resources/&lt;path&gt;.prefab beside the build; each line names a component.</summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab");
            if (!System.IO.File.Exists(file)) return null;
            GameObject template = new GameObject(Path.GetFileName(path), false) { prefab = new List<Type>() };
            foreach (string line in System.IO.File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0))
                template.prefab.Add(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(line)).First(t => t != null));
            return template;
        }

        public static ResourceRequest LoadAsync(string path) => new ResourceRequest { asset = Load(path) };

        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }

    public class Mesh : Object { }

    public class Sprite : Object { }

    public class Texture : Object
    {
        public float mipMapBias { get; set; }
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// The size is ignored and no pixels are allocated, unlike Unity's Texture2D of width by
        /// height.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    /// <summary>Keeps floats and textures by property name.</summary>
    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public void SetFloat(string name, float value) => properties[name] = value;
        public float GetFloat(string name) => properties.TryGetValue(name, out object v) && v is float f ? f : 0f;
        public void SetTexture(string name, Texture value) => properties[name] = value;
        public Texture GetTexture(string name) => properties.TryGetValue(name, out object v) ? v as Texture : null;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; } = new Mesh();
    }

    public class Renderer : Component
    {
        Material own;

        public bool enabled { get; set; } = true;
        public Material material => own ??= new Material();

        /// <summary>The world bounds of a unit cube (Unity's default mesh) under the object's transform.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3[] corners = new[] { -0.5f, 0.5f }.SelectMany(x => new[] { -0.5f, 0.5f }.SelectMany(y => new[] { -0.5f, 0.5f }
                    .Select(z => transform.TransformPoint(new Vector3(x, y, z))))).ToArray();
                Vector3 min = new Vector3(corners.Min(c => c.x), corners.Min(c => c.y), corners.Min(c => c.z));
                Vector3 max = new Vector3(corners.Max(c => c.x), corners.Max(c => c.y), corners.Max(c => c.z));
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class BoxCollider : Component { }

    public class LensFlare : Behaviour { }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public int cullingMask { get; set; } = -1;
        public float[] layerCullDistances { get; set; } = new float[32];
        public bool layerCullSpherical { get; set; }
        public float orthographicSize { get; set; } = 5f;
    }

    public class AudioClip : Object { }

    /// <summary>Plays silently: there is no sound device here.</summary>
    public class AudioSource : Behaviour
    {
        float level = 1f;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; }
        public bool isPlaying { get; private set; }
        public float volume { get => level; set => level = Mathf.Clamp(value, 0f, 1f); }

        /// <summary>
        /// Plays nothing: isPlaying turns true whenever a clip is set and stays true until Stop,
        /// whereas in Unity it goes false when a clip that does not loop ends.
        /// </summary>
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
    }
}
