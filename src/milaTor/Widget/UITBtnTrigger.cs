/*
 * Turns pointer events on this UI object into show or hide tweens. Each pointer handler acts only
 * when `type` names its own event, so a press fires Trigger at most once per handler. Trigger
 * sends every id to UITween.ShowTween when `useShow` is true, or to UITween.HideTween otherwise.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
namespace milaTor.Widget
{
    public class UITBtnTrigger : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IPointerClickHandler
    {
        public UITweenButtonEventType type;
        public bool useShow = true;
        public string[] ids = new string[] { string.Empty };

        public void OnPointerDown(PointerEventData eventData)
        {
            if (type == UITweenButtonEventType.OnDown)
            {
                Trigger();
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (type == UITweenButtonEventType.OnUp)
            {
                Trigger();
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (type == UITweenButtonEventType.OnClick)
            {
                Trigger();
            }
        }

        void Trigger()
        {
            // Ids are handled in array order, and an empty array makes the call do nothing.
            for (int i = 0; i < ids.Length; i++)
            {
                if (useShow)
                    UITween.ShowTween(ids[i]);
                else
                    UITween.HideTween(ids[i]);
            }
        }


        public enum UITweenButtonEventType
        {
            OnClick,
            OnUp,
            OnDown
        }
    }
}
