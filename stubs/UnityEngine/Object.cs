// Stand-in for Unity's Object (not Unity itself): name, Instantiate, Destroy, DontDestroyOnLoad, FindObject(s)OfType and Unity's null rule.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string m_name = "";
        internal bool destroyed;

        public string name
        {
            get => this is Component c && c.gameObject is not null ? c.gameObject.name : m_name;
            set { if (this is Component c && c.gameObject is not null) c.gameObject.name = value; else m_name = value; }
        }

        public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";

        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static Object Instantiate(Object original) => Clone(original, null, default);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);

        public static void Destroy(Object obj, float t = 0f) { if (!IsNull(obj)) EngineHost.QueueDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) EngineHost.DestroyNow(obj, false); }
        public static void DontDestroyOnLoad(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.gameObject;
            if (g is not null) g.transform.root.gameObject.keep = true;
        }

        public static Object FindObjectOfType(Type type) => EngineHost.LiveOfType(type).FirstOrDefault();
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static T[] FindObjectsOfType<T>() where T : Object => EngineHost.LiveOfType(typeof(T)).Cast<T>().ToArray();

        static Object Clone(Object original, Vector3? position, Quaternion rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            // The game only instantiates GameObjects.
            var src = original as GameObject ?? throw new NotSupportedException("Only GameObjects are instantiated here.");
            EngineHost.Hold();
            try
            {
                var root = CloneTree(src, map).transform;
                root.gameObject.name = src.name + "(Clone)";
                var cloner = new Cloner(map);
                foreach (var kv in map.ToArray())
                    if (kv.Key is Component c) cloner.Copy(c, kv.Value, c is Transform ? typeof(Transform) : typeof(Component));
                root.position = position ?? src.transform.position;
                root.rotation = position != null ? rotation : src.transform.rotation;
            }
            finally { EngineHost.Release(); }
            return map[original];
        }

        static GameObject CloneTree(GameObject g, Dictionary<Object, Object> map)
        {
            var c = new GameObject(g.name) { tag = g.tag, active = g.active };
            map[g] = c;
            foreach (var comp in g.components)
            {
                var cc = c.Attach(comp.GetType());
                map[comp] = cc;
                if (comp is Transform a) { var b = (Transform)cc; b.lp = a.lp; b.lr = a.lr; b.ls = a.ls; }
            }
            foreach (var ch in g.transform.children) CloneTree(ch.gameObject, map).transform.SetParent(c.transform, false);
            return c;
        }

        sealed class Cloner
        {
            readonly Dictionary<Object, Object> map;
            readonly Dictionary<object, object> memo = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            public Cloner(Dictionary<Object, Object> map) { this.map = map; }

            public void Copy(object from, object to, Type stop)
            {
                // Copies every instance field not marked NonSerialized, private ones included;
                // Unity copies only serialized fields (public or SerializeField), leaving other
                // private fields at their initial values.
                for (var t = from.GetType(); t != null && t != stop; t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(to, Remap(f.GetValue(from)));
            }

            object Remap(object v)
            {
                if (v is null) return null;
                if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
                // Unity does not serialize plain C# delegates, whereas here a delegate bound to a
                // cloned object is rebound to its copy.
                if (v is Delegate d && d.Target is Object to && map.TryGetValue(to, out var tm)) return Delegate.CreateDelegate(d.GetType(), tm, d.Method);
                if (v is Array a && a.Rank == 1)
                {
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i)), i);
                    return na;
                }
                var t = v.GetType();
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                {
                    var l = (IList)Activator.CreateInstance(t);
                    foreach (var e in (IList)v) l.Add(Remap(e));
                    return l;
                }
                if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !(v is Delegate))
                {
                    // Shared instances stay shared in the clone through the memo; Unity serializes
                    // plain Serializable classes inline, giving each field its own copy.
                    if (memo.TryGetValue(v, out var done)) return done;
                    var n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                        ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                    memo[v] = n;
                    Copy(v, n, typeof(object));
                    return n;
                }
                return v;
            }
        }
    }
}
