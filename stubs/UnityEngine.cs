// A plain stand-in for the Unity engine, which is not rebuilt and which no registry serves: only the
// members that the scripts of src/ use, and the host side (PlayerLoop) that the start and the tests
// need to hold a scene and run its frames. Positions are translation only: a parent's scale and
// rotation do not carry to its children. Animation, Animator, AudioSource and ParticleSystem only
// keep the state that their members show; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static float Range(float min, float max)
        {
            // NextDouble stays below 1, so max is never returned here, while Unity's float Range
            // includes max.
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame in this stub advances exactly 0.02 seconds, so wait and Invoke delays come
        /// out the same on each run, unlike Unity, whose deltaTime is the measured length of the
        /// last frame.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        public static float time { get; internal set; }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class HideInInspector : Attribute { }

    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || (!a && !b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return original.Copy(parent);
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            PlayerLoop.destroys.Add(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in PlayerLoop.objects)
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component component in go.components)
                    {
                        if (component is T found)
                        {
                            return found;
                        }
                    }
                }
            }
            return null;
        }

        // Calls the method of that name, private too: the one taking value when it fits, else the one
        // taking nothing.
        internal static void Call(object target, string methodName, object value)
        {
            MethodInfo chosen = null;
            foreach (MethodInfo method in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (method.Name != methodName)
                {
                    continue;
                }
                ParameterInfo[] parameters = method.GetParameters();
                if (value != null && parameters.Length == 1 && parameters[0].ParameterType.IsInstanceOfType(value))
                {
                    method.Invoke(target, new[] { value });
                    return;
                }
                if (parameters.Length == 0)
                {
                    chosen = method;
                }
            }
            chosen?.Invoke(target, null);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            PlayerLoop.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            // Only the flag changes in this stub: no OnEnable or OnDisable is called, unlike
            // Unity, which sends them when activation changes.
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // Awake runs as the component is added.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour)
            {
                // Awake runs here even on an inactive object, unlike Unity, which holds it back
                // until the object first becomes active.
                Call(component, "Awake", null);
            }
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                // A message no script takes does nothing here, while Unity's SendMessage by
                // default logs an error for it.
                Call(behaviour, methodName, value);
            }
        }

        // A copy with its components and children, keeping its local position under the new parent.
        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name + "(Clone)");
            copy.tag = tag;
            copy.activeSelf = activeSelf;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.localEulerAngles = transform.localEulerAngles;
            foreach (Component component in components.Skip(1))
            {
                copy.Attach(component.Copy());
            }
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.Copy(copy.transform).name = transform.GetChild(i).name;
            }
            return copy;
        }

        internal void Remove()
        {
            destroyed = true;
            PlayerLoop.objects.Remove(this);
            transform.parent?.children.Remove(transform);
            foreach (Component component in components)
            {
                component.destroyed = true;
            }
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Remove();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Copy()
        {
            // A shallow copy: a field that points into the original's hierarchy keeps pointing
            // there, unlike Unity's Instantiate, which remaps such references to the new copies.
            return (Component)MemberwiseClone();
        }
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles;

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        // Keeps the world position.
        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public int childCount { get { return children.Count; } }

        public void SetParent(Transform value, bool worldPositionStays)
        {
            Vector3 world = position;
            _parent?.children.Remove(this);
            _parent = value;
            _parent?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetSiblingIndex(int index)
        {
            if (_parent != null)
            {
                _parent.children.Remove(this);
                _parent.children.Insert(Math.Min(index, _parent.children.Count), this);
            }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localEulerAngles = localEulerAngles + new Vector3(xAngle, yAngle, zAngle);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        public void Invoke(string methodName, float time)
        {
            PlayerLoop.invokes.Add(new PlayerLoop.Invocation { behaviour = this, methodName = methodName, due = Time.time + time });
        }

        public void CancelInvoke(string methodName)
        {
            PlayerLoop.invokes.RemoveAll(i => i.behaviour == this && i.methodName == methodName);
        }

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.started = false;
            return copy;
        }
    }

    public class Sprite : Object
    {
        public Vector2 size;
    }

    public class AudioClip : Object { }

    public class AnimationClip : Object { }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

        public AnimationClip clip;
        public bool isPlaying { get; private set; }

        public void AddClip(AnimationClip clip, string newName)
        {
            clip.name = newName;
            clips[newName] = clip;
        }

        public AnimationClip GetClip(string name)
        {
            return clips.TryGetValue(name, out AnimationClip found) ? found : null;
        }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D { }

    public class Collision2D
    {
        public GameObject gameObject { get; }

        public Collision2D(GameObject other)
        {
            gameObject = other;
        }
    }

    /// <summary>
    /// The host's side of the engine: the live objects of the scene and the frame loop.
    /// </summary>
    public static class PlayerLoop
    {
        internal class Invocation
        {
            public MonoBehaviour behaviour;
            public string methodName;
            public float due;
        }

        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> destroys = new List<Object>();

        // Start once before the first Update, then Update, then the due Invoke calls, then the Destroys.
        public static void Step()
        {
            Time.time += Time.deltaTime;
            List<MonoBehaviour> running = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
            foreach (MonoBehaviour behaviour in running.Where(b => !b.started))
            {
                behaviour.started = true;
                Object.Call(behaviour, "Start", null);
            }
            foreach (MonoBehaviour behaviour in running.Where(b => b && b.enabled && b.gameObject.activeInHierarchy))
            {
                Object.Call(behaviour, "Update", null);
            }
            // A small margin, so that delays summed from frames of 0.02 s fall due on time.
            List<Invocation> due = invokes.Where(i => i.due <= Time.time + 0.001f).OrderBy(i => i.due).ToList();
            invokes.RemoveAll(due.Contains);
            foreach (Invocation invocation in due.Where(i => i.behaviour))
            {
                Object.Call(invocation.behaviour, invocation.methodName, null);
            }
            foreach (Object obj in destroys.ToList())
            {
                if (obj is GameObject go)
                {
                    go.Remove();
                }
                else if (obj is Component component && component.gameObject.components.Remove(component))
                {
                    component.destroyed = true;
                }
            }
            destroys.Clear();
        }

        public static void Run(float seconds)
        {
            for (int frame = (int)Math.Round(seconds / Time.deltaTime); frame > 0; frame--)
            {
                Step();
            }
        }

        // Empties the scene: its objects are destroyed at once.
        internal static void Clear()
        {
            foreach (GameObject go in objects.ToList())
            {
                go.Remove();
            }
            invokes.Clear();
            destroys.Clear();
            Time.time = 0;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float alphaHitTestMinimumThreshold;
        public Vector2 size;

        public void SetNativeSize()
        {
            if (sprite != null)
            {
                size = sprite.size;
            }
        }
    }

    public class Button : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Scene active = new Scene { name = "Untitled" };

        public static Scene GetActiveScene()
        {
            return active;
        }

        // As in the engine, loading a scene empties the one before.
        public static void LoadScene(string sceneName)
        {
            // The stub empties the scene at once, while Unity finishes loading a scene in the next
            // frame.
            PlayerLoop.Clear();
            active.name = sceneName;
        }
    }
}
