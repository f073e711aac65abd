/*
 * Shows a button only while the SDK reports a rewarded ad as ready, and logs analytics when the ad
 * is started and when it completes.
 */
using UnityEngine;

public class NoRewardAnimation : SDKComponent {
    public UnityEngine.UI.Button norewardButton;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Polled every frame, so the button hides and reappears as ad availability changes.
        norewardButton.gameObject.SetActive(SDKManager.Instance().IsRewardAdReady());
    }

    public void WatchAd()
    {
        SDKManager.Instance().WatchRewardAd(this);
        AnalyticsEvent.LogItemClickEvent("watch no reward ad");
    }

    public override void OnRewardAdCompleted()
    {
        base.OnRewardAdCompleted();
        AnalyticsEvent.LogItemSuccessEvent("watch no reward ad");
    }
}
