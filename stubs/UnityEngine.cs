// Stand-in for the Unity engine, which no registry serves: only the members that the game's files
// call, behaving as Unity does, plus the host's frame loop (Engine). No renderer, no solid physics:
// rigidbodies fall under gravity and colliders are boxes that only report trigger contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SocialPlatforms { }

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool a_null = (object)a == null || a.destroyed, b_null = (object)b == null || b.destroyed;
            return a_null || b_null ? a_null && b_null : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Clones a GameObject with its children and components; fields that point at the
        /// original's own parts point at the clone's. Awake runs on the clone's components.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone((GameObject)original, null, map);
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
            // Awake runs on every cloned component, even where the clone is inactive, whereas
            // Unity skips Awake on inactive objects. A component passed as the original fails the
            // cast to GameObject, whereas Unity clones its object and returns the component's
            // copy.
            foreach (Component c in map.Values.OfType<Component>().ToList()) Engine.Call(c, "Awake");
            return copy;
        }

        static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag, active = src.active };
            map[src] = g;
            map[src.transform] = g.transform;
            g.transform.SetParent(parent);
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = g;
                if (copy is MonoBehaviour m) m.started = false;
                g.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children) Clone(child.gameObject, g.transform, map);
            return g;
        }

        /// <summary>Destroys a GameObject (with its children) or one component at the end of the frame, or t seconds later.</summary>
        public static void Destroy(Object obj, float t = 0) { Engine.pending.Add(new KeyValuePair<float, Object>(Time.time + t, obj)); }

        public static void DontDestroyOnLoad(Object obj)
        {
            (obj as GameObject ?? ((Component)obj).gameObject).kept = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true, asset, kept;
        internal List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        /// <summary>
        /// Only the flag changes: no OnEnable or OnDisable runs, and Awake does not run on first
        /// activation, unlike Unity.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            // Awake runs even if the object is inactive, whereas Unity waits until it is
            // activated.
            if (!asset) Engine.Call(c, "Awake");
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault(c => !c.destroyed);
        }

        /// <summary>Calls the named method, private ones too, on every component of this object.</summary>
        public void SendMessage(string method, object value = null)
        {
            // A message with no receiver is skipped silently, whereas Unity's default SendMessage
            // logs an error.
            foreach (Component c in components.ToList()) Engine.Call(c, method, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    /// <summary>
    /// There is no enabled flag, so a component cannot be switched off as it can in Unity.
    /// </summary>
    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the routine up to its first yield now, and on from each yield in later frames.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Engine.Routine { owner = this, body = routine };
            if (r.Advance()) Engine.routines.Add(r);
        }
    }

    /// <summary>
    /// There is no rotation, so position and lossyScale use translation and scale only.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition = Vector3.zero, localScale = Vector3.one;
        Transform parent_;
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get { return parent_; } set { SetParent(value); } }

        /// <summary>Keeps the world position, as Unity does.</summary>
        public void SetParent(Transform p)
        {
            Vector3 world = position;
            if (parent_ != null) parent_.children.Remove(this);
            parent_ = p;
            if (p != null) p.children.Add(this);
            position = world;
        }

        public Vector3 lossyScale
        {
            get { return parent_ == null ? localScale : Vector3.Scale(parent_.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parent_ == null ? localPosition : parent_.position + Vector3.Scale(parent_.lossyScale, localPosition); }
            set
            {
                if (parent_ == null) { localPosition = value; return; }
                Vector3 d = value - parent_.position, s = parent_.lossyScale;
                localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            }
        }

        public void Translate(Vector3 v) { position = position + v; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public static class Time
    {
        public static float time;
        /// <summary>
        /// This is a fixed step, unlike Unity, where deltaTime changes from frame to frame.
        /// </summary>
        public static readonly float deltaTime = Engine.STEP;
    }

    /// <summary>Seeded, so the same input gives the same run; InitState sets the seed.</summary>
    public static class Random
    {
        static System.Random random = new System.Random(1);
        public static void InitState(int seed) { random = new System.Random(seed); }
        public static int Range(int min, int max) { return max > min ? random.Next(min, max) : min; }
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Mathf
    {
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Say("log: " + message); }
        public static void LogError(object message) { Engine.Say("error: " + message); }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
        /// <summary>The host presses a key for the next frame.</summary>
        public static void Press(KeyCode key) { down.Add(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    public static class Application
    {
        /// <summary>Ends the scene but for what DontDestroyOnLoad kept; the host reads Engine.loadedLevel.</summary>
        public static void LoadLevel(string name)
        {
            // No scene is loaded; the name is only recorded. Objects go at once rather than when
            // Unity would switch scenes.
            Engine.loadedLevel = name;
            Engine.Unload(false);
        }
    }

    public static class Resources
    {
        static Dictionary<string, Object> assets = new Dictionary<string, Object>();
        /// <summary>The host puts an asset under a path, as the project's Resources folder would hold it; null removes it.</summary>
        public static void Register(string path, Object asset) { assets[path] = asset; }
        public static Object Load(string path) { Object o; return assets.TryGetValue(path, out o) ? o : null; }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
        public static ResourceRequest LoadAsync(string path) { return new ResourceRequest { asset = Load(path) }; }
    }

    /// <summary>Done the frame after it is asked for.</summary>
    public class ResourceRequest { public Object asset; }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity = Vector2.zero;
        public float gravityScale = 1;
        /// <summary>A force over one fixed step, on a mass of 1.</summary>
        public void AddForce(Vector2 force) { velocity = (Vector3)velocity + (Vector3)force * Time.deltaTime; }
    }

    /// <summary>A box of size, scaled with its object, centred on it.</summary>
    public class Collider2D : Component
    {
        /// <summary>
        /// In Unity, Collider2D is an abstract base class without a size, and a box's size belongs
        /// to BoxCollider2D.
        /// </summary>
        public Vector2 size = new Vector2(1, 1);

        public bool IsTouching(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position, sa = transform.lossyScale, sb = other.transform.lossyScale;
            return Math.Abs(a.x - b.x) * 2 < Math.Abs(size.x * sa.x) + Math.Abs(other.size.x * sb.x)
                && Math.Abs(a.y - b.y) * 2 < Math.Abs(size.y * sa.y) + Math.Abs(other.size.y * sb.y);
        }
    }

    public class Collision2D { }

    public class SpriteRenderer : Component { }

    public class Animator : Component
    {
        public string state;
        public void Play(string name) { state = name; }
    }

    public class AudioClip : Object { }

    /// <summary>The speaker: it prints the name of each clip it plays.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public void PlayOneShot(AudioClip c) { if (c != null) Engine.Say("sound: " + c.name); }
        public void Play() { if (clip != null) Engine.Say("sound: " + clip.name + (loop ? " (loop)" : "")); }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// This returns the first active camera whatever its tag, whereas Unity's Camera.main needs
        /// the tag MainCamera.
        /// </summary>
        public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(); } }
    }

    /// <summary>Kept in a file in the working directory, one key and value a line, so values last across runs.</summary>
    public static class PlayerPrefs
    {
        public const string FILE = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values { get { if (values == null) Load(); return values; } }

        /// <summary>Reads the file again.</summary>
        public static void Load()
        {
            values = new Dictionary<string, string>();
            if (!File.Exists(FILE)) return;
            foreach (string line in File.ReadAllLines(FILE))
            {
                int tab = line.IndexOf('\t');
                values[line.Substring(0, tab)] = line.Substring(tab + 1);
            }
        }

        public static int GetInt(string key, int value_default) { string v; return Values.TryGetValue(key, out v) ? int.Parse(v) : value_default; }
        /// <summary>
        /// Values reach the file only through Save. Unity also writes PlayerPrefs when the
        /// application quits, but this stub does not.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
        public static string GetString(string key, string value_default) { string v; return Values.TryGetValue(key, out v) ? v : value_default; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static void Save() { File.WriteAllLines(FILE, Values.Select(p => p.Key + "\t" + p.Value)); }
        public static void DeleteAll() { values = new Dictionary<string, string>(); Save(); }
    }

    /// <summary>
    /// The host's frame loop, a fixed step: Start once before a component's first Update, Update,
    /// coroutines, rigidbodies under gravity, trigger enters, then the Destroys that are due.
    /// </summary>
    public static class Engine
    {
        public const float STEP = 0.02f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<KeyValuePair<float, Object>> pending = new List<KeyValuePair<float, Object>>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        public static string loadedLevel;
        /// <summary>Every sound and log line, as printed.</summary>
        public static List<string> said = new List<string>();

        public static void Say(string line) { said.Add(line); Console.WriteLine(line); }

        /// <summary>A prefab, kept out of the running scene as Unity's assets are: no Awake, no frames.</summary>
        public static GameObject Prefab(string name, Transform parent = null)
        {
            var g = new GameObject(name) { asset = true };
            objects.Remove(g);
            g.transform.SetParent(parent);
            return g;
        }

        /// <summary>A new scene: everything goes, DontDestroyOnLoad's too, and time starts at 0.</summary>
        public static void Clear()
        {
            Unload(true);
            routines.Clear(); pending.Clear(); touching.Clear(); said.Clear(); Input.down.Clear();
            loadedLevel = null;
            Time.time = 0;
        }

        internal static void Unload(bool all)
        {
            foreach (GameObject g in objects.ToList()) if (all || !Root(g).kept) Remove(g);
        }

        static GameObject Root(GameObject g) { return g.transform.parent == null ? g : Root(g.transform.parent.gameObject); }

        static void Remove(Object o)
        {
            if (o.destroyed) return;
            o.destroyed = true;
            if (o is GameObject g)
            {
                objects.Remove(g);
                foreach (Component c in g.components) c.destroyed = true;
                foreach (Transform child in g.transform.children.ToList()) Remove(child.gameObject);
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
            }
            else ((Component)o).gameObject.components.Remove((Component)o);
        }

        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a message method if the component has one; as in Unity, an exception is logged and the frame goes on.</summary>
        internal static void Call(Component c, string name, object arg = null)
        {
            MethodInfo m;
            if (!methods.TryGetValue((c.GetType(), name), out m))
                methods[(c.GetType(), name)] = m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            float resume;

            internal bool Ready { get { return Time.time >= resume; } }

            internal bool Advance()
            {
                if (!body.MoveNext()) return false;
                var wait = body.Current as WaitForSeconds;
                resume = Time.time + (wait == null ? STEP / 2 : wait.seconds);
                return true;
            }
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / STEP); i++) Step();
        }

        public static void Step()
        {
            Time.time += STEP;
            foreach (GameObject g in objects.ToList())
                foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!g.activeInHierarchy || m.destroyed) continue;
                    if (!m.started) { m.started = true; Call(m, "Start"); }
                    Call(m, "Update");
                }
            Input.down.Clear();
            foreach (Routine r in routines.ToList())
            {
                if (r.owner == null) { routines.Remove(r); continue; }
                // A routine whose owner is inactive waits here and goes on later, whereas Unity
                // stops every coroutine of a deactivated object.
                if (!r.Ready || !r.owner.gameObject.activeInHierarchy) continue;
                try { if (!r.Advance()) routines.Remove(r); }
                catch (Exception e) { routines.Remove(r); Debug.LogError(e); }
            }
            foreach (Rigidbody2D b in Object.FindObjectsOfType<Rigidbody2D>())
            {
                b.velocity = new Vector2(b.velocity.x, b.velocity.y - 9.81f * b.gravityScale * STEP);
                b.transform.position = b.transform.position + (Vector3)b.velocity * STEP;
            }
            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Every overlapping pair counts as a trigger if at least one side has a
                    // Rigidbody2D. Unity would also need isTrigger on one of the colliders.
                    if (a.gameObject == b.gameObject || (a.rigidbody2D == null && b.rigidbody2D == null) || !a.IsTouching(b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    a.gameObject.SendMessage("OnTriggerEnter2D", b);
                    b.gameObject.SendMessage("OnTriggerEnter2D", a);
                }
            touching = now;
            foreach (var p in pending.Where(p => p.Key <= Time.time).ToList())
            {
                pending.Remove(p);
                if (p.Value != null) Remove(p.Value);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }
}
