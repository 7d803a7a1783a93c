// Stand-in for the Unity engine, which no registry serves: only the members the game's scripts call,
// plus the build list of scenes and the frame that the example runs in Unity's place. It rebuilds no engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>A new object under parent, with a copy of each of the original's components.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var source = original as GameObject;
            var copy = new GameObject(source.name + "(Clone)");
            copy.transform.parent = parent;
            foreach (var component in source.components.Where(c => c is not Transform))
            {
                copy.components.Add(component.CopyTo(copy));
            }
            return copy as T;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool active { get; set; } = true;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Joins the loaded scene; made before any scene is loaded, it is an asset.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManagement.SceneManager.objects?.Add(this);
        }

        public void SetActive(bool value) => active = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) =>
            SceneManagement.SceneManager.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform _parent;

        public Transform parent
        {
            get => _parent;
            set { _parent?.children.Remove(this); _parent = value; value?.children.Add(this); }
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public static void print(object message) => Debug.Log(message);

        internal void Send(string message) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    /// <summary>A named placeholder: no image.</summary>
    public class Sprite : Object { }

    /// <summary>A named placeholder: no sound.</summary>
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>Stands in for the sound device: a line on standard output naming the clip.</summary>
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }

    public class Camera : Behaviour
    {
        public static Camera main => SceneManagement.SceneManager.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public static class Debug
    {
        /// <summary>Writes to standard error, the player's log.</summary>
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Time
    {
        /// <summary>Every frame lasts the fixed step.</summary>
        public static float deltaTime => 0.02f;
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }

    public static class Application
    {
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The build list: each scene's name and what builds its objects.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string loaded;
        public static List<GameObject> objects;

        private static IEnumerable<MonoBehaviour> Behaviours =>
            objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>());

        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.Log("Scene '" + name + "' is not in the build list.");
                return;
            }
            if (objects != null)
            {
                foreach (var behaviour in Behaviours) behaviour.Send("OnDestroy");
            }
            objects = new List<GameObject>();
            loaded = name;
            build();
            foreach (var behaviour in Behaviours.Where(b => b.gameObject.activeInHierarchy)) behaviour.Send("Awake");
        }

        /// <summary>One frame: Start once for each behaviour before its first update, then FixedUpdate, then Update.</summary>
        public static void RunFrame()
        {
            foreach (var behaviour in Running().Where(b => !b.started).ToList())
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (var behaviour in Running().Where(b => b.started).ToList()) behaviour.Send("FixedUpdate");
            foreach (var behaviour in Running().Where(b => b.started).ToList()) behaviour.Send("Update");
        }

        private static IEnumerable<MonoBehaviour> Running() => Behaviours.Where(b => b.enabled && b.gameObject.activeInHierarchy);
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        /// <summary>The Image on the same object.</summary>
        public Image image => GetComponent<Image>();
    }
}
