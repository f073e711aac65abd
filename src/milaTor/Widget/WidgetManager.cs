using UnityEngine;
using System.Collections.Generic;

namespace milaTor.Widget
{
    /// <summary>
    /// Shows widgets by WidgetName, each made once from the prefab path the database gives it and
    /// kept under this object; the last pushed one is on top.
    /// </summary>
    public class WidgetManager : wSingleton<WidgetManager>
    {
        public WidgetDatabase database;

        List<Widget> stack = new List<Widget>();
        Dictionary<WidgetName, Widget> made = new Dictionary<WidgetName, Widget>();

        /// <summary>
        /// The widget below is hidden unless lastActive (or the new one is a dialog), and keeps
        /// input only if lastInteractive. firstChild puts the new one behind its siblings.
        /// </summary>
        public Widget Push(WidgetName id, bool isPlayHideTween, bool lastActive, bool lastInteractive, bool firstChild, bool isPlayShowTween)
        {
            WidgetData data = database.GetDatabase().Find(d => d.Id == id);
            Widget widget;
            if (!made.TryGetValue(id, out widget))
            {
                GameObject instance = (GameObject)Instantiate(Resources.Load<GameObject>(data.perfabPath));
                instance.transform.SetParent(transform);
                instance.transform.localScale = Vector3.one;
                widget = instance.GetComponent<Widget>();
                widget.Hide(false);
                made[id] = widget;
            }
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
