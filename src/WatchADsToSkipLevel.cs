/*
 * Wires a RewardWatchAdButton so that finishing a rewarded ad skips the current level. Start
 * points the button's click-when-available callback at starting the ad and its finish callback at
 * SuccessSkipLevel, replacing any callbacks set before.
 */
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using milaTor.Widget;
using DarkTonic.MasterAudio;

public class WatchADsToSkipLevel : MonoBehaviour {

    public RewardWatchAdButton watchADToSkipLevel;


    void Start()
    {


        if (watchADToSkipLevel != null)
        {
            watchADToSkipLevel.finishWatchAdAction = SuccessSkipLevel;
            watchADToSkipLevel.availableActionButton = OnClickWatchVideo;
        }
    }

    void OnClickWatchVideo(RewardWatchAdButton target)
    {
        SDKManager.Instance().WatchRewardAd(target);
    }

    public void SuccessSkipLevel()
    {
        // Unlocks the next level if one exists. With no next level it loads the Cover scene.
        // Otherwise it advances nowlevel, resets TimeManager.scale to 1 and reloads the current
        // scene.
        var nextLevelData = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1);
        if (nextLevelData != null)
            nextLevelData.isunlcok = true;

        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) == null)
        {
            Loading.LoadScene("Cover", "Loading");
        }
        else
        {
            Main.Sington().GetUserData().nowlevel++;
            TimeManager.scale = 1;
            Loading.LoadScene(Application.loadedLevelName, "Loading");
        }
    }

}
