// Stand-in for the Unity engine's objects and its frame loop (UnityEngine is not served by any
// registry). The host program fills Engine.scenes, starts one and runs frames; the scripts see
// Unity's own members.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        // Unity tests a destroyed object as false.
        public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Unity's Instantiate also accepts a component and returns the copy's matching
            // component; this stub casts to GameObject, so any other argument throws
            // InvalidCastException.
            GameObject clone = ((GameObject)original).clone(null);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        // Done at the end of the frame; null is let be.
        public static void Destroy(Object obj)
        {
            if (obj)
            {
                Engine.toDestroy.Add(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).kept = true;
        }

        internal virtual void destroy() { destroyed = true; }

        public override string ToString() { return name; }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            add(component);
            return component;
        }

        void add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found == null)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        /// <summary>
        /// When no script defines the method nothing happens here, whereas Unity's SendMessage logs
        /// an error when there is no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.call(script, methodName, value);
            }
        }

        public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name); }

        public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(o => o.tag == tag); }

        // A copy with its components (field values copied) and children, in the scene.
        internal GameObject clone(Transform parent)
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (Component component in components.Where(c => !(c is Transform)))
            {
                Component added = (Component)Activator.CreateInstance(component.GetType());
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    // Every instance field is copied, unserialized private ones too, and
                    // references keep pointing at the original's objects; Unity copies serialized
                    // fields only and redirects references within the copied hierarchy to the
                    // copy.
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        field.SetValue(added, field.GetValue(component));
                    }
                }
                copy.add(added);
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.clone(copy.transform);
            }
            return copy;
        }

        internal override void destroy()
        {
            base.destroy();
            Engine.objects.Remove(this);
            foreach (Component component in components.ToList())
            {
                component.destroy();
            }
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.destroy();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

        internal override void destroy()
        {
            base.destroy();
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, started;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>
    /// The host's part: its scenes by name, the objects of the loaded scene and the kept ones, and
    /// the frame loop.
    /// </summary>
    public static class Engine
    {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static bool quit;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> toDestroy = new List<Object>();
        internal static string levelToLoad;
        static HashSet<Tuple<SphereCollider, SphereCollider>> touching = new HashSet<Tuple<SphereCollider, SphereCollider>>();

        /// <summary>
        /// Clears everything, kept objects too, and builds the scene, as the editor's Play button does.
        /// </summary>
        public static void start(string scene)
        {
            foreach (GameObject o in objects.ToList())
            {
                o.destroy();
            }
            Input.axes.Clear();
            Input.last.Clear();
            quit = false;
            levelToLoad = null;
            load(scene);
        }

        static void load(string scene)
        {
            Application.loadedLevelName = scene;
            scenes[scene]();
        }

        /// <summary>
        /// Takes a built object out of the scene, to serve as a prefab that the scripts instantiate.
        /// </summary>
        public static GameObject prefab(GameObject o)
        {
            objects.Remove(o);
            foreach (Transform child in o.transform.children)
            {
                prefab(child.gameObject);
            }
            return o;
        }

        public static void frame()
        {
            // New components get Awake, all of them before any Start, and Start before their first update.
            List<Behaviour> fresh;
            while ((fresh = behaviours().Where(b => !b.started).ToList()).Count > 0)
            {
                // Awake waits for the next frame here; Unity calls it as soon as the object or
                // component is created.
                foreach (Behaviour b in fresh.Where(b => !b.awoken))
                {
                    b.awoken = true;
                    guarded(b, "Awake", null);
                }
                foreach (Behaviour b in fresh)
                {
                    b.started = true;
                    // Start runs here even on a disabled script, which Unity defers until the
                    // script is enabled.
                    guarded(b, "Start", null);
                }
            }
            // One FixedUpdate per frame here; Unity runs zero or more, by its fixed timestep.
            run("FixedUpdate");
            physics();
            run("Update");
            run("LateUpdate");
            GUI.buttons.Clear();
            // Unity calls OnGUI several times a frame, once per GUI event; here it runs once.
            run("OnGUI");
            GUI.click = null;
            Input.last = new Dictionary<string, float>(Input.axes);

            foreach (Object o in toDestroy.ToList())
            {
                o.destroy();
            }
            toDestroy.Clear();
            if (levelToLoad != null)
            {
                // Children of a kept object are destroyed unless marked themselves, whereas Unity
                // keeps the whole hierarchy under a DontDestroyOnLoad root.
                foreach (GameObject o in objects.Where(o => !o.kept).ToList())
                {
                    o.destroy();
                }
                string level = levelToLoad;
                levelToLoad = null;
                load(level);
            }
        }

        public static List<GameObject> sceneObjects() { return objects.ToList(); }

        internal static IEnumerable<T> all<T>() { return objects.SelectMany(o => o.components).OfType<T>(); }

        static List<Behaviour> behaviours() { return all<Behaviour>().ToList(); }

        static void run(string method)
        {
            foreach (Behaviour b in behaviours())
            {
                if (b && b.enabled && b.started)
                {
                    guarded(b, method, null);
                }
            }
        }

        // A script's exception is logged and the frame goes on, as in Unity.
        static void guarded(Component c, string method, object arg)
        {
            try
            {
                call(c, method, arg);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
            }
        }

        // Reaches private methods too, as Unity's messages do.
        internal static void call(Component c, string method, object arg)
        {
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
            {
                object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
                m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }

        // Two spheres that start to overlap each get OnTriggerEnter with the other.
        static void physics()
        {
            // Any two overlapping spheres trigger here, without the isTrigger flag or Rigidbody
            // that Unity requires.
            List<SphereCollider> colliders = all<SphereCollider>().ToList();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    SphereCollider a = colliders[i], b = colliders[j];
                    Tuple<SphereCollider, SphereCollider> pair = Tuple.Create(a, b);
                    if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius)
                    {
                        touching.Remove(pair);
                    }
                    else if (touching.Add(pair))
                    {
                        trigger(a, b);
                        trigger(b, a);
                    }
                }
            }
        }

        static void trigger(SphereCollider self, SphereCollider other)
        {
            foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                guarded(script, "OnTriggerEnter", other);
            }
        }
    }
}
