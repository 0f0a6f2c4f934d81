// Stand-in for the Unity engine (UnityEngine): only what the game's scripts call, plus the frame
// loop (Engine) with which a host builds a scene, lets time pass and loads the next scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        /// <summary>The object leaves the scene with its children, their coroutines end and OnDestroy runs.</summary>
        public static void Destroy(GameObject g)
        {
            // Unity destroys at the end of the frame, but this stub destroys at once, so the
            // object converts to false right after the call.
            g.transform.SetParent(null);
            foreach (var d in g.Tree().ToList())
            {
                d.destroyed = true;
                Engine.objects.Remove(d);
                foreach (var c in d.components.Where(c => !c.destroyed))
                {
                    c.destroyed = true;
                    (c as MonoBehaviour)?.StopAllCoroutines();
                    (c as MonoBehaviour)?.Call("OnDestroy");
                }
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);

        /// <summary>OnEnable runs on each behaviour that becomes active; those that go inactive lose their coroutines.</summary>
        public void SetActive(bool value)
        {
            // Going inactive here only stops coroutines and calls no OnDisable, unlike Unity,
            // which calls it.
            var before = Tree().Select(g => (g, g.activeInHierarchy)).ToList();
            activeSelf = value;
            foreach (var (g, was) in before)
            {
                if (was == g.activeInHierarchy) continue;
                foreach (var m in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (was) m.StopAllCoroutines();
                    else if (m.enabled) m.Call("OnEnable");
                }
            }
        }

        /// <summary>
        /// No Awake is called here, unlike Unity, which calls Awake before OnEnable.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour m && activeInHierarchy) m.Call("OnEnable");
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Calls the method, private ones too, on each behaviour of this object that has it.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A method that no behaviour has is ignored here, whereas Unity by default logs an
            // error.
            foreach (var m in components.OfType<MonoBehaviour>().ToList()) m.Call(methodName, value);
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// An undefined tag gives an empty result here, whereas Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new();
        public Vector3 forward => Vector3.forward;

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only a direct child's exact name is matched here, whereas Unity also takes
        /// slash-separated paths.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);
    }

    public class Behaviour : Component
    {
        public virtual bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal object Call(string method, params object[] args)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m?.Invoke(this, m.GetParameters().Length == 0 ? null : args);
        }

        /// <summary>Runs the routine to its first yield now; the frame loop resumes it.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Engine.Routine { owner = this, steps = routine };
            Engine.routines.Add(r);
            Engine.Step(r);
        }

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Call(methodName));
        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);
        /// <summary>
        /// Invoke runs as a coroutine here, so StopAllCoroutines or deactivating the object cancels
        /// it; in Unity neither does.
        /// </summary>
        public void Invoke(string methodName, float time) => StartCoroutine(After(methodName, time));

        IEnumerator After(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Call(methodName);
        }

        public static void print(object message) => Console.WriteLine(message);
    }

    /// <summary>The frame loop that the engine runs and a host drives.</summary>
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double wake;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new();
        internal static readonly List<Routine> routines = new();
        internal static double now;
        static int frame;

        internal static void Step(Routine r)
        {
            if (!r.steps.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.wake = now + (r.steps.Current is WaitForSeconds w ? w.seconds : 0);
            r.frame = frame;
        }

        static bool Live(MonoBehaviour m) => m && m.enabled && m.gameObject.activeInHierarchy;

        /// <summary>Lets the given seconds pass, Time.deltaTime a frame.</summary>
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / Time.deltaTime); n > 0; n--)
            {
                frame++;
                now += Time.deltaTime * Time.timeScale;
                var behaviours = objects.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(Live).ToList();
                foreach (var m in behaviours.Where(m => !m.started && Live(m)))
                {
                    m.started = true;
                    m.Call("Start");
                }
                foreach (var m in behaviours.Where(Live)) m.Call("Update");
                foreach (var r in routines.ToList())
                {
                    if (routines.Contains(r) && r.frame < frame && now >= r.wake - 1e-6) Step(r);
                }
                if (SceneManager.requested is int index) Load(index);
            }
        }

        /// <summary>Destroys the open scene's objects and has the host build the scene asked for.</summary>
        public static void Load(int index)
        {
            SceneManager.requested = null;
            foreach (var g in objects.ToList()) Object.Destroy(g);
            SceneManager.loads.Add(index);
            SceneManager.build(index);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// deltaTime stays fixed here even when timeScale is 0, while Unity scales it. Only the
        /// clock used by Time.time and WaitForSeconds stops.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float time => (float)Engine.now;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Random
    {
        static readonly System.Random random = new();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
        public static Vector3 forward => new(0, 0, 1);
        public static Vector3 operator *(Vector3 v, float f) => new(v.x * f, v.y * f, v.z * f);
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public class Collision
    {
        public readonly GameObject gameObject;
        public Collision(GameObject other) => gameObject = other;
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new();
        public static string GetString(string key) => values.GetValueOrDefault(key) as string ?? "";
        public static void SetString(string key, string value) => values[key] = value;
        public static int GetInt(string key) => values.GetValueOrDefault(key) is int i ? i : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static NetworkReachability internetReachability = NetworkInterface.GetIsNetworkAvailable()
            ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        public static string openedURL;
        public static bool quit;

        public static void LoadLevel(int index) => SceneManager.LoadScene(index);

        /// <summary>No browser here: the address is printed and kept.</summary>
        public static void OpenURL(string url)
        {
            openedURL = url;
            Console.WriteLine("Opens " + url);
        }

        public static void Quit()
        {
            quit = true;
            Console.WriteLine("The game quits");
        }
    }

    public class Texture : Object
    {
        public Texture(string name) => this.name = name;
    }

    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public readonly Material material = new();
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    /// <summary>Plays one state a second long from the moment it is enabled.</summary>
    public class Animator : Behaviour
    {
        float enabledAt;

        public override bool enabled
        {
            get => base.enabled;
            set
            {
                if (value && !base.enabled) enabledAt = Time.time;
                base.enabled = value;
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new() { normalizedTime = enabled ? Time.time - enabledAt : 0 };
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SerializeField : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Set by the host: builds the scene of a build index, as loading its file would.</summary>
        public static Action<int> build;
        public static readonly List<int> loads = new();
        internal static int? requested;

        /// <summary>The scene loads at the end of this frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => requested = sceneBuildIndex;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        float fill = 1;
        public Sprite sprite;

        public float fillAmount
        {
            get => fill;
            set => fill = Math.Clamp(value, 0, 1);
        }
    }

    public class Toggle : Component
    {
        /// <summary>
        /// Setting isOn fires no onValueChanged here, unlike Unity's Toggle.
        /// </summary>
        public bool isOn;
    }

    public class Text : Component
    {
        public string text = "";
        public int fontSize;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject { get; private set; }

        void OnEnable() => current = this;

        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
    }
}
