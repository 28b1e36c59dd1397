// Stand-in for the Unity engine (UnityEngine), which is not rebuilt here: only the members that the project's
// scripts and the example host call. The scene lives in memory, the host loads it from a builder method and runs
// its frames (Awake, Start, Update), and PlayerPrefs are kept in a file between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Unity objects test true when they exist
        public static implicit operator bool(Object obj)
        {
            // Only a null reference tests false here. In Unity, an object that has been destroyed
            // also tests false, and Destroy below does not produce that.
            return obj != null;
        }

        // The first component of that type on an active object of the loaded scene
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject obj in Application.Objects())
            {
                if (obj.activeInHierarchy)
                {
                    foreach (Component component in obj.components)
                    {
                        if (type.IsInstanceOfType(component)) { return component; }
                    }
                }
            }
            return null;
        }

        // A copy of the object with its components and children, as a new root of the scene
        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = original.Copy();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        // Takes the object out of the scene
        public static void Destroy(GameObject obj)
        {
            // Removal happens at once and sends no OnDestroy. Unity destroys the object at the end
            // of the frame and calls OnDestroy on its scripts.
            obj.transform.SetParent(null);
            Application.Roots.Remove(obj);
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        private bool active = true;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Application.Roots.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            active = value;
        }

        public bool CompareTag(string value)
        {
            return tag == value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T) { return (T)component; }
            }
            return null;
        }

        // Calls that method, public or not, on every script of the object
        public void SendMessage(string methodName, object value = null)
        {
            // A message that no script has is skipped silently here. Unity's SendMessage, by
            // default, reports an error for a message without a receiver.
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour) { ((MonoBehaviour)component).Send(methodName, value); }
            }
        }

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy.active = active;
            copy.transform.position = transform.position;
            foreach (Component component in components)
            {
                if (component is Transform) { continue; }
                // The clone is a shallow copy, so fields that point at the original's components
                // or children still point there. Unity's Instantiate redirects such references to
                // the copies.
                Component clone = component.Clone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour) { ((MonoBehaviour)clone).awoken = ((MonoBehaviour)clone).started = false; }
                copy.components.Add(clone);
            }
            foreach (Transform child in transform.children)
            {
                GameObject childCopy = child.gameObject.Copy();
                childCopy.transform.SetParent(copy.transform);
            }
            return copy;
        }

        internal void Collect(List<GameObject> list)
        {
            list.Add(this);
            foreach (Transform child in transform.children) { child.gameObject.Collect(list); }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        // Calls one of the script's methods by name, as the engine does with its messages
        internal void Send(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) { return; }
            object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
            method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class Transform : Component, IEnumerable
    {
        private Vector3 local;
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }

        public Vector3 position
        {
            // Only the parent's position is added here. Unity also applies parent rotation and
            // scale to child positions, and those are not modelled.
            get { return parent == null ? local : parent.position + local; }
            set { local = parent == null ? value : value - parent.position; }
        }

        // Moves the object under another one, keeping where it stands
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (parent != null) { parent.children.Remove(this); } else { Application.Roots.Remove(gameObject); }
            parent = newParent;
            if (parent != null) { parent.children.Add(this); } else { Application.Roots.Add(gameObject); }
            position = world;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    public struct Vector2
    {
        public float x, y;
        public static Vector2 zero { get { return new Vector2(); } }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    // Says on the console what it would play
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("AudioSource: plays " + clip.name);
        }

        public void Stop()
        {
            isPlaying = false;
            Console.WriteLine("AudioSource: stops");
        }

        public void PlayOneShot(AudioClip sound)
        {
            Console.WriteLine("AudioSource: sound " + sound.name);
        }
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
    }

    public class Animator : Behaviour
    {
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return bools.TryGetValue(name, out value) && value;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        // The active camera tagged MainCamera
        public static Camera main
        {
            get
            {
                foreach (GameObject obj in Application.Objects())
                {
                    // The camera component's enabled flag is not checked here, while Unity's
                    // Camera.main only returns an enabled camera.
                    if (obj.activeInHierarchy && obj.CompareTag("MainCamera") && obj.GetComponent<Camera>()) { return obj.GetComponent<Camera>(); }
                }
                return null;
            }
        }

        // Screen pixels to the world, for an orthographic camera
        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            float height = orthographicSize * 2;
            float width = height * Screen.width / Screen.height;
            Vector3 center = transform.position;
            return new Vector3(center.x + (point.x / Screen.width - 0.5f) * width, center.y + (point.y / Screen.height - 0.5f) * height, center.z + point.z);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed here, while Unity reports the size of the actual screen or
        /// window.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Mathf
    {
        public static float Round(float f)
        {
            return (float)Math.Round(f);
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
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
            Console.WriteLine("Error: " + message);
        }
    }

    public class HideInInspector : Attribute { }

    // Kept in a file between runs, written on Save and when the application quits
    public static class PlayerPrefs
    {
        /// <summary>
        /// Only integers are stored here, as key=value lines in a plain text file. Unity also
        /// stores floats and strings, and keeps them in platform storage.
        /// </summary>
        private const string Path = "PlayerPrefs.txt";
        private static Dictionary<string, int> values;

        private static Dictionary<string, int> Values()
        {
            if (values == null)
            {
                values = new Dictionary<string, int>();
                if (File.Exists(Path))
                {
                    foreach (string line in File.ReadAllLines(Path))
                    {
                        int i = line.LastIndexOf('=');
                        values[line.Substring(0, i)] = int.Parse(line.Substring(i + 1));
                    }
                }
            }
            return values;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return Values().TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
        }

        public static void DeleteAll()
        {
            Values().Clear();
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in Values()) { lines.Add(pair.Key + "=" + pair.Value); }
            File.WriteAllLines(Path, lines);
        }

        internal static void Forget()
        {
            values = null;
        }
    }

    // The one scene, and the host's part: LoadScene, RunFrame and Quit are not Unity's
    public static class Application
    {
        internal static List<GameObject> Roots = new List<GameObject>();
        private static Action build;

        public static int loadedLevel { get { return 0; } }

        public static void LoadLevel(int level)
        {
            // The level number is ignored, and the one scene is rebuilt at once. Unity loads the
            // scene with that build index, and loadedLevel reports that index.
            Unload();
            build();
        }

        public static void LoadScene(Action builder)
        {
            build = builder;
            LoadLevel(0);
        }

        // One frame: Awake once, then Start once, then Update, for scripts active in the hierarchy and enabled
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            List<MonoBehaviour> scripts = Scripts();
            foreach (MonoBehaviour script in scripts)
            {
                if (!script.awoken && script.gameObject.activeInHierarchy) { script.awoken = true; script.Send("Awake"); }
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (!script.started && script.enabled && script.gameObject.activeInHierarchy) { script.started = true; script.Send("Start"); }
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (script.started && script.enabled && script.gameObject.activeInHierarchy) { script.Send("Update"); }
            }
        }

        // The process ends: the scene is unloaded and PlayerPrefs are saved
        public static void Quit()
        {
            Unload();
            PlayerPrefs.Save();
            PlayerPrefs.Forget();
        }

        internal static List<GameObject> Objects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in Roots.ToArray()) { root.Collect(list); }
            return list;
        }

        private static List<MonoBehaviour> Scripts()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject obj in Objects())
            {
                foreach (Component component in obj.components)
                {
                    if (component is MonoBehaviour) { list.Add((MonoBehaviour)component); }
                }
            }
            return list;
        }

        private static void Unload()
        {
            // OnDestroy is sent to every script here, including scripts on objects that were never
            // active, which Unity skips.
            foreach (MonoBehaviour script in Scripts()) { script.Send("OnDestroy"); }
            Roots.Clear();
        }
    }
}
