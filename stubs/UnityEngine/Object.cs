// Stand-in for the Unity engine (not Unity itself): objects, components and scripts, with the
// lifecycle that src/ relies on. Engine.cs runs the frames.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)");
            copy.transform.position = position;
            Engine.Build(() => original.build(copy));
            return copy;
        }

        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject) Engine.objects.Remove(gameObject);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly System.Action<GameObject> build; // a prefab's components, made on Instantiate

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        // A prefab: an asset outside the scene.
        internal GameObject(string name, System.Action<GameObject> build)
        {
            this.name = name;
            this.build = build;
        }

        public Transform transform { get; }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour script) Engine.Awake(script);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    // Unity calls a script's Awake, Start, Update and FixedUpdate by name; Engine does the same.
    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }
        public void SetParent(Transform parent) => this.parent = parent;
    }
}
