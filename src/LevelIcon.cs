/*
 * Level button in the level grid. LevelSelect sets level and starCount, then calls SetLock or
 * SetUnLock. These swap the frame sprite, show or hide the lock and the number, and light the
 * first starCount stars. Clicking an unlocked icon stores the level as the user's current level
 * and starts loading the game scene.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using DarkTonic.MasterAudio;

public class LevelIcon : MonoBehaviour
{
    public Text levelText;
    public Image lockimage;
    public Image[] stars;
    public Image star;

    public int level = 0;
    public int starCount = 0;
    public bool islock = false;

    public Image levelImg;
    public Sprite unlockImage, lockImage;
    public Text unlockText;


    public Image  levelText1;
    public Image  levelText2;

    public Sprite[] levelIcon;
	void Start () 
	{
    }

    public void SetLock()
    {
        islock = true;
        SetLevelText();
        lockimage.enabled = true;
        // The locked icon fills unlockText but keeps it hidden, so no number is visible while the
        // level is locked.
        unlockText.text = "" + level;
        unlockText.enabled = false;
        levelImg.sprite = lockImage;
        levelText.enabled = false;

        for (int i = 0; i < stars.Length; i++)
        {
            // With three stars and a starCount of 2, stars 0 and 1 show and star 2 hides; a
            // starCount above the array length lights them all.
            if (i < starCount)
            {
                stars[i].enabled = true;
            }
            else
            {
                stars[i].enabled = false;
            }
        }
    }

    public void SetUnLock()
    {
        islock = false;
        SetLevelText();
        lockimage.enabled = false;
        levelText.enabled = true;
        unlockText.enabled = false;
        levelText.text = "" + level;
        levelImg.sprite = unlockImage;
        for (int i = 0; i < stars.Length; i++)
        {
            if (i < starCount)
            {
                stars[i].enabled = true;
            }
            else
            {
                stars[i].enabled = false;
            }
        }

    }
	public void OnClick()
    {
        MasterAudio.PlaySound("Menu_Click01");
        // A click on a locked icon only plays the click sound.
        if (!islock)
        {
            Main.Sington().GetUserData().nowlevel = level;
            MultiSceneManage.GetSingle().LoadScene("scene1");
            Loading.LoadScene("ingame","Loading");
        }
    }

    void SetLevelText()
    {
    }
}
