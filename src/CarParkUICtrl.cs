/*
 * Shows and hides the level's panels and fills their texts from the values callers pass in.
 * SetResultInfo also pays the free-mode result into the user data, at most once per component.
 * Info and reward popups each hide themselves showTime seconds later through a DOTween delayed
 * call. A counter per popup makes only the newest call's timer hide it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// The level's panels and texts: fail, win, pause and free-mode result panels, the best time,
/// the goods count, short info messages and the guide reward popup.
/// </summary>
public class CarParkUICtrl : MonoBehaviour {
	public Text bestTime;
	public GameObject failPanel;
	public GameObject winPanel;
	public GameObject pausePanel;
	public GameObject resultPanel;
	[Header("Win")]
	public Text winDiamond;
	public Text winExp;
	public Text winGuideExp;
	public Text winDiamondInfo;
	public Text winExpInfo;
	public Text winGuideInfo;
	[Header("Result")]
	public Text resultGuides;
	public Text resultPerGuide;
	public Text resultTotal;
	public Text resultExp;
	public Text resultMoney;
	[Header("Info")]
	public GameObject infoPanel;
	public Text infoText;
	public Text goodText;
	public GameObject rewardPanel;
	public Text rewardText;
	public Text guideText;
	public float showTime = 2;
	/// <summary>
	/// Set by the first SetResultInfo call, so later calls only refresh the texts and pay nothing
	/// more.
	/// </summary>
	bool resultPaid;
	int infoShown;
	int rewardShown;

	// Minutes and seconds, e.g. 75 gives "01:15".
	public string GetTimeString (float seconds) {
		// Negative time clamps to 0 and fractions are dropped, so 59.9 gives "00:59".
		int s = Mathf.Max(0, (int)seconds);
		return string.Format("{0:00}:{1:00}", s/60, s%60);
	}

	public void OpenFail () {
		failPanel.SetActive(true);
	}

	public void OpenWin () {
		winPanel.SetActive(true);
	}

	public void OpenPause () {
		pausePanel.SetActive(true);
	}

	public void ClosePause () {
		pausePanel.SetActive(false);
	}

	public void OpenResult () {
		resultPanel.SetActive(true);
	}

	public void SetWinInfo (int diamond, int exp, int guideExp, string diamondInfo, string expInfo, string guideInfo) {
		winDiamond.text = diamond.ToString();
		winExp.text = exp.ToString();
		winGuideExp.text = guideExp.ToString();
		winDiamondInfo.text = diamondInfo;
		winExpInfo.text = expInfo;
		winGuideInfo.text = guideInfo;
	}

	// Shows the free-mode result and pays it once: diamonds, exp and cash.
	public void SetResultInfo (int guides, int perGuide, int diamond, int exp, int money) {
		resultGuides.text = "x"+guides;
		resultPerGuide.text = "x"+perGuide;
		resultTotal.text = diamond.ToString();
		resultExp.text = exp.ToString();
		resultMoney.text = money.ToString();
		if(resultPaid) return;
		resultPaid = true;
		Main.Sington().GetUserData().diamond += diamond;
		Main.Sington().GetUserData().exp += exp;
		Main.EarnMoney(money, false);
	}

	public void ShowInfo (string message) {
		infoText.text = message;
		// If ShowInfo runs twice within showTime, the first timer holds id 1 while infoShown is 2,
		// so it leaves the panel open. The second call's timer closes it.
		int id = ++infoShown;
		infoPanel.SetActive(true);
		// The true argument ignores time scale, so the popup still closes while the game is paused
		// with time scale 0.
		DOVirtual.DelayedCall(showTime, () => { if(id==infoShown) infoPanel.SetActive(false); }, true);
	}

	public void FreashGoodData (string text) {
		goodText.text = text;
	}

	public void ShowExpReward (int exp) {
		ShowReward("+"+exp+" EXP", null);
	}

	public void ShowDiamondReward (int diamonds, int guides) {
		ShowReward("+"+diamonds, guides.ToString());
	}

	void ShowReward (string reward, string guides) {
		rewardText.text = reward;
		// An exp reward passes null here, which leaves the previous guide count on screen.
		if(guides!=null)
			guideText.text = guides;
		// Works like infoShown: only the latest reward's timer hides the panel.
		int id = ++rewardShown;
		rewardPanel.SetActive(true);
		DOVirtual.DelayedCall(showTime, () => { if(id==rewardShown) rewardPanel.SetActive(false); }, true);
	}
}
