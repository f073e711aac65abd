/*
 * Show and Hide only set a goal scale of one or zero. Update steps the scale toward that goal by
 * one unit per tweenTime seconds of unscaled time, and Apply writes the scale to the transform.
 * Apply deactivates the object once a hide reaches zero.
 */
using UnityEngine;

namespace milaTor.Widget
{
    /// <summary>
    /// A pushed UI window: shown and hidden by scale, tweened in unscaled time when asked; an
    /// optional CanvasGroup takes the interactive state.
    /// </summary>
    public class Widget : MonoBehaviour
    {
        /// <summary>
        /// At zero or less, Update jumps straight to the goal in one frame.
        /// </summary>
        public float tweenTime = 0.25f;

        float scale = 1, goal = 1;

        public void Show(bool tween)
        {
            if (!gameObject.activeSelf)
            {
                // An inactive window grows in from zero instead of starting from whatever scale it
                // was left at.
                scale = 0;
                gameObject.SetActive(true);
            }
            goal = 1;
            if (!tween) scale = 1;
            SetInteractive(true);
            Apply();
        }

        public void Hide(bool tween)
        {
            goal = 0;
            if (!tween)
            {
                scale = 0;
                Apply();
            }
        }

        public void SetInteractive(bool interactive)
        {
            CanvasGroup group = GetComponent<CanvasGroup>();
            if (group != null)
                group.interactable = interactive;
        }

        void Update()
        {
            if (scale != goal)
            {
                scale = tweenTime > 0 ? Mathf.MoveTowards(scale, goal, Time.unscaledDeltaTime / tweenTime) : goal;
                Apply();
            }
        }

        void Apply()
        {
            transform.localScale = Vector3.one * scale;
            // This runs only when a hide has finished; a Show during the tween sets the goal back
            // to one, so the window stays active.
            if (scale == 0 && goal == 0)
                gameObject.SetActive(false);
        }
    }
}
