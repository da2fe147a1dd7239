// Stand-in for the Unity engine, which is not rebuilt: only the members of UnityEngine, UnityEngine.UI,
// UnityEngine.SceneManagement and UnityEngine.Analytics that the game's scripts call. Engine does the
// engine's own part: lifecycle messages, frames, scaled time and coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Deactivates a GameObject and forgets it.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Unlike Unity, which accepts any Object and destroys it at the end of the frame, this
            // stub casts to GameObject and at once deactivates it and drops it from the lookup
            // list.
            var go = (GameObject)obj;
            go.SetActive(false);
            GameObject.all.Remove(go);
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        private readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform;
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        /// <summary>
        /// Only this object's behaviours are switched; unlike Unity, children are not deactivated
        /// with their parent, since there is no activeInHierarchy here.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            foreach (var behaviour in components.OfType<Behaviour>().ToList()) behaviour.ObjectActivated(value);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (activeSelf && component is Behaviour behaviour) behaviour.ObjectActivated(true);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Calls methodName, public or private, on each MonoBehaviour of this object, as the physics
        /// engine delivers its messages.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList()) behaviour.Call(methodName, value);
        }

        public static GameObject Find(string name) => all.Find(go => go.activeSelf && go.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => all.Find(go => go.activeSelf && go.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 position;
        public Vector3 eulerAngles;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true, awoken, started;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awoken && gameObject.activeSelf) Switch(value);
            }
        }

        internal void ObjectActivated(bool active)
        {
            if (active && !awoken)
            {
                awoken = true;
                Call("Awake");
            }
            if (awoken && isEnabled) Switch(active);
        }

        private void Switch(bool on)
        {
            Call(on ? "OnEnable" : "OnDisable");
            if (on && !started)
            {
                started = true;
                Engine.starts.Add(this);
            }
        }

        /// <summary>
        /// Calls a message by name, public or private, declared on this class or a base class.
        /// </summary>
        internal void Call(string methodName, params object[] args)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var type = GetType(); type != null; type = type.BaseType)
            {
                var method = type.GetMethod(methodName, flags);
                if (method != null)
                {
                    method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
                    return;
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Unlike Unity, which stops an object's coroutines when it is deactivated or destroyed,
        /// routines here run until they finish or are stopped, and no Coroutine is returned.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Routine { body = routine });
        public void StopCoroutine(IEnumerator routine) => Engine.routines.RemoveAll(r => r.body == routine);
    }

    /// <summary>
    /// The engine's part: frames, scaled time, Start calls and coroutines.
    /// </summary>
    public static class Engine
    {
        internal class Routine
        {
            public IEnumerator body;
            public double due;
            public int frame;
        }

        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Behaviour> starts = new List<Behaviour>();
        private static double time;
        private static int frame;

        internal static void Resume(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            if (!routines.Contains(routine)) routines.Add(routine);
            routine.due = time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
            routine.frame = frame;
        }

        /// <summary>
        /// One frame: pending Start calls, then scaled time moved on, then every due coroutine resumed.
        /// </summary>
        public static void Update(float deltaTime)
        {
            frame++;
            var due = starts.FindAll(b => b.enabled && b.gameObject.activeSelf);
            starts.RemoveAll(due.Contains);
            due.ForEach(b => b.Call("Start"));
            time += deltaTime * Time.timeScale;
            foreach (var routine in routines.FindAll(r => r.frame < frame && time >= r.due))
            {
                if (routines.Contains(routine)) Resume(routine);
            }
        }

        /// <summary>
        /// A fresh start: OnDisable on everything enabled, every object and coroutine forgotten.
        /// </summary>
        public static void Reset()
        {
            GameObject.all.ToList().ForEach(go => go.SetActive(false));
            GameObject.all.Clear();
            routines.Clear();
            starts.Clear();
            time = 0;
            frame = 0;
            Time.timeScale = 1;
            PlayerPrefs.prefs.Clear();
            Shader.keywords.Clear();
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 zero = new Vector3();
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() => string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)System.Math.Floor(f);
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();
        /// <summary>
        /// Values live only in memory until Engine.Reset clears them; unlike Unity, nothing is
        /// written to disk.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
    }

    public static class Shader
    {
        internal static readonly HashSet<string> keywords = new HashSet<string>();
        public static void EnableKeyword(string keyword) => keywords.Add(keyword);
        public static void DisableKeyword(string keyword) => keywords.Remove(keyword);
        public static bool IsKeywordEnabled(string keyword) => keywords.Contains(keyword);
    }

    /// <summary>
    /// Its arrays are copied on every get and set, as Unity's are.
    /// </summary>
    public class Mesh : Object
    {
        private Vector3[] vertexArray = new Vector3[0], normalArray = new Vector3[0];
        public Vector3[] vertices { get => (Vector3[])vertexArray.Clone(); set => vertexArray = (Vector3[])value.Clone(); }
        public Vector3[] normals { get => (Vector3[])normalArray.Clone(); set => normalArray = (Vector3[])value.Clone(); }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Component { }

    public class Collision
    {
        public GameObject gameObject;
        public Collision(GameObject gameObject) { this.gameObject = gameObject; }
    }

    /// <summary>
    /// The animation system is not rebuilt: a parameter set changes nothing here.
    /// </summary>
    public class Animator : Component
    {
        public float speed = 1;
        public void SetBool(string name, bool value) { }
    }

    public class Animation : Component
    {
        private string playing;
        /// <summary>
        /// Play only records the name, so IsPlaying stays true until another clip is played,
        /// whereas in Unity a clip that ends stops playing.
        /// </summary>
        public void Play(string animation) => playing = animation;
        public bool IsPlaying(string animation) => playing == animation;
    }

    public class AudioClip : Object { }

    /// <summary>
    /// Stands in for the sound device too: a clip played is a log line.
    /// </summary>
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Debug.Log("AudioSource plays " + clip.name);
    }

    public class ExecuteInEditMode : System.Attribute { }

    public class RequireComponent : System.Attribute
    {
        public RequireComponent(System.Type type) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Behaviour
    {
        private float fill;
        public float fillAmount { get => fill; set => fill = System.Math.Clamp(value, 0, 1); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Only logs the name; unlike Unity, no scene is loaded and no AsyncOperation is returned,
        /// so the current objects stay.
        /// </summary>
        public static void LoadSceneAsync(string sceneName) => Debug.Log("Loading scene " + sceneName);
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName) => Debug.Log("Analytics: " + customEventName);
    }
}
