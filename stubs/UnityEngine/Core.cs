// Stand-in for the Unity engine: objects, components and the few built-in components the game
// scripts use. It is not the engine; it does only what the scripts, the start and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>Copies the object with its children into the loaded scene (see Copy).</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            // Only public fields are copied and no Awake runs, unlike Unity, which also copies
            // private serialized fields and calls Awake on the copy at once.
            var copy = Copy(original, null, map);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // Public fields are copied; those that point into the original's hierarchy point to the copy's.
            foreach (var (from, to) in map)
                if (from is Component && from is not Transform)
                    foreach (var field in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                        field.SetValue(to, Remap(field.GetValue(from), map));
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.SetParent(parent);
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var component in original.components.Where(c => c is not Transform))
                map[component] = copy.AddComponent(component.GetType());
            foreach (var child in original.transform.children)
                Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value != null && map.TryGetValue(value, out var copy)) return copy;
            if (value is not IList list) return value;
            var result = value is Array array ? (IList)array.Clone() : (IList)Activator.CreateInstance(value.GetType());
            for (int i = 0; i < list.Count; i++)
                if (value is Array) result[i] = Remap(list[i], map);
                else result.Add(Remap(list[i], map));
            return result;
        }

        /// <summary>Removes the object with its children at the end of the frame, or after t seconds of game time.</summary>
        public static void Destroy(GameObject obj, float t = 0) => Engine.Destroy(obj, t);

        /// <summary>The components of type T on the active objects of the loaded scene.</summary>
        public static T[] FindObjectsOfType<T>() => Engine.Active().SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes here; unlike Unity, no OnEnable or OnDisable message is sent.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        Vector3 world;
        /// <summary>
        /// Rotation and scale are plain fields, so unlike in Unity, children neither turn nor scale
        /// with their parent; only position changes pass down to them.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        /// <summary>World position; the children move with it.</summary>
        public Vector3 position
        {
            get => world;
            set
            {
                foreach (var child in children) child.position = child.position + (value - world);
                world = value;
            }
        }

        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - world);

        /// <summary>Parents this transform, keeping its world position.</summary>
        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>The player's log: standard error.</summary>
        public static void print(object message) => Console.Error.WriteLine(message);
    }

    /// <summary>A trigger volume: a circle on the ground plane as wide as the object's localScale.x.</summary>
    public class Collider : Component { }

    public class CharacterController : Collider
    {
        /// <summary>
        /// The motion is added as given, unlike Unity's CharacterController, which stops or slides
        /// against colliders.
        /// </summary>
        public void Move(Vector3 motion) => transform.position = transform.position + motion;
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// The frame loop never applies velocity to position, unlike Unity, whose physics moves the
        /// body by it.
        /// </summary>
        public Vector3 velocity;
    }

    public class Material
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public void SetColor(string name, Color value) => colors[name] = value;
    }

    public class Renderer : Component
    {
        Material own;
        public Material material => own ??= new Material();
    }

    public class Camera : Component
    {
        public float fieldOfView = 60;

        public static Camera main => Engine.Active().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }
}
