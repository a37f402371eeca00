// Stand-in for the Unity engine: Object (null semantics of destroyed objects, Destroy, Instantiate).
using System;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        internal int m_Id = System.Threading.Interlocked.Increment(ref s_NextId);
        internal bool m_Destroyed;
        string m_Name = "";

        public virtual string name { get => m_Name; set => m_Name = value; }
        public int GetInstanceID() => m_Id;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = x is null, yNull = y is null;
            if (xNull && yNull) return true;
            if (yNull) return x.m_Destroyed;
            if (xNull) return y.m_Destroyed;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && m_Destroyed;
        public override int GetHashCode() => m_Id;
        public override string ToString() => m_Destroyed ? "null" : $"{name} ({GetType().FullName})";

        internal Object ShallowCopy() { var o = (Object)MemberwiseClone(); o.m_Id = System.Threading.Interlocked.Increment(ref s_NextId); return o; }

        // Takes effect at the end of the frame (or after t seconds of game time).
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) { if (!(obj is null)) Engine.QueueDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (!(obj is null)) Engine.DestroyNow(obj); }
        /// <summary>
        /// Empty in this stub; Unity keeps the target's root object from being destroyed when a new
        /// scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Instantiate(original, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Instantiate(original, null, null);
    }
}
