// Stand-in for Unity's Transform and RectTransform (not Unity itself): hierarchy and local/world pose through the parent chain.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_parent;
        internal List<Transform> children = new List<Transform>();
        internal Vector3 lp;
        internal Quaternion lr = Quaternion.identity;
        internal Vector3 ls = Vector3.one;

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
        public Vector3 position
        {
            get => m_parent is null ? lp : m_parent.TransformPoint(lp);
            set => lp = m_parent is null ? value : m_parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => m_parent is null ? lr : m_parent.rotation * lr;
            set => lr = m_parent is null ? value : Quaternion.Inverse(m_parent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => m_parent is null ? ls : Mul(m_parent.lossyScale, ls);
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value, Vector3.up); }
        public Vector3 right => rotation * Vector3.right;

        /// <summary>
        /// Internal here, though public in Unity, so game code cannot call it.
        /// </summary>
        internal Vector3 TransformPoint(Vector3 p)
        {
            var v = lp + lr * Mul(ls, p);
            return m_parent is null ? v : m_parent.TransformPoint(v);
        }
        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            if (m_parent is not null) p = m_parent.InverseTransformPoint(p);
            var v = Quaternion.Inverse(lr) * (p - lp);
            return Div(v, ls);
        }
        static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        // Per axis; a zero scale gives 0.
        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

        public Transform parent { get => m_parent; set => SetParent(value, true); }
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (ReferenceEquals(p, m_parent)) return;
            for (var x = p; x is not null; x = x.m_parent)
                if (ReferenceEquals(x, this)) { Debug.LogError("Cannot make a transform a child of itself or of its own children."); return; }
            var wp = position; var wr = rotation; var ws = lossyScale;
            m_parent?.children.Remove(this);
            m_parent = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                ls = p is null ? ws : Div(ws, p.lossyScale);
            }
            EngineHost.Refresh(gameObject);
        }

        public Transform root { get { var t = this; while (t.m_parent is not null) t = t.m_parent; return t; } }
        public int childCount => children.Count;
        /// <summary>
        /// An out-of-range index throws the list's ArgumentOutOfRangeException here, where Unity
        /// throws a UnityException.
        /// </summary>
        public Transform GetChild(int index) => children[index];
        public Transform Find(string name)
        {
            var t = this;
            foreach (var part in name.Split('/'))
                if ((t = t.children.Find(c => c.name == part)) is null) return null;
            return t;
        }
        public Transform FindChild(string name) => Find(name);
        public void SetAsFirstSibling() => SetSibling(0);
        public void SetAsLastSibling() => SetSibling(int.MaxValue);
        void SetSibling(int index)
        {
            // On a root transform this does nothing, while Unity reorders the root within the
            // scene.
            if (m_parent is null) return;
            m_parent.children.Remove(this);
            m_parent.children.Insert(Math.Min(index, m_parent.children.Count), this);
        }

        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
        public void Rotate(Vector3 eulers) => lr = lr * Quaternion.Euler(eulers);
        public void LookAt(Vector3 worldPosition)
        {
            var d = worldPosition - position;
            if (d.x != 0 || d.y != 0 || d.z != 0) rotation = Quaternion.LookRotation(d, Vector3.up);
        }

        internal void TakeOver(Transform old)
        {
            lp = old.lp; lr = old.lr; ls = old.ls; children = old.children; m_parent = old.m_parent;
            foreach (var c in children) c.m_parent = this;
            if (m_parent is not null) m_parent.children[m_parent.children.IndexOf(old)] = this;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchoredPosition
        {
            // Reads the local x and y; Unity measures anchoredPosition from the anchors, which
            // agrees only when they sit at the parent's pivot.
            get => new Vector2(lp.x, lp.y);
            set => lp = new Vector3(value.x, value.y, lp.z);
        }
    }
}
