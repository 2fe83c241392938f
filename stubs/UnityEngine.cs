// Stand-in for the Unity engine (UnityEngine), not Unity's code: the object tree and its components,
// the player loop (Awake, Start, Update and coroutines, in simulated game time) and the few engine
// services that the game's scripts call. Written from those calls; nothing is drawn or played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class GameObject
    {
        /// <summary>Every object of the loaded scene, in the order they were made.</summary>
        public static readonly List<GameObject> all = new List<GameObject>();
        readonly List<Component> components = new List<Component>();
        bool active = true;
        public string name;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Awake runs at once on an active object, else when the object is first activated.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.behaviours.Add(behaviour);
                Engine.Wake();
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Active objects only: this one first, then its children.</summary>
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found != null) break;
                found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public void SetActive(bool value)
        {
            active = value;
            Engine.Wake();
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name) => all.FirstOrDefault(found => found.name == name && found.activeInHierarchy);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        /// <summary>The angles, in degrees, that Rotate has turned it to.</summary>
        public Vector3 eulerAngles;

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

        public void Rotate(Vector3 eulers) => eulerAngles = new Vector3(eulerAngles.x + eulers.x, eulerAngles.y + eulers.y, eulerAngles.z + eulers.z);
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        /// <summary>Runs to the first yield now; a WaitForSeconds resumes it once that much game time has passed.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);

        internal void Call(string message)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (method != null) ((Action)Delegate.CreateDelegate(typeof(Action), this, method))();
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    /// Stand-in only: the engine's player loop, run by the program that hosts the scenes. A frame
    /// advances game time by Time.deltaTime, starts new behaviours, answers the decisions asked for
    /// since the last frame, resumes coroutines that are due, updates the active behaviours and then
    /// swaps scenes if one was loaded.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Action> nextFrame = new List<Action>();
        static readonly List<(IEnumerator routine, float resumeAt)> coroutines = new List<(IEnumerator, float)>();

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in behaviours.ToList())
            {
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            List<Action> asked = nextFrame;
            nextFrame = new List<Action>();
            asked.ForEach(answer => answer());
            foreach (var due in coroutines.Where(waiting => waiting.resumeAt <= Time.time).ToList())
            {
                coroutines.Remove(due);
                Resume(due.routine);
            }
            foreach (MonoBehaviour behaviour in behaviours.ToList())
            {
                if (behaviour.gameObject.activeInHierarchy) behaviour.Call("Update");
            }
            Input.keysDown.Clear();
            SceneManagement.SceneManager.SwapIfLoaded();
        }

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext()) coroutines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        internal static void Wake()
        {
            foreach (MonoBehaviour behaviour in behaviours.ToList())
            {
                if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.awoken = true;
                    behaviour.Call("Awake");
                }
            }
        }

        /// <summary>The old scene's objects, behaviours, coroutines and decisions are gone.</summary>
        internal static void Clear()
        {
            GameObject.all.Clear();
            behaviours.Clear();
            coroutines.Clear();
            nextFrame.Clear();
        }
    }

    public static class Time
    {
        public static float deltaTime => 1f / 32;
        public static float time { get; internal set; }
    }

    public enum KeyCode { Alpha3 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        /// <summary>Stand-in only: the key is down during the next frame.</summary>
        public static void PressKey(KeyCode key) => keysDown.Add(key);
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        public static void InitState(int seed) => generator = new System.Random(seed);
        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        /// <summary>To standard error, the player log.</summary>
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>Stand-in only: set by Quit, for the host to end the program.</summary>
        public static bool quitRequested { get; private set; }
        public static void Quit() => quitRequested = true;
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
        public static Color black => new Color(0, 0, 0, 1);
    }

    public class AudioSource : Component
    {
        public bool mute;
    }

    public class AudioClip { }
}
