// Stand-in for the CnControls touch-input plug-in (not CnControls itself): axes and buttons come from the host's Input, plus pressed DpadAxis buttons.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace CnControls
{
    public static class CnInputManager
    {
        internal static readonly List<DpadAxis> pressed = new List<DpadAxis>();

        public static float GetAxis(string axisName)
        {
            float sum = 0f;
            bool any = false;
            pressed.RemoveAll(d => d == null);
            foreach (DpadAxis d in pressed)
                if (d.AxisName == axisName && d.isActiveAndEnabled) { sum += d.AxisMultiplier; any = true; }
            return any ? Mathf.Clamp(sum, -1f, 1f) : Input.GetAxis(axisName);
        }

        public static bool GetButtonDown(string buttonName)
        {
            // Only Unity's Input is read here; CnControls itself also reports on-screen virtual
            // buttons through this call, which this stub never does.
            return Input.GetButtonDown(buttonName);
        }
    }

    public class DpadAxis : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public string AxisName = "Vertical";
        public float AxisMultiplier = 1f;

        public void OnPointerDown(PointerEventData eventData)
        {
            if (!CnInputManager.pressed.Contains(this)) CnInputManager.pressed.Add(this);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            CnInputManager.pressed.Remove(this);
        }

        void OnDisable()
        {
            CnInputManager.pressed.Remove(this);
        }
    }
}
