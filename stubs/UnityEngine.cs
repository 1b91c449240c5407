// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI and the empty UnityEngine.SocialPlatforms).
// Not the engine: only the members the game's scripts call, doing their work plainly so that the scripts
// run in a console host. Nothing is drawn: the screen is a fixed 1280x720 window, the camera is
// orthographic and looks along +z, colliders are axis-aligned boxes, and sounds are printed.
// PlayerLoop is the host's handle on the frame loop; print goes to stderr.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float magnitude => (float)Math.Sqrt(x * x + y * y);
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

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        internal static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        internal static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
        internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        internal Vector3 Abs() => new Vector3(Math.Abs(x), Math.Abs(y), Math.Abs(z));
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        static Quaternion AngleAxis(float degrees, float ax, float ay, float az)
        {
            double half = degrees * Mathf.Deg2Rad / 2;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        // Unity's order: about z first, then x, then y.
        public static Quaternion Euler(Vector3 euler) =>
            AngleAxis(euler.y, 0, 1, 0) * AngleAxis(euler.x, 1, 0, 0) * AngleAxis(euler.z, 0, 0, 1);

        internal static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public Vector3 eulerAngles => new Vector3(
            Degrees(Math.Asin(Math.Clamp(-2 * (y * z - w * x), -1, 1))),
            Degrees(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
            Degrees(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));

        static float Degrees(double radians)
        {
            float degrees = (float)(radians * Mathf.Rad2Deg) % 360;
            return degrees < 0 ? degrees + 360 : degrees;
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 axis = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(axis, v) * 2;
            return v + t * q.w + Vector3.Cross(axis, t);
        }

        public override string ToString() => $"({x:F5}, {y:F5}, {z:F5}, {w:F5})";
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180);
        public const float Rad2Deg = (float)(180 / Math.PI);
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Max(float a, float b) => Math.Max(a, b);
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>
        /// Never returns max, since NextDouble stays below 1. Unity's float Range can return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 min => center - size * 0.5f;
        public Vector3 max => center + size * 0.5f;

        internal bool Intersects(Bounds other) =>
            min.x <= other.max.x && max.x >= other.min.x &&
            min.y <= other.max.y && max.y >= other.min.y &&
            min.z <= other.max.z && max.z >= other.min.z;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        /// <summary>
        /// Keeps the direction as given, unlike Unity, which normalizes it. Raycast's distances are
        /// then in multiples of its length.
        /// </summary>
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Time
    {
        // Every frame is 1/60 s of game time unless the host sets another frame rate.
        public static float deltaTime { get; internal set; } = 1f / 60;
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        internal static bool mouseHeld, mouseReleased;
        internal static KeyCode? keyPressed;

        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 ever reports held. Unity also reports the other mouse buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseReleased;
        public static bool GetKeyDown(KeyCode key) => keyPressed == key;
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        internal static bool quit;
        // Set by the host; unset, the machine's network interfaces decide.
        internal static bool? online;

        /// <summary>
        /// Never reports ReachableViaCarrierDataNetwork, which Unity can.
        /// </summary>
        public static NetworkReachability internetReachability =>
            (online ?? NetworkInterface.GetIsNetworkAvailable()) ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

        /// <summary>
        /// Only prints and sets a flag that the host polls. A Unity player shuts down, and the
        /// editor ignores the call.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("Application: quit");
            quit = true;
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Gives the operating system's description, not the device model that Unity reports.
        /// </summary>
        public static string deviceModel => RuntimeInformation.OSDescription;
    }

    // Integer preferences kept in a file, written on every change.
    public static class PlayerPrefs
    {
        static string path;
        static Dictionary<string, int> values;

        internal static void Open(string file)
        {
            path = file;
            values = File.Exists(file)
                ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
                : new Dictionary<string, int>();
        }

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || IsNull(a) && IsNull(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        // Destruction waits for the end of the frame, as in Unity.
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj))
            {
                PlayerLoop.doomed.Add(obj);
            }
        }

        // Copies a game object with its components; a prefab is kept inactive, so its copy is made active.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = (GameObject)original;
            // The copy is always active and gets only the source's components, not its child
            // objects. Unity copies the whole hierarchy and keeps the source's active state.
            GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                copy.Attach(component.Copy());
            }
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name) => PlayerLoop.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
            {
                behaviour.Wake();
            }
            return component;
        }

        /// <summary>
        /// Wakes only this object's own behaviours, not those of child objects, and deactivating
        /// sends no OnDisable. Unity does both.
        /// </summary>
        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (!wasActive && activeInHierarchy)
            {
                foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                {
                    behaviour.Wake();
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal virtual Component Copy()
        {
            Component copy = (Component)MemberwiseClone();
            copy.destroyed = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        bool awoken;
        internal bool started;

        public static void print(object message) => Console.Error.WriteLine(message);

        public void Invoke(string methodName, float time) => PlayerLoop.invokes.Add((this, methodName, Time.time + time));

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }

        // Awake the first time the object is active, OnEnable every time.
        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            Send("OnEnable");
        }

        // Calls one of the script's messages (Start, Update, OnCollisionEnter ...) where it has it.
        internal void Send(string message, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
            set => localPosition = parent == null ? value : Vector3.Divide(Quaternion.Inverse(parent.rotation) * (value - parent.position), parent.lossyScale);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        // A new parent keeps the world position, rotation and scale.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                Vector3 worldScale = lossyScale;
                parentTransform = value;
                position = worldPosition;
                rotation = worldRotation;
                localScale = value == null ? worldScale : Vector3.Divide(worldScale, value.lossyScale);
            }
        }

        public override string ToString() => gameObject.name + " (UnityEngine.Transform)";
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>
        /// Does not check the Camera's enabled flag. Unity's main is the first enabled camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main => PlayerLoop.objects
            .Where(o => o.activeInHierarchy && o.CompareTag("MainCamera"))
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(camera => camera != null);

        public Ray ScreenPointToRay(Vector3 position) => new Ray(
            transform.position + new Vector3(
                (position.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                (position.y / Screen.height * 2 - 1) * orthographicSize, 0),
            new Vector3(0, 0, 1));

        public Vector3 WorldToScreenPoint(Vector3 position) => new Vector3(
            ((position.x - transform.position.x) / (orthographicSize * aspect) + 1) / 2 * Screen.width,
            ((position.y - transform.position.y) / orthographicSize + 1) / 2 * Screen.height,
            position.z - transform.position.z);
    }

    public class Material : Object
    {
    }

    public static class Resources
    {
        // The project's assets, by path, as the host lays them out.
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path) => assets.TryGetValue(path, out Object asset) ? asset : null;
    }

    public class Sprite : Object
    {
        internal readonly Vector3 size;

        internal Sprite(string name, float width, float height)
        {
            this.name = name;
            size = new Vector3(width, height, 0);
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        /// <summary>
        /// Ignores rotation and the parent's scale. Unity's bounds are the world-space box around
        /// the rotated sprite.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, Vector3.Scale(sprite.size, transform.localScale.Abs()));
    }

    public class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[0];
        float startWidth, endWidth;
        public bool useWorldSpace = true;
        public Material material;

        public void SetVertexCount(int count) => positions = new Vector3[count];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state)
        {
            this.state = state;
        }

        public bool IsName(string name) => name == state;
    }

    public class Animator : Behaviour
    {
        internal string state;

        /// <summary>
        /// Ignores layer and normalizedTime. In Unity they pick the layer and the point in the
        /// state to start from.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo(state);
    }

    public class AudioClip : Object
    {
        internal AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }

    public class Canvas : Behaviour
    {
    }

    public class BoxCollider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        /// <summary>
        /// Ignores rotation and the parent's scale. Unity's Collider.bounds encloses the rotated
        /// box in world space.
        /// </summary>
        internal Bounds bounds => new Bounds(transform.position, Vector3.Scale(size, transform.localScale.Abs()));
    }

    public enum ForceMode
    {
        VelocityChange
    }

    public class Rigidbody : Component
    {
        internal readonly HashSet<BoxCollider> contacts = new HashSet<BoxCollider>();
        public Vector3 velocity;

        // The only mode the game uses: a change of velocity.
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics
    {
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);

        static IEnumerable<T> Active<T>() where T : Component =>
            PlayerLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        // The nearest box collider that the ray meets within maxDistance.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = maxDistance;
            bool hit = false;
            foreach (BoxCollider box in Active<BoxCollider>())
            {
                Bounds bounds = box.bounds;
                // A ray that starts inside a box keeps near at 0 and hits at its origin. Unity's
                // Raycast skips colliders the ray starts inside.
                float near = 0, far = nearest;
                if (Slab(ray.origin.x, ray.direction.x, bounds.min.x, bounds.max.x, ref near, ref far) &&
                    Slab(ray.origin.y, ray.direction.y, bounds.min.y, bounds.max.y, ref near, ref far) &&
                    Slab(ray.origin.z, ray.direction.z, bounds.min.z, bounds.max.z, ref near, ref far))
                {
                    nearest = near;
                    hitInfo.point = ray.origin + ray.direction * near;
                    hit = true;
                }
            }
            return hit;
        }

        static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            if (direction == 0)
            {
                return origin >= min && origin <= max;
            }
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }

        // Moves each body under gravity and reports new touches between its box and the others.
        internal static void Step()
        {
            // One step per frame with the frame's deltaTime and no collision response: bodies pass
            // through what they touch, and only OnCollisionEnter is sent. Unity steps at a fixed
            // timestep, resolves contacts, and also sends Stay and Exit.
            foreach (Rigidbody body in Active<Rigidbody>())
            {
                body.velocity += gravity * Time.deltaTime;
                body.transform.position += body.velocity * Time.deltaTime;
                BoxCollider own = body.GetComponent<BoxCollider>();
                if (own == null)
                {
                    continue;
                }
                foreach (BoxCollider other in Active<BoxCollider>().Where(c => c != own))
                {
                    if (!own.bounds.Intersects(other.bounds))
                    {
                        body.contacts.Remove(other);
                    }
                    else if (body.contacts.Add(other))
                    {
                        PlayerLoop.Send(body.gameObject, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
                        PlayerLoop.Send(other.gameObject, "OnCollisionEnter", new Collision { gameObject = body.gameObject });
                    }
                }
            }
        }
    }

    // The host's side of the engine: one scene at a time, run frame by frame.
    internal static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Object> doomed = new List<Object>();
        static readonly List<Action> later = new List<Action>();

        internal static void Reset(string prefsFile)
        {
            objects.Clear();
            invokes.Clear();
            doomed.Clear();
            later.Clear();
            Resources.assets.Clear();
            Time.time = 0;
            Time.deltaTime = 1f / 60;
            Application.quit = false;
            Application.online = null;
            Input.mouseHeld = Input.mouseReleased = false;
            Input.keyPressed = null;
            PlayerPrefs.Open(prefsFile);
        }

        // Work an outside SDK finishes at the start of the next frame.
        internal static void Later(Action action) => later.Add(action);

        static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> from) =>
            from.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        internal static void Send(GameObject target, string message, params object[] args)
        {
            foreach (MonoBehaviour behaviour in Behaviours(new[] { target }))
            {
                behaviour.Send(message, args);
            }
        }

        internal static void SetFocus(bool focus)
        {
            foreach (MonoBehaviour behaviour in Behaviours(objects))
            {
                behaviour.Send("OnApplicationFocus", focus);
            }
        }

        // One frame: due SDK work, Start, focus at the first frame, physics, the host's input events,
        // Update, due Invokes, then the frame's destructions.
        internal static void Frame(Action input = null)
        {
            bool first = Time.time == 0;
            Time.time += Time.deltaTime;
            List<Action> due = new List<Action>(later);
            later.Clear();
            due.ForEach(action => action());
            foreach (MonoBehaviour behaviour in Behaviours(objects).Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            if (first)
            {
                SetFocus(true);
            }
            Physics.Step();
            input?.Invoke();
            foreach (MonoBehaviour behaviour in Behaviours(objects))
            {
                behaviour.Send("Update");
            }
            foreach (var invoke in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(invoke);
                if (!invoke.target.destroyed)
                {
                    invoke.target.Send(invoke.method);
                }
            }
            Input.mouseReleased = false;
            Input.keyPressed = null;
            foreach (Object obj in doomed.ToList())
            {
                Remove(obj);
            }
            doomed.Clear();
        }

        static void Remove(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                return;
            }
            GameObject gameObject = (GameObject)obj;
            // Child objects stay alive and keep running. Unity destroys them with the parent and
            // sends OnDisable before OnDestroy.
            objects.Remove(gameObject);
            foreach (Component part in gameObject.components)
            {
                part.destroyed = true;
                (part as MonoBehaviour)?.Send("OnDestroy");
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SocialPlatforms
{
}
