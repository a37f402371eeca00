// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (invokes, coroutines, messages).
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GO;
        internal bool m_Awoken, m_Started;

        /// <summary>
        /// After this component is destroyed this still returns its game object, unlike Unity,
        /// which throws a MissingReferenceException when a destroyed component is used.
        /// </summary>
        public GameObject gameObject => m_GO;
        public Transform transform => m_GO?.transform;
        public override string name { get => m_GO != null ? m_GO.name : base.name; set { if (m_GO != null) m_GO.name = value; else base.name = value; } }
        public string tag { get => m_GO.tag; set => m_GO.tag = value; }
        public bool CompareTag(string tag) => m_GO.CompareTag(tag);

        public T GetComponent<T>() => m_GO.GetComponent<T>();
        public Component GetComponent(Type type) => m_GO.GetComponent(type);
        public T[] GetComponents<T>() => m_GO.GetComponents<T>();
        public T GetComponentInChildren<T>() => m_GO.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => m_GO.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GO.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => m_GO.GetComponentInParent<T>();

        public void SendMessage(string methodName) => m_GO.SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => m_GO.SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => m_GO.SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => m_GO.SendMessage(methodName, value, options);

        public Animation animation => m_GO.animation;
        public Collider collider => m_GO.collider;
        public Rigidbody rigidbody => m_GO.rigidbody;
        public Renderer renderer => m_GO.renderer;
        public Camera camera => m_GO.camera;
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        // Turning a behaviour on or off in a live object runs OnEnable / OnDisable.
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (m_GO == null || !m_Awoken || !Engine.IsLive(m_GO)) return;
                Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => m_Enabled && m_GO != null && Engine.IsLive(m_GO);
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Engine.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
        public bool IsInvoking() => Engine.IsInvoking(this, null);
        public bool IsInvoking(string methodName) => Engine.IsInvoking(this, methodName);

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.FindMethod(GetType(), methodName, value);
            if (m == null) { Debug.LogError($"Coroutine '{methodName}' couldn't be started!"); return null; }
            var args = m.GetParameters().Length == 0 ? null : new[] { value };
            return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, args), methodName);
        }
        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(this, c => c.m_Routine == routine);
        public void StopCoroutine(Coroutine routine) => Engine.StopCoroutines(this, c => c == routine);
        public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, c => c.m_MethodName == methodName);
        public void StopAllCoroutines() => Engine.StopCoroutines(this, c => true);

        public static void print(object message) => Debug.Log(message);
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
