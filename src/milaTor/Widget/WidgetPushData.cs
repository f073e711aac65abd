/*
 * Bundles the arguments for WidgetManager.Instance.Push so that one push can be stored, serialized
 * and replayed later. The constructor defaults to the DailyPanel id, with both tweens on and the
 * last-widget and first-child flags off. Push passes the fields in the same order as the
 * constructor parameters, with isPlayHideTween second.
 */
using UnityEngine;
using UnityEngine.UI;

using System;

namespace milaTor.Widget
{
    /// <summary>
    /// Just a class to combat the many parameters that Widget Manager needs when pushing
    /// </summary>
    [Serializable]
    public class WidgetPushData
    {
        public WidgetName id;
        public bool lastActive;
        public bool lastInteractive;
        public bool firstChild;
        public WidgetPushData widgetData;
        public bool isPlayHideTween = true;
        public bool isPlayShowTween = true;

        public WidgetPushData(WidgetName id = WidgetName.DailyPanel, bool isPlayHideTween = true, bool lastActive = false, bool lastInteractive = false, bool firstChild = false, bool isPlayShowTween = true)
        {
            this.id = id;
            this.isPlayHideTween = isPlayHideTween;
            this.lastActive = lastActive;
            this.lastInteractive = lastInteractive;
            this.firstChild = firstChild;
            this.isPlayShowTween = isPlayShowTween;
        }

        public Widget Push()
        {
            return WidgetManager .Instance.Push(this.id, this.isPlayHideTween, this.lastActive, this.lastInteractive, this.firstChild, this.isPlayShowTween);
        }
        /// <summary>
        /// The text lists id, isPlayHideTween, lastActive, lastInteractive and firstChild, in that
        /// order, and leaves out isPlayShowTween.
        /// </summary>
        public string ToString()
        {
            return string.Format("{0}, {1}, {2}, {3}, {4}", id, isPlayHideTween, lastActive, lastInteractive, firstChild);
        }
    }
}
