// A plain stand-in for the Unity engine (not Unity): game objects, components, behaviours and the
// transform hierarchy, as far as the game's scripts and a host use them.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        public virtual string name { get => _name; set => _name = value; }

        /// <summary>
        /// A destroyed object still tests true here; in Unity a destroyed object compares equal to
        /// null and tests false.
        /// </summary>
        public static implicit operator bool(Object o) => o != null;

        public static void Destroy(Object obj, float t = 0)
        {
            // Destroying a component removes its whole object here, children included; Unity's
            // Destroy on a component removes only that component.
            var go = obj as GameObject ?? ((Component)obj).gameObject;
            Engine.Later(t, () => Engine.Remove(go));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() where T : class => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string method, float time) => InvokeRepeating(method, time, 0);

        public void InvokeRepeating(string method, float time, float repeatRate) =>
            Engine.timers.Add(new Engine.Timer { owner = this, due = Engine.time + time, repeat = repeatRate, act = () => Call(method) });

        public void CancelInvoke() => Engine.timers.RemoveAll(t => t.owner == this);

        public void StartCoroutine(IEnumerator routine) => Engine.Step(routine);

        public static void print(object message) => Console.WriteLine(message);

        // Calls a method of the script by name, private or not, with the argument when it takes one.
        internal void Call(string method, object arg = null)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class SphereCollider : Collider { }

    public class CharacterController : Collider
    {
        public bool isGrounded;

        // The ground is the plane y = 0: nothing goes below it.
        public void Move(Vector3 motion)
        {
            var p = transform.position + motion;
            isGrounded = p.y <= 0;
            if (isGrounded) p.y = 0;
            transform.position = p;
        }
    }

    public class Camera : Behaviour { }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal bool activeSelf = true, destroyed;
        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        // The object itself first, then its descendants.
        public T[] GetComponentsInChildren<T>() where T : class =>
            components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            // Adding a script here calls only OnEnable; Unity calls Awake before it.
            if (c is MonoBehaviour b && activeInHierarchy) b.Call("OnEnable");
            return c;
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Notify(value ? "OnEnable" : "OnDisable");
        }

        void Notify(string message)
        {
            foreach (var b in components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList()) b.Call(message);
            foreach (var c in transform.children.Where(c => c.gameObject.activeSelf).ToList()) c.gameObject.Notify(message);
        }

        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            // A message that no script takes is dropped silently here; Unity's default options log
            // an error for it.
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, value);
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Transform : Component, IEnumerable
    {
        Transform _parent;
        internal readonly List<Transform> children = new();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => _parent;
            // Setting the parent keeps localPosition here, so the world position moves; Unity's
            // parent setter keeps the world position instead.
            set { _parent?.children.Remove(this); _parent = value; value?.children.Add(this); }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }
}
