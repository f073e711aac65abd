// Stand-in for Unity's UnityEngine.Events (not Unity itself): UnityAction delegates and UnityEvent listener lists.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { if (call != null) calls.Add(call); }
        // Listeners added while invoking take effect from the next Invoke, as in Unity.
        public void Invoke() { foreach (var c in calls.ToArray()) c(); }
    }
}
