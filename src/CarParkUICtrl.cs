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
	public bool resultPaid;
	int infoShown;
	int rewardShown;

	// Minutes and seconds, e.g. 75 gives "01:15".
	public string GetTimeString (float seconds) {
		int s = Mathf.Max(0, (int)seconds);
		return string.Format("{0:00}:{1:00}", s/60, s%60);
	}

	public void OpenFail () {
		Show(failPanel, true);
	}

	public void OpenWin () {
		Show(winPanel, true);
	}

	public void OpenPause () {
		Show(pausePanel, true);
	}

	public void ClosePause () {
		Show(pausePanel, false);
	}

	public void OpenResult () {
		Show(resultPanel, true);
	}

	public void SetWinInfo (int diamond, int exp, int guideExp, string diamondInfo, string expInfo, string guideInfo) {
		SetText(winDiamond, diamond.ToString());
		SetText(winExp, exp.ToString());
		SetText(winGuideExp, guideExp.ToString());
		SetText(winDiamondInfo, diamondInfo);
		SetText(winExpInfo, expInfo);
		SetText(winGuideInfo, guideInfo);
	}

	// Shows the free-mode result and pays it once: diamonds, exp and cash.
	public void SetResultInfo (int guides, int perGuide, int diamond, int exp, int money) {
		SetText(resultGuides, "x"+guides);
		SetText(resultPerGuide, "x"+perGuide);
		SetText(resultTotal, diamond.ToString());
		SetText(resultExp, exp.ToString());
		SetText(resultMoney, money.ToString());
		if(resultPaid) return;
		resultPaid = true;
		Main.Sington().GetUserData().diamond += diamond;
		Main.Sington().GetUserData().exp += exp;
		if(money>0)
			Main.EarnMoney(money, false);
	}

	public void ShowInfo (string message) {
		SetText(infoText, message);
		int id = ++infoShown;
		Show(infoPanel, true);
		DOVirtual.DelayedCall(showTime, () => { if(id==infoShown) Show(infoPanel, false); }, true);
	}

	public void FreashGoodData (string text) {
		SetText(goodText, text);
	}

	public void ShowExpReward (int exp) {
		ShowReward("+"+exp+" EXP", null);
	}

	public void ShowDiamondReward (int diamonds, int guides) {
		ShowReward("+"+diamonds, guides.ToString());
	}

	void ShowReward (string reward, string guides) {
		SetText(rewardText, reward);
		if(guides!=null)
			SetText(guideText, guides);
		int id = ++rewardShown;
		Show(rewardPanel, true);
		DOVirtual.DelayedCall(showTime, () => { if(id==rewardShown) Show(rewardPanel, false); }, true);
	}

	static void Show (GameObject panel, bool show) {
		if(panel!=null)
			panel.SetActive(show);
	}

	static void SetText (Text text, string value) {
		if(text!=null)
			text.text = value;
	}
}
