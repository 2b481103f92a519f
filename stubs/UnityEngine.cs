// Stand-in for the Unity engine's scene objects: a plain replacement, not the engine. It keeps the
// scene as a list of GameObjects, calls the scripts' Awake, Start and Update, and steps coroutines.
// Only the members that the game's scripts call are here, plus the host's side (Frame).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static GameObject Instantiate(GameObject original)
        {
            // Components are copied field by field, so a reference to a child or component of the
            // original still points at the original; Unity's Instantiate redirects such references
            // to the copies.
            GameObject clone = original.Copy(null);
            clone.name = original.name + "(Clone)";
            clone.transform.position = original.transform.position;
            clone.transform.rotation = original.transform.rotation;
            clone.Wake();
            return clone;
        }

        /// <summary>
        /// The object leaves the scene at once, where Unity waits until the end of the frame, and a
        /// component passed here stays, where Unity removes it.
        /// </summary>
        public static void Destroy(Object obj)
        {
            (obj as GameObject)?.Remove();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Prepend<Object>(g).OfType<T>()).ToArray();
        }

        internal Object Clone() { return (Object)MemberwiseClone(); }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool destroyed;

        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            all.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Wake();
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>()
        {
            // Inactive children are searched too; Unity's form without includeInactive skips
            // inactive objects.
            return transform.children.Select(child => child.gameObject.GetComponentInChildren<T>())
                .Prepend(GetComponent<T>()).FirstOrDefault(found => found != null);
        }

        public static GameObject Find(string name)
        {
            return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag gives an empty array here, where Unity throws.
            return all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        // The host's side: what the scene file and the Inspector would add.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            Wake();
            return component;
        }

        // What a UI button or dropdown does: calls the method on each script, as a coroutine if it is one.
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo method = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(m => m.Name == methodName)
                    .FirstOrDefault(m => value == null ? m.GetParameters().Length == 0
                        : m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(value));
                received |= method != null;
                if (method != null)
                    Frame.Safely(() =>
                    {
                        object result = script.Call(method, value == null ? null : new[] { value });
                        if (result is IEnumerator routine)
                            script.StartCoroutine(routine);
                    });
            }
            if (!received)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            component.awoken = component.started = false;
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (field.FieldType == typeof(string) && field.GetValue(component) == null
                    && (field.IsPublic || field.IsDefined(typeof(SerializeField))))
                    field.SetValue(component, "");
            components.Add(component);
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (Component component in components)
                copy.Attach((Component)component.Clone());
            foreach (Transform child in transform.children)
                child.gameObject.Copy(copy.transform);
            return copy;
        }

        // Awake once for each script that is now active in the hierarchy.
        internal void Wake()
        {
            if (!activeInHierarchy)
                return;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                if (!script.awoken)
                {
                    script.awoken = true;
                    Frame.Safely(() => script.Call("Awake"));
                }
            foreach (Transform child in transform.children.ToList())
                child.gameObject.Wake();
        }

        internal void Remove()
        {
            transform.SetParent(null);
            Destroyed();
        }

        void Destroyed()
        {
            destroyed = true;
            all.Remove(this);
            foreach (Transform child in transform.children)
                child.gameObject.Destroyed();
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

        internal object Call(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
            return method == null ? null : Call(method, null);
        }

        internal object Call(MethodInfo method, object[] args)
        {
            return method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Frame.Step(new Frame.Coroutine { owner = this, routine = routine });
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;

        // Setting the parent keeps the world pose, as in the engine.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 keptPosition = position;
                Quaternion keptRotation = rotation;
                SetParent(value);
                position = keptPosition;
                rotation = keptRotation;
            }
        }

        internal void SetParent(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : parent.rotation.Inverse() * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set
            {
                // The scripts write new Quaternion(0,0,0,0) for "no rotation".
                if (value.x == 0 && value.y == 0 && value.z == 0 && value.w == 0)
                    value = Quaternion.identity;
                localRotation = parent == null ? value : parent.rotation.Inverse() * value;
            }
        }

        public Vector3 up { get { return rotation * Vector3.up; } }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    // The host's side of the engine: the frame loop, and a fresh start for each run.
    public static class Frame
    {
        internal class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public float resumeAt;
        }

        static List<Coroutine> coroutines = new List<Coroutine>();

        public static void Reset(string dataPath)
        {
            GameObject.all.Clear();
            coroutines.Clear();
            Input.held.Clear();
            Time.time = Time.deltaTime = 0;
            Application.dataPath = dataPath;
            PlayerPrefs.Forget();
            Steamworks.SteamUserStats.Forget();
        }

        public static void Run(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<Coroutine> running = coroutines.ToList();
            foreach (MonoBehaviour script in Scripts())
                if (Runs(script) && !script.started)
                {
                    script.started = true;
                    Safely(() => script.Call("Start"));
                }
            foreach (MonoBehaviour script in Scripts())
                if (Runs(script) && script.started)
                    Safely(() => script.Call("Update"));
            foreach (Coroutine coroutine in running)
                if (!coroutine.owner.gameObject.activeInHierarchy)
                    coroutines.Remove(coroutine);
                else if (Time.time >= coroutine.resumeAt)
                {
                    coroutines.Remove(coroutine);
                    Step(coroutine);
                }
        }

        static List<MonoBehaviour> Scripts()
        {
            return GameObject.all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Runs(MonoBehaviour script)
        {
            return script.enabled && script.gameObject.activeInHierarchy;
        }

        // Runs the coroutine up to its next yield and keeps it while it goes on.
        internal static void Step(Coroutine coroutine)
        {
            bool goesOn = false;
            Safely(() => goesOn = coroutine.routine.MoveNext());
            if (!goesOn)
                return;
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.resumeAt = wait == null ? 0 : Time.time + wait.seconds;
            coroutines.Add(coroutine);
        }

        // As in the engine, a script's exception is logged and the game goes on.
        internal static void Safely(System.Action action)
        {
            try
            {
                action();
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
            }
        }
    }
}
