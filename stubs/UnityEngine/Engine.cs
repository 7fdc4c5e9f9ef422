// Stand-in for the Unity engine: time, input, the application and the frame loop that the host
// (the start or a test) steps. It is not the engine; it does only what the scripts, the start and
// the tests call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public enum KeyCode { Escape, Joystick1Button0, Joystick1Button1, Joystick1Button2, Joystick2Button0, Joystick2Button1, Joystick2Button2 }

    public static class Input
    {
        /// <summary>What the host holds each axis at; an axis not in it is 0.</summary>
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

        /// <summary>True only in the frame after the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static void PressKey(KeyCode key) => pressed.Add(key);

        internal static void NextFrame()
        {
            down = pressed;
            pressed = new HashSet<KeyCode>();
        }
    }

    public static class Application
    {
        public static bool quitRequested;
        public static void Quit() => quitRequested = true;
    }

    /// <summary>The host's side of the engine: the loaded scene's objects, prefabs and the frame loop.</summary>
    public static class Engine
    {
        public const float FrameTime = 1 / 50f;
        internal static readonly List<GameObject> scene = new List<GameObject>();
        static readonly Dictionary<GameObject, float> doomed = new Dictionary<GameObject, float>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static float now;

        /// <summary>Registers the next scene by build index, as the build settings do.</summary>
        public static void AddScene(string name, Action build) => SceneManager.scenes.Add((name, build));

        /// <summary>Takes the object with its children out of the scene: it is only copied.</summary>
        public static void MakePrefab(GameObject prefab) => Remove(prefab);

        internal static List<GameObject> Active() => scene.Where(g => g.activeInHierarchy).ToList();

        internal static void Destroy(GameObject obj, float t) =>
            doomed[obj] = doomed.TryGetValue(obj, out var at) ? Math.Min(at, now + t) : now + t;

        /// <summary>One frame: Start, Update, trigger messages, destruction, then a pending scene load.</summary>
        public static void Step()
        {
            Input.NextFrame();
            Time.deltaTime = FrameTime * Time.timeScale;
            now += Time.deltaTime;
            var objects = Active();
            var behaviours = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours.Where(b => !b.started && b.gameObject.activeInHierarchy))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in behaviours.Where(b => b.started && b.gameObject.activeInHierarchy))
                Send(b, "Update");
            Trigger(objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Collider>()).Where(c => c != null).ToList());
            foreach (var obj in doomed.Where(d => d.Value <= now).Select(d => d.Key).ToList())
                Remove(obj);
            if (SceneManager.pending < 0) return;
            scene.Clear();
            doomed.Clear();
            touching.Clear();
            SceneManager.loaded = SceneManager.pending;
            SceneManager.pending = -1;
            SceneManager.scenes[SceneManager.loaded].build();
        }

        /// <summary>Two colliders touch while their distance on the ground plane is under half their widths.</summary>
        static void Trigger(List<Collider> colliders)
        {
            var current = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Vector3 d = a.transform.position - b.transform.position;
                    if (MathF.Sqrt(d.x * d.x + d.z * d.z) >= (a.transform.localScale.x + b.transform.localScale.x) / 2) continue;
                    current.Add((a, b));
                    Message(a, b, touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
                }
            foreach (var (a, b) in touching.Where(p => !current.Contains(p) && colliders.Contains(p.Item1) && colliders.Contains(p.Item2)))
                Message(a, b, "OnTriggerExit");
            touching = current;
        }

        static void Message(Collider a, Collider b, string message)
        {
            foreach (var behaviour in a.gameObject.components.OfType<MonoBehaviour>()) Send(behaviour, message, b);
            foreach (var behaviour in b.gameObject.components.OfType<MonoBehaviour>()) Send(behaviour, message, a);
        }

        static void Send(MonoBehaviour behaviour, string message, params object[] args) =>
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);

        static void Remove(GameObject obj)
        {
            scene.Remove(obj);
            doomed.Remove(obj);
            foreach (var child in obj.transform.children) Remove(child.gameObject);
        }
    }
}
