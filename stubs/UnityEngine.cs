// A stand-in for the Unity engine, which can't run here: only the members that the scripts in src/
// call, typed as in Unity's API, plus the engine's plain part (the loaded scene's objects,
// Awake/Start/Update, coroutines, scene loading by name, the player's input) on simulated time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public class Component
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Runs at once to its first yield, as in Unity.
            Coroutine coroutine = new Coroutine { routine = routine };
            Engine.coroutines.Add(coroutine);
            Engine.Step(coroutine);
            return coroutine;
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal float wait;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        List<Transform> children = new List<Transform>();

        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform parent)
        {
            if (this.parent != null) this.parent.children.Remove(this);
            this.parent = parent;
            parent.children.Add(this);
        }
    }

    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        // A new object joins the scene being built or played.
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        // Calls the method of that name on each script of this object.
        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>()) Engine.Call(script, methodName);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
        }
    }

    public static class Time
    {
        // One simulated frame; 1/64 s keeps sums of frames exact.
        public static float deltaTime = 1f / 64f;
        public static float timeScale = 1f;
        public static float time;
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) { return generator.Next(minInclusive, maxExclusive); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
    }

    public enum RuntimePlatform { Android }

    public static class Application
    {
        // The stand-in plays the phone build that the scripts were written for.
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
    }

    public static class Handheld
    {
        public static void Vibrate() { Console.WriteLine("(the phone vibrates)"); }
    }

    public class AudioClip
    {
        public string name;
        public float length;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        float end = -1f;

        public bool isPlaying { get { return Time.time < end; } }

        public void Play()
        {
            end = Time.time + clip.length;
            Console.WriteLine("(the phone plays the sound " + clip.name + ")");
        }
    }

    public class Animator : Component
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        // No animation is played, so no transition is ever running.
        public bool IsInTransition(int layerIndex) { return false; }

        public void SetBool(string name, bool value) { bools[name] = value; }

        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
    }

    // The engine's own part: the scenes by name, the loaded one's objects and its frames.
    public static class Engine
    {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static List<GameObject> objects = new List<GameObject>();
        public static string sceneName;
        internal static string pending;
        internal static List<Coroutine> coroutines = new List<Coroutine>();

        // Runs the frames of the given simulated seconds; nothing really waits.
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds; t += Time.deltaTime)
            {
                Settle();
                foreach (MonoBehaviour script in Scripts()) Call(script, "Update");
                foreach (Coroutine coroutine in coroutines.ToList()) Step(coroutine);
                Time.time += Time.deltaTime;
            }
            Settle();
        }

        // Between frames: swaps in a scene asked for, then wakes and starts what is new and active.
        static void Settle()
        {
            if (pending != null)
            {
                sceneName = pending;
                pending = null;
                objects = new List<GameObject>();
                coroutines.Clear();
                scenes[sceneName]();
            }
            foreach (MonoBehaviour script in Scripts()) if (!script.awoken) { script.awoken = true; Call(script, "Awake"); }
            foreach (MonoBehaviour script in Scripts()) if (!script.started) { script.started = true; Call(script, "Start"); }
        }

        // The scripts of active objects, each object checked when it is reached.
        static IEnumerable<MonoBehaviour> Scripts()
        {
            return objects.ToList().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>().ToList());
        }

        internal static void Call(object target, string method)
        {
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null) info.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal static void Step(Coroutine coroutine)
        {
            if (coroutine.wait > 0f)
            {
                coroutine.wait -= Time.deltaTime * Time.timeScale;
                if (coroutine.wait > 0f) return;
            }
            if (!coroutine.routine.MoveNext()) coroutines.Remove(coroutine);
            else coroutine.wait = coroutine.routine.Current is WaitForSeconds w ? w.seconds : 0f;
        }

        // A tap of the player's finger on an object.
        public static void Tap(GameObject target)
        {
            foreach (IPointerDownHandler handler in target.components.OfType<IPointerDownHandler>()) handler.OnPointerDown(new PointerEventData());
            foreach (IPointerUpHandler handler in target.components.OfType<IPointerUpHandler>()) handler.OnPointerUp(new PointerEventData());
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public float fillAmount;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        // The scene is replaced at the next frame.
        public static void LoadScene(string sceneName) { Engine.pending = sceneName; }

        public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadScene(sceneName); }
    }
}
