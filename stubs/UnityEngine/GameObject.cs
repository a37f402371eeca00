// Stand-in for the Unity engine: GameObject (components, active state, tags, messages).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_IsPrefab;          // root of a prefab or of a copy under construction: not in the scene
        readonly Transform m_Transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            m_Transform = new Transform { m_GO = this, m_Awoken = true };
            m_Components.Add(m_Transform);
            Engine.Register(this);
        }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var t in components) AddComponent(t);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool CompareTag(string tag) => this.tag == tag;

        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.m_GO.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed) return;
            Engine.Transition(this, () => m_ActiveSelf = value);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return m_Transform;
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && GetComponent(req) == null && !req.IsAbstract) AddComponent(req);
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GO = this;
            m_Components.Add(c);
            if (!Engine.IsEngineType(type)) { Engine.Wire(c); Engine.SceneData?.Invoke(c); }
            if (Engine.IsLive(this)) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() { foreach (var c in m_Components) if (c is T t && !c.m_Destroyed) return t; return default; }
        public Component GetComponent(Type type) { foreach (var c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c; return null; }
        public T[] GetComponents<T>() => m_Components.Where(c => !c.m_Destroyed).OfType<T>().ToArray();

        // Depth first over this object and its children; inactive objects only when asked.
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject g, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            foreach (var c in g.m_Components) if (c is T t && !c.m_Destroyed) list.Add(t);
            foreach (var ch in g.m_Transform.m_Children.ToArray()) Collect(ch.m_GO, includeInactive, list);
        }
        public T GetComponentInChildren<T>() { var a = GetComponentsInChildren<T>(false); return a.Length > 0 ? a[0] : default; }
        /// <summary>
        /// The walk goes up through inactive parents and returns components on inactive objects
        /// too, where Unity's GetComponentInParent returns only components on active game objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = m_Transform; t != null; t = t.m_Parent)
            {
                var c = t.m_GO.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        // Calls the named method on every component of this object that has one (any visibility).
        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (var c in m_Components.ToArray())
            {
                if (c.m_Destroyed) continue;
                var m = Engine.FindMethod(c.GetType(), methodName, value);
                if (m == null || m.GetParameters().Length > 1) continue;
                received = true;
                Engine.Invoke(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError($"SendMessage {methodName} has no receiver!");
        }

        public Animation animation => GetComponent<Animation>();
        public Collider collider => GetComponent<Collider>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Renderer renderer => GetComponent<Renderer>();
        public Camera camera => GetComponent<Camera>();

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        /// <summary>
        /// A tag that no object carries gives an empty array here, and so null from
        /// FindGameObjectWithTag, where Unity throws a UnityException for a tag that is not defined
        /// in the project.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.SceneObjects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        public static GameObject Find(string name) => Engine.SceneObjects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
    }
}
