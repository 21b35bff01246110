// Stand-in for the Unity engine's platform services (Application, PlayerPrefs, Resources,
// JsonUtility, Time, Mathf, Debug, GUI, the Android Java bridge) as this Linux machine
// gives them. PlayerPrefs live in memory for the run.
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer,
        Android,
        LinuxPlayer,
    }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static string dataPath => Path.Combine(AppContext.BaseDirectory, "Data");
        public static string persistentDataPath => Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "persistent")).FullName;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> s_ints = new();

        public static void SetInt(string key, int value) => s_ints[key] = value;
        public static int GetInt(string key) => s_ints.GetValueOrDefault(key);
        public static void DeleteAll() => s_ints.Clear();
    }

    public static class Resources
    {
        /// <summary>Loads Resources/path.* from beside the program as a TextAsset.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) } as T;
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions s_options = new() { IncludeFields = true };

        /// <summary>Sets the public fields of obj that the JSON names.</summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            foreach (JsonProperty p in JsonDocument.Parse(json).RootElement.EnumerateObject())
            {
                FieldInfo f = objectToOverwrite.GetType().GetField(p.Name);
                f?.SetValue(objectToOverwrite, p.Value.Deserialize(f.FieldType, s_options));
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    public static class Mathf
    {
        public static float Ceil(float f) => MathF.Ceiling(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class GUI
    {
        /// <summary>Where the host clicked this frame, if it did.</summary>
        public static Vector2? hostClick;

        public static bool Button(Rect position, string text) => hostClick is Vector2 click && position.Contains(click);
    }

    /// <summary>The Java bridge: only android.os.StatFs.getAvailableBytes, read off this machine's disk.</summary>
    public class AndroidJavaObject : IDisposable
    {
        readonly string m_className;
        readonly object[] m_args;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_className = className;
            m_args = args;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            if (m_className == "android.os.StatFs" && methodName == "getAvailableBytes")
                return (T)(object)new DriveInfo((string)m_args[0]).AvailableFreeSpace;
            throw new NotSupportedException(m_className + "." + methodName);
        }

        /// <summary>Lets go of the Java object; no Java object is held here.</summary>
        public void Dispose()
        {
        }
    }
}
