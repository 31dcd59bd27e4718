/*
 * Drives the main menu scene of a delivery-truck game in three stages: main menu, truck (car)
 * selection and cargo (deliverable) selection. The current stage is held in the static
 * selectionStatus. Touch events from ObserverCollider components arrive by collider name in four
 * handlers, split into main buttons and popup buttons. iTween "oncomplete" callbacks move the flow
 * from one stage to the next: the shutter opens and calls camMove, which leads to
 * enableCarSelection; Load leads to enableDeliverablesSelection; Back leads to DisableCarSelection
 * and then enableMenuSelection. Cash, sound, control choice and per-truck level counters are kept
 * in PlayerPrefs. The selected car, deliverable, level and mode sit in static fields, so they
 * survive scene loads.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
/// <summary>
/// Menu ui.
/// </summary>
public class MenuUI : MonoBehaviour
{
	// Buttons Colliders
	public ObserverCollider[] allColliders;
	/// <summary>
	/// Colliders of the popup buttons. Their handlers do not check blnPopup, so they keep working
	/// while a popup blocks the main buttons.
	/// </summary>
	public ObserverCollider[] allPopupColliders;

	// Game Objects
	public GameObject goShutter;
	public GameObject goMainMenu;
	public GameObject goCarSelection;
	public GameObject goDeliverableSelection;
    /// <summary>
    /// Starting balance. It is written to "totalcash" only on a first run, when that key does not
    /// yet exist.
    /// </summary>
    private int initCash = 300;

	// Camera
	public GameObject camMain;
	public Camera camGUI;

	// Audio Source
	public AudioSource auShutterOpen;
	public AudioSource auNext;
	public AudioSource auPrev;
	public AudioSource auCamMove;
	public AudioSource auButtonClick;

	/// <summary>
	/// When true, deliverables come from the car*DeliverablesKids arrays and quantities come from
	/// the keys that end in "Kids".
	/// </summary>
	public static bool isKidsMode = false;

	// Selection Status
	public enum SelectionStatus
	{
		Menu,
		Car,
		Deliverables
	};

	/// <summary>
	/// Chooses what Next, Prev and Back act on: the camera position across the trucks, or the list
	/// of deliverables shown.
	/// </summary>
	public static SelectionStatus selectionStatus;

	// Play Modes
	public enum PlayModes
	{
		Career,
		Express,
		ExpressKids
	};

	public static PlayModes playMode;

	// Delivery Item
	public enum DeliveryItem
	{
		Crates,
		LPGCylinder,
		Tyres,
		Barrels,
		Pipes,
		CargoBox,
		VendingMachine
	};

	public static DeliveryItem deliveryItem;

	// Car Selection
	public GameObject[] car1Deliverables;
	public GameObject[] car2Deliverables;
	public GameObject[] car3Deliverables;
	public GameObject[] car4Deliverables;
	public GameObject[] car5Deliverables;
	public GameObject[] car6Deliverables;


	public GameObject[] car1DeliverablesKids;
	public GameObject[] car2DeliverablesKids;
	public GameObject[] car3DeliverablesKids;
	public GameObject[] car4DeliverablesKids;
	public GameObject[] car5DeliverablesKids;
	public GameObject[] car6DeliverablesKids;


	public GameObject[] cars;
	/// <summary>
	/// One camera coordinate per truck, passed as the "z" target when the camera moves to a truck.
	/// Its length (6) sets the upper bound for selectedCar when stepping with Next.
	/// </summary>
	private float[] fCarSelectionCamXPos = { -42.5f, -36.45f, -29.5f, -22.6f, -16.5f, -9f };
	/// <summary>
	/// Index of the truck on screen, 0 to 5. It is static, so it keeps its value across scene
	/// loads; Back from truck selection resets it to 0.
	/// </summary>
	public static int selectedCar = 0;
	public static int selectedDeliverable = 0;

	// Buttons
	public Transform trNext;
	public Transform trPrev;
	public Transform trBack;
	public Transform trLoad;
	public Transform trStart;
	public Transform trSound;
	public Transform trCash;
	public Transform trStore;
	public Transform trUnlockBack;
	public Transform trUnlockDone;
	public Transform trUnlockProcess;

	public Transform trKidsMode;
	// Loading Capacity
	public Transform trLoadingCapacitybar;

	/// <summary>
	/// Scratch values for SetLoadingCapacity, which computes the bar's scale and offset from them.
	/// </summary>
	private float ftemp;
	/// <summary>
	/// Target local x of the cash, earning and deposit panels when they slide in. Start sets it
	/// from the screen's aspect ratio.
	/// </summary>
	private float xPosTopLeftBar;
	private float xPosLoadingCapacity;

	/// <summary>
	/// Loading capacity of the current truck, read from the game dictionary as a percentage that
	/// sizes the capacity bar.
	/// </summary>
	private int loadingCapacity;
	private float tempLocalScale;


	// Text Mesh
	public TextMesh tmEarningAmount;
	public TextMesh tmDepositAmount;
	public TextMesh tmCashAmount;
	public TextMesh tmUnlockMsg;
	public TextMesh tmUnlockValue;


	// GameObjects
	public GameObject goLoadingCapacity;
	public GameObject goKidsMode;
	public GameObject goDeposit;
	public GameObject goEarning;
	public GameObject goTotalCash;
	public GameObject goPopupUnlockTruck;
	public GameObject goLock;
	public GameObject goPopupCashAdded;
	public GameObject goPopupCredits;
	public GameObject goPopupControls;
	public GameObject goPopupFreeCash;
	public GameObject goPopupWarningCash;
	public GameObject goPopupLoading;
	public GameObject goPopupNoAds;
	public GameObject goPopupPlay;

	// Materials
	public Material matBtnNormal;
	public Material matBtnSel;
	public Material matSoundOn;
	public Material matSoundOff;
	public Transform[] trControls;

	// Popup Time
	float popupCloseTime = 0.5f;
	float popupOpenTime = 1f;

	/// <summary>
	/// Level chosen by the rotating per-truck counter when Load is pressed on an unlocked truck.
	/// </summary>
	public static int selectedLevel = 0;

	// Deducted cash
	private int deductedCash=0;

    public static int TotalCash = 100;
	public GameObject goTmCash;
	public GameObject goSignCash;
	/// <summary>
	/// True while a popup is showing. processButtonsDown and processButtonsUp then return at once.
	/// doAnim and goToCareer clear it when a popup closes.
	/// </summary>
	public bool blnPopup = false;

	private bool blnSound = false;

	/// <summary>
	/// Looked up by object name in Start and used for the store popup, store messages and store
	/// button materials.
	/// </summary>
	private Store objStore;

	// Ad Colony Yes or No
	public static bool AdColonyMenu = false;

	/// <summary>
	/// Values from the last setTotalCash call. btnStart reads deposit to decide whether the player
	/// can afford the delivery.
	/// </summary>
	private int qty;
	private int cost;
	private int totalCost;
	private int deposit;
	/// <summary>
	/// Points at one of the twelve deliverable arrays, chosen by truck and kids mode. It stays null
	/// until enableDeliverablesSelection first runs.
	/// </summary>
	private GameObject[] deliverables;

	void Awake()
	{
		// Time.timeScale is global and persists across scene loads, so it is reset to normal speed
		// before this scene's tweens and timers run.
		Time.timeScale = 1f;
	}

	// Use this for initialization
	void Start()
	{
        
        // Asks the platform's social service to sign in the local user. The callback only logs the
        // outcome; nothing else depends on it.
        Social.localUser.Authenticate((bool success) => {
            if (success)
            {
                Debug.Log("Authentication successful");
                string userInfo = "Username: " + Social.localUser.userName +
                    "\nUser ID: " + Social.localUser.id +
                    "\nIsUnderage: " + Social.localUser.underage;
                Debug.Log(userInfo);
            }
            else {
                Debug.Log("Authentication failed");
            }
        });
    


        // Initialize games parameters
        if (!PlayerPrefs.HasKey("player0locked"))
		{
			// Writes default player data when no saved data exists. This must happen before
			// getPlayerData below, so there is always something to load.
			CommonFunctions.savePlayerData();
		}

		if (!PlayerPrefs.HasKey("level0status"))
		{
			CommonFunctions.saveLevelData();
		}
		CommonFunctions.getPlayerData();

		// Throws a NullReferenceException if no object named "scriptStore" with a Store component
		// is in the scene.
		objStore = GameObject.Find("scriptStore").GetComponent<Store>();

		// Set Game Controls
		if (!PlayerPrefs.HasKey("GameControl"))
		{
			PlayerPrefs.SetInt("GameControl", 0);
		}
		// Moves the control-selection marker to the stored choice (default 0).
		ActiveControl(PlayerPrefs.GetInt("GameControl"));

		// Total Cash
		if (!PlayerPrefs.HasKey("totalcash"))
		{
			PlayerPrefs.SetInt("totalcash", initCash);
		}

		// Main buttons are split into press and release handlers. Press only swaps in the
		// highlight material; release performs the action.
		foreach (ObserverCollider coll in allColliders)
		{
			coll.TouchDown += processButtonsDown;
			coll.TouchUp += processButtonsUp;
		}

		foreach (ObserverCollider pcoll in allPopupColliders)
		{
			pcoll.TouchDown += processButtonsDownPopup;
			pcoll.TouchUp += processButtonsUpPopup;
		}

		selectionStatus = SelectionStatus.Menu;
		selectedDeliverable = 0;
		// Chooses the layout by aspect ratio. For example, 16:10 (1.6) uses the first branch and
		// 16:9 (about 1.78) the second. 4:3 (about 1.33) leaves the buttons where the scene placed
		// them and only sets the panel targets.
		if (camGUI.aspect >= 1.5f && camGUI.aspect < 1.7f)
		{
			trBack.localPosition = new Vector3(-19f, 11f, -2f);
			trNext.localPosition = new Vector3(20f, 0f, -2f);
			trPrev.localPosition = new Vector3(-20f, 0f, -2f);
			trStart.localPosition = trLoad.localPosition = new Vector3(-19f, -9f, -2f);
			xPosTopLeftBar = 2.4f;
			xPosLoadingCapacity = 54.5f;
			trCash.localPosition = new Vector3(-12f, -9f, -2f);
			trStore.localPosition = new Vector3(-12f, 11f, -2f);

		}
		else
		if (camGUI.aspect >= 1.7f)
		{
			trBack.localPosition = new Vector3(-23f, 11.2f, -2f);
			trNext.localPosition = new Vector3(23f, 0f, -2f);
			trPrev.localPosition = new Vector3(-23f, 0f, -2f);
			trStart.localPosition = trLoad.localPosition = new Vector3(-23f, -9.5f, -2f);
			xPosLoadingCapacity = 58.7f;
			xPosTopLeftBar = 6.5f;
			trCash.localPosition = new Vector3(-15f, -9.5f, -2f);
			trStore.localPosition = new Vector3(-15f, 11.2f, -2f);
		}
		else
		{
			xPosTopLeftBar = 0f;
			xPosLoadingCapacity = 52f;
		}
		// The kids-mode toggle shares its x position with the loading-capacity panel.
		goKidsMode.transform.localPosition = new Vector3(xPosLoadingCapacity, 6f, 0f);


		// Sound
		if (!PlayerPrefs.HasKey("GameSound"))
		{
			PlayerPrefs.SetInt("GameSound", 1);
		}
		// Sound is on by default. The stored flag sets both the global listener volume and the
		// icon on the sound button.
		blnSound = (PlayerPrefs.GetInt("GameSound") == 1 ? true : false);
		if (blnSound)
		{
			trSound.GetComponent<Renderer>().material = matSoundOn;
			AudioListener.volume = 1f;
		}
		else
		{
			trSound.GetComponent<Renderer>().material = matSoundOff;
			AudioListener.volume = 0f;
		}
		if (!PlayerPrefs.HasKey("car0level"))
		{
			// Seeds each truck's level counter with the value its cycle in btnLoad wraps back to.
			// For example, car 1 starts at 1 and btnLoad then cycles it 2, 3, 1, 2…
			PlayerPrefs.SetInt("car0level", 0);
			PlayerPrefs.SetInt("car1level", 1);
			PlayerPrefs.SetInt("car2level", 3);
			PlayerPrefs.SetInt("car3level", 5);
			PlayerPrefs.SetInt("car4level", 6);
			PlayerPrefs.SetInt("car5level", 6);
		}
		
		
		// When coming back from gameplay, the main menu is skipped. The shutter opens straight
		// into truck selection along the same path as goToCareer.
		if (gameplay.isFromGame)
		{
			btnAnimation();
			auShutterOpen.Play();
			goMainMenu.SetActive(false);
			// Raises the shutter. When the rise finishes, camMove turns the camera to the trucks.
			iTween.MoveTo(goShutter, iTween.Hash("y", 10, "time", 2.1f, "easetype", iTween.EaseType.easeOutBack, "ignoretimescale", true, "oncomplete", "camMove", "oncompletetarget", this.gameObject));
			iTween.ScaleTo(goShutter, iTween.Hash("y", 0, "time", 1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
		}
		// Shows the lock or load icon for the truck restored in the static selectedCar.
		SetLockedCars(selectedCar);
	}

	// Update is called once per frame
	void Update()
	{
		// Escape (also the Android back key in Unity) closes the application from any stage.
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}
	}

	/// <summary>
	/// Turns the main button colliders on or off, so taps on them cannot register while the
	/// play-mode popup is open.
	/// </summary>
	void BindButtonColliders(bool isBind)
	{
		if (isBind)
		{
			foreach (ObserverCollider coll in allColliders)
			{
				coll.GetComponent<Collider>().enabled = true;
			}
		}
		else
		{
			foreach (ObserverCollider coll in allColliders)
			{
				coll.GetComponent<Collider>().enabled = false;
			}
		}
	}

	/// <summary>
	/// Gives visual press feedback only. The action runs on release in processButtonsUpPopup. The
	/// store's own material is used for the no-ads OK button.
	/// </summary>
	public void processButtonsDownPopup(ObserverTouch source)
	{
		string strName = source.TouchCollider.name;
		auButtonClick.Play();
		switch (strName)
		{
			case "btnBackStore":
			case "btnBackControls":
			case "btnBackCash":
			case "btnBackWarningCash":
			case "btnWarningStore":
			case "btnWarningWatchAd":
			case "btnBackCredits":
			case "btnWatchAd":
			case "btnUnlockBack":
			case "btnUnlockDone":
			case "btnUnlockProcess":
			case "btnPlayOptBack":
				source.TouchCollider.GetComponent<Renderer>().material = matBtnSel;
				break;
			case "btnNoAdsOK":
				source.TouchCollider.GetComponent<Renderer>().material = objStore.matBtnStoreSel;
				break;
		}
	}

	//show free cash panel 
	private void showFreeCash() {
        blnPopup = true;
        goPopupFreeCash.transform.parent.gameObject.SetActive(true);
        iTween.MoveTo(goPopupFreeCash, iTween.Hash("y", 1f, "time", popupOpenTime, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
    }

	/// <summary>
	/// Runs the popup button actions. Most close buttons slide their popup to y = 26 and then call
	/// doAnim, which hides the parent and clears blnPopup.
	/// </summary>
	public void processButtonsUpPopup(ObserverTouch source)
	{
		switch (source.TouchCollider.name)
		{
            
            
            case "btnMore":
                ADManager.instance.KeFu();

                break;
            case "btnYinSi":
                ADManager.instance.YinSi();

                break;
            case "btnCareer":
				// Career mode re-enables the main colliders, closes the play popup and then,
				// through goToCareer, opens the shutter into truck selection.
				playMode = PlayModes.Career;
				BindButtonColliders(true);
				iTween.MoveTo(goPopupPlay, iTween.Hash("y", 26, "time", popupCloseTime, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "goToCareer", "oncompleteparams", goPopupPlay, "oncompletetarget", this.gameObject));
                Debug.Log("生涯模式插屏");
                ADManager.instance.ShowChaPing();

                break;
			// Express modes skip truck selection and load the level-selection scene at once,
			// showing the loading overlay.
			case "btnExpress":
				playMode = PlayModes.Express;
				goPopupLoading.SetActive(true);
				Application.LoadLevel("levelselection");
				break;
			case "btnExpressKids":
				playMode = PlayModes.ExpressKids;
				goPopupLoading.SetActive(true);
				Application.LoadLevel("levelselection");
				break;
			case "btnPlayOptBack":
				BindButtonColliders(true);
				source.TouchCollider.GetComponent<Renderer>().material = matBtnNormal;
				iTween.MoveTo(goPopupPlay, iTween.Hash("y", 26, "time", popupCloseTime, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "doAnim", "oncompleteparams", goPopupPlay, "oncompletetarget", this.gameObject));
				break;
			case "btnBackCredits":
				source.TouchCollider.GetComponent<Renderer>().material = matBtnNormal;
				iTween.MoveTo(goPopupCredits, iTween.Hash("y", 26, "time", popupCloseTime, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "doAnim", "oncompleteparams", goPopupCredits, "oncompletetarget", this.gameObject));
				break;
			// Control buttons 1 to 6 store indexes 0 to 5, which are also positions in trControls.
			// ActiveControl then moves the marker over that option.
			case "btnControls1":
				PlayerPrefs.SetInt("GameControl", 0);
				ActiveControl(PlayerPrefs.GetInt("GameControl"));
				break;
			case "btnControls2":
				PlayerPrefs.SetInt("GameControl", 1);
				ActiveControl(PlayerPrefs.GetInt("GameControl"));
				break;
			case "btnControls3":
				PlayerPrefs.SetInt("GameControl", 2);
				ActiveControl(PlayerPrefs.GetInt("GameControl"));
				break;
			case "btnControls4":
				PlayerPrefs.SetInt("GameControl", 3);
				ActiveControl(PlayerPrefs.GetInt("GameControl"));
				break;
			case "btnControls5":
				PlayerPrefs.SetInt("GameControl", 4);
				ActiveControl(PlayerPrefs.GetInt("GameControl"));
				break;
			case "btnControls6":
				PlayerPrefs.SetInt("GameControl", 5);
				ActiveControl(PlayerPrefs.GetInt("GameControl"));
				break;
			case "btnBackControls":
				source.TouchCollider.GetComponent<Renderer>().material = matBtnNormal;
				iTween.MoveTo(goPopupControls, iTween.Hash("y", 26, "time", popupCloseTime, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "doAnim", "oncompleteparams", goPopupControls, "oncompletetarget", this.gameObject));
				break;
			case "btnWarningBack":
				source.TouchCollider.GetComponent<Renderer>().material = matBtnNormal;
				iTween.MoveTo(goPopupWarningCash, iTween.Hash("y", 26, "time", popupCloseTime, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "doAnim", "oncompleteparams", goPopupWarningCash, "oncompletetarget", this.gameObject));
				break;
			case "btnWarningStore":
				source.TouchCollider.GetComponent<Renderer>().material = matBtnNormal;
				// Uses doAnim1, which does not clear blnPopup, because showStore sets it again at
				// once. Main buttons stay blocked while the store opens.
				iTween.MoveTo(goPopupWarningCash, iTween.Hash("y", 26, "time", popupCloseTime, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "doAnim1", "oncompleteparams", goPopupWarningCash, "oncompletetarget", this.gameObject));
				showStore();
				break;
			case "btnWarningFreeCash":
                    // Only starts the rewarded video. No cash is added in this branch.
                    Debug.Log("获取金币调用广告");
                    ADManager.instance.GameVideo();
             
			  break;
			case "btnBackCash":
				source.TouchCollider.GetComponent<Renderer>().material = matBtnNormal;
				iTween.MoveTo(goPopupFreeCash, iTween.Hash("y", 26, "time", popupCloseTime, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "doAnim", "oncompleteparams", goPopupFreeCash, "oncompletetarget", this.gameObject));
				break;
			case "btnWatchAd":
                ADManager.instance.GameVideo();
			    break;
                
		
			
			case "btnNoAdsOK":
				source.TouchCollider.GetComponent<Renderer>().material = objStore.matBtnStoreNormal;
				iTween.MoveTo(goPopupNoAds, iTween.Hash("y", 26, "time", popupCloseTime, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "doAnim", "oncompleteparams", goPopupNoAds, "oncompletetarget", this.gameObject));
				break;
			case "btnUnlockBack":
				source.TouchCollider.GetComponent<Renderer>().material = matBtnNormal;
				iTween.MoveTo(goPopupUnlockTruck, iTween.Hash("y", 26, "time", popupCloseTime, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "doAnim", "oncompleteparams", goPopupUnlockTruck, "oncompletetarget", this.gameObject));
				break;
			case "btnUnlockDone":
				source.TouchCollider.GetComponent<Renderer>().material = matBtnNormal;
				// Refreshes the lock icons after UnlockTruck has marked the truck unlocked, then
				// closes the popup.
				SetLockedCars(selectedCar);
				iTween.MoveTo(goPopupUnlockTruck, iTween.Hash("y", 26, "time", popupCloseTime, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "doAnim", "oncompleteparams", goPopupUnlockTruck, "oncompletetarget", this.gameObject));
				break;
			// Performs the purchase. The popup stays open and switches to showing only the Done
			// button.
			case "btnUnlockProcess":
				source.TouchCollider.GetComponent<Renderer>().material = matBtnNormal;
				UnlockTruck();
				break;
			case "btnAddedCashDone":
				source.TouchCollider.GetComponent<Renderer>().material = objStore.matBtnStoreNormal;
				iTween.MoveTo(goPopupCashAdded, iTween.Hash("y", 26, "time", popupCloseTime, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "doAnim", "oncompleteparams", goPopupCashAdded, "oncompletetarget", this.gameObject));
				break;
		}
	}
    /// <summary>
    /// Adds 1000 to the stored balance and refreshes the cash text. It is public so that other code
    /// can call it.
    /// </summary>
    public void GameVideoCallBack() {
        Debug.Log("获取奖励");
        PlayerPrefs.SetInt("totalcash", (PlayerPrefs.GetInt("totalcash")+1000));
        tmCashAmount.text = "$ " + PlayerPrefs.GetInt("totalcash");
    }
	/// <summary>
	/// Press feedback for the main buttons. It is ignored while a popup is open, and only the five
	/// listed buttons get the highlight material.
	/// </summary>
	public void processButtonsDown(ObserverTouch source)
	{
		// Popup is showing
		if (blnPopup)
			return;

		auButtonClick.Play();

		string strName = source.TouchCollider.name;
		switch (strName)
		{
			case "btnLoad":
			case "btnStart":
			case "btnBack":
			case "btnStore":
			case "btnCash":
				source.TouchCollider.GetComponent<Renderer>().material = matBtnSel;
				break;
		}
	}

	/// <summary>
	/// Deducts the truck's unlock price from "totalcash" without checking the balance. btnLoad
	/// opens this popup only when totalcash &gt;= unlockValue. For example, 2000 cash and a price
	/// of 1500 leave 500. The truck is then marked unlocked in the game dictionary.
	/// </summary>
	private void UnlockTruck()
	{
		int unlockValue = int.Parse(CommonFunctions.getGameDictionaryData("player" + selectedCar + "unlockvalue"));
		int totalCash = PlayerPrefs.GetInt("totalcash");
		PlayerPrefs.SetInt("totalcash", (totalCash - unlockValue));
		tmCashAmount.text = "$ " + PlayerPrefs.GetInt("totalcash");
		tmUnlockMsg.text = "恭喜!\n 这个卡车\n 已经成功解锁";
		trUnlockBack.gameObject.SetActive(false);
		trUnlockProcess.gameObject.SetActive(false);
		trUnlockDone.gameObject.SetActive(true);
		CommonFunctions.changeGameDictionary("player" + selectedCar + "locked", "no");
	}

	/// <summary>
	/// trControls[6] is the selection marker; entries 0 to 5 are the options. The marker takes the
	/// option's x and y, with z fixed at 0.3. It needs at least seven entries and cntID from 0 to
	/// 6.
	/// </summary>
	private void ActiveControl(int cntID)
	{
		Vector3 v3 = trControls[6].localPosition;
		v3.x = trControls[cntID].localPosition.x;
		v3.y = trControls[cntID].localPosition.y;
		v3.z = 0.3f;
		trControls[6].localPosition = v3;
	}

	/// <summary>
	/// Handles main-button releases by name. It is ignored while a popup is open.
	/// </summary>
	public void processButtonsUp(ObserverTouch source)
	{

		if (blnPopup)
			return;
		string strName = source.TouchCollider.name;
		if (strName == "btnPlay")
		{
            
			// Colliders are disabled as well as blnPopup being set. btnCareer and btnPlayOptBack
			// turn them back on.
			BindButtonColliders(false);
			blnPopup = true;
			goPopupPlay.transform.parent.gameObject.SetActive(true);
			iTween.MoveTo(goPopupPlay, iTween.Hash("y", 1f, "time", popupOpenTime, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
            Debug.Log("开始游戏一个插屏");
            ADManager.instance.ShowChaPing();

        }
		else
		if (strName == "btnControls")
		{
			blnPopup = true;
			goPopupControls.transform.parent.gameObject.SetActive(true);
			iTween.MoveTo(goPopupControls, iTween.Hash("y", 1f, "time", popupOpenTime, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
		}
		else
		if (strName == "btnSound")
		{
		    // Toggles sound, saves the choice, and updates the volume and icon together, so Start
		    // restores the same state next time.
		    if (blnSound)
			{
				blnSound = false;
				AudioListener.volume = 0;
				PlayerPrefs.SetInt("GameSound", 0);
				trSound.GetComponent<Renderer>().material = matSoundOff;
			}
			else
			{
				blnSound = true;
				AudioListener.volume = 1f;
				PlayerPrefs.SetInt("GameSound", 1);
				trSound.GetComponent<Renderer>().material = matSoundOn;
			}
		}
		else
		if (strName == "btnCredits")
		{
			blnPopup = true;
			goPopupCredits.transform.parent.gameObject.SetActive(true);
			iTween.MoveTo(goPopupCredits, iTween.Hash("y", 1f, "time", popupOpenTime, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
		}
		else
		if (strName == "btnLeaderBoard")
		{
			Social.ShowLeaderboardUI();
		}
		else
		if (strName == "btnStore")
		{
			source.TouchCollider.GetComponent<Renderer>().material = matBtnNormal;
			showStore();
		}
		else
		if (strName == "btnCash")
		{
			source.TouchCollider.GetComponent<Renderer>().material = matBtnNormal;
			showFreeCash();
		}

		else
		if (strName == "btnMoreGames")
		{

            
        }
        else
		if (strName == "btnKidsMode")
		{
			// Slides the toggle knob left or right. It then swaps in the other deliverable set and
			// recomputes prices. The toggle is only visible in the deliverables stage, where
			// deliverables is already set.
			if (!isKidsMode)
			{
				iTween.MoveTo(trKidsMode.gameObject, iTween.Hash("x", 0.24f, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack, "islocal", true, "ignoretimescale", true));
				isKidsMode = true;
			}
			else
			if (isKidsMode)
			{
				iTween.MoveTo(trKidsMode.gameObject, iTween.Hash("x", -0.24f, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack, "islocal", true, "ignoretimescale", true));
				isKidsMode = false;
			}

			setKidsModeDeliverable();
			setTotalCash();

		}
		else
		if (strName == "btnRate")
		{
            
        }
		else
		if (strName == "btnNext")
		{
			switch (selectionStatus)
			{
				case SelectionStatus.Car:
					// Next stops at the last camera position. Arrow visibility is checked against
					// cars.Length. For example, stepping from 4 to 5 hides Next if cars has six
					// entries.
					if (selectedCar < fCarSelectionCamXPos.Length - 1)
					{
						selectedCar++;
						auNext.Play();
						// The camera glides to the next truck. enableCarSelection runs on
						// completion and re-reads capacity, which is also set immediately below.
						iTween.MoveTo(camMain, iTween.Hash("x", 10.25f, "y", 1.25f, "z", fCarSelectionCamXPos[selectedCar], "time", 1.2f, "islocal", false, "easetype", iTween.EaseType.easeOutBack, "ignoretimescale", true, "oncomplete", "enableCarSelection", "oncompletetarget", this.gameObject));
						loadingCapacity = int.Parse(CommonFunctions.getGameDictionaryData("player" + selectedCar + "loadingcapacity"));
						tmUnlockValue.text = "$" + CommonFunctions.getGameDictionaryData("player" + selectedCar + "unlockvalue");
						SetLoadingCapacity(loadingCapacity);
						SetLockedCars(selectedCar);
						if ((selectedCar > 0) && (selectedCar < cars.Length - 1))
						{
							trNext.gameObject.SetActive(true);
							trPrev.gameObject.SetActive(true);
						}
						else
						{
							trNext.gameObject.SetActive(false);
							trPrev.gameObject.SetActive(true);
						}
					}
					break;
				case SelectionStatus.Deliverables:

					// Hides the current cargo, shows the next one and recomputes earning and
					// deposit for it.
					if (selectedDeliverable < (deliverables.Length - 1))
					{
						
						deliverables[selectedDeliverable].SetActive(false);
						selectedDeliverable++;
						deliverables[selectedDeliverable].SetActive(true);
						setTotalCash();
						if ((selectedDeliverable > 0) && (selectedDeliverable < (deliverables.Length - 1)))
						{
							trNext.gameObject.SetActive(true);
							trPrev.gameObject.SetActive(true);
						}
						else
						{
							trNext.gameObject.SetActive(false);
							trPrev.gameObject.SetActive(true);
						}
					}
					break;
			}
		}
		else
		if (strName == "btnPrev")
		{
			switch (selectionStatus)
			{
				case SelectionStatus.Car:
					// Mirror of Next: stops at truck 0, where Prev is hidden.
					if (selectedCar > 0)
					{
						selectedCar--;
						auPrev.Play();
						iTween.MoveTo(camMain, iTween.Hash("x", 10.25f, "y", 1.25f, "z", fCarSelectionCamXPos[selectedCar], "time", 1.2f, "islocal", false, "easetype", iTween.EaseType.easeOutBack, "ignoretimescale", true, "oncomplete", "enableCarSelection", "oncompletetarget", this.gameObject));
						loadingCapacity = int.Parse(CommonFunctions.getGameDictionaryData("player" + selectedCar + "loadingcapacity"));
						tmUnlockValue.text = "$" + CommonFunctions.getGameDictionaryData("player" + selectedCar + "unlockvalue");
						SetLoadingCapacity(loadingCapacity);
						SetLockedCars(selectedCar);
						if ((selectedCar < cars.Length - 1) && (selectedCar > 0))
						{
							trNext.gameObject.SetActive(true);
							trPrev.gameObject.SetActive(true);
						}
						else
						{
							trNext.gameObject.SetActive(true);
							trPrev.gameObject.SetActive(false);
						}
					}
					break;
				case SelectionStatus.Deliverables:
					// Mirror of Next for cargo: stops at index 0.
					if (selectedDeliverable > 0)
					{
						deliverables[selectedDeliverable].SetActive(false);
						selectedDeliverable--;
						deliverables[selectedDeliverable].SetActive(true);
						setTotalCash();
						if ((selectedDeliverable < (deliverables.Length - 1)) && (selectedDeliverable > 0))
						{
							trNext.gameObject.SetActive(true);
							trPrev.gameObject.SetActive(true);
						}
						else
						{
							trNext.gameObject.SetActive(true);
							trPrev.gameObject.SetActive(false);
						}
					}
					break;
			}
		}
		else
		if (strName == "btnBack")
		{
			source.TouchCollider.GetComponent<Renderer>().material = matBtnNormal;
			// Resets the arrows from selectedCar before leaving the current stage, so they are
			// correct for the stage being returned to.
			if (selectedCar == 0)
			{
				trNext.gameObject.SetActive(true);
				trPrev.gameObject.SetActive(false);
			}
			else
			if (selectedCar == (cars.Length - 1))
			{
				trNext.gameObject.SetActive(false);
				trPrev.gameObject.SetActive(true);
			}
			else
			{
				trNext.gameObject.SetActive(true);
				trPrev.gameObject.SetActive(true);
			}
			switch (selectionStatus)
			{
				case SelectionStatus.Car:
					// Returning to the main menu resets the truck to 0 and slides the panels
					// off-screen. The camera turns back, and DisableCarSelection closes the
					// shutter when the move ends.
					selectedCar = 0;
					goCarSelection.SetActive(false);
					auCamMove.Play();
					iTween.MoveTo(goLoadingCapacity, iTween.Hash("x", 80f, "time", 0.1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true, "islocal", true));
					iTween.MoveTo(goTotalCash, iTween.Hash("x", 40f, "time", 0.1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true, "islocal", true));
					iTween.RotateTo(camMain, iTween.Hash("y", 0f, "time", 2.1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
					iTween.MoveTo(camMain, iTween.Hash("x", 11.75f, "y", 6f, "z", -72.25f, "time", 1.2f, "islocal", false, "easetype", iTween.EaseType.easeOutBack, "ignoretimescale", true, "oncomplete", "DisableCarSelection", "oncompletetarget", this.gameObject));
					break;
				case SelectionStatus.Deliverables:
					// Returning to truck selection hides the cargo and resets its index. Both
					// camera tweens end in callbacks that set selectionStatus to Car.
					deliverables[selectedDeliverable].SetActive(false);
					selectedDeliverable = 0;
					goCarSelection.SetActive(false);
					goKidsMode.SetActive(false);
					auCamMove.Play();
					iTween.MoveTo(goEarning, iTween.Hash("x", 40f, "time", 0.1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true, "islocal", true));
					iTween.MoveTo(goDeposit, iTween.Hash("x", 40f, "time", 0.1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true, "islocal", true));
					iTween.RotateTo(camMain, iTween.Hash("y", -120f, "time", 2.1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true, "oncomplete", "enableCarSelection", "oncompletetarget", this.gameObject));
					iTween.MoveTo(camMain, iTween.Hash("x", 10.25f, "y", 1.25f, "z", fCarSelectionCamXPos[selectedCar], "time", 1.2f, "islocal", false, "easetype", iTween.EaseType.easeOutBack, "ignoretimescale", true, "oncomplete", "disableDeliverablesSelection", "oncompletetarget", this.gameObject));
					break;
			}
		}
		else
			if (strName == "btnLoad")
			{
				btnAnimation();
				source.TouchCollider.GetComponent<Renderer>().material = matBtnNormal;
				// A locked truck opens the unlock popup if the player can afford it, and the cash
				// warning otherwise. An unlocked truck moves the camera to its loading bay.
				if (CommonFunctions.getGameDictionaryData("player" + selectedCar + "locked") == "yes")
				{
					trUnlockBack.gameObject.SetActive(true);
					trUnlockProcess.gameObject.SetActive(true);
					trUnlockDone.gameObject.SetActive(false);
					int unlockValue = int.Parse(CommonFunctions.getGameDictionaryData("player" + selectedCar + "unlockvalue"));
					blnPopup = true;
					if (PlayerPrefs.GetInt("totalcash") >= unlockValue)
					{
						goPopupUnlockTruck.transform.parent.gameObject.SetActive(true);
						iTween.MoveTo(goPopupUnlockTruck, iTween.Hash("y", 1f, "time", popupOpenTime, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
						tmUnlockMsg.text = "您确定 \n 花费$ " + unlockValue + "\n来解锁这个卡车？";
						trUnlockDone.gameObject.SetActive(false);
					}
					else
					{
						goPopupWarningCash.transform.parent.gameObject.SetActive(true);
						iTween.MoveTo(goPopupWarningCash, iTween.Hash("y", 1f, "time", popupOpenTime, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
					}
				}
				else
				{

					goCarSelection.SetActive(false);
					auCamMove.Play();
					
					// Turns the camera toward the loading area. Each truck has its own target
					// position and level counter.
					iTween.RotateTo(camMain, iTween.Hash("y", 120f, "time", 2.1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
					switch (selectionStatus)
					{
						case SelectionStatus.Car:
							switch (selectedCar)
							{
								case 0:
									// Level counter for car 0 cycles 0, 1, 2: stored 0 becomes 1,
									// 1 becomes 2, 2 becomes 0. A stored value above the cap
									// matches neither branch and is saved unchanged.
									iTween.MoveTo(camMain, iTween.Hash("x", 1.5f, "y", 1.25f, "z", -42f, "time", 2.1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true, "oncomplete", "enableDeliverablesSelection", "oncompletetarget", this.gameObject));
									selectedLevel = PlayerPrefs.GetInt("car0level");
									if (selectedLevel < 2)
									{
										selectedLevel += 1;
									}
									else if (selectedLevel == 2)
									{
										selectedLevel = 0;
									}
									PlayerPrefs.SetInt("car0level", selectedLevel);
									break;
								// Car 1 cycles 1, 2, 3.
								case 1:
									iTween.MoveTo(camMain, iTween.Hash("x", 1.5f, "y", 1.25f, "z", -36.5f, "time", 2.1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true, "oncomplete", "enableDeliverablesSelection", "oncompletetarget", this.gameObject));
									selectedLevel = PlayerPrefs.GetInt("car1level");
									if (selectedLevel < 3)
									{
										selectedLevel += 1;
									}
									else if (selectedLevel == 3)
									{
										selectedLevel = 1;
									}
									PlayerPrefs.SetInt("car1level", selectedLevel);
									break;
								// Car 2 cycles 3, 4, 5.
								case 2:
									iTween.MoveTo(camMain, iTween.Hash("x", 1.5f, "y", 1.5f, "z", -29.5f, "time", 2.1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true, "oncomplete", "enableDeliverablesSelection", "oncompletetarget", this.gameObject));
									selectedLevel = PlayerPrefs.GetInt("car2level");
									if (selectedLevel < 5)
									{
										selectedLevel += 1;
									}
									else if (selectedLevel == 5)
									{
										selectedLevel = 3;
									}
									PlayerPrefs.SetInt("car2level", selectedLevel);
									break;
								// Car 3 cycles 5, 6, 7.
								case 3:
									iTween.MoveTo(camMain, iTween.Hash("x", 0f, "y", 1.6f, "z", -22.5f, "time", 2.1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true, "oncomplete", "enableDeliverablesSelection", "oncompletetarget", this.gameObject));
									selectedLevel = PlayerPrefs.GetInt("car3level");
									if (selectedLevel < 7)
									{
										selectedLevel += 1;
									}
									else if (selectedLevel == 7)
									{
										selectedLevel = 5;
									}
									PlayerPrefs.SetInt("car3level", selectedLevel);
									break;
								// Car 4 cycles 6, 7, 8.
								case 4:
									iTween.MoveTo(camMain, iTween.Hash("x", -0.5f, "y", 1.6f, "z", -16f, "time", 2.1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true, "oncomplete", "enableDeliverablesSelection", "oncompletetarget", this.gameObject));
									selectedLevel = PlayerPrefs.GetInt("car4level");
									if (selectedLevel < 8)
									{
										selectedLevel += 1;
									}
									else if (selectedLevel == 8)
									{
										selectedLevel = 6;
									}
									PlayerPrefs.SetInt("car4level", selectedLevel);
									break;
								// Car 5 cycles 6 to 9 and wraps to 6.
								case 5:
									iTween.MoveTo(camMain, iTween.Hash("x", 0f, "y", 2f, "z", -8.5f, "time", 2.1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true, "oncomplete", "enableDeliverablesSelection", "oncompletetarget", this.gameObject));
									selectedLevel = PlayerPrefs.GetInt("car5level");
									if (selectedLevel < 9)
									{
										selectedLevel += 1;
									}
									else if (selectedLevel == 9)
									{
										selectedLevel = 6;
									}
									PlayerPrefs.SetInt("car5level", selectedLevel);
									break;
							}
							break;
					}
				}
			}
			else if (strName == "btnStart")
			{
				// Recomputes deposit and deductedCash first, so the affordability check and the
				// saved balance use the current cargo. For example, 500 cash and a deposit of 90
				// save 410 before gameplay loads.
				setTotalCash();
				source.TouchCollider.GetComponent<Renderer>().material = matBtnNormal;
				if (PlayerPrefs.GetInt("totalcash") < deposit)
				{
					blnPopup = true;
					goPopupWarningCash.transform.parent.gameObject.SetActive(true);
					iTween.MoveTo(goPopupWarningCash, iTween.Hash("y", 1f, "time", popupOpenTime, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
				}
				else
				{
					goPopupLoading.SetActive(true);
					PlayerPrefs.SetInt("totalcash", deductedCash);
					Application.LoadLevel("gameplay");
				}
			}
	}

	/// <summary>
	/// Quantity key is "props{deliverable}Quantity{car+1}" with "Kids" appended in kids mode. Cost
	/// comes from "props{deliverable}Cost". The deposit is 30% of qty × cost, truncated: 5 × 55 =
	/// 275 gives a deposit of 82. int.Parse throws if a value is missing or not numeric.
	/// </summary>
	private void setTotalCash()
	{
		if (isKidsMode)
		{
			qty = int.Parse(CommonFunctions.getGameDictionaryData("props" + (selectedDeliverable) + "Quantity" + (selectedCar + 1) + "Kids"));
		}
		else
		{
			qty = int.Parse(CommonFunctions.getGameDictionaryData("props" + (selectedDeliverable) + "Quantity" + (selectedCar + 1)));
		}

		cost = int.Parse(CommonFunctions.getGameDictionaryData("props" + (selectedDeliverable) + "Cost"));
		totalCost = qty * cost;
		deposit = (int)(totalCost * (0.30f));
		tmEarningAmount.text = "$ " + cost + " X " + qty + " = $ " + totalCost;
		tmDepositAmount.text = "$ " + deposit;
		tmCashAmount.text = "$ " + PlayerPrefs.GetInt("totalcash");
		// deductedCash is updated only when the balance covers the deposit; otherwise it keeps its
		// old value. btnStart checks the same condition before using it.
		if (PlayerPrefs.GetInt("totalcash") >= deposit)
		{
			deductedCash = PlayerPrefs.GetInt("totalcash") - deposit;
		}
	}

	/// <summary>
	/// Called when the shutter finishes rising. It turns the camera toward the trucks;
	/// enableCarSelection runs when the rotation ends. Arrows hide at either end of the truck list.
	/// </summary>
	void camMove()
	{
		auCamMove.Play();
		iTween.RotateTo(camMain, iTween.Hash("y", -120f, "time", 2.1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true, "oncomplete", "enableCarSelection", "oncompletetarget", this.gameObject));
		iTween.MoveTo(camMain, iTween.Hash("x", 10.25f, "y", 1.25f, "z", fCarSelectionCamXPos[selectedCar], "time", 2.1f, "islocal", false, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
		if (selectedCar == 0)
		{
			trNext.gameObject.SetActive(true);
			trPrev.gameObject.SetActive(false);
		}
		else
		if (selectedCar == cars.Length - 1)
		{
			trNext.gameObject.SetActive(false);
			trPrev.gameObject.SetActive(true);
		}
		else
		{
			trNext.gameObject.SetActive(true);
			trPrev.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Enters truck selection: shows Load instead of Start, slides the cash and capacity panels in,
	/// and sizes the capacity bar for the current truck.
	/// </summary>
	void enableCarSelection()
	{
		selectionStatus = SelectionStatus.Car;
		goCarSelection.SetActive(true);
		trLoad.gameObject.SetActive(true);
		trStart.gameObject.SetActive(false);

		tmCashAmount.text = "$ " + PlayerPrefs.GetInt("totalcash");
		iTween.MoveTo(goTotalCash, iTween.Hash("x", xPosTopLeftBar, "time", 0.1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true, "islocal", true));
		iTween.MoveTo(goLoadingCapacity, iTween.Hash("x", xPosLoadingCapacity, "time", 0.1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true, "islocal", true));
		loadingCapacity = int.Parse(CommonFunctions.getGameDictionaryData("player" + selectedCar + "loadingcapacity"));
		SetLoadingCapacity(loadingCapacity);
	}

	/// <summary>
	/// Lowers and re-expands the shutter. enableMenuSelection brings back the main menu when the
	/// move ends.
	/// </summary>
	void DisableCarSelection()
	{
		auShutterOpen.Play();
		iTween.ScaleTo(goShutter, iTween.Hash("y", 1f, "time", 1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
		iTween.MoveTo(goShutter, iTween.Hash("y", -2.9f, "time", 2.5f, "easetype", iTween.EaseType.easeOutBack, "ignoretimescale", true, "islocal", true, "oncomplete", "enableMenuSelection", "oncompletetarget", this.gameObject));
	}

	void enableMenuSelection()
	{
		selectionStatus = SelectionStatus.Menu;
		goMainMenu.SetActive(true);
	}

	/// <summary>
	/// Hides the cargo from the old set and shows the same index from the new set. This requires
	/// deliverables to be set and that index to exist in both the kids and normal arrays of the
	/// current truck.
	/// </summary>
	void setKidsModeDeliverable()
	{
		deliverables[selectedDeliverable].SetActive(false);

		if (isKidsMode)
		{
			switch (selectedCar)
			{
				case 0:
					car1DeliverablesKids[selectedDeliverable].SetActive(true);
					deliverables = car1DeliverablesKids;
					break;
				case 1:
					car2DeliverablesKids[selectedDeliverable].SetActive(true);
					deliverables = car2DeliverablesKids;
					break;
				case 2:
					car3DeliverablesKids[selectedDeliverable].SetActive(true);
					deliverables = car3DeliverablesKids;
					break;
				case 3:
					car4DeliverablesKids[selectedDeliverable].SetActive(true);
					deliverables = car4DeliverablesKids;
					break;
				case 4:
					car5DeliverablesKids[selectedDeliverable].SetActive(true);
					deliverables = car5DeliverablesKids;
					break;
				case 5:
					car6DeliverablesKids[selectedDeliverable].SetActive(true);
					deliverables = car6DeliverablesKids;
					break;
			}
		}
		else
		{
			switch (selectedCar)
			{
				case 0:
					car1Deliverables[selectedDeliverable].SetActive(true);
					deliverables = car1Deliverables;
					break;
				case 1:
					car2Deliverables[selectedDeliverable].SetActive(true);
					deliverables = car2Deliverables;
					break;
				case 2:
					car3Deliverables[selectedDeliverable].SetActive(true);
					deliverables = car3Deliverables;
					break;
				case 3:
					car4Deliverables[selectedDeliverable].SetActive(true);
					deliverables = car4Deliverables;
					break;
				case 4:
					car5Deliverables[selectedDeliverable].SetActive(true);
					deliverables = car5Deliverables;
					break;
				case 5:
					car6Deliverables[selectedDeliverable].SetActive(true);
					deliverables = car6Deliverables;
					break;
			}
		}

		deliverables[selectedDeliverable].SetActive(true);
	}

	/// <summary>
	/// Enters cargo selection: shows Start instead of Load, places the kids toggle to match
	/// isKidsMode, picks the truck's cargo array, shows the current cargo and fills in earning and
	/// deposit.
	/// </summary>
	void enableDeliverablesSelection()
	{
		selectionStatus = SelectionStatus.Deliverables;
		goCarSelection.SetActive(true);
		trLoad.gameObject.SetActive(false);
		trStart.gameObject.SetActive(true);
		goKidsMode.SetActive(true);
		if (isKidsMode)
		{
			iTween.MoveTo(trKidsMode.gameObject, iTween.Hash("x", 0.24f, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack, "islocal", true, "ignoretimescale", true));
		}
		else
		{
			iTween.MoveTo(trKidsMode.gameObject, iTween.Hash("x", -0.24f, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack, "islocal", true, "ignoretimescale", true));
		}
		// Only index 0 sets the arrows here. Back resets the index to 0, so entering this stage
		// normally starts there.
		if (selectedDeliverable == 0)
		{
			trNext.gameObject.SetActive(true);
			trPrev.gameObject.SetActive(false);
		}

		if (isKidsMode)
		{
			switch (selectedCar)
			{
				case 0:
					car1DeliverablesKids[selectedDeliverable].SetActive(true);
					deliverables = car1DeliverablesKids;
					break;
				case 1:
					car2DeliverablesKids[selectedDeliverable].SetActive(true);
					deliverables = car2DeliverablesKids;
					break;
				case 2:
					car3DeliverablesKids[selectedDeliverable].SetActive(true);
					deliverables = car3DeliverablesKids;
					break;
				case 3:
					car4DeliverablesKids[selectedDeliverable].SetActive(true);
					deliverables = car4DeliverablesKids;
					break;
				case 4:
					car5DeliverablesKids[selectedDeliverable].SetActive(true);
					deliverables = car5DeliverablesKids;
					break;
				case 5:
					car6DeliverablesKids[selectedDeliverable].SetActive(true);
					deliverables = car6DeliverablesKids;
					break;
			}
		}
		else
		{
			switch (selectedCar)
			{
				case 0:
					car1Deliverables[selectedDeliverable].SetActive(true);
					deliverables = car1Deliverables;
					break;
				case 1:
					car2Deliverables[selectedDeliverable].SetActive(true);
					deliverables = car2Deliverables;
					break;
				case 2:
					car3Deliverables[selectedDeliverable].SetActive(true);
					deliverables = car3Deliverables;
					break;
				case 3:
					car4Deliverables[selectedDeliverable].SetActive(true);
					deliverables = car4Deliverables;
					break;
				case 4:
					car5Deliverables[selectedDeliverable].SetActive(true);
					deliverables = car5Deliverables;
					break;
				case 5:
					car6Deliverables[selectedDeliverable].SetActive(true);
					deliverables = car6Deliverables;
					break;
			}
		}
		setTotalCash();
		iTween.MoveTo(goEarning, iTween.Hash("x", xPosTopLeftBar, "time", 0.1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true, "islocal", true));
		iTween.MoveTo(goDeposit, iTween.Hash("x", xPosTopLeftBar, "time", 0.1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true, "islocal", true));
	}

	/// <summary>
	/// Completion callback of the camera move from Back. It restores the truck-selection buttons.
	/// </summary>
	void disableDeliverablesSelection()
	{
		selectionStatus = SelectionStatus.Car;
		goCarSelection.SetActive(true);
		trLoad.gameObject.SetActive(true);
		trStart.gameObject.SetActive(false);
	}

	/// <summary>
	/// A truck counts as locked when its dictionary value is exactly "yes". The Load button needs
	/// children named "lock" and "load"; Find returns null and throws here if either is missing.
	/// </summary>
	public void SetLockedCars(int carNum)
	{
		if (CommonFunctions.getGameDictionaryData("player" + carNum.ToString() + "locked") == "yes")
		{
			trLoad.Find("lock").gameObject.SetActive(true);
			trLoad.Find("load").gameObject.SetActive(false);
			goLock.SetActive(true);
		}
		else
		{
			trLoad.Find("lock").gameObject.SetActive(false);
			trLoad.Find("load").gameObject.SetActive(true);
			goLock.SetActive(false);
		}

	}

	/// <summary>
	/// Scales the bar to loadingCapacity percent of its full width of 0.968 and offsets x by half
	/// the lost width. For example, 50 gives a scale of 0.484 and x = (0.968 − 0.484) / 2 = 0.242.
	/// </summary>
	private void SetLoadingCapacity(int loadingCapacity)
	{
		tempLocalScale = 0.968f;
		ftemp = (tempLocalScale * loadingCapacity) / 100;
		iTween.ScaleTo(trLoadingCapacitybar.gameObject, iTween.Hash("x", ftemp, "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true, "ignoretimescale", true));
		Vector3 vPos = trLoadingCapacitybar.localPosition;
		vPos.x = (tempLocalScale - ftemp) / 2;
		iTween.MoveTo(trLoadingCapacitybar.gameObject, iTween.Hash("x", vPos.x, "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true, "ignoretimescale", true));
	}

	/// <summary>
	/// Completion callback for closing a popup: hides its parent and lets the main buttons respond
	/// again.
	/// </summary>
	void doAnim(GameObject obj)
	{
		obj.transform.parent.gameObject.SetActive(false);
		blnPopup = false;
	}

	/// <summary>
	/// Same as doAnim but leaves blnPopup set, for when another popup opens straight away.
	/// </summary>
	void doAnim1(GameObject obj)
	{
		obj.transform.parent.gameObject.SetActive(false);
	}

	/// <summary>
	/// Closes the play popup, then opens the shutter into truck selection along the same path Start
	/// uses when returning from gameplay.
	/// </summary>
	void goToCareer(GameObject obj)
	{
		obj.transform.parent.gameObject.SetActive(false);
		blnPopup = false;

		btnAnimation();
		auShutterOpen.Play();
		goMainMenu.SetActive(false);
		iTween.MoveTo(goShutter, iTween.Hash("y", 10, "time", 2.1f, "easetype", iTween.EaseType.easeOutBack, "ignoretimescale", true, "oncomplete", "camMove", "oncompletetarget", this.gameObject));
		iTween.ScaleTo(goShutter, iTween.Hash("y", 0, "time", 1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
		SetLockedCars(selectedCar);
	}

	/// <summary>
	/// doScale1 and doScale2 call each other on completion, alternately showing the cash text and
	/// the cash sign with a 1.5 s delay. Once started, the loop runs until the objects go away.
	/// </summary>
	void doScale1()
	{
		iTween.ScaleTo(goSignCash, iTween.Hash("y", 0f, "time",0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
		iTween.ScaleTo(goTmCash, iTween.Hash("x", 0.2f, "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
		iTween.ScaleTo(goTmCash, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "doScale2", "oncompletetarget", this.gameObject,"delay",1.5f));
	}
	void doScale2()
	{
		iTween.ScaleTo(goTmCash, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
		iTween.ScaleTo(goSignCash, iTween.Hash("y", 0.8f, "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
		iTween.ScaleTo(goSignCash, iTween.Hash("y", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "doScale1", "oncompletetarget", this.gameObject, "delay", 1.5f));
		
	}
	void btnAnimation()
	{
		// Starts the cash-sign and text loop by shrinking the text and handing over to doScale2.
		iTween.ScaleTo(goTmCash, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "doScale2", "oncompletetarget", this.gameObject,"delay",1.5f));
	}
	/// <summary>
	/// Blocks the main buttons, then either asks the store for products or shows the store's
	/// no-connection message popup.
	/// </summary>
	public void showStore()
	{
		blnPopup = true;
		if (CommonFunctions.CheckInternetConnection())
		{
			objStore.FetchProducts();
		}
		else
		{
			objStore.tmStoreMsg.text = "Error! Store needs\n an Internet connection\n Please check your\n Internet connection";
			objStore.popupStoreMessage.transform.parent.gameObject.SetActive(true);
			iTween.MoveTo(objStore.popupStoreMessage, iTween.Hash("y", 1f, "time", popupOpenTime, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
		}
	}

	/// <summary>
	/// Closes the free-cash popup and shows the cash-added popup. It adds the amount to "totalcash"
	/// and updates the store's balance text, not tmCashAmount.
	/// </summary>
	public void AddCash(int cash)
	{
		iTween.MoveTo(goPopupFreeCash, iTween.Hash("y", 26, "time", popupCloseTime, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "doAnim", "oncompleteparams", goPopupFreeCash, "oncompletetarget", this.gameObject));
		goPopupCashAdded.transform.parent.gameObject.SetActive(true);
		iTween.MoveTo(goPopupCashAdded, iTween.Hash("y", 1f, "time", popupOpenTime, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
		PlayerPrefs.SetInt("totalcash", PlayerPrefs.GetInt("totalcash") + cash);
		objStore.tmTotalCash.text = "$ " + PlayerPrefs.GetInt("totalcash").ToString();
	}

	/// <summary>
	/// Adds 100 cash when the ad reports "hide"; "show" does nothing.
	/// </summary>
	private void HZDisplayListener(string adState, string adTag)
	{
		if (adState == "show")
		{
		}
		else if (adState == "hide")
		{
			AddCash(100);
		}
	}
}
