using UnityEngine;
using System.Collections.Generic;

namespace milaTor.Widget
{
    /// <summary>
    /// Shows widgets by WidgetName, each made once from the prefab path the database gives it and
    /// kept under this object; the last pushed one is on top.
    /// </summary>
    public class WidgetManager : MonoBehaviour
    {
        public static WidgetManager Instance;
        public WidgetDatabase database;

        List<Widget> stack = new List<Widget>();
        Dictionary<WidgetName, Widget> made = new Dictionary<WidgetName, Widget>();

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// The widget below is hidden unless lastActive (or the new one is a dialog), and keeps
        /// input only if lastInteractive. firstChild puts the new one behind its siblings.
        /// </summary>
        public Widget Push(WidgetName id, bool isPlayHideTween, bool lastActive, bool lastInteractive, bool firstChild, bool isPlayShowTween)
        {
            WidgetData data = database == null ? null : database.GetDatabase().Find(d => d.Id == id);
            if (data == null)
            {
                Debug.LogError("No widget " + id + " in the database");
                return null;
            }
            Widget widget;
            if (!made.TryGetValue(id, out widget) || widget == null)
            {
                GameObject prefab = Resources.Load<GameObject>(data.perfabPath);
                if (prefab == null)
                {
                    Debug.LogError("No widget prefab at " + data.perfabPath);
                    return null;
                }
                GameObject instance = (GameObject)Instantiate(prefab);
                instance.transform.SetParent(transform);
                instance.transform.localScale = Vector3.one;
                widget = instance.GetComponent<Widget>();
                if (widget == null)
                    widget = instance.AddComponent<Widget>();
                widget.id = id;
                widget.Hide(false);
                made[id] = widget;
            }
            stack.RemoveAll(w => w == null);
            if (stack.Count > 0 && stack[stack.Count - 1] != widget)
            {
                Widget last = stack[stack.Count - 1];
                if (!lastActive && !data.dialogWidget)
                    last.Hide(isPlayHideTween);
                last.SetInteractive(lastInteractive);
            }
            stack.Remove(widget);
            stack.Add(widget);
            if (firstChild)
                widget.transform.SetAsFirstSibling();
            else
                widget.transform.SetAsLastSibling();
            widget.Show(isPlayShowTween);
            return widget;
        }
    }
}
