// Stand-in for the Unity engine modules that src/ calls (time, logging, PlayerPrefs, rendering,
// animation, physics triggers and raycasts, UI, events, scene loading), and for the host side that
// Unity's player would be: Host registers the scene builders, loads a scene and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        // Kept in double so that fixed frames add up to whole seconds.
        internal static double now;
        public static float time => (float)now;
    }

    public static class Debug
    {
        /// <summary>
        /// Prints to standard output, where a test can catch it with Console.SetOut, whereas Unity
        /// sends the message to its own console and log file.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static void DeleteAll() => ints.Clear();
    }

    public static class Application
    {
        public static void LoadLevel(int index) => SceneManager.LoadScene(index);
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
        public Material() { }
        public Material(Material source) { name = source.name; mainTextureOffset = source.mainTextureOffset; }
    }

    public class Renderer : Component
    {
        public Material[] sharedMaterials = new Material[0];
        public Vector3 size = Vector3.one;
        bool ownMaterials;

        // As in Unity, the first read makes this renderer's own copies of its materials.
        public Material[] materials
        {
            get
            {
                if (!ownMaterials) sharedMaterials = sharedMaterials.Select(m => new Material(m)).ToArray();
                ownMaterials = true;
                return (Material[])sharedMaterials.Clone();
            }
            set => sharedMaterials = value;
        }

        public Material material => materials[0];
        /// <summary>
        /// A box of the size field, scaled and centred on the position but never turned with the
        /// object, while Unity takes renderer bounds from the mesh.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale));

        internal override Component Copy()
        {
            Renderer r = (Renderer)base.Copy();
            r.sharedMaterials = (Material[])sharedMaterials.Clone();
            return r;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Ignores the clip name and leaves isPlaying true from then on, while in Unity it turns
        /// false once the clip ends.
        /// </summary>
        public void Play(string animation = null) => isPlaying = true;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
    }

    // A box around the object's position.
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;
        public Bounds bounds => new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale));
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Live() =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).ToList();

        /// <summary>
        /// A ray that starts inside a box hits it at its own origin here, since near stays 0, while
        /// Unity's Raycast misses colliders that the ray starts inside.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float best = maxDistance;
            bool found = false;
            foreach (Collider c in Live().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                Bounds b = c.bounds;
                float near = 0, far = best;
                for (int i = 0; i < 3; i++)
                {
                    if (Math.Abs(d[i]) < 1e-6f)
                    {
                        if (origin[i] < b.min[i] || origin[i] > b.max[i]) far = -1;
                        continue;
                    }
                    float t1 = (b.min[i] - origin[i]) / d[i], t2 = (b.max[i] - origin[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near > far) continue;
                best = near;
                hitInfo = new RaycastHit { point = origin + d * near, collider = c };
                found = true;
            }
            return found;
        }

        // Overlapping colliders send OnTriggerEnter to the scripts of both objects, and OnTriggerExit when they part.
        internal static void Step()
        {
            // Unlike Unity, where trigger messages need an isTrigger collider and a Rigidbody, any
            // two overlapping boxes of different active objects count here.
            List<Collider> colliders = Live();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].gameObject != colliders[j].gameObject && colliders[i].bounds.Intersects(colliders[j].bounds))
                        now.Add((colliders[i], colliders[j]));
            foreach (var (a, b) in now.Except(touching).ToList()) { Send(a, "OnTriggerEnter", b); Send(b, "OnTriggerEnter", a); }
            foreach (var (a, b) in touching.Except(now).Where(p => p.Item1 && p.Item2).ToList()) { Send(a, "OnTriggerExit", b); Send(b, "OnTriggerExit", a); }
            touching = now;
        }

        static void Send(Collider to, string message, Collider other)
        {
            if (!to.gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToList()) b.Send(message, other);
        }
    }

    public class Sprite : Object { }

    // The host's side, which Unity's player does: scene builders by index, scene loads and frames.
    public static class Host
    {
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        public static float FrameTime = 0.05f;
        internal static bool building;
        internal static int? pendingScene;
        internal static List<(MonoBehaviour, string, double)> invokes = new List<(MonoBehaviour, string, double)>();

        // Disables and destroys the scene's objects, builds the one registered under index, then
        // wakes the built objects once all are set up.
        public static void Load(int index)
        {
            pendingScene = null;
            foreach (GameObject go in GameObject.all.Where(g => g.transform.parent == null).ToList()) Object.Destroy(go);
            invokes.Clear();
            building = true;
            try { Scenes[index](); } finally { building = false; }
            foreach (GameObject go in GameObject.all.Where(g => g.transform.parent == null && g.activeSelf).ToList()) go.Propagate(true);
        }

        // A scene object by name, the active one first.
        public static GameObject Find(string name) =>
            GameObject.all.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();

        public static void Frame()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.now += (double)FrameTime * Time.timeScale;
            List<MonoBehaviour> behaviours = GameObject.all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => b.live && !b.started).ToList())
            {
                b.started = true;
                b.Send("Start");
            }
            Physics.Step();
            foreach (MonoBehaviour b in behaviours.Where(b => b.started)) if (b.live) b.Send("Update");
            foreach (var due in invokes.Where(i => i.Item3 <= Time.now + 1e-9).ToList())
            {
                invokes.Remove(due);
                if (due.Item1) due.Item1.Send(due.Item2);
            }
            if (pendingScene.HasValue) Load(pendingScene.Value);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // As in Unity, the scene changes at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) => Host.pendingScene = sceneBuildIndex;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToList()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public float fillAmount = 1f;
        public Sprite sprite;
    }
}

namespace UnityEngine.Advertisements { }
