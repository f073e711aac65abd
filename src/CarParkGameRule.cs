/*
 * Runs one driving level. Awake asks MultiSceneManage to load loadScenename and publishes the
 * instance as the static single. Start spawns the player's bus from Resources, builds a career,
 * free or mission level, wires the follow camera and subscribes to notifications. Update advances
 * an elapsed-time counter; in career mode DetactTime turns it into a countdown bar and star
 * thresholds, and ShowWinUI turns it into stars and rewards. Notification handlers switch cameras,
 * count visited mission points and end in the fail or win panel after DOTween delays. Camera
 * cycling swaps the bus's interior and exterior models and which minimap shows navigation routes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine.UI;
using MobileScreenshot;
public class CarParkGameRule : MonoBehaviour
{
	public SmoothFollow followCamera;
	public GameObject player;
	public RCCCarControllerV2 userCar;
    Rigidbody _userCarRigidbody;
    PartyBus _userCarPartyBus;
    BusObjects _userCarBusObjects;
    CarMachineCtrl _userCarCarMachineCtrl;
    /// <summary>
    /// Lazily cached components of the current userCar. Each getter goes through
    /// GetUserCarComponent, so the cache follows the car if userCar is replaced.
    /// </summary>
    public Rigidbody userCarRigidbody
    {
        get
        {
            return GetUserCarComponent<Rigidbody>(ref _userCarRigidbody);
        }
    }
    public PartyBus userCarPartyBus
    {
        get
        {
            return GetUserCarComponent<PartyBus>(ref _userCarPartyBus);
        }
    }
    public BusObjects userCarBusObjects
    {
        get
        {
            return GetUserCarComponent<BusObjects>(ref _userCarBusObjects);
        }
    }
    public CarMachineCtrl userCarCarMachineCtrl
    {
        get
        {
            return GetUserCarComponent<CarMachineCtrl>(ref _userCarCarMachineCtrl);
        }
    }
    /// <summary>
    /// Keeps the cached component while it still sits on userCar's GameObject, and otherwise
    /// fetches it again with GetComponent. A null userCar clears the cache and returns null.
    /// Example: after userCar is set to another bus, the old cached Rigidbody belongs to a
    /// different GameObject, so the new bus's Rigidbody is looked up and stored through the ref.
    /// Unity's == also treats a destroyed component as null, which triggers a fresh lookup.
    /// </summary>
    public T GetUserCarComponent<T>(ref T cacheComponent) where T : Component
    {
        if (userCar==null)
        {
            cacheComponent = null;
        }
        else if (cacheComponent == null || cacheComponent.gameObject!=userCar.gameObject)
        {
            cacheComponent = userCar.GetComponent<T>();
        }
        return cacheComponent;
    }
    /// <summary>
    /// Names of follow-camera setups that CameraNextChange cycles through. Start overwrites entry 0
    /// with "Camera1" in every mode it handles.
    /// </summary>
    public string[] cameraList;
	 /// <summary>
	 /// Elapsed seconds for the level, advanced in Update. Start sets it to 0 for career levels and
	 /// to 1 for free and mission modes.
	 /// </summary>
	 public float time=100;
	 public float hp=3;
	 public CarParkUICtrl uiCtrl;
	 public int level=1;
	 public int nowCameraIndex;
	 public bool  loadExcelData;
	 public bool isFail;
	 /// <summary>
	 /// Set in Start to the number of objects tagged MissionPoint. BusPeopleGoInOver decrements it
	 /// and enables finalPoint when it reaches zero.
	 /// </summary>
	 public int missionCount;
	 public GameObject finalPoint;
	 /// <summary>
	 /// Latest cargo count reported by a GoodTriger. ShowGoodLoseOver reads it again one second
	 /// later.
	 /// </summary>
	 int nowGoods=0;
	 float s1Time;
	 float s2Time;
	 float s3Time;

	 public GameDataEditor.GDELevelDataData nowLevelData;
	 public string freeModeMusicname=string.Empty;
	 public string missionModeMusicname=string.Empty;
	 public string careerModeMusicname=string.Empty;
	 /// <summary>
	 /// Experience per collected guide in career mode, multiplied by eatGuide on a win.
	 /// getDiamondInFree is the matching diamond reward in free mode.
	 /// </summary>
	 public int getExpInLevel=25;
	 public int getDiamondInFree=1;
	 public string loadScenename="scene1";
     /// <summary>
     /// Near clip plane distances for the exterior and interior (FristCamera) views.
     /// </summary>
     public float nearOutSide = 3f;
     public float nearInSide = 0.5f;
     public bool canChange = true;
	 
	static public CarParkGameRule single;
     [Header("----EditorLevel----")]
     public bool EditorLevel;
     public MissionManager missionLevel;
     public MissionUIManager missionUI;
     static public  void ChangeCarPosiiton(Transform targetposition,float carUpOffset=0)
    {
        ChangeCarPosiiton(single.userCar, targetposition, carUpOffset);
    }
     /// <summary>
     /// Moves a vehicle to targetposition's horizontal position and facing. The controller is
     /// disabled and the velocities zeroed during the move, and the controller is re-enabled
     /// through a 0.1 second DOTween delay. Height keeps the vehicle's own y plus carUpOffset
     /// unless that is below the target's y, in which case it uses the target's y plus carUpOffset.
     /// Example: car y 2, target y 5, offset 1 gives 3, which is below 5, so the result is 6. The
     /// vehicle must carry a Rigidbody and a PartyBus.
     /// </summary>
     static public void ChangeCarPosiiton(RCCCarControllerV2 targetVehicle,Transform targetposition,float carUpOffset = 0)
    {
        if(targetVehicle==null)
        {
            Debug.LogError("Null Vehicle");
            return;
        }
        targetVehicle.enabled = false;
        Rigidbody rigidbody= targetVehicle.gameObject.GetComponent<Rigidbody>();
        rigidbody.velocity=Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;
        Vector3 newposition = targetposition.position;
        PartyBus partyBus=targetVehicle.GetComponent<PartyBus>();
        // The connected body is parented to the vehicle so it moves with it. Afterwards it gets
        // the target's rotation and is unparented again.
        if (partyBus.nowConnetBody != null)
        {
            partyBus.nowConnetBody.transform.parent = targetVehicle.transform;
        }
        newposition.y =targetVehicle.transform.position.y+ carUpOffset;

        if (newposition.y < targetposition.transform.position.y)
        {
            newposition.y = targetposition.transform.position.y + carUpOffset;
        }
        targetVehicle.transform.position = newposition;
        targetVehicle.transform.forward = targetposition.forward;
        if (partyBus.nowConnetBody != null)
        {
            partyBus.nowConnetBody.transform.rotation = targetposition.rotation;
            partyBus.nowConnetBody.transform.parent = null;
        }

       
        DOVirtual.DelayedCall(0.1f, () => { targetVehicle.GetComponent<RCCCarControllerV2>().enabled = true; },true).SetUpdate(false);
    }
	/// <summary>
	/// Scene loading is requested before single is set. In free and career mode an interstitial ad
	/// is shown as the level opens.
	/// </summary>
	void Awake()
	{

        MultiSceneManage.GetSingle().LoadScene(loadScenename);
		single=this;
		if(ModeInfo.GetSington().IsInFreeMode()||ModeInfo.GetSington().IsInCareerMode())
		{
			SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialAd);
		}

	}
	public void ShowADs()
	{
		SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
	}
    /// <summary>
    /// Stops the looping sound so it does not outlive this level object.
    /// </summary>
    void OnDestroy()
    {
		MasterAudio.StopAllOfSound("Slime_Flow_Loop");
    }
	public MiniMap minimap;
	/// <summary>
	/// Guides collected this run, counted by OnCareerModeEnter and FreeModeEnterGuider. The win and
	/// result rewards multiply this count.
	/// </summary>
	public int eatGuide;
	/// <summary>
	/// True while the interior FristCamera view is active. It selects which fill bar DetactTime
	/// updates.
	/// </summary>
	public bool isInCar;
	public FillImage timeFill;
	public FillImage timeFill2;
	/// <summary>
	/// Last navigation target. ToogleUIMiniMap redraws its route on whichever map becomes visible.
	/// </summary>
	public GameObject nowtarget;
	public TrafficNavigation trafficNavitation;
	/// <summary>
	/// The order matters: the bus must be instantiated before the level, camera overrides and
	/// navigation use userCar. The countdown coroutine is started only for career levels.
	/// </summary>
	void Start () 
	{
		
		eatGuide=0;
		level=Main.Sington().GetUserData().nowlevel;
		EditorLevel=ModeInfo.GetSington().IsInMissionMode()||ModeInfo.GetSington().IsInFreeMode();
		NotificationCenter.DefaultCenter.AddObserver(this, "ParkComplete");
		NotificationCenter.DefaultCenter.AddObserver(this, "BusPeopleGoInOver");
		NotificationCenter.DefaultCenter.AddObserver(this, "MissionComplete");
		NotificationCenter.DefaultCenter.AddObserver(this, "OutSide");
		NotificationCenter.DefaultCenter.AddObserver(this, "GoodChange");
		Invoke("PlayMusic", 0.1f);
		trafficNavitation=TrafficNavigation.GetInstance();
		// Empties the shared navigation list before this level adds its own routes.
		trafficNavitation.targetNavigationList.Clear();

		// Loads the bus prefab at "Bus/" plus the user's current car name. The prefab must carry
		// an RCCCarControllerV2.
		userCar=(Instantiate(Resources.Load("Bus/"+Main.Sington().GetUserData().nowcar))as GameObject).GetComponent<RCCCarControllerV2>();
		followCamera.target=userCar.transform;
		
		
		// Career mode loads the prefab "Level/Level" plus the level number, along with that
		// level's data.
		if(!EditorLevel)
		{
            Instantiate(Resources.Load("Level/Level"+level));
			nowLevelData=Main.Sington().GetNowLevelData(level);
			time=0;
			cameraList[0]="Camera1";
			
		}else
		{
			if(ModeInfo.GetSington().IsInFreeMode())
			{
                 Instantiate(Resources.Load("Level/FreeMode"));
				cameraList[0]="Camera1";
			
			}
			if(ModeInfo.GetSington().IsInMissionMode())
			{
                // Mission mode reuses a MissionManager assigned in the scene and otherwise
                // instantiates the MissionModel prefab.
                if (missionLevel != null)
                {
					missionLevel.gameObject.SetActive(true);
                } else
                {
                    missionLevel = ((GameObject)Instantiate(Resources.Load("Level/MissionModel"))).GetComponent<MissionManager>();
                }
                if (missionUI == null)
                {
                    missionUI = GameObject.FindObjectOfType<MissionUIManager>();
                }
                MissionUIManager.single = missionUI;
                missionLevel.StartMissionMode();


            }

			time=1;
		}
		
		// Every OverrideLanvozaCamera on the bus pushes its settings into the follow camera before
		// the first camera is chosen.
		OverrideLanvozaCamera[] cameras=userCar.GetComponents<OverrideLanvozaCamera>();
		for (int i = 0; i < cameras.Length; i++) 
		{
			cameras[i].OverrideTargetData(followCamera);
		}
		followCamera.GiveSingleTarget(userCar.transform);
		followCamera.ChangeCameraByName(cameraList[0],true);
		if(!EditorLevel)
			StartCoroutine(DetactTime());
		// Counted after the level prefab is instantiated, so that prefab's mission points are
		// included.
		missionCount=GameObject.FindGameObjectsWithTag("MissionPoint").Length;
		AddGameAnalytics();
	}

	
	/// <summary>
	/// Runs in four phases. Each phase waits until time passes a threshold of totaltime minus a
	/// star offset, and updates the visible bar with the remaining fraction each frame. Example:
	/// Time 120, g3st 60, g2st 40, g1st 20. BestStar1 shows at 60 s, BestStar2 at 80 s, BestStar3
	/// at 100 s, and the coroutine ends after 120 s. At time 30 the bar reads (120-30)/120 = 0.75.
	/// bestTime shows the next threshold.
	/// </summary>
	IEnumerator DetactTime()
	{
		s1Time=nowLevelData.g1st;
		s2Time=nowLevelData.g2st;
		s3Time=nowLevelData.g3st;
		float totaltime=nowLevelData.Time;
		uiCtrl.bestTime.text=uiCtrl.GetTimeString(totaltime-s3Time);
		while(time<totaltime-s3Time)
		{
            if (!isInCar)
            {
                timeFill.ChangeValue((totaltime - time) / totaltime);
            }
            else
            {
                timeFill2.ChangeValue((totaltime - time) / totaltime);
            }
            yield return null;
		}
		UITween.ShowTween("BestStar1");
		uiCtrl.bestTime.text=uiCtrl.GetTimeString(totaltime-s2Time);
		while(time<totaltime-s2Time)
		{
            if (!isInCar)
            {
                timeFill.ChangeValue((totaltime - time) / totaltime);
            }
            else
            {
                timeFill2.ChangeValue((totaltime - time) / totaltime);
            }
            yield return null;
		}
		UITween.ShowTween("BestStar2");
		uiCtrl.bestTime.text=uiCtrl.GetTimeString(totaltime-s1Time);
		while(time<totaltime-s1Time)
		{
            if (!isInCar)
            {
                timeFill.ChangeValue((totaltime - time) / totaltime);
            }
            else
            {
                timeFill2.ChangeValue((totaltime - time) / totaltime);
            }
            yield return null;
		}
		UITween.ShowTween("BestStar3");
		uiCtrl.bestTime.text=uiCtrl.GetTimeString(totaltime-s1Time);
		while(time<=totaltime)
		{
            if (!isInCar)
            {
                timeFill.ChangeValue((totaltime - time) / totaltime);
            }
            else
            {
                timeFill2.ChangeValue((totaltime - time) / totaltime);
            }
            yield return null;
		}

	}
	void PlayMusic()
	{
		
		ChangeMusic();
	}
	void AddGameAnalytics()
	{
		// The event name depends on the mode; career adds the level number, for example "Enter
		// CareerMode3".
		AnalyticsEvent.LogEvent(ModeInfo.GetSington().IsInCareerMode()?"Enter CareerMode"+level:ModeInfo.GetSington().IsInFreeMode()?"Enter Free Mode":"Enter Mission Model");
	}

	/// <summary>
	/// In career mode time advances only while it is non-negative; free and mission modes always
	/// advance it. Time.deltaTime follows Unity's time scale.
	/// </summary>
	void Update () 
	{
		if(!EditorLevel)
		{
			if(time>=0)
				time+=Time.deltaTime;
		}else
		{
			time+=Time.deltaTime;
		}
	}

	/// <summary>
	/// Hides the bus, sets TimeManager.scale to 0 and opens the fail panel after an ad.
	/// </summary>
	void ShowFail()
	{
		ShowADs();
		userCar.gameObject.SetActive(false);
		TimeManager.scale=0;
		uiCtrl.OpenFail();
	}

	/// <summary>
	/// Switches to Camera2 and locks controls. BusPeopleGoInOver later restores control and the
	/// chosen camera.
	/// </summary>
	void ParkComplete(NotificationCenter.Notification note)
	{
		followCamera.ChangeCameraByName("Camera2",true);
		userCar.canControl=false;
	}

	/// <summary>
	/// Only the first failure schedules ShowOutSideOver. isFail is set afterwards, so a later
	/// OutSide or GoodChange does not schedule another fail sequence. The centre of mass moves 5
	/// units up the bus's local y axis.
	/// </summary>
	void OutSide(NotificationCenter.Notification note)
	{
		followCamera.ChangeCameraByName("Dead",true);
		userCar.canControl=false;
		if(!isFail)
			Invoke("ShowOutSideOver", 1.5f);
		TimeManager.scale=0.5f;
		userCarRigidbody.centerOfMass = new Vector3(0f, 5f, 0f);
		isFail=true;
	}

	/// <summary>
	/// The sender must be a GoodTriger. The label shows remaining over total goods, for example
	/// "3/5". A count of zero triggers a check one second later.
	/// </summary>
	void GoodChange(NotificationCenter.Notification note)
	{
         nowGoods=((GoodTriger)note.sender).totleGoods;
		uiCtrl.FreashGoodData(((GoodTriger)note.sender).totleGoods+"/"+((GoodTriger)note.sender).goods.Length);
		if(nowGoods==0&&!isFail)
		{
				Invoke("ShowGoodLoseOver", 1f);
		}
	}

	/// <summary>
	/// Checks nowGoods again, so goods regained during the one-second wait cancel the failure.
	/// </summary>
	void ShowGoodLoseOver()
	{
		if(nowGoods==0)
		{
			isFail=true;
			uiCtrl.ShowInfo("All the goods lost!");
			DOVirtual.DelayedCall(2f,()=>
			{ShowFail();},true);
			MasterAudio.PlaySound("TimeOut");
		}
	}
	void ShowOutSideOver()
	{
		TimeManager.scale=0.5f;
		uiCtrl.ShowInfo("Your vehicle crashed!");
		DOVirtual.DelayedCall(2f,()=>
			{ShowFail();},true);
		MasterAudio.PlaySound("TimeOut");
	}

	/// <summary>
	/// Restores control and the camera at nowCameraIndex. The final point appears once every
	/// mission point has been visited, and level 1 shows a tip a second later.
	/// </summary>
	void BusPeopleGoInOver(NotificationCenter.Notification note)
	{
		userCar.canControl=true;





		followCamera.ChangeCameraByName(cameraList[nowCameraIndex],true);
		
		missionCount--;
		if(missionCount==0)
			finalPoint.SetActive(true);
		if(Main.Sington().GetUserData().nowlevel==1)
			Invoke("ShowTip2", 1f);
	}

	// Level 1's second tip, a second after the first stop's passengers are on board.
	void ShowTip2()
	{
		uiCtrl.ShowInfo("Passengers on board! Follow the arrow to the next point.");
	}

	/// <summary>
	/// Silences the bus's "All Audio Sources" child and the playlists, plays the win sound and
	/// opens the win UI after 2 seconds.
	/// </summary>
	void MissionComplete(NotificationCenter.Notification note)
	{
		TimeManager.scale=0.5f;
		userCar.transform.FindChild("All Audio Sources").gameObject.SetActive(false);
		MasterAudio.StopAllPlaylists();
		MasterAudio.PlaySound("LevelComplete");
		DOVirtual.DelayedCall(2f,()=>
		{ShowWinUI();},true);
		
	}

	/// <summary>
	/// Each star is checked independently against Time minus its offset, and each earned star adds
	/// 0.3 s to the reveal delay. Example: Time 120, g1st 20, g2st 40, g3st 60, finishing at time
	/// 70. 70&lt;=100 and 70&lt;=80 hold but 70&lt;=60 fails, giving 2 stars and a 1.6 s delay.
	/// </summary>
	void ShowWinUI()
	{
		TimeManager.scale=0;
		uiCtrl.OpenWin();
		UITween.SetTweenHide("winOver");

		UITween.SetTweenHide("Star1");
		UITween.SetTweenHide("Star2");
		UITween.SetTweenHide("Star3");
		int star=0;
		float delayTime=1f;
		if(time<=nowLevelData.Time-nowLevelData.g1st)
		{
			delayTime+=0.3f;
			UITween.ShowTween("Star1");
			star++;
		}
		if(time<=nowLevelData.Time-nowLevelData.g2st)
		{
			UITween.ShowTween("Star2");
			delayTime+=0.3f;
			star++;
		}
		if(time<=nowLevelData.Time-nowLevelData.g3st)
		{
			UITween.ShowTween("Star3");
			delayTime+=0.3f;
			star++;
		}
		int exp=0;
		int diamond=0;
		int newStars=0;
		// Pays only for stars above the stored best. Example: best 1 and now 3 gives newStars 2,
		// 2*firdtDiamond diamonds and 2*money experience, and the best becomes 3.
		if(star>nowLevelData.nowStars)
		{
			
			newStars=star-nowLevelData.nowStars;
			diamond=(star-nowLevelData.nowStars)*nowLevelData.firdtDiamond;
			exp=(star-nowLevelData.nowStars)*nowLevelData.money;
			nowLevelData.nowStars=star;
		}
		
		// The next level, where there is one, is unlocked on every win, whatever the star count.
		if(Main.Sington().GetNowLevelData(level+1)!=null) Main.Sington().GetNowLevelData(level+1).isunlcok=true;
		uiCtrl.SetWinInfo(diamond,exp,eatGuide*getExpInLevel,"x"+newStars+"    x"+nowLevelData.firdtDiamond,"x"+newStars+"    x"+nowLevelData.money,"x"+eatGuide+"    x"+getExpInLevel);
		Main.Sington().GetUserData().exp+=exp;
		Main.Sington().GetUserData().diamond+=diamond;
		// Guide experience is added on every win, independent of stars.
		Main.Sington().GetUserData().exp+=eatGuide*getExpInLevel;
		DOVirtual.DelayedCall(delayTime,()=>{
			UITween.ShowTween("winOver");
			ShowADs();
		},true);
		// Both rate prompts are hidden now and one is shown a second after winOver, from the
		// callback given to RatemeLevelHandler. The "Continue" variant appears when the
		// PlayerPrefs key "hasshowtio" is 0 and FirstPurchaseSingleton's check passes.
		UITween.HideTween("RateOver");
		UITween.HideTween("RateOverContinue");
		DOVirtual.DelayedCall(delayTime+1,()=>
		{
			RatemeLevelHandler.GetInstance().CompleteLevel(level.ToString(),delegate () 
			{
				if(PlayerPrefs.GetInt("hasshowtio",0)==0&&FirstPurchaseSingleton.instance.CheckButtonState())
					UITween.ShowTween("RateOverContinue");
				else 
					UITween.ShowTween("RateOver");
			});
			
			
		},true);
	

	}

    /// <summary>
    /// Inspector context-menu entry that reports the current level to RatemeLevelHandler without a
    /// callback.
    /// </summary>
    [ContextMenu("AddLevelId")]
    public void AddLevelId()
    {
        RatemeLevelHandler.GetInstance().CompleteLevel(level.ToString(), null);
    }

    /// <summary>
    /// Acts only on buses that have an exterior model. BusInfoShow is tweened in only when the
    /// minimap's parent is scaled to zero.
    /// </summary>
    public void CarChangeToNormal()
    {
        if (userCarBusObjects.outsideBusObject != null)
        {
            userCarBusObjects.outsideBusObject.SetActive(true);
            userCarBusObjects.insideBusObject.SetActive(false);
            if (minimap.transform.parent.localScale == Vector3.zero)
            {
                UITween.ShowTween("BusInfoShow");
            }

            isInCar = false;
            ToogleUIMiniMap(true);
            Camera.main.nearClipPlane = nearOutSide;
        }
    }

    /// <summary>
    /// true shows the 2D UI minimap and false shows the bus's 3D map. The call returns early when
    /// the requested map is already the only one active. Otherwise the map about to appear has its
    /// point markers destroyed and its list cleared, and MiniMap.single is reset. AddToAnotherMap
    /// is posted once the map is active, and the route to nowtarget is redrawn on it.
    /// </summary>
    public void ToogleUIMiniMap(bool uiMapShow)
    {
        if (uiMapShow)
        {
			if (minimap.gameObject.activeSelf&&!userCarCarMachineCtrl.mini3Dmap.gameObject.activeSelf) 
			{
				return;
			}
			userCarCarMachineCtrl.mini3Dmap.gameObject.SetActive(false);
			var map = minimap;
			for (int i = 0; i < map.points.Count; i++)
			{
				if (map.points[i].inMiniMapUI != null)
				{
					Destroy(map.points[i].inMiniMapUI);
				}
			}
			map.points.Clear();

			if (MiniMap.single!=null)
			{
				MiniMap.single=null;
			}
			minimap.gameObject.SetActive(true);
            NotificationCenter.DefaultCenter.PostNotification(this, "AddToAnotherMap");
        }
        else
        {
			if (userCarCarMachineCtrl.mini3Dmap.gameObject.activeSelf && !minimap.gameObject.activeSelf)
			{
				return;
			}
			minimap.gameObject.SetActive(false);
			var map = userCarCarMachineCtrl.mini3Dmap;
			for (int i = 0; i < map.points.Count; i++)
			{
				if (map.points[i].inMiniMapUI != null)
				{
					Destroy(map.points[i].inMiniMapUI);
				}
			}
			map.points.Clear();
			if (MiniMap.single != null)
			{
				MiniMap.single = null;
			}
			userCarCarMachineCtrl.mini3Dmap.gameObject.SetActive(true);
            NotificationCenter.DefaultCenter.PostNotification(this, "AddToAnotherMap");
        }

		if (nowtarget != null)
		{
			Addnavigation(nowtarget);
		}
			
    }

    /// <summary>
    /// change camera to other camera on funtion of inner
    /// </summary>
    public void CameraNextChange()
    {
        // Ignored while controls are locked or camera switching is disabled.
        if (!userCar.canControl)
        {
            return;
        }
		if (!canChange)
		{
			return;
		}
		// Advances with wrap-around: with 3 cameras, index 2 becomes 0.
		nowCameraIndex++;
		if (nowCameraIndex == cameraList.Length)
		{
			nowCameraIndex = 0;
		}
        // The camera named "FristCamera" is the interior view. It swaps the bus models, hides
        // BusInfoShow, uses the 3D map and sets the shorter near plane.
        if (cameraList[nowCameraIndex]== "FristCamera")
        {
			if (userCarBusObjects.outsideBusObject != null)
			{
				userCarBusObjects.outsideBusObject.SetActive(false);
				userCarBusObjects.insideBusObject.SetActive(true);
				UITween.HideTween("BusInfoShow");
				isInCar = true;
				ToogleUIMiniMap(false);
				Camera.main.nearClipPlane = nearInSide;
			}
		}
        else
        {
			if (userCarBusObjects.outsideBusObject != null)
			{
				userCarBusObjects.outsideBusObject.SetActive(true);
				userCarBusObjects.insideBusObject.SetActive(false);
				UITween.ShowTween("BusInfoShow");
				Camera.main.nearClipPlane = nearOutSide;
				isInCar = false;
			}
        }
		
		
      
		// Previous index with wrap: index 0 of 3 gives 2. Leaving FristCamera brings back the 2D
		// map.
		if (cameraList[((nowCameraIndex - 1+cameraList.Length) % cameraList.Length)] == "FristCamera")
		{
			ToogleUIMiniMap(true);
		}

		 PlayerPrefs.SetInt("NowCamera", nowCameraIndex);
		followCamera.ChangeCameraByName(cameraList[nowCameraIndex],true);
		
    }

    /// <summary>
    /// Ignored while controls are locked. Pausing sets TimeManager.scale to 0, and HidePause sets
    /// it back to 1.
    /// </summary>
    public void ShowPause()
    {
        if (!userCar.canControl)
        {
            return;
        }
        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialAd);
        TimeManager.scale=0;
		uiCtrl.OpenPause();
		
    }

    public void HidePause()
    {
		TimeManager.scale=1f;
		uiCtrl.ClosePause();
		
    }

    /// <summary>
    /// Resets TimeManager.scale to 1 before loading the Cover scene through the Loading scene.
    /// </summary>
    public void OnMenu()
    {
		TimeManager.scale=1f;
		Loading.LoadScene("Cover","Loading");
        
    }

    /// <summary>
    /// Ignored while controls are locked. The free-mode result pays eatGuide * getDiamondInFree
    /// diamonds, for example 4 guides * 1 = 4.
    /// </summary>
    public void OnExit()
    {
        if (!userCar.canControl)
        {
            return;
        }
        userCar.transform.FindChild("All Audio Sources").gameObject.SetActive(false);
        MasterAudio.StopMixer();
        MasterAudio.StopAllPlaylists();
        MasterAudio.PlaySound("LevelComplete");
        TimeManager.scale=0;
        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialAd);
		uiCtrl.OpenResult();
		uiCtrl.SetResultInfo(eatGuide,getDiamondInFree,eatGuide*getDiamondInFree,0,0);
    }

    public void OnLevelSelect()
    {
		TimeManager.scale=1f;
		Loading.LoadScene("Garage","Loading");
    }

    [ContextMenu("OnReset")]
    public void OnReset()
    {
		TimeManager.scale=1f;
		// Reloads the current scene by its loaded name.
		Loading.LoadScene(Application.loadedLevelName,"Loading");
    }

    /// <summary>
    /// Moves to the next level number and returns to the Garage. isBackFromLevel is true only in
    /// career mode.
    /// </summary>
    public void OnNextLevel()
    {
        Main.Sington().GetUserData().nowlevel++;
        if (ModeInfo.GetSington().IsInCareerMode())
        {
            Main.isBackFromLevel = true;
        } else
        {
            Main.isBackFromLevel = false;
        }
        Loading.LoadScene("Garage","Loading");
    }

    public void OnGarage()
    {
		Loading.LoadScene("Garage","Loading");
    }

    /// <summary>
    /// Chooses the playlist for career mode, then mission mode, and uses the free-mode playlist
    /// otherwise.
    /// </summary>
    public void ChangeMusic()
    {
        
        MasterAudio.StartPlaylist(ModeInfo.GetSington().IsInCareerMode() ?careerModeMusicname : ModeInfo.GetSington().IsInMissionMode() ? missionModeMusicname : freeModeMusicname);
    }

    /// <summary>
    /// After a one-second delay, counts a guide and shows its experience reward.
    /// FreeModeEnterGuider does the same with diamonds.
    /// </summary>
    public void OnCareerModeEnter()
    {
        DOVirtual.DelayedCall(1f, () =>
          {
              eatGuide++;
              uiCtrl.ShowExpReward(getExpInLevel);
              MasterAudio.PlaySound("Buy");
          }, true);
    }

    public void FreeModeEnterGuider()
    {
        DOVirtual.DelayedCall(1f, () =>
     {
         eatGuide++;
         uiCtrl.ShowDiamondReward(getDiamondInFree,eatGuide);
         DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
     }, true);
    }
    public void MissionEnterGuider()
    {
    }
    /// <summary>
    /// DeadAndSetCameraFix runs one second later.
    /// </summary>
    public void CarDead()
    {
        Invoke("DeadAndSetCameraFix", 1f);
    }
	/// <summary>
	/// Points the camera at a new empty object placed at the bus's pose, so the view stays put,
	/// then runs the crash fail sequence.
	/// </summary>
	void DeadAndSetCameraFix()
	{
		GameObject fix = new GameObject();
		fix.transform.position = userCar.transform.position;
		fix.transform.eulerAngles = userCar.transform.eulerAngles;
		followCamera.target = fix.transform;
		followCamera.ChangeCameraByName("CarBack", true);
		ShowOutSideOver();

	}
	public Button screenShootButton;
    static UnityAction fw;
   public  Camera[] cameraListShoot;
    /// <summary>
    /// With no cameras assigned, collects every camera in the scene. It shoots through the first
    /// one whose GameObject is itself active.
    /// </summary>
    public void GetScreenshotWithCameraList()
    {
		if (cameraListShoot.Length == 0)
		{
			cameraListShoot = GameObject.FindObjectsOfType<Camera>();
		}
		for (int i = 0; i < cameraListShoot.Length; i++)
		{
			if (cameraListShoot[i].gameObject.activeSelf)
			{
				MobileScreenshotManager.Instance().GetScreenshot(cameraListShoot[i],screenShootButton);
				break;
			}
		}
        
    }
	public GameObject sourcetarget;
	public GameObject oldTarget;
	/// <summary>
	/// Snaps the bus onto the nearest traffic spline point, 0.5 units up and facing the spline
	/// tangent there. The local time is the spline position returned by TrafficNavigation, not the
	/// level timer. The bus and its connected body are made kinematic with velocity cleared. After
	/// 0.5 s physics is restored and the body is reparented to the bus's parent.
	/// </summary>
	[ContextMenu("getnearstpoint")]
	public void GetNearstPoint()
	{
		Vector3 point=Vector3.zero;
		float time;
		FluffyUnderware.Curvy.CurvySplineSegment spline=TrafficNavigation.GetNearstPoint(userCar.transform.position, out point, out time);
		FluffyUnderware.Curvy.CurvySpline targetSpline=spline.Spline;
		Quaternion rotation = Quaternion.LookRotation(targetSpline.GetTangent(time));
		userCarRigidbody.velocity = Vector3.zero;
		userCarRigidbody.isKinematic = true;
        if (userCarPartyBus.nowConnetBody != null)
        {
            userCarPartyBus.nowConnetBody.transform.SetParent(userCar.transform, true);
            userCarPartyBus.nowConnetBody.isKinematic = true;
            userCarPartyBus.nowConnetBody.velocity = Vector3.zero;
        }
        DOVirtual.DelayedCall(0.5f, () => 
		{
			userCarRigidbody.isKinematic = false;
			if (userCarPartyBus.nowConnetBody != null)
			{
				userCarPartyBus.nowConnetBody.transform.SetParent(userCar.transform.parent, true);
				userCarPartyBus.nowConnetBody.isKinematic = false;
				userCarPartyBus.nowConnetBody.velocity = Vector3.zero;
			}
	    }, true);

		userCar.transform.position = new Vector3(point.x, point.y + 0.5f, point.z);
		   
		userCar.transform.rotation = rotation;
		Transform connectNode =  userCar.transform.root.FindChild("Connect");
		userCarRigidbody.velocity = Vector3.zero;
	}
    /// <summary>
    /// Falls back to the scene's navigation when none is cached and clears the previous route. It
    /// remembers target and draws the route on the 2D map if that map is active, otherwise on the
    /// bus's 3D map.
    /// </summary>
    public void Addnavigation(GameObject target)
    {
        if (trafficNavitation == null)
        {
            trafficNavitation = MultiSceneManage.GetSingle().nowScene.trafficNavitaion;
        }
		ClearExtraPoint();

        nowtarget = target;
        if (minimap.gameObject.activeSelf)
		{
			trafficNavitation.mapNavigationPathConfigure.map = minimap;
            trafficNavitation.AddNavigation(userCar.gameObject.transform, target.transform, NavigationOption.Map);
		}else
		{
			trafficNavitation.mapNavigationPathConfigure.map = userCarCarMachineCtrl.mini3Dmap;
            trafficNavitation.AddNavigation(userCar.gameObject.transform, target.transform, NavigationOption.Map);
        }
    }
    /// <summary>
    /// Inspector context-menu entry that draws a route from sourcetarget to oldTarget on the 2D
    /// map.
    /// </summary>
    [ContextMenu("getnavigation")]
    public void Addnavigation2()
    {
        Debug.Log("add traffic navigation");
		ClearExtraPoint();
		trafficNavitation.mapNavigationPathConfigure.map = minimap;
        trafficNavitation.AddNavigation(sourcetarget.gameObject.transform, oldTarget.transform, NavigationOption.Map);
    }
	/// <summary>
	/// Hides the straight and dot markers of the first route only, then empties the whole list.
	/// Markers are deactivated, not destroyed.
	/// </summary>
	public void ClearExtraPoint()
	{
		if (trafficNavitation.targetNavigationList.Count == 0)
		{
			return;
		}
			
		for (int i = 0; i < trafficNavitation.targetNavigationList[0].mapNavigation.straightItems.Count; i++)
		{
			if (trafficNavitation.targetNavigationList[0].mapNavigation.straightItems[i].gameObject != null)
			{
				trafficNavitation.targetNavigationList[0].mapNavigation.straightItems[i].gameObject.SetActive(false);
			}
		}
			
		for (int i = 0; i < trafficNavitation.targetNavigationList[0].mapNavigation.dotItems.Count; i++)
		{
			if (trafficNavitation.targetNavigationList[0].mapNavigation.dotItems[i].gameObject != null)
			{
				trafficNavitation.targetNavigationList[0].mapNavigation.dotItems[i].gameObject.SetActive(false);
			}
		}
		trafficNavitation.targetNavigationList.Clear();
	}
}
