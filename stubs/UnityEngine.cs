// A stand-in for the Unity engine: only the members this game's scripts call, plus Engine, the
// host's part (scene list, loading, frames, input). It leaves out rendering, gravity, collisions
// (boxes only meet rays and triggers), real audio (a playing sound prints its name), the editor and
// scene files: the host builds scenes in code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static void Destroy(Object obj) => Engine.doomed.Add(obj);

        // A destroyed object equals null, as in the engine.
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
    }
#pragma warning restore CS0660, CS0661

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        /// <summary>
        /// Only sets the flag; Unity's SetActive also sends OnEnable or OnDisable, which this stub
        /// never calls.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            // Awake and Start wait for the next Engine wake, whereas Unity runs Awake during
            // AddComponent on an active object.
            if (component is MonoBehaviour behaviour) Engine.fresh.Add(behaviour);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class MonoBehaviour : Component
    {
        // Runs to the first yield now; Engine.Frame resumes it once a frame.
        public void StartCoroutine(IEnumerator routine)
        {
            // Later steps resume once a frame whatever was yielded. Unity honours yields such as
            // WaitForSeconds and returns a Coroutine from this call.
            if (routine.MoveNext()) Engine.coroutines.Add((this, routine));
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion localRotation;
        public Vector3 forward => localRotation * new Vector3(0, 0, 1);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new(a.x / d, a.y / d, a.z / d);
        internal float this[int i] => i == 0 ? x : i == 1 ? y : z;
    }

    // Keeps its Euler angles; turns a vector about z, then x, then y, as the engine does.
    public struct Quaternion
    {
        /// <summary>
        /// Angles stay as set, negatives and values over 360 included; Unity's eulerAngles reads
        /// back normalised to 0 to 360.
        /// </summary>
        public Vector3 eulerAngles;
        public static Quaternion Euler(float x, float y, float z) => new() { eulerAngles = new Vector3(x, y, z) };

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Turn(ref v.x, ref v.y, q.eulerAngles.z);
            Turn(ref v.y, ref v.z, q.eulerAngles.x);
            Turn(ref v.z, ref v.x, q.eulerAngles.y);
            return v;
        }

        static void Turn(ref float a, ref float b, float degrees)
        {
            float r = degrees * MathF.PI / 180, cos = MathF.Cos(r), sin = MathF.Sin(r), a0 = a;
            a = a0 * cos - b * sin;
            b = a0 * sin + b * cos;
        }
    }

    public struct Color
    {
        public float r, g, b, a;
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 s every frame; Unity's deltaTime varies with the real frame time.
        /// </summary>
        public static float deltaTime => Engine.Step;
        public static float fixedDeltaTime => Engine.Step;
    }

    public enum KeyCode { Space, E }

    public static class Input
    {
        public static float GetAxis(string axisName) => Engine.axes.GetValueOrDefault(axisName);
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class HideInInspector : Attribute { }

    // A blank placeholder for the missing audio: a name only.
    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop, isPlaying;

        public void Play()
        {
            Console.WriteLine($"sound: {clip.name}");
            isPlaying = true;
        }

        public void Stop() => isPlaying = false;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>
        /// Treats mass as 1 and adds no gravity or drag; Unity's default ForceMode.Force divides
        /// the force by the body's mass.
        /// </summary>
        public void AddForce(Vector3 force) => velocity += force * Time.fixedDeltaTime;
    }

    // A box of the given size centred on its object.
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;
        public bool isTrigger;

        internal bool Overlaps(Collider other)
        {
            for (int i = 0; i < 3; i++)
                if (Math.Abs(transform.position[i] - other.transform.position[i]) * 2 >= size[i] + other.size[i]) return false;
            return true;
        }
    }

    public class Camera : Component
    {
        // From the camera's position through that point of a 60 degree view.
        public Ray ViewportPointToRay(Vector3 position)
        {
            // Uses the same spread for x and y, as on a square screen; Unity scales x by the
            // camera's aspect ratio.
            float k = 2 * MathF.Tan(MathF.PI / 6);
            return new Ray(transform.position, transform.localRotation * new Vector3((position.x - 0.5f) * k, (position.y - 0.5f) * k, 1));
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction / MathF.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z);
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        // The nearest box the ray enters within maxDistance; a box the ray starts inside is skipped.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            foreach (var box in Engine.Live<Collider>())
            {
                float near = 0, far = float.MaxValue;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    float o = ray.origin[i] - box.transform.position[i], d = ray.direction[i], h = box.size[i] / 2;
                    inside &= Math.Abs(o) < h;
                    if (d == 0)
                    {
                        if (Math.Abs(o) > h) far = -1;
                        continue;
                    }
                    float t1 = (-h - o) / d, t2 = (h - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (!inside && near <= far && near <= maxDistance)
                {
                    maxDistance = near;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }
    }

    /// <summary>
    /// The host's part: the scenes in build order, loading, frames and this frame's input.
    /// </summary>
    public static class Engine
    {
        public const float Step = 0.02f;
        public static (string Name, Action Build)[] Scenes;
        public static string Scene { get; private set; }

        internal static readonly List<GameObject> objects = new();
        internal static readonly List<MonoBehaviour> fresh = new();
        internal static readonly List<Object> doomed = new();
        internal static readonly List<(MonoBehaviour Owner, IEnumerator Routine)> coroutines = new();
        internal static readonly HashSet<KeyCode> keys = new();
        internal static readonly Dictionary<string, float> axes = new();
        static readonly HashSet<(Collider, Collider)> touching = new();
        internal static int? pending;

        public static void Press(KeyCode key) => keys.Add(key);

        public static void Mouse(float x, float y)
        {
            axes["Mouse X"] = x;
            axes["Mouse Y"] = y;
        }

        // Destroys every object of the old scene, builds the new one, then wakes it.
        public static void Load(int index)
        {
            objects.ForEach(Kill);
            objects.Clear();
            fresh.Clear();
            coroutines.Clear();
            touching.Clear();
            pending = null;
            Scene = Scenes[index].Name;
            Scenes[index].Build();
            Wake();
        }

        public static void Frame()
        {
            Wake();
            // FixedUpdate runs exactly once per frame here; Unity may run it zero or several times
            // in a frame.
            Send("FixedUpdate");
            var bodies = Live<Rigidbody>();
            foreach (var body in bodies) body.transform.position += body.velocity * Step;
            var triggers = Live<Collider>().Where(c => c.isTrigger).ToList();
            // Only entry is reported; Unity also sends OnTriggerStay and OnTriggerExit.
            foreach (var body in bodies.Select(b => b.GetComponent<Collider>()).Where(c => c != null))
                foreach (var trigger in triggers.Where(c => c != body))
                    if (!body.Overlaps(trigger)) touching.Remove((body, trigger));
                    else if (touching.Add((body, trigger))) Send(trigger.gameObject.components.OfType<MonoBehaviour>().ToList(), "OnTriggerEnter", body);
            var running = coroutines.ToList(); // one started in Update first resumes next frame
            Send("Update");
            foreach (var c in running)
                if (!Alive(c.Owner) || !c.Routine.MoveNext()) coroutines.Remove(c);
            doomed.ForEach(Kill);
            doomed.Clear();
            objects.RemoveAll(g => g.destroyed);
            keys.Clear();
            axes.Clear();
            if (pending is int index) Load(index);
        }

        internal static List<T> Live<T>() where T : Component =>
            objects.SelectMany(g => g.components.OfType<T>()).Where(Alive).ToList();

        static bool Alive(Component c) => !c.destroyed && c.gameObject.activeSelf;

        static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject g) g.components.ForEach(c => c.destroyed = true);
        }

        // Awake on all behaviours added since the last wake, then Start on all.
        static void Wake()
        {
            var batch = fresh.ToList();
            fresh.Clear();
            Send(batch, "Awake");
            Send(batch, "Start");
        }

        static void Send(string message) => Send(Live<MonoBehaviour>(), message);

        // Messages are private methods called by name; the nearest class that declares one wins.
        static void Send(List<MonoBehaviour> behaviours, string message, params object[] args)
        {
            foreach (var b in behaviours.Where(Alive))
                for (var type = b.GetType(); type != null; type = type.BaseType)
                    if (type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) is { } method)
                    {
                        method.Invoke(b, args);
                        break;
                    }
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => LoadScene(Array.FindIndex(Engine.Scenes, s => s.Name == sceneName));
        /// <summary>
        /// The load happens at the end of the current Engine.Frame. A name not in the list gives
        /// index -1, which throws at that load, while Unity logs an error and loads nothing.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color;
        public float fillAmount = 1;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
