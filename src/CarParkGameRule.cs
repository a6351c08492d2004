/*
 * Runs one level of a vehicle loading game. At start it loads a level prefab from Resources and
 * spawns a dump truck, a loader and a third vehicle from prefab names kept in the user data, then
 * hands control to the loader. NotificationCenter messages for the shovel, unload and crash steps
 * are turned into control flags, UI changes and one-shot tip prefabs. The canControl flags of the
 * three vehicles are the shared state that decides which vehicle is driven, which camera views are
 * allowed, whether the timer runs and whether pause opens. Update keeps the level clock, and
 * time-out, crash, goods loss, win and exit each freeze play and open a result panel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using DarkTonic.MasterAudio;
using DG.Tweening;

public class CarParkGameRule : MonoBehaviour {
	//---------------------------------------------------------------是否导入AND设置
	[Space(10)]
	public SmoothFollow followCamera;//相机
	//---------------------------------------------------------------各个车辆
	[Space(10)]
	//DumpTruck
	public RCCCarControllerV2 userCar;//自己的车
	/// <summary>
	/// The three map points are switched by SetCameraTarget so that only the driven vehicle's
	/// marker is enabled.
	/// </summary>
	public MiniMapPoint userCarMapPoint;
	public DumpTruckArea userDumpArea;//自己的车铲区域
	//Loader
	[Space(10)]
	//挖掘机
	public RCCCarControllerV2 userLoader;//自己的挖掘机
	public MiniMapPoint userLoaderMapPoint;
	public VehiclePositionAiControl userLoaderAi;//用于挖掘机动作
	public LoaderJointAnimator userJointAnimator;//用于挖掘机动作
	public LoaderAutoLoad loaderAutoLoad;//用于挖掘机动作
	public SnowClearer loaderSnowClearer;
	public LoaderArea loaderShovelArea;
	//---------------------------------------------------------------游戏状态设置
	[Space(10)]
	public GameState gameState = GameState.starting;
	//---------------------------------------------------------------相机
	[Space(10)]
	public string[] cameraList;//所有相机名称
	public CarParkUICtrl uiCtrl;//UI控制器
	public int nowCameraIndex;//当前相机模式
	//---------------------------------------------------------------游戏状态信息
	[Space(10)]
	//Truck Info
	public float nowGoodsMass;//当前货车的质量
	public int truckNum;//辅助检测
	public bool loaderIsEmpty = true;//目前是否是空铲子
	/// <summary>
	/// truckCloseDistance is in world units; Update compares the loader-to-truck distance against
	/// it on level 1 only.
	/// </summary>
	public float dumpTruckPitAreaClearDuration = 2f;
	public float truckCloseDistance = 10f;
	//Loader infoc
	public bool loaderIsTriggerTruck;//目前铲子有没有碰到矿卡
	//Dragger Info
	public RCCCarControllerV2 userDigger;
	public MiniMapPoint DiggerMapPoint;
	public bool isDiggerAnimationing = false; //挖掘机抓石头的动画播放中
	public bool isChangeFullTruck = false; //是否交换空矿卡
	public bool isFail;//游戏是否失败
	/// <summary>
	/// Goes down by one in BusPeopleGoInOver, where reaching exactly 0 activates finalPoint, and
	/// goes up by one each time DumpTruckUnloadMissionOver runs.
	/// </summary>
	public int missionCount; // 该关卡指定的任务次数 主要用来解决换矿卡，选择任务时初始化卡车的位置 矿卡换空矿车时+1
	public GameObject finalPoint;//分解点。途中经过分解点时missionCount--
	public bool EditorLevel;
	public int nowGoods;//当前倾倒的货物数量
	/// <summary>
	/// Remaining seconds in a normal level; free mode and editor levels start it at 1 and count it
	/// upward, so those levels never time out.
	/// </summary>
	public float time = 100.0f;
	//---------------------------------------------------------------DEBUG用卸载按钮
	[Space(10)]
	public Button unloadBtn;
	//---------------------------------------------------------------检测自己的用户等级
	[Space(10)]
	private NowCarType[] nowLevelCartype;
	//--------------------------------------------------------------关卡信息
	[Space(10)]
	public GameObject levelObjectParent;//关卡父级
	public LevelCreater_H levelCreator;//关卡生成器
	public ArrowTriger arrowTrigger;
	//--------------------------------------------------------------各种状态
	public bool isLoad;
	public bool hasWin;
	/// <summary>当前技卡车和挖掘机的距离</summary>
	public Vector3 currentTruckDistance;
	/// <summary>任务 </summary>
	public InGameMission ingameMission;
	/// <summary>箭头 </summary>
	public MissionArrow arrow;
	public bool arrowLookOther = false;
	[Header("测试字段")]
	public RCCCarControllerV2 nowcar;

	/// <summary>
	/// Set in Awake so other objects and OnChangeCar can reach the active rule; a later Awake on
	/// another instance replaces it.
	/// </summary>
	public static CarParkGameRule single;
	public Button resetButton;
	/// <summary>
	/// Read once by SetTruckState, half a second after the truck spawns, to pick pit state 1 (full)
	/// or 0.
	/// </summary>
	public bool truckIsFull=false;

	#region 记录点

	///<summary>强制初始化</summary>
	public bool[] initCarType = new bool[3];

	#endregion

	#region 新需求的记录方法
	/// <summary>
	/// Set true only when CameraNextChange leaves the view index at 1, and cleared at the start of
	/// every such change.
	/// </summary>
	public bool cankdCamera = false;
	/// <summary>变换开始的黑幕 </summary>
	public GameObject blackmask;
	/// <summary>记录点倍数</summary>
	public Text guideNumText;
	public bool unLoadOver = false;
	#endregion

	#region 新需求 回退按钮

	/// <summary>回退按钮 </summary>
	public Button resetPlayButton;
	/// <summary>是否是重置位置过程中 </summary>
	private bool isResetPosition = false;
	/// <summary>设置一个默认颜色 来记录 </summary>
	public Color ResetButtondisableColor = Color.white;

	#endregion

	#region 本场景的记录点

	/// <summary>当前录制位置 </summary>
	public RecordPosition NowRecordpos;
	/// <summary>记录点数量 </summary>
	public int guideInFreeMode = 0;

	#endregion 

	/// <summary>
	/// Reads the user data on every access, so it always matches nowlevel even after OnNextLevel
	/// changes it.
	/// </summary>
	public int level {
		get {
			return Main.Sington().GetUserData().nowlevel;
		}
	}

	#region Unity Method


	/// <summary>
	/// Runs before Start, so single is available to any object whose Start runs in this scene;
	/// blackmask must be assigned or the Destroy call throws.
	/// </summary>
	void Awake() {
		single = this;
		for (int i = 0; i < 3; i++) {
			initCarType[i]=false;
		}
		if (unloadBtn != null) {
			unloadBtn.gameObject.SetActive(false);
		}
		Destroy(blackmask.gameObject, 1.2f);
	}

	//开始初始化
	void Start() {
		// Observers are added before the vehicles spawn; the repeating arrow refresh that
		// DoAddObserver schedules first fires at 0.1 s, by which time Initialize_Start has already
		// set userCar and arrow targets.
		SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
		//添加监听Observer

		DoAddObserver();

		Invoke("PlayMusic", .3f);
		//初始化相机镜头
		nowLevelCartype =Object.FindObjectsOfType<NowCarType>();
		
		Initialize_Start();
		uiCtrl.controlRoots.gameObject.SetActive(true);

		// Level 2 gets one extra guide prefab at a fixed world position.
		if(level==2)
		{
			GameObject go=(GameObject)Instantiate(Resources.Load("GuidePoint1"));
			go.transform.position = new Vector3(-14.05f,8.45f,-60.5f);
		}
		if (ModeInfo.GetSington().IsInFreeMode())
		{
			// The free mode tip shows after 2 s, and ShowFreeModeTip hides it again 4 s after
			// that.
			Invoke("ShowFreeModeTip", 2f);
		}

		DOVirtual.DelayedCall(0.1f, () => {//解决跳过教程后跳跃按钮被按下
			CrossPlatformInputManager.SetButtonUp("Jump");//解决跳过教程后跳跃按钮被按下
		});
	}

	public void BlackPanelChangeOver()
	{

	}

	public void ShowFreeModeTip() {
		UITween.ShowTween("FreeModeTip");
		Invoke("HideFreeModeTip", 4f);
	}

	public void HideFreeModeTip() {
		UITween.HideTween("FreeModeTip");
	}

	//开始初始化第一步
	public void Initialize_Start() {

		//生成关卡的父级
		if (!EditorLevel) {
			// Three setups: free mode loads Level_FreeMode with time 1; a normal level loads Level
			// plus the level number and takes its time limit from the level data; an editor level
			// initialises the mission from the level data and also starts at time 1.
			if (ModeInfo.GetSington().IsInFreeMode()) {
				levelObjectParent = (GameObject)Instantiate(Resources.Load("Level/Level_FreeMode"));
				time = 1f;
				AnalyticsEvent.LogEvent("Enter Free Run Mode");
			} else {
				levelObjectParent = (GameObject)Instantiate(Resources.Load("Level/Level" + Main.Sington().GetUserData().nowlevel));
				time = Main.Sington().GetNowLevelData(this.level).Time;
				AnalyticsEvent.LogEvent("Enter Level" + Main.Sington().GetUserData().nowlevel);
			}
		} else {
			ingameMission.InitData(Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel));
			levelObjectParent = (GameObject)Instantiate(Resources.Load("Level/Level" + this.level));
			time = 1f;
		}
		// The order matters. InstantiateLoader writes userCar.canControl, so the truck must exist
		// first. ChangeToLoader writes userDigger.canControl and SetCameraTarget enables
		// DiggerMapPoint, so the digger must exist before the switch.
		InstantiateTruck();
		InstantiateLoader();
		InstantiateDigger();
		ChangeToLoader();
		Check();
		// SetCameraTarget has already validated nowCameraIndex through SetCameraView; this applies
		// that view by name once more.
		followCamera.ChangeCameraByName(cameraList[nowCameraIndex]);
		Invoke("DelayShowTip", 3);

	}
	public void Check() {
		// After ChangeToLoader the loader is controllable, so at startup this posts hideTips.
		if(userLoader.GetComponent<RCCCarControllerV2>().canControl)
		{
			NotificationCenter.DefaultCenter.PostNotification(this, "hideTips");
		}
	}
	public void DelayShowTip() {
	}
	//生成数矿卡
	public void InstantiateDigger()
	{
		// The third vehicle comes from the nowDump prefab name under Bus/ and must carry a
		// MiniMapPoint, which SetCameraTarget uses.
		userDigger = ((GameObject)Instantiate(Resources.Load("Bus/" + Main.Sington().GetUserData().nowDump))).GetComponent<RCCCarControllerV2>();
		DiggerMapPoint = userDigger.transform.GetComponent<MiniMapPoint>();
	}

	public void InstantiateTruck() {
		GameObject busObj = (GameObject)Instantiate(Resources.Load("Bus/" + Main.Sington().GetUserData().nowCar));
		Debug.Log(Main.Sington().GetUserData().nowCar);
		userCar = busObj.GetComponent<RCCCarControllerV2>();
		userCarMapPoint = busObj.GetComponent<MiniMapPoint>();
		// Only the dump area lookup is guarded. The later ToggleTransfer call still needs both the
		// truck and its DumpTruckArea to exist.
		if (userCar != null)
			userDumpArea = userCar.GetComponentInChildren<DumpTruckArea>();
		Invoke("SetTruckState",.5f);

		userDumpArea.ToggleTransfer(false);
	}
	public void SetTruckState()
	{
		if(truckIsFull)
		{
			// ForceSetState takes 1 when truckIsFull is set and 0 otherwise; this runs 0.5 s after
			// spawn through Invoke.
			userDumpArea.pitArea.ForceSetState(1);
		}
		else
		{
			userDumpArea.pitArea.ForceSetState(0);
		}
	}
	//生成挖掘机
	public void InstantiateLoader() {
		// Caches the loader's components for later handlers. SnowClearer receives a back reference
		// to this rule so it can call into it.
		userLoader = ((GameObject)Instantiate(Resources.Load("Bus/" + Main.Sington().GetUserData().nowLoader))).GetComponent<RCCCarControllerV2>();

		this.loaderAutoLoad = userLoader.gameObject.GetComponent<LoaderAutoLoad>();
		this.loaderSnowClearer = userLoader.gameObject.GetComponent<SnowClearer>();
		this.loaderSnowClearer.gameRule = this;
		this.loaderShovelArea = userLoader.GetComponentInChildren<LoaderArea>();


		// Starts the loader at rest and in control while the truck stays locked; this needs
		// userCar to be already spawned.
		userLoader.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
		userLoader.canControl = true;
		userCar.canControl = false;
		userLoaderMapPoint = userLoader.gameObject.GetComponent<MiniMapPoint>();
		this.uiCtrl.InitLoaderSlider();
		// Called directly rather than through a notification, so the shovel starts marked as
		// empty.
		LoaderBeginClearMission(null);
	}

	#endregion
	#region Observer
	/// <summary>
	/// 添加监听
	/// </summary>
	public void DoAddObserver() {
		// The first group registers by message name, and from ChangeVehicle onward handlers are
		// registered as method references.
		NotificationCenter.DefaultCenter.AddObserver(this, "ParkComplete"); //监听停车任务
		NotificationCenter.DefaultCenter.AddObserver(this, "MissionComplete"); //监听挖去任务
		NotificationCenter.DefaultCenter.AddObserver(this, "OutSide");
		NotificationCenter.DefaultCenter.AddObserver(this, "GoodChange");
		NotificationCenter.DefaultCenter.AddObserver(this, "TransmissionMove");
		NotificationCenter.DefaultCenter.AddObserver(this, "UnloadThings");
		NotificationCenter.DefaultCenter.AddObserver(this, "UnloadOres");//监听挖掘机完成20次倾倒
		NotificationCenter.DefaultCenter.AddObserver(this, "EndLoaderUnload");//监听挖掘机倾倒结束
		NotificationCenter.DefaultCenter.AddObserver(this, "EndLoaderLoad");//监听挖掘机完成铲矿任务
		NotificationCenter.DefaultCenter.AddObserver(this, "HideArrow");//监听箭头隐藏
		NotificationCenter.DefaultCenter.AddObserver(this, "AddGoodMass");
		NotificationCenter.DefaultCenter.AddObserver(this, ChangeVehicle);//监听车辆切换
		NotificationCenter.DefaultCenter.AddObserver(this, LoaderBeginClearMission);//监听挖掘机铲矿任务
		NotificationCenter.DefaultCenter.AddObserver(this, LoaderClearMissionOver);
		NotificationCenter.DefaultCenter.AddObserver(this, LoaderBeginUnloadMission);
		NotificationCenter.DefaultCenter.AddObserver(this, LoaderUnloadMissionOver);
		NotificationCenter.DefaultCenter.AddObserver(this, DumpTruckBeginUnloadMission);
		NotificationCenter.DefaultCenter.AddObserver(this, DumpTruckUnloadMissionOver);

		NotificationCenter.DefaultCenter.AddObserver(this, LoaderBeginStone); //监听挖掘机完成铲矿任务

		// Re-points the mission arrow once a second, starting 0.1 s from now.
		InvokeRepeating("FreashLookTarget", 0.1f, 1f);
	}

	void FreashLookTarget(){
		// Finds the target nearest to the truck. arrowLookOther selects which target set is
		// searched.
		this.arrow.lookTarget = this.ingameMission.GetNearestTarget( this.userCar.transform , this.arrowLookOther );
		// In the other-target mode, when nothing is found, the arrow falls back to main targets
		// and turns green; the next tick then searches the main set.
		if (this.arrowLookOther && this.arrow.lookTarget == null) {
			this.ChangeToLookMain();
		}
	}

	public void ChangeToLookOther() {
		this.arrow.ChangeColor(Color.red);
		this.arrowLookOther = true;
	}

	public void ChangeToLookMain() {
		this.arrow.ChangeColor(Color.green);
		this.arrowLookOther = false;
	}

	void SetCameraTarget(RCCCarControllerV2 carController) {
		// The camera follows a child named CameraTarget, which every vehicle prefab must have.
		followCamera.target = carController.transform.FindChild("CameraTarget");

		if (carController == userCar) {
			userCarMapPoint.enabled = true;
			this.userLoaderMapPoint.enabled = false;
			this.DiggerMapPoint.enabled = false;

		} else if (carController == userLoader) {
			userCarMapPoint.enabled = false;
			this.userLoaderMapPoint.enabled = true;
			this.DiggerMapPoint.enabled = false;
		} else if(carController == userDigger)
		{
			userCarMapPoint.enabled = false;
			this.userLoaderMapPoint.enabled = false;
			this.DiggerMapPoint.enabled = true;
		}
		// Re-checks the current view, because first-person views are skipped for vehicles that are
		// not controllable; callers therefore set canControl before calling this.
		SetCameraView(nowCameraIndex);
	}

	public void TargetChangeOver() {
	}

	/// <summary>
	/// 显示关卡提示
	/// </summary>
	/// <param name="targetLevel">Target level.</param>
	/// <param name="index">Index.</param>
	public void ShowLevelTip(int targetLevel, int index) {
		if (ModeInfo.GetSington().IsInFreeMode()) {
			return;
		}
		if (targetLevel != level) {
			return;
		}
		// Each tip shows at most once per scene. index is 1-based, so ShowLevelTip(1, 5) marks
		// hasShowLevelOneTipList[4] and loads the LevelTip1_5 prefab. The lists must already hold
		// that many entries, and levels other than 1 and 2 show nothing.
		if (targetLevel == 1 && hasShowLevelOneTipList[index - 1] == false) {
			hasShowLevelOneTipList[index - 1] = true;
		} else if (targetLevel == 2 && hasShowLevelTwoTipList[index - 1] == false) {
			hasShowLevelTwoTipList[index - 1]=true;
		} else {
			return;
		}
		string name = "LevelTip" +targetLevel+"_"+index;
		Debug.Log("Show "+name);
		if (Main.Sington().GetUserData().nowlevel == targetLevel) {
			GameObject newPlatformGO = (GameObject)Instantiate(Resources.Load(name));
			#pragma warning disable 618
			newPlatformGO.name = name;
			#pragma warning restore 618
		}
	}

	public void ShowLevelTip(int targetLevel, int index, float delay) {
		if (ModeInfo.GetSington().IsInFreeMode()) {
			return;
		}
		// The free mode check happens when the call is scheduled; the level and once-only checks
		// happen when the delay ends.
		DOVirtual.DelayedCall(delay, () => {
			ShowLevelTip(targetLevel, index);
		});
	}
	public List<bool> hasShowLevelOneTipList = new List<bool>();
	public List<bool> hasShowLevelTwoTipList = new List<bool>();

	void PlayMusic() {
		MasterAudio.StartPlaylist("InGame");
	}
	//----------fix time scale
	public bool fixTimeScaleofStartFlag = true;

	public void FixTimeScaleofStart(){
			// A one-shot recovery: if the time scale is still 0 on the first call, it is put back
			// to 1 and the flag blocks any later run.
			if(fixTimeScaleofStartFlag && TimeManager.scale == 0)
			{
				Debug.Log("=============fixTimeScaleofStartFlag");
				TimeManager.scale = 1;
				fixTimeScaleofStartFlag = false;
			}
	}
	void Update() {
		if (!EditorLevel) {
			if (time > 0) {
				// The clock only moves while some vehicle is controllable, so freezes, crashes and
				// vehicle locks stop it. Once a normal level reaches 0, the time > 0 guard stops
				// further changes.
				if (userCar.canControl || userLoader.canControl || userDigger.canControl)
                {
                    if (ModeInfo.GetSington().IsInFreeMode()) {
						time = time + Time.deltaTime;
					} else {
						time = time - Time.deltaTime;
					}
				}
			}
		} else {
			// Editor levels always count up, whatever the control state.
			time = time + Time.deltaTime;
		}

		// isFail makes the time-out fire once, and never after a win; the fail screen waits 1
		// second on unscaled time (the true argument) so it still shows with the game slowed or
		// stopped.
		if (time <= 0 && isFail == false && hasWin == false) {
			isFail = true;
			uiCtrl.ShowInfo("Time Out!");
			DOVirtual.DelayedCall(1, ShowFail, true);
			MasterAudio.PlaySound("TimeOut");
		}

		if(this.level == 1){
			this.currentTruckDistance = this.userLoader.transform.position - this.userCar.transform.position;
			// Example: with the default truckCloseDistance of 10, a loader 8 units from the truck
			// with a full shovel triggers tip 1_5; ShowLevelTip ensures it appears only once.
			if(this.currentTruckDistance.magnitude <= this.truckCloseDistance &&  this.loaderSnowClearer.shovelFull){
				ShowLevelTip(1, 5, .1f);
			}
		}

		//铲子里物体为0 退出甲级点击界面
		if (loaderShovelArea.pitArea.value < 0.1 && loaderIsTriggerTruck) {
			uiCtrl.Hide();
		}

		ResetButtonState();
	}

	void ShowFail() {
		if (this.level == 1 && !ModeInfo.GetSington().IsInFreeMode()) {
			Debug.Log ("-------------level:" + this.level);
			SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
		} else {
			SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
		}
		// Stops the game clock before the fail panel opens.
		TimeManager.scale = 0;
		uiCtrl.OpenFail();
	}

	void ParkComplete(NotificationCenter.Notification note) {
		followCamera.ChangeCameraByName("Camera2");
		// Parking switches to a fixed camera and freezes both the truck and the loader.
		SetVehicleFreeze();
	}

	public void SetVehicleFreeze() {
		userCar.canControl = false;
		Rigidbody userCar_rigbody = userCar.GetComponent<Rigidbody>();
		userCar.GetComponent<Rigidbody>().velocity = Vector3.zero;
		// Zeroing velocity and speed, plus freezing vertical position and X/Z rotation, keeps the
		// vehicle in place and upright. The digger is not frozen here.
		userCar_rigbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX;
		userCar.GetComponent<RCCCarControllerV2>().speed = 0;
		userLoader.canControl = false;
		Rigidbody userLoader_rigbody = userLoader.GetComponent<Rigidbody>();
		userLoader.GetComponent<Rigidbody>().velocity = Vector3.zero;
		userLoader_rigbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX;
		userLoader.GetComponent<RCCCarControllerV2>().speed = 0;
	}

	void OutSide(NotificationCenter.Notification note) {
		loaderShovelArea.isShowPartices();
		followCamera.ChangeCameraByName("Dead");
		userCar.canControl = false;
		// Schedules the crash message only for the first failure; isFail is set afterward so that
		// repeat crashes skip it.
		if (isFail == false)
			Invoke("ShowOutSideOver", 1.5f);
		TimeManager.scale = .5f;
		// Raising the centre of mass to 5 units makes the truck tip over while the game runs at
		// half speed.
		userCar.GetComponent<Rigidbody>().centerOfMass = new Vector3(0, 5, 0);
		isFail = true;
	}


	void GoodChange(NotificationCenter.Notification note) {

		// The sender must be a GoodTriger. Its total becomes both nowGoods and the UI text, for
		// example " 12 t".
		nowGoods = ((GoodTriger)note.sender).totleGoods;

		uiCtrl.FreashGoodData(" " + ((GoodTriger)note.sender).totleGoods + " t");
		ShowGoodLoseOver();
	}

	void ShowGoodLoseOver() {
		// A total of zero fails the level 2 s later on unscaled time. Unlike the time-out, this
		// does not check isFail or hasWin.
		if (nowGoods == 0) {
			isFail = true;
			uiCtrl.ShowInfo("All the goods lost!");
			DOVirtual.DelayedCall(2f, ShowFail, true);
			MasterAudio.PlaySound("TimeOut");
		}
	}


	void ShowOutSideOver() {
		TimeManager.scale = .5f;
		uiCtrl.ShowInfo("Your vehicle crashed!");
		DOVirtual.DelayedCall(2f, ShowFail, true);
		MasterAudio.PlaySound("TimeOut");
	}

	//人 传送到车上 进入地点
	void BusPeopleGoInOver(NotificationCenter.Notification note) {
		userCar.canControl = true;
		followCamera.ChangeCameraByName(cameraList[nowCameraIndex]);
		missionCount -= 1;
		// Example: with missionCount at 1, this drop to 0 activates finalPoint; counts that start
		// at 0 go negative and never activate it.
		if (missionCount == 0) {
			finalPoint.SetActive(true);
		}
	}

	//挖掘机开始铲石头
	public void LoaderBeginClearMission(NotificationCenter.Notification note) {
		loaderSnowClearer.shovelFull = false;
	}

	public void OnTipButtonClick(NotificationCenter.Notification note) {
		uiCtrl.OnTriggerTipEvent(note.name);
	}

	//挖掘机铲完任务
	public void LoaderClearMissionOver(NotificationCenter.Notification note) {

		UITween.ShowTween("ShovelSliderMask");
		// Marks the shovel as full both in its pit area (1.0) and in the SnowClearer flag. The
		// slider is locked and the dump area transfer is switched on until LoaderUnloadMissionOver
		// switches it off.
		loaderShovelArea.pitArea.FreshValue(1.0f);
		loaderSnowClearer.shovelFull = true;
		uiCtrl.ToggleLoaderSliderControl(false);
		ShowLevelTip(1, 4, 1);
		userDumpArea.ToggleTransfer(true); //关闭矿卡收矿，即不收矿了
		uiCtrl.ChangeToHide();//换成完成 点击变为  加载界面 挪石头
	}

	public void LoaderBeginUnloadMission(NotificationCenter.Notification note) {
		// The loader is locked and its controls hidden while the shovel unloads.
		userLoader.canControl = false;
		uiCtrl.ToggleControlRoot(false);
		uiCtrl.ChangeToShovel();
		if (level == 2) {
			// On level 2 this tip prefab is loaded directly after 1 s, bypassing the once-only
			// lists of ShowLevelTip.
			DOVirtual.DelayedCall(1, () => {
				Instantiate(Resources.Load("LevelTip1_6"));
			});
		}
	}

	public void LoaderUnloadMissionOver(NotificationCenter.Notification note) {
		// Reverses LoaderClearMissionOver: the controls return, the shovel is marked empty and the
		// dump area transfer is switched off.
		uiCtrl.ToggleControlRoot(true);
		loaderSnowClearer.shovelFull = false;
		userLoader.canControl = true;
		ShowLevelTip(1, 7, 1);
		userDumpArea.ToggleTransfer(false);
		uiCtrl.ChangeToCrank();
	}

	public void LoaderBeginStone(NotificationCenter.Notification note){
		ShowLevelTip(1, 8, 1);
		uiCtrl.CrankDown.SetActive(false);
		uiCtrl.crankSlider.value = 1;
		uiCtrl.freshCrankAndShovelDirection();
	}

	public void DumpTruckBeginUnloadMission(NotificationCenter.Notification note) {
		// The truck is locked in CheckGoodsCount before unloading. Without an unload button the
		// unload starts at once; otherwise the player must press the button.
		UnloadThings();
	}

	public void DumpTruckUnloadMissionOver(NotificationCenter.Notification note) {
		unLoadOver = true;
		// Each finished truck unload counts one more mission and refreshes the mission info.
		missionCount += 1;
		uiCtrl.missionInfo.FreshInfo(missionCount);
	}

	public void ChangeVehicle(NotificationCenter.Notification note) {
		// A null notification means the truck; any posted notification switches to the loader.
		bool isTruck = (note == null);
		userCar.canControl = isTruck;
		userLoader.canControl = !isTruck;
		SetCameraTarget(isTruck ? userCar : userLoader);
		uiCtrl.ToggleLoaderSliderControl(!isTruck);
		if (isTruck) {
			SetCameraTarget(userCar);
		} else {
			SetCameraTarget(userLoader);
		}
		NotificationCenter.DefaultCenter.PostNotification(this, "FreshAirCollider");
		NotificationCenter.DefaultCenter.PostNotification(this, "ForceButtonUp"); //解决按着加载按钮 换车 然后挖掘机还在转的问题
	}

	public void ChangeToLoader() {
		// Exactly one vehicle is left controllable. canControl is set before SetCameraTarget so
		// the view check sees the new driver; the same pattern holds for ChangeToTruck and
		// ChangeToDigger.
		this.nowcar = this.userLoader;
		userCar.canControl = false;
		userLoader.canControl = true;
		userDigger.canControl = false;
		uiCtrl.ToggleLoaderSliderControl(false);
		SetCameraTarget(userLoader);
		NotificationCenter.DefaultCenter.PostNotification(this, "FreshAirCollider");
	}

	public void ChangeToTruck() {
		this.nowcar = this.userCar;
		userCar.canControl = true;
		userLoader.canControl = false;
		userDigger.canControl = false;
		uiCtrl.ToggleLoaderSliderControl(false);
		SetCameraTarget(userCar);
		NotificationCenter.DefaultCenter.PostNotification(this, "FreshAirCollider");
	}

	public void ChangeToDigger() {
		this.nowcar = this.userDigger;
		userCar.canControl = false;
		userLoader.canControl = false;
		userDigger.canControl = true;
		uiCtrl.ToggleLoaderSliderControl(false);
		SetCameraTarget(userDigger);
		NotificationCenter.DefaultCenter.PostNotification(this, "FreshAirCollider");
	}

	private void MissionComplete(NotificationCenter.Notification note) {
		if (this.level == 1 && !ModeInfo.GetSington().IsInFreeMode()) {
			SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
		} else {
			SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
		}
		// hasWin blocks the time-out in Update and blocks ShowPause.
		hasWin = true;
		TimeManager.scale = .5f;
		MasterAudio.StopAllPlaylists();
		MasterAudio.PlaySound("LevelComplete");

		// The last argument makes the delay ignore the time scale, so the win panel still opens
		// while the game runs at half speed.
		DOVirtual.DelayedCall(2f, ShowWinUI, true);
	}

	private void TransmissionMove() {
		TransmissionControl.GetInstance().inMoving = true;
		userCar.canControl = false;
		// Both objects are found by name and must exist in the level.
		GameObject.Find("ArrowCube").GetComponent<ArrowTriger>().ChangeTargetToExit();
		GameObject.Find("GoodTriger").GetComponent<GoodTriger>().FenLi();
	}

	private void UnloadThings() {
		CheckGoodsCount();
		if (unloadBtn != null) {
			unloadBtn.gameObject.SetActive(true);
		} else {
			PressUnloadBtn();
		}
	}

	void CheckGoodsCount() {
		userCar.canControl = false;
	}

	void ShowWinUI() {
		TimeManager.scale = 0;
		SetVehicleFreeze();
		uiCtrl.OpenWin();
		UITween.SetTweenHide("winOver");
		UITween.SetTweenHide("Star1");
		UITween.SetTweenHide("Star2");
		UITween.SetTweenHide("Star3");
		int starCount = 0;
		float delay = 1f;
		// Each threshold the remaining time beats adds one star and 0.3 s to the panel delay.
		// Example: time 50 with thresholds 30, 45 and 60 gives 2 stars and a delay of 1.6 s.
		if (time > Main.Sington().GetNowLevelData(level).g1st) {
			delay += 0.3f;
			UITween.ShowTween("Star1");
			MasterAudio.PlaySound("level_star1", 1f, 1f, 1f);
			starCount++;
		}
		if (time > Main.Sington().GetNowLevelData(level).g2st) {
			UITween.ShowTween("Star2");
			delay += 0.3f;
			MasterAudio.PlaySound("level_star2", 1f, 1f, 1.5f);
			starCount++;
		}
		if (time > Main.Sington().GetNowLevelData(level).g3st) {

			UITween.ShowTween("Star3");
			delay += 0.3f;
			MasterAudio.PlaySound("level_star3", 1f, 1f, 2f);
			starCount++;
		}
		int newStarNum = 0;
		int newMoneyNum = 0;
		// Only stars above the stored best are paid. A stored best of 1 and a new result of 2 pay
		// one star times the level money, then raise the stored best to 2; an equal or lower
		// result pays nothing.
		if (starCount > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars) //避免突破问题
        {
			newStarNum = starCount - Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars;
			newMoneyNum = (starCount - Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars) * Main.Sington().GetNowLevelData(level).money;
			Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars = starCount;
		}

		// The time bonus pays 3 per whole remaining second, so 50.7 s pays 150 on top of the star
		// money.
		int guideNum = 3;
		var nextLevelData = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1);
		// Winning unlocks the next level whenever level data exists for it.
		if (nextLevelData != null) {
			nextLevelData.isunlcok = true;
		}
		uiCtrl.SetWinInfo(
			newMoneyNum,//本关可赚的钱
			(int)time * guideNum, //四个争取点
			"x" + newStarNum, //得星数
			"x" + (int)time, //争取点
			"x" + Main.Sington().GetNowLevelData(level).money, //本关奖励
			"x" + guideNum);
		//给钱
		Main.Sington().GetUserData().money += newMoneyNum + (int)time * guideNum;
		// Both delayed calls run on unscaled time because the time scale is 0 here; the rating
		// step then calls showWinButtons.
		DOVirtual.DelayedCall(delay, () => {
			UITween.ShowTween("wininfo");
		}, true);

		DOVirtual.DelayedCall(delay + 0.8f, () => {
			
			RatemeLevelHandler.GetInstance().CompleteLevel(Main.Sington().GetUserData().nowlevel.ToString(), showWinButtons);
		}, true);
		TimeManager.scale = 0;
	}

	void showWinButtons() {
		UITween.ShowTween("winOver2");
		UITween.ShowTween("winOver3");
	}

	void HitSomeThing(NotificationCenter.Notification note) {
	}

	public void CameraNextChange() {
		
		// Camera changes are ignored while no vehicle is controllable.
		if (!userCar.canControl && !userLoader.canControl && !userDigger.canControl)
			return;
		
		#region 
		cankdCamera = false;
		nowCameraIndex++;
		SetCameraView(nowCameraIndex);

		if (nowCameraIndex == 1) {
			cankdCamera = true;
			Debug.Log("cankdCamera--11" + cankdCamera);
		}
		#endregion
	}
	/// <summary>
	/// 开启后设置有没有第一次按Switch时 开启
	/// </summary>
	public void SetCameraView(int targetViewIndex) {
		// Works on nowCameraIndex rather than its argument. The index wraps to 0 when it reaches
		// the list length; for example, with 4 names, index 3 moves on to 4 and becomes 0.
		if (nowCameraIndex == cameraList.Length) {
			nowCameraIndex = 0; //1是第一人称
		}
		SmoothFollowData NowTargetCar = followCamera.ReturnCamera(cameraList[nowCameraIndex]);
		// A name with no camera data is skipped by advancing again recursively, and the line below
		// then applies whatever index that recursion left.
		if (NowTargetCar == null)//第一人称就跨过 
		{
			CameraNextChange();
			return;
		}
		// First-person views whose names contain Truck, Loader or Digger are skipped while that
		// vehicle is not controllable.
		if (NowTargetCar.isFirstPerson) {
			if (!userCar.canControl &&NowTargetCar.name.Contains("Truck")) {
				CameraNextChange();
			}
			if (!userLoader.canControl &&NowTargetCar.name.Contains("Loader")) {
				CameraNextChange();
			}
			if (!userDigger.canControl && NowTargetCar.name.Contains("Digger")) {
				CameraNextChange();
			}
		}
		followCamera.ChangeCameraByName(cameraList[nowCameraIndex]);
	}

	public void ShowPause() {
		// Pause opens only while some vehicle is controllable and the level is not won.
		if ((!userCar.canControl && !userLoader.canControl && !userDigger.canControl) || hasWin)
			return;
		SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
		TimeManager.scale = 0;
		uiCtrl.OpenPause();
	}

	public void HidePause() {
		TimeManager.scale = 1;
		uiCtrl.ClosePause();
	}

	public void OnMenu() {
		TimeManager.scale = 1;
		Loading.LoadScene("Cover", "Loading");
	}

	public void OnExit() {
		SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
		uiCtrl.ClosePause();
		MasterAudio.PlaySound("LevelComplete");
		TimeManager.scale = 0;
		SetVehicleFreeze();
		uiCtrl.OpenWin();
		UITween.SetTweenHide("winOver");
		UITween.SetTweenHide("wininfo");
		// The free mode payout is checkpoints times freeModeMoney; 3 checkpoints at the default
		// 200 adds 600.
		uiCtrl.SetFreeInfo(guideInFreeMode,freeModeMoney,(guideInFreeMode*freeModeMoney));
		Main.Sington().GetUserData().money += (guideInFreeMode * freeModeMoney);
		DOVirtual.DelayedCall(0.5f, () => {
			UITween.ShowTween("wininfo");
			showWinButtons();
		}, true);
		TimeManager.scale = 0;
	}

	public void OnLevelSelect() {
		TimeManager.scale = 1;
		Loading.LoadScene("Garage", "Loading");
	}

	public void OnReset() {
		// The time scale is restored before loading, because the fail, win and pause paths leave
		// it at 0.
		TimeManager.scale = 1;
		Loading.LoadScene(Application.loadedLevelName, "Loading");
	}

	public void OnNextLevel() {

		// With no data for the next level the player goes back to the Cover scene; otherwise the
		// level number is raised before the Garage scene loads.
		if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) == null) {
			Loading.LoadScene("Cover", "Loading");
			return;
		}
		Main.Sington().GetUserData().nowlevel += 1;
		Loading.LoadScene("Garage", "Loading");

	}

	public void PressUnloadBtn() {
        UITween.SetTweenHide("UnLoadff");

		// The button is disabled once pressed so the truck opens only once.
		userCar.GetComponent<TruckAni>().Open();
		if (unloadBtn != null) {
			unloadBtn.interactable = false;
		}
		followCamera.ChangeCameraByName("Camera5");
	}

	public void ToggleActionCameraView(ActionFlags actionViewFlag) {

	}

	public void EndLoaderUnload(NotificationCenter.Notification note) {
	}

	public void EndLoaderLoad(NotificationCenter.Notification note) {
		userLoader.canControl = true;
		userCar.canControl = false;
		// Control returns to the loader, and the arrow then follows the loader and points at the
		// truck.
		SetCameraTarget(userLoader);
		arrowTrigger.GetArrowComponent.followtarget = userLoader.transform;
		arrowTrigger.GetArrowComponent.target = userCar.transform;
		arrowTrigger.GetArrowComponent.isloaderTarget = true;

		NotificationCenter.DefaultCenter.PostNotification(this, "FreshAirCollider");
		// Calling Update directly refreshes the arrow at once instead of waiting for its next
		// frame.
		arrowTrigger.GetArrowComponent.Update();
	}

	public void UnloadOres(NotificationCenter.Notification note) {
		// During the 0.5 s fade, ore instances are destroyed at 0.4 s and Show is posted at 0.5 s,
		// both on unscaled time.
		DOVirtual.DelayedCall(0.4f, () => {
			NotificationCenter.DefaultCenter.PostNotification(this, "DestroyOreInstances");
		}, true);
		DOVirtual.DelayedCall(0.5f, () => {
			NotificationCenter.DefaultCenter.PostNotification(this, "Show");
		}, true);
		FadeEffect.DoFade(0.5f, null, string.Empty, 0.5f);
	}

	public void HideArrow(NotificationCenter.Notification note) {
		arrowTrigger.GetArrowComponent.followtarget = null;
		arrowTrigger.GetArrowComponent.target = null;
		arrowTrigger.GetArrowComponent.isloaderTarget = false;
	}

	public void AddGoodMass(){
		// Each call adds 0.1 to the tracked goods mass.
		nowGoodsMass+=0.1f;
	}

	public void ResetPosition(){
	}

	public bool CanResetPosition(){
		// A reset needs a controllable truck and a recorded position; a zero vector counts as no
		// record.
		if(!userCar.canControl) return false;
		if (this.resetPosition == Vector3.zero) return false;
		return true;
	}
    //新需求 回退按钮
    //-----------------
    /// <summary>记录点 </summary>
    public int freeModeMoney = 200;
	public Vector3 resetPosition = Vector3.zero;
	public Vector3 resetAngle = Vector3.zero;

	public void ResetButtonState() {
	}

	#region 死亡方法
	public void CarDead(){
		// Waits 0.1 s, then handles the failure like OutSide but locks and tips both the truck and
		// the loader.
		Invoke("DeadAndSetCameraFix", 0.1f);
	}
	void DeadAndSetCameraFix()
	{
		followCamera.ChangeCameraByName("Dead");
		userCar.canControl = false;
		userLoader.canControl = false;
		if (isFail == false)
			Invoke("ShowOutSideOver", 1.5f);
		TimeManager.scale = .5f;
		userCar.GetComponent<Rigidbody>().centerOfMass = new Vector3(0, 5, 0);
		this.userLoader.GetComponent<Rigidbody>().centerOfMass = new Vector3(0, 5, 0);
		isFail = true;
	}
	#endregion

	public void ChangeCar()
	{
		// Button states 0, 1 and 2 pick the truck, the loader and the third vehicle. Any other
		// state changes nothing, but Jump is still released.
		if(uiCtrl.changeCarButton.nowButtonStateNumber == 0)
		{
			OnChangeCar(CarType.Truck);
		}
		else if(uiCtrl.changeCarButton.nowButtonStateNumber == 1)
		{
			OnChangeCar(CarType.Loader);
		}
		else if(uiCtrl.changeCarButton.nowButtonStateNumber == 2)
		{
			OnChangeCar(CarType.Digger);
		}
		CrossPlatformInputManager.SetButtonUp("Jump");
	}

	void OnChangeCar(CarType _CarType)
	{
		// Goes through single, which is this instance after Awake.
		switch (_CarType)
		{
		case CarType.Truck:
			single.ChangeToTruck();
			single.uiCtrl.ChangeToHide ();//换成完成 点击变为  加载界面 挪石头
			break;
		case CarType.Loader:
			single.ChangeToLoader();
			break;
		case CarType.Digger:
			single.ChangeToDigger();
			single.uiCtrl.ChangeToHide ();//换成完成 点击变为  加载界面 挪石头
			break;
		default:
			break;
		}
	}
	#endregion

	#region 记录点
	public void OnFreeModeCheckPointEnter()
	{
		uiCtrl.ShowReward(60);
	}

	public void FreeModeGetRewardNode()
	{
		// The counter is shown on screen and multiplied by freeModeMoney in OnExit.
		guideInFreeMode++;
		guideNumText.text = guideInFreeMode.ToString();
		uiCtrl.ShowReward_freemode(60);
	}
	#endregion

	public enum GameState {
		starting,
		running,
		pause,
		stop,
		over
	}
}
