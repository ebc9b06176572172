// Stand-in for the Unity engine, which is not rebuilt here: only the members that src/ calls, plus the
// host's part (Host) that builds a scene and runs frames. No rendering, layout or physics.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Unity clones any object; here only a Prefab from Resources.Load can be instantiated, by
        /// calling its factory.
        /// </summary>
        public static Object Instantiate(Object original) => ((Prefab)original).make();

        /// <summary>
        /// Unity destroys at the end of the frame and also accepts components; this stub takes only
        /// a GameObject and removes it and its children from the scene at once.
        /// </summary>
        public static void Destroy(Object obj)
        {
            var go = (GameObject)obj;
            go.transform.parent = null;
            foreach (var child in go.GetComponentsInChildren<Transform>()) GameObject.scene.Remove(child.gameObject);
        }

        /// <summary>
        /// Results keep creation order, a GameObject before its components; Unity promises no
        /// order.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();
    }

    class Prefab : Object
    {
        public Func<GameObject> make;
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            // Every GameObject gets a RectTransform here; in Unity a plain new GameObject gets a
            // Transform.
            transform = AddComponent<RectTransform>();
            scene.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// Unity also reads a name with '/' as a path; this stub only compares names.
        /// </summary>
        public static GameObject Find(string name) => scene.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Inactive children are included here, unlike Unity's default, which skips them.
        /// </summary>
        public T[] GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentsInChildren<T>().FirstOrDefault();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            // Unlike Unity's default, changing the parent keeps localPosition rather than the
            // world position.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        /// <summary>
        /// The parent's rotation and scale are ignored here, unlike Unity.
        /// </summary>
        public Vector3 position => parent == null ? localPosition : parent.position + localPosition;

        // Setting the parent again puts this transform last among its siblings.
        public void SetAsLastSibling() => parent = parent;
    }

    public class RectTransform : Transform
    {
        public Rect rect;
    }

    public record struct Rect(float x, float y, float width, float height);

    public record struct Vector3(float x, float y, float z)
    {
        public Vector3(float x, float y) : this(x, y, 0) { }
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public record struct Quaternion(float x, float y, float z, float w)
    {
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Material : Object { }

    public class Sprite : Object { }

    public class Texture2D : Object
    {
        public readonly int width, height;
        readonly byte[] pixels;

        internal Texture2D(int width, int height, byte[] pixels)
        {
            this.width = width;
            this.height = height;
            this.pixels = pixels;
        }

        public byte[] EncodeToPNG()
        {
            var png = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WritePng(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, png);
            return png.ToArray();
        }
    }

    /// <summary>Downloads an http:// or file:// address and decodes it as an image, in the background.</summary>
    public class WWW
    {
        static readonly HttpClient http = new HttpClient();
        internal static int pending;
        readonly Task<Texture2D> download;

        public WWW(string url)
        {
            Interlocked.Increment(ref pending);
            download = Task.Run(async () => Decode(await Fetch(url)));
            download.ContinueWith(_ => Interlocked.Decrement(ref pending));
        }

        static Task<byte[]> Fetch(string url)
        {
            var uri = new Uri(url);
            return uri.IsFile ? File.ReadAllBytesAsync(uri.LocalPath) : http.GetByteArrayAsync(uri);
        }

        static Texture2D Decode(byte[] bytes)
        {
            var image = StbImageSharp.ImageResult.FromMemory(bytes, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            return new Texture2D(image.Width, image.Height, image.Data);
        }

        public bool isDone => download.IsCompleted;

        /// <summary>The downloaded image, or null when the download failed or its bytes are no image.</summary>
        public Texture2D texture => download.IsCompletedSuccessfully ? download.Result : null;
    }

    public static class Resources
    {
        public static Object Load(string path) => Load(path, typeof(Object));

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        /// <summary>A registered prefab, else the first file under Host.resources named so, whatever its ending; null when none.</summary>
        public static Object Load(string path, Type type)
        {
            if (Host.prefabs.TryGetValue(path, out var make)) return new Prefab { make = make };
            var folder = Path.Combine(Host.resources, Path.GetDirectoryName(path));
            var file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            var asset = (Object)Activator.CreateInstance(type);
            asset.name = Path.GetFileNameWithoutExtension(file);
            // Other asset types carry only a name here; Unity loads their content.
            if (asset is TextAsset text) text.text = File.ReadAllText(file);
            return asset;
        }
    }

    public static class Application
    {
        private static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Skins");

        public static string persistentDataPath
        {
            get => Directory.CreateDirectory(dataPath).FullName;
            // Unity's persistentDataPath is read-only; here it can be moved, and reading it
            // creates the folder.
            set => dataPath = value;
        }
    }

    /// <summary>Keeps its values as key=value lines in a file under persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values;

        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, int> Values => values ??= System.IO.File.Exists(File)
            ? System.IO.File.ReadAllLines(File).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => Values.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void Save() => System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "=" + p.Value));
    }

    /// <summary>The host's part: the scene, prefabs and resources, and the frame step.</summary>
    public static class Host
    {
        internal static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        static readonly string shipped = Path.Combine(AppContext.BaseDirectory, "Resources");
        internal static string resources = shipped;

        public static bool Downloading => WWW.pending > 0;

        /// <summary>Starts from an empty scene, with assets read from the given folder (default: Resources beside the program).</summary>
        public static void Reset(string resourcesFolder = null)
        {
            GameObject.scene.Clear();
            prefabs.Clear();
            PlayerPrefs.values = null;
            resources = resourcesFolder ?? shipped;
        }

        public static void RegisterPrefab(string path, Func<GameObject> make) => prefabs[path] = make;

        /// <summary>Calls Start once on each live script before its first Update, then Update.</summary>
        public static void Frame()
        {
            // Awake and OnEnable are never called here, unlike Unity.
            foreach (var script in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (!script.started)
                {
                    script.started = true;
                    Call(script, "Start");
                }
                Call(script, "Update");
            }
        }

        /// <summary>An exception from a script is logged, and the frame goes on.</summary>
        static void Call(MonoBehaviour script, string method)
        {
            try
            {
                script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(script, null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }
}
