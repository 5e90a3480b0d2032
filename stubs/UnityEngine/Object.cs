// Stand-in for the Unity engine: objects, GameObjects, components and the MonoBehaviour messages.
// Nothing here is Unity's own code; it holds only what the scripts in src/ call (see ENGINE.md).
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool Alive(Object o) => !(o is null) && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!Alive(a) && !Alive(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();
        internal Object Copy() => (Object)MemberwiseClone();

        public static GameObject Instantiate(GameObject original) => Host.Clone(original, null);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Host.Clone(original, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            if (obj) Host.doomed.Add(obj);
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => Host.Active<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.scene.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// No OnEnable or OnDisable is sent here, unlike in Unity.
        /// </summary>
        public void SetActive(bool value) => active = value;
        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake waits for the next Host.Frame, whereas Unity calls it inside AddComponent on
            // an active object.
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() where T : Component =>
            GetComponent<T>() ?? transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => !(c is null));

        /// <summary>
        /// A method that no component has is passed over silently, whereas Unity's default logs an
        /// error.
        /// </summary>
        public void SendMessage(string method) => Message(method);

        internal void Message(string method, Collider2D other = null)
        {
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList()) mb.Call(method, other);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Host.scene.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
        public void SendMessage(string method) => gameObject.SendMessage(method);
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                bool was = on;
                on = value;
                // Disabling sends no OnDisable, unlike in Unity.
                if (value && !was) Enabled();
            }
        }

        internal virtual void Enabled() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override void Enabled()
        {
            if (awoken && gameObject.activeInHierarchy) Call("OnEnable");
        }

        // Calls a message method (private ones too) by name, as the engine does; other is the
        // collider handed to the trigger messages.
        internal void Call(string method, Collider2D other = null)
        {
            Type[] types = other is null ? Type.EmptyTypes : new[] { typeof(Collider2D) };
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, types);
                if (m != null)
                {
                    m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, other is null ? null : new object[] { other }, null);
                    return;
                }
            }
        }

        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Time.now + time));
        public void CancelInvoke() => Host.invokes.RemoveAll(i => i.mb == this);
        public bool IsInvoking(string methodName) => Host.invokes.Exists(i => i.mb == this && i.method == methodName);
        public void StartCoroutine(IEnumerator routine) => Host.StartRoutine(this, routine);
        public void StopAllCoroutines() => Host.StopRoutines(this);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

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

        Vector3 Scale => parent == null ? localScale : Mul(parent.Scale, localScale);
        static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Mul(localPosition, parent.Scale);
            set
            {
                if (parent == null) { localPosition = value; return; }
                Vector3 s = parent.Scale, d = value - parent.position;
                // The parent's rotation is ignored, whereas Unity's Transform uses it.
                localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            }
        }

        public Vector3 right => new Vector3(MathF.Cos(rotation.z * Mathf.Deg2Rad), MathF.Sin(rotation.z * Mathf.Deg2Rad), 0);
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// The move is made in world space, whereas Unity's Translate defaults to the object's own
        /// space.
        /// </summary>
        public void Translate(Vector3 translation) => position += translation;
    }
}
