// Stand-in for Unity's GameObject (not Unity itself): components, tag, activation, Find and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, hidden, asset, keep;
        public string tag = "Untagged";

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            EngineHost.Register(this);
            Attach(typeof(Transform));
        }

        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => Live;
        internal bool Live => active && !hidden && !asset && !destroyed && (transform.m_parent is null || transform.m_parent.gameObject.Live);
        bool ChainActive => active && (transform.m_parent is null || transform.m_parent.gameObject.ChainActive);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            EngineHost.Refresh(this);
        }

        public static GameObject Find(string name)
        {
            var parts = name.TrimStart('/').Split('/', 2);
            foreach (var g in EngineHost.LiveObjects())
            {
                if (g.name != parts[0] || (name.StartsWith("/") && g.transform.m_parent is not null)) continue;
                if (parts.Length == 1) return g;
                var t = g.transform.Find(parts[1]);
                if (t is not null && t.gameObject.Live) return t.gameObject;
            }
            return null;
        }
        /// <summary>
        /// Any tag string gives an array here, empty if nothing matches, unlike Unity, which throws
        /// for a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => EngineHost.LiveObjects().Where(g => g.tag == tag).ToArray();

        /// <summary>
        /// Components flagged destroyed are still returned here, while Unity stops returning a
        /// component once its destruction has run.
        /// </summary>
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t is not null; t = t.m_parent)
                if (t.gameObject.ChainActive && t.gameObject.GetComponent<T>() is T c) return c;
            return default;
        }

        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !ChainActive) yield break;
            yield return this;
            foreach (var ch in transform.children.ToArray())
                foreach (var g in ch.gameObject.Tree(includeInactive)) yield return g;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (var a in type.GetCustomAttributes(typeof(RequireComponent), true).Cast<RequireComponent>())
                if (a.m_Type0 != null && !components.Any(a.m_Type0.IsInstanceOfType)) AddComponent(a.m_Type0);
            return Attach(type);
        }

        internal Component Attach(Type type)
        {
            if (transform is not null && typeof(Transform).IsAssignableFrom(type))
            {
                if (type.IsInstanceOfType(transform)) return transform;
                var nt = (Transform)Activator.CreateInstance(type, true);
                nt.gameObject = this;
                nt.TakeOver(transform);
                transform.destroyed = true;
                components[0] = transform = nt;
                return nt;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (transform is null) transform = (Transform)c;
            EngineHost.RefreshComponent(c);
            return c;
        }

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            Deliver(new[] { this }, methodName, value, options);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => Deliver(Tree(false).ToArray(), methodName, null, options);

        static void Deliver(IEnumerable<GameObject> targets, string method, object value, SendMessageOptions options)
        {
            bool any = false;
            foreach (var g in targets)
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour && !c.destroyed) any |= EngineHost.Send(c, method, value);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
        }
    }
}
