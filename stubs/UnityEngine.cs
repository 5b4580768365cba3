// Stand-in for the Unity engine (UnityEngine): objects, components, hierarchy, life cycle, coroutines, scenes, assets, application.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal Object ShallowCopy() => (Object)MemberwiseClone();
        string objName = "";
        public virtual string name { get => objName; set => objName = value ?? ""; }

        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Engine.Clone(original);
            GameObject go = Engine.ObjectOf(copy);
            if (go != null)
            {
                go.transform.position = position;
                go.transform.rotation = rotation;
            }
            return copy;
        }
        public static void Destroy(Object obj) => Engine.Destroy(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = Engine.ObjectOf(target);
            if (go != null) go.transform.root.gameObject.dontDestroy = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool blank, dontDestroy;
        bool active = true;
        public Transform transform { get; private set; }

        internal GameObject(string name, bool blank)
        {
            this.name = name;
            this.blank = blank;
            Engine.objects.Add(this);
            transform = blank ? new RectTransform() : new Transform();
            transform.go = this;
            components.Add(transform);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value || destroyed) return;
            bool before = activeInHierarchy;
            active = value;
            if (before != activeInHierarchy) Engine.ActiveChanged(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        internal Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return transform;
            if (type == typeof(RectTransform) && transform is RectTransform) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            Engine.Attach(this, c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        internal Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            // On a blank object, a missing component is passed to Engine.AddBlank instead of
            // giving null as Unity does.
            return blank ? Engine.AddBlank(this, type) : null;
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        // As Unity documents it: the object it is called on is always searched, whatever its active state; only the
        // children are left out while inactive, unless includeInactive.
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (Component c in components) if (c is T && !c.destroyed) return (T)(object)c;
            foreach (Transform child in transform.children.ToList())
                foreach (Component c in Engine.InChildren(child.gameObject, typeof(T), includeInactive)) return (T)(object)c;
            return blank ? (T)(object)Engine.AddBlank(this, typeof(T)) : default;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            if (blank && !transform.children.Any(c => Engine.InChildren(c.gameObject, typeof(T), true).Any())) Engine.AddBlankChildren(this, typeof(T));
            return Engine.InChildren(this, typeof(T), includeInactive).Cast<T>().ToArray();
        }

        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(o => !o.destroyed && o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        internal virtual void OnBlank() { }
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
    }

    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal Quaternion localRotation = Quaternion.identity;

        public Transform parent { get => parentT; set => SetParent(value, true); }
        internal Transform root => parentT == null ? this : parentT.root;
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 position
        {
            // Adds only the parent's world position and ignores the parent's rotation and scale,
            // which Unity applies to localPosition; the setter uses the same rule.
            get => parentT == null ? localPosition : parentT.position + localPosition;
            set => localPosition = parentT == null ? value : value - parentT.position;
        }
        public Quaternion rotation
        {
            get => parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT) return;
            for (Transform t = p; t != null; t = t.parentT) if (t == this) return;
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 pos = position;
            Quaternion rot = rotation;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
            if (wasActive != gameObject.activeInHierarchy) Engine.ActiveChanged(gameObject);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(xAngle, yAngle, zAngle, Space.Self);
        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(xAngle, yAngle, zAngle);
            if (relativeTo == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100, 100);
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                Engine.EnabledChanged(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live, pendingWake;
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Engine.StopCoroutines(this);
        public static void print(object message) => Debug.Log(message);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal int resumeFrame;
        internal bool done;
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public class ScriptableObject : Object { }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Plays no sound and only raises a flag when a clip is set; isPlaying then stays true
        /// until Stop, whereas Unity clears it when a non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();
        // Assets are not shipped: each path loads once as a blank asset named, as in Unity, after its file (the path's last part).
        public static T Load<T>(string path) where T : Object
        {
            // GameObject and component types give null here, where Unity returns the prefab (or
            // its component) stored at that path.
            if (typeof(Component).IsAssignableFrom(typeof(T)) || typeof(T) == typeof(GameObject) || typeof(T).IsAbstract) return null;
            if (!loaded.TryGetValue((path, typeof(T)), out Object asset) || asset == null)
                loaded[(path, typeof(T))] = asset = Engine.CreateAsset(typeof(T), path.Substring(path.LastIndexOf('/') + 1));
            return (T)asset;
        }
    }

    public static class Time
    {
        internal static bool inFixed;
        internal static double frameTime, fixedTimeValue;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime => inFixed ? fixedDeltaTime : EngineHost.FrameLength;
        internal static int frameCount;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
    }

    public static class Input
    {
        /// <summary>
        /// Always the origin here; Unity reports the current pointer position in screen pixels.
        /// </summary>
        public static Vector3 mousePosition => new Vector3(0, 0, 0);
    }

    public static class Application
    {
        static string dataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "ATI");
        // Settable by the host and tests (Unity's is read-only).
        public static string persistentDataPath
        {
            get { System.IO.Directory.CreateDirectory(dataPath); return dataPath; }
            set => dataPath = value;
        }
        /// <summary>
        /// Fixed string here; Unity reads it from the project's player settings.
        /// </summary>
        public static string version => "1.11.0";
        public static int targetFrameRate = -1;
        /// <summary>
        /// Only prints the address; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
        public static void Quit()
        {
            if (EngineHost.QuitRequested) return;
            EngineHost.QuitRequested = true;
            foreach (Component c in Engine.LiveComponents().ToList()) if (c is MonoBehaviour mb) Engine.Send(mb, "OnApplicationQuit");
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) => this.header = header;
    }
    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}
