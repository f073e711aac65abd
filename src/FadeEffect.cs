/*
 * Keeps one persistent full-screen Image and tweens it to black and back as the two halves of a
 * DOTween yoyo loop, broadcasting the named method to the target as each half completes.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class FadeEffect:MonoBehaviour
{
    public static FadeEffect fadeEffect;
    public Image img;
    public float needTime=1.5f;
    public bool play;
    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
        // DoFade reads this static, so a FadeEffect must have run Awake before any call.
        fadeEffect = this;
    }
    
    public static void DoFade(float needTime, GameObject target, string settleMethodName, float waiteTime = 0)
    {

        FadeEffect.fadeEffect.img.DOColor(Color.black, needTime).SetLoops(2, LoopType.Yoyo).OnStepComplete(()=>
        {

            target.gameObject.BroadcastMessage(settleMethodName, SendMessageOptions.DontRequireReceiver);
            
        }).SetDelay(waiteTime);
    }
}
