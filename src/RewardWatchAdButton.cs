/*
 * Keeps an ad button's look in step with whether a rewarded ad is ready, and routes clicks and ad
 * completion to callbacks assigned from code. Update polls SDKManager each frame into adStateFlag.
 * It calls SetAdState only when that value differs from preAdStateFalg, and SetAdState then
 * records the new value, so the UI swaps once per change and not every frame. A click fires the
 * available or the unavailable callbacks according to the current flag. OnRewardAdCompleted, the
 * SDKComponent override, fires the finish callbacks.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class RewardWatchAdButton : SDKComponent
{
    [SerializeField]
    public bool adStateFlag = false;
    [SerializeField]
    public bool preAdStateFalg = true;
    [SerializeField]
    public bool showNoVailableAdDialog = true;

    [SerializeField]
    public Text adStateAvailableText;
    [SerializeField]
    public Text adStateNoAvailableText;
    [SerializeField]
    public Image adStateImage;
    [SerializeField]
    public Sprite availableSprite;
    [SerializeField]
    public Sprite noAvailableSprite;

    /// <summary>
    /// Both the plain and the button-taking variants can be set; each non-null one is called, plain
    /// first.
    /// </summary>
    [SerializeField]
    public Action availableAction;
    [SerializeField]
    public Action noAvailableAction;

    [SerializeField]
    public Action finishWatchAdAction;

    [SerializeField]
    public Action<RewardWatchAdButton> availableActionButton;
    [SerializeField]
    public Action<RewardWatchAdButton> noAvailableActionButton;


    [SerializeField]
    public Action<RewardWatchAdButton> finishWatchAdActionButton;

    public GameObject noad_dialog;

    public GameObject imgAnimation;
    

    private void Awake()
    {
        SetAdState();
    }
    void Update()
    {
        adStateFlag = SDKManager.Instance().IsRewardAdReady();
        // Skipping unchanged frames avoids resetting sprites and texts and toggling imgAnimation
        // every frame.
        if (preAdStateFalg!= adStateFlag)
        {
            SetAdState();
        }
    }

    [ContextMenu("SetAdState")]
    public void SetAdState()
    {
      
        if (adStateNoAvailableText != null)
        {
            adStateNoAvailableText.gameObject.SetActive(!adStateFlag);
        }
        if (adStateAvailableText != null)
        {
            adStateAvailableText.gameObject.SetActive(adStateFlag);
        }
        // With no adStateImage assigned, imgAnimation is never toggled either, because it is
        // handled only inside this branch.
        if (adStateImage != null)
        {
            if (adStateFlag)
            {

                adStateImage.sprite = availableSprite;
                if(imgAnimation!=null)
                {
                    imgAnimation.SetActive(true);
                }
            }
            else
            {

                adStateImage.sprite = noAvailableSprite;
                if (imgAnimation != null)
                {
                    imgAnimation.SetActive(false);
                }
            }
        }

        // Recording the shown state here is what stops Update from calling again until readiness
        // flips.
        preAdStateFalg = adStateFlag;
    }

    public void OnClickWatchVideo()
    {
        // Uses the flag from the last Update poll, so a click in the same frame as a change
        // follows the previous poll.
        if (adStateFlag)
        {
            if (availableAction != null)
            {
                availableAction();
            }
            if (availableActionButton != null)
            {
                availableActionButton(this);
            }
        }
        else
        {
            if (noAvailableAction != null)
            {
                noAvailableAction();
            }
            if (noAvailableActionButton != null)
            {
                noAvailableActionButton(this);
            }
            // The dialog opens after both unavailable callbacks have run.
            if(showNoVailableAdDialog == true)
            {
                OnClickNoAvailableVideo();
            }
        }
    }

    public void OnClickNoAvailableVideo()
    {
        if (noad_dialog != null)
        {
            this.noad_dialog.gameObject.SetActive(true);
        }
    }



    /// <summary>
    /// Called by the SDK side when the rewarded ad finishes; WatchADsToSkipLevel sets
    /// finishWatchAdAction to grant its reward here.
    /// </summary>
    public override void OnRewardAdCompleted()
    {
        if (finishWatchAdAction != null)
        {
            finishWatchAdAction();
        }
        if (finishWatchAdActionButton != null)
        {
            finishWatchAdActionButton(this);
        }
    }


}
