/*
 * Shop button that pays coinCount coins for a rewarded ad and allows three ads before a ten-minute
 * cooldown. Exactly one of three UITween targets, "WatchAd", "NoAdToWatch" or "Wait", is made the
 * target and the other two hidden. The state is kept in PlayerPrefs. CanWatch is 1 when ads are
 * allowed and 0 during cooldown. CanWatchTimes counts ads since the last cooldown. LastReTime
 * holds the cooldown end in Unix seconds as a string. Start picks the panel from these keys,
 * Update switches to WatchAd once an ad becomes ready and counts the wait down, and
 * OnRewardAdCompleted pays out and advances the counter.
 */
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class ShopWacthAd : SDKComponent
{
    /// <summary>
    /// Last seen ad readiness; Update only reacts when it goes from false to true.
    /// </summary>
    public bool nowAdState = false;

    public bool wait = false;

    /// <summary>
    /// Cooldown end in Unix seconds, read from LastReTime.
    /// </summary>
    public double lastTime = 0;

    public Text text;

    public int coinCount = 1000;

    void Start()
    {
        nowAdState = SDKManager.Instance().IsRewardAdReady();

        if(PlayerPrefs.GetInt("CanWatch",1)==1)
        {
            if (nowAdState)
            {
                UITween.SetTweenTarget("WatchAd");
                UITween.SetTweenHide("NoAdToWatch");
                UITween.SetTweenHide("Wait");
            }else
            {
                UITween.SetTweenHide("WatchAd");
                UITween.SetTweenTarget("NoAdToWatch");
                UITween.SetTweenHide("Wait");
            }
        }else
        {
            // This branch runs only when CanWatch is 0, which OnRewardAdCompleted sets after it
            // has written LastReTime.
            lastTime = double.Parse(PlayerPrefs.GetString("LastReTime"));
            wait = true;
            UITween.SetTweenHide("WatchAd");
            UITween.SetTweenHide("NoAdToWatch");
            UITween.SetTweenTarget("Wait");
        }
    }

    /// <summary>
    /// Seconds since the Unix epoch in UTC, so the stored deadline keeps its meaning across app
    /// restarts.
    /// </summary>
    static double NowSeconds()
    {
        return (System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalSeconds;
    }

    void Update()
    {
        // A true-to-false change is not watched here; nowAdState is reset only by
        // OnRewardAdCompleted.
        if(!nowAdState&&SDKManager.Instance().IsRewardAdReady())
        {
            nowAdState = true;
            // During cooldown readiness is still recorded, so the panel choice at the end of the
            // wait can use it.
            if (!wait)
            {
                UITween.SetTweenTarget("WatchAd");
                UITween.SetTweenHide("NoAdToWatch");
                UITween.SetTweenHide("Wait");
            }
        }

        if(wait)
        {
            // Negative once the deadline has passed, which ends the wait below.
            float time = (float)(lastTime - NowSeconds());

            // Rounds up to whole minutes: 150 seconds left gives 2.5, shown as "3"; 30 seconds
            // left shows "1".
            int min = (int)Mathf.Ceil(time / 60);

            text.text = "" + min;
            
            if(time<=0)
            {
                wait = false;
                PlayerPrefs.SetInt("CanWatch", 1);

                if (nowAdState)
                {
                    UITween.SetTweenTarget("WatchAd");
                    UITween.SetTweenHide("NoAdToWatch");
                    UITween.SetTweenHide("Wait");
                }
                else
                {
                    UITween.SetTweenHide("WatchAd");
                    UITween.SetTweenTarget("NoAdToWatch");
                    UITween.SetTweenHide("Wait");
                }
            }
        }


    }

    public void OnWatchVideo()
    {
        SDKManager.Instance().WatchRewardAd(this);
    }


    public override void OnRewardAdCompleted()
    {
        
        AnalyticsEvent.LogEvent("Watch Free Coin Ad", "Coin Count :" + coinCount.ToString() + " --> Time : " + Time.time, "money", 0);

        Debug.Log(gameObject.name + "OnRewardAdCompleted -> Add Coin Count :" + coinCount);

        ChangeCoin(coinCount);

        // The deadline is now plus 600 seconds. It is written after every ad but read only once
        // wait is set.
        PlayerPrefs.SetString("LastReTime", "" + (NowSeconds()+(60*10)));


        // On the third completion the count goes from 2 to 3, so the branch below starts the
        // cooldown and resets the count to 0.
        PlayerPrefs.SetInt("CanWatchTimes", PlayerPrefs.GetInt("CanWatchTimes",0)+1);

        if(PlayerPrefs.GetInt("CanWatchTimes",0)>=3)
        {
            PlayerPrefs.SetInt("CanWatch", 0);
            PlayerPrefs.SetInt("CanWatchTimes", 0);
            wait = true;
        }else
        {
            wait = false;
        }

        // Cleared so the WatchAd panel returns only after Update sees the next ad ready.
        nowAdState = false;

        lastTime = double.Parse(PlayerPrefs.GetString("LastReTime"));

        // Wait only while the cooldown runs, else no ad until Update sees the next one ready.
        UITween.SetTweenHide("WatchAd");
        if (wait)
        {
            UITween.SetTweenHide("NoAdToWatch");
            UITween.SetTweenTarget("Wait");
        }
        else
        {
            UITween.SetTweenTarget("NoAdToWatch");
            UITween.SetTweenHide("Wait");
        }
    }

    public void ChangeCoin(int count)
    {
        Main.Sington().GetUserData().money += count;
    }
}
