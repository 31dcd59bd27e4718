/*
 * Runs one driving level in Unity. Start reads static menu choices to turn on the yard, skybox,
 * car, cargo set and track, hooks touch events from ObserverCollider buttons to handlers, and lays
 * out the on-screen controls. Each frame, Update maps arrow keys to the accelerate and brake flags
 * and engine pitch, and LateUpdate turns mouse or touch drags into a clamped steering angle. The
 * static isPaused and isGameStopped flags and the private isPopup and isLoading flags gate every
 * input handler. Popups are tweened in with iTween and block driving until a close callback clears
 * isPopup; ending a level saves cash and level status, and popup buttons then load a scene.
 */
using UnityEngine;
using System;

public class gameplay : MonoBehaviour {

	/// <summary>
	/// Tween durations in seconds: popups slide off in popupCloseTime and slide in over
	/// popupOpenTime. Every tween that runs while the game is paused also passes ignoretimescale,
	/// so it still plays when Time.timeScale is 0.
	/// </summary>
	private float popupCloseTime = 0.5f;
	private float popupOpenTime = 1.0f;

	/// <summary>
	/// Static, so it outlives a scene reload; Awake resets it each time the gameplay scene loads.
	/// </summary>
	public static bool isPaused = false;
	/// <summary>
	/// Indexed by MenuUI.selectedCar; only the chosen entry is activated, in Start.
	/// </summary>
	public GameObject[] cars;

	/// <summary>
	/// Cargo sets, one element per car, indexed by MenuUI.selectedCar. Start picks the array from
	/// MenuUI.selectedDeliverable: 0 crates, 1 cylinders, 2 tyres, 3 barrels, 4 pipes, 5 cargo, 6
	/// vending machine.
	/// </summary>
	public GameObject[] delCrates;
	public GameObject[] delCargo;
	public GameObject[] delBarrels;
	public GameObject[] delPipes;
	public GameObject[] delTyres;
	public GameObject[] delCylinders;
	public GameObject[] delVendingMachine;

	/// <summary>
	/// Same layout as the arrays above, but used only in Career mode when MenuUI.isKidsMode is set.
	/// </summary>
	public GameObject[] delCratesKids;
	public GameObject[] delCargoKids;
	public GameObject[] delBarrelsKids;
	public GameObject[] delPipesKids;
	public GameObject[] delTyresKids;
	public GameObject[] delCylindersKids;
	public GameObject[] delVendingMachineKids;

	/// <summary>
	/// Career levels are indexed by MenuUI.selectedLevel; the express levels below are indexed by
	/// levelselection.selectedLevel instead.
	/// </summary>
	public GameObject[] tracks;
	/// <summary>
	/// Driving buttons feed processButtonsDown and processButtonsUp, and popup buttons feed the
	/// popup handlers. The subscriptions are made in Start, and the handlers tell buttons apart by
	/// collider name.
	/// </summary>
	public ObserverCollider[] allColliders;
	public ObserverCollider[] allPopupColliders;

	public GameObject[] expressLevels;

    /// <summary>
    /// Entries 0 to 5 mark the six control-layout choices and entry 6 is the highlight plate that
    /// setControls moves onto the chosen one, so the array needs at least seven entries.
    /// </summary>
    public Transform[] trControls;
	
	/// <summary>
	/// Driving input flags set by the arrow keys and touch buttons. Pressing one side of a pair
	/// clears the other, so left/right and accelerate/brake are never both set by a press.
	/// </summary>
	public bool isTurnLeft = false;
	public bool isTurnRight = false;
	public bool isAccelerate = false;
	public bool isBrake = false;

	/// <summary>
	/// The Car component of the active car, found in Start; releasing accelerate or brake sets its
	/// motorInput back to 0.
	/// </summary>
	private Car objCar;
	public Material matBtnLight;
	public Material matBtnDark;
	private Camera camGUI;
	private Transform trPause;
	private Transform trBtnLeft;
	private Transform trBtnRight;
	private Transform trBtnAcc;
	private Transform trBtnBreak;
	private Transform trSteering;

	public int cntTyre = 0;
	private TextMesh dispTyre;
	private TextMesh dispTime;

	public GameObject popupPause;
	public GameObject popupControls;
	public GameObject popupLoading;
	public GameObject popupLevelFailed;
	public GameObject popupLevelCleared;

	/// <summary>
	/// Set by showLevelFailed or showLevelCleared. Once set, Update, LateUpdate and the driving
	/// handlers do nothing, and a second show call returns at once.
	/// </summary>
	public static bool isGameStopped;

	public AudioSource auCar;
	public AudioSource auButton;
	public AudioSource auPopupOpen;
	public AudioSource auPopupClose;
	public AudioSource auCrash;
	
	/// <summary>
	/// Set just before a scene load so the driving handlers ignore touches meanwhile.
	/// </summary>
	private bool isLoading = false;
	/// <summary>
	/// True while any popup is open; only doAnim clears it, when a closing tween finishes.
	/// </summary>
	private bool isPopup = false;
	/// <summary>
	/// One material is picked at random in Start as the scene skybox.
	/// </summary>
	public Material[] matSkyBox;
	private GameObject goLevelRingPath;
	private int cntRingPath = 0;
	public int cntRingEnable = 0;
	public GameObject[] goRingPath;
	private int levelNo;

	/// <summary>
	/// Texts on the failed and cleared popups, filled in by showLevelFailed and showLevelCleared.
	/// </summary>
	public TextMesh tmLFTotalCash;

	public TextMesh tmLCDelivered;
	public TextMesh tmLCLost;
	public TextMesh tmLCEarned;
	public TextMesh tmLCCashLost;
	public TextMesh tmLCTotal;
	/// <summary>
	/// Set only when a Career level is cleared and Done is pressed, right before the menu loads.
	/// </summary>
	public static bool isFromGame;

	/// <summary>
	/// Only one yard is active; Start picks it from MenuUI.playMode.
	/// </summary>
	public GameObject yardCareer;
	public GameObject yardExpress;
	
	/// <summary>
	/// Static fields keep their values across scene loads, so every flag is reset here. The time
	/// scale is restored because pausing sets it to 0, and Restart from the pause popup reloads
	/// this scene without unpausing.
	/// </summary>
	void Awake() {
		isPaused = false;
		isGameStopped = false;
		isLoading = false;
		isFromGame = false;
		cntTyre = 0;
		Time.timeScale = 1.0f;

	}

	/// <summary>
	/// The level content is picked first, then the UI transforms are looked up, and setControls
	/// runs last because it uses all of them.
	/// </summary>
	void Start () {

		if(MenuUI.playMode == MenuUI.PlayModes.Career) {
			yardCareer.SetActive(true);
			yardExpress.SetActive(false);
		} else {
			yardCareer.SetActive(false);
			yardExpress.SetActive(true);
		}

		// The integer Random.Range excludes its upper bound, so any index from 0 to Length - 1 can
		// be picked.
		RenderSettings.skybox = matSkyBox[UnityEngine.Random.Range(0, matSkyBox.Length)];

		// GameObject.Find only returns active objects, so the steering wheel must start active;
		// setControls may hide it afterwards.
		trSteering = GameObject.Find("Steering").transform;
		
		// Each driving button reports both press and release. The release handler also opens the
		// pause popup.
		foreach(ObserverCollider obj in allColliders) {
			obj.TouchDown += processButtonsDown;		
			obj.TouchUp += processButtonsUp;		
		}

		// Popup buttons act on release, and the press handler only plays the click sound.
		foreach(ObserverCollider obj in allPopupColliders) {
			obj.TouchDown += processButtonsDownPopup;		
			obj.TouchUp += processButtonsUpPopup;		
		}

		if(MenuUI.playMode == MenuUI.PlayModes.Career) {

			// A selectedDeliverable outside 0 to 6 matches no case, so no cargo is shown.
			if(MenuUI.isKidsMode) {
				switch(MenuUI.selectedDeliverable) {
				case 0:
					delCratesKids[MenuUI.selectedCar].SetActive(true);
					break;
				case 1:
					delCylindersKids[MenuUI.selectedCar].SetActive(true);
					break;
				case 2:
					delTyresKids[MenuUI.selectedCar].SetActive(true);
					break;
				case 3:
					delBarrelsKids[MenuUI.selectedCar].SetActive(true);
					break;
				case 4:
					delPipesKids[MenuUI.selectedCar].SetActive(true);
					break;
				case 5:
					delCargoKids[MenuUI.selectedCar].SetActive(true);
					break;
				case 6:
					delVendingMachineKids[MenuUI.selectedCar].SetActive(true);
					break;
				}

			} else {
				switch(MenuUI.selectedDeliverable) {
				case 0:
					delCrates[MenuUI.selectedCar].SetActive(true);
					break;
				case 1:
					delCylinders[MenuUI.selectedCar].SetActive(true);
					break;
				case 2:
					delTyres[MenuUI.selectedCar].SetActive(true);
					break;
				case 3:
					delBarrels[MenuUI.selectedCar].SetActive(true);
					break;
				case 4:
					delPipes[MenuUI.selectedCar].SetActive(true);
					break;
				case 5:
					delCargo[MenuUI.selectedCar].SetActive(true);
					break;
				case 6:
					delVendingMachine[MenuUI.selectedCar].SetActive(true);
					break;
				}
			}
			
			// In Career the car is not activated here; that happens after this block, for both
			// modes.
			tracks[MenuUI.selectedLevel].SetActive(true);

		} else {
			
			// In Express modes each level fixes its car and cargo and writes them back to
			// MenuUI.selectedCar and MenuUI.selectedDeliverable. showLevelCleared and ReportScore
			// then read those values. For example, level 4 gives car 5 with cylinders, deliverable
			// 1.
			expressLevels[levelselection.selectedLevel].SetActive(true);

			if(MenuUI.playMode == MenuUI.PlayModes.ExpressKids) {
				// Express Kids uses the same level but hides its child named obstacles.
				expressLevels[levelselection.selectedLevel].transform.Find("obstacles").gameObject.SetActive(false);
			}

			switch(levelselection.selectedLevel) {
		
			case 0:

				MenuUI.selectedCar = 0;
				cars[MenuUI.selectedCar].SetActive(true);
			
				delCrates[MenuUI.selectedCar].SetActive(true);
				MenuUI.selectedDeliverable = 0;
				break;
			
			case 1:

				MenuUI.selectedCar = 2;
				cars[MenuUI.selectedCar].SetActive(true);

				delCargo[MenuUI.selectedCar].SetActive(true);
				MenuUI.selectedDeliverable = 5;
				break;
			case 2:
				
				MenuUI.selectedCar = 1;
				cars[MenuUI.selectedCar].SetActive(true);
				
				delVendingMachine[MenuUI.selectedCar].SetActive(true);
				MenuUI.selectedDeliverable = 6;
				break;
			case 3:
				
				MenuUI.selectedCar = 3;
				cars[MenuUI.selectedCar].SetActive(true);
				
				delBarrels[MenuUI.selectedCar].SetActive(true);
				MenuUI.selectedDeliverable = 3;
				break;
			case 4:
				
				MenuUI.selectedCar = 5;
				cars[MenuUI.selectedCar].SetActive(true);
				
				delCylinders[MenuUI.selectedCar].SetActive(true);
				MenuUI.selectedDeliverable = 1;
				break;
			case 5:
				
				MenuUI.selectedCar = 4;
				cars[MenuUI.selectedCar].SetActive(true);
				
				delCargo[MenuUI.selectedCar].SetActive(true);
				MenuUI.selectedDeliverable = 5;
				break;
			case 6:
				
				MenuUI.selectedCar = 2;
				cars[MenuUI.selectedCar].SetActive(true);
				
				delPipes[MenuUI.selectedCar].SetActive(true);
				MenuUI.selectedDeliverable = 4;
				break;
			case 7:
				
				MenuUI.selectedCar = 1;
				cars[MenuUI.selectedCar].SetActive(true);
				
				delVendingMachine[MenuUI.selectedCar].SetActive(true);
				MenuUI.selectedDeliverable = 6;
				break;
			case 8:
				
				MenuUI.selectedCar = 4;
				cars[MenuUI.selectedCar].SetActive(true);
				
				delCrates[MenuUI.selectedCar].SetActive(true);
				MenuUI.selectedDeliverable = 0;
				break;
			case 9:
				
				MenuUI.selectedCar = 5;
				cars[MenuUI.selectedCar].SetActive(true);
				
				delTyres[MenuUI.selectedCar].SetActive(true);
				MenuUI.selectedDeliverable = 2;
				break;

			}
		}
		
		// This is the only activation of the car in Career mode; for Express it repeats the
		// activation done in the switch.
		cars[MenuUI.selectedCar].SetActive(true);
		// The static camera target is set, so the follow camera tracks this car.
		SmoothFollow.target = cars[MenuUI.selectedCar].transform;
		objCar = cars[MenuUI.selectedCar].GetComponent<Car>();
		camGUI = GameObject.Find("camGUI").GetComponent<Camera>();
		trPause = GameObject.Find("btnPause").transform;
		trBtnLeft = GameObject.Find("btnLeft").transform;
		trBtnRight = GameObject.Find("btnRight").transform;
		trBtnAcc = GameObject.Find("btnAccelerate").transform;
		trBtnBreak = GameObject.Find("btnBreak").transform;

		// Needs trSteering, camGUI and the button transforms found above.
		setControls();

	}
	
	/// <summary>
	/// Keyboard driving for desktop builds. It works in the same way as the touch buttons and stops
	/// once the level has ended.
	/// </summary>
	void Update () {
		
		if(isGameStopped) {
			return;
		}

		if(Input.GetKeyDown(KeyCode.UpArrow)) {
			
			// Only a constraint mask equal to exactly FreezePositionX or exactly FreezePositionZ
			// is cleared to None before moving; any other mask, including both combined, is left
			// as it is.
			if(objCar.transform.GetComponent<Rigidbody>().constraints == RigidbodyConstraints.FreezePositionX ||
			   objCar.transform.GetComponent<Rigidbody>().constraints == RigidbodyConstraints.FreezePositionZ) {
				objCar.transform.GetComponent<Rigidbody>().constraints =  RigidbodyConstraints.None;
			}

			isAccelerate = true;
			isBrake = false;
		} else if(Input.GetKeyUp(KeyCode.UpArrow)) {
			isAccelerate = false;
			objCar.motorInput = 0;
		} else if(Input.GetKeyDown(KeyCode.DownArrow)) {

			if(objCar.transform.GetComponent<Rigidbody>().constraints == RigidbodyConstraints.FreezePositionX ||
			   objCar.transform.GetComponent<Rigidbody>().constraints == RigidbodyConstraints.FreezePositionZ) {
				objCar.transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			}

			isBrake = true;
			isAccelerate = false;
		} else if(Input.GetKeyUp(KeyCode.DownArrow)) {
			isBrake = false;
			objCar.motorInput = 0;
		}
		
		// Engine pitch rises 0.015 per frame while accelerating and falls by the same step
		// otherwise. From 0.9 it takes 47 frames to pass 1.6 and stops at 1.605; without
		// acceleration it settles near 0.9.
		if(isAccelerate) {
			if(auCar.pitch < 1.6f) {
				auCar.pitch += 0.015f;
			}
		} else if(!isAccelerate || !isBrake)
		{
			if(auCar.pitch > 0.9f) {
				auCar.pitch -= 0.015f;
			}
		}

	}
	
	public void dispTyreCnt() {
		cntTyre++;
		dispTyre.text = cntTyre.ToString();
	}

	/// <summary>
	/// Every popup button clicks on press; all actions happen on release in processButtonsUpPopup.
	/// </summary>
	public void processButtonsDownPopup(ObserverTouch source) {
		auButton.Play();
	}

	/// <summary>
	/// Dispatches on the exact collider name, and a name that matches no case does nothing.
	/// </summary>
	public void processButtonsUpPopup(ObserverTouch source) {

		string strButtonName = source.TouchCollider.name;

		if(strButtonName == "btnBackControls") {
					
			isPaused = false;
			Time.timeScale = 1.0f;
			// Closing the controls popup resumes play by setting the time scale straight to 1. The
			// doAnim callback then hides the popup container and clears isPopup, so driving input
			// is accepted again only after the tween ends.
			iTween.MoveTo(popupControls, iTween.Hash("y", 26.0,
			                                         "time", popupCloseTime,
			                                         "easetype", iTween.EaseType.linear,
			                                         "islocal", true,
			                                         "oncomplete", "doAnim",
			                                         "oncompleteparams", popupControls,
			                                         "oncompletetarget", this.gameObject,
			                                         "ignoretimescale", true));

		} else if(strButtonName == "btnPauseBack") {
			
			// setTimeScale toggles, so the 0 set on pausing goes back to 1. The engine sound
			// restarts only if the GameSound preference is 1.
			isPaused = false;
			setTimeScale();

			if(PlayerPrefs.GetInt("GameSound") == 1) {
				auCar.Play();
			}
			
			iTween.MoveTo(popupPause, iTween.Hash("y", 26,
			                                      "time", popupCloseTime, 
			                                      "easetype", iTween.EaseType.linear,
			                                      "islocal", true,
			                                      "oncomplete", "doAnim",
			                                      "oncompleteparams", popupPause,
			                                      "oncompletetarget", this.gameObject,
			                                      "ignoretimescale", true));
		
		} else if(strButtonName == "btnPauseControls") {

			// The pause popup closes through doAnim1, which leaves isPopup set, and the controls
			// popup slides in. Input stays blocked and time stays frozen until btnBackControls.
			iTween.MoveTo(popupPause, iTween.Hash("y", 26.0,
			                                      "time", popupCloseTime, 
			                                      "easetype", iTween.EaseType.easeOutBack,
			                                      "islocal", true,
			                                      "oncomplete", "doAnim1",
			                                      "oncompleteparams", popupPause,
			                                      "oncompletetarget", this.gameObject,
			                                      "ignoretimescale", true));

			isPopup = true;
			
			// The container has to be active before the tween, or the popup would move while
			// invisible.
			popupControls.transform.parent.gameObject.SetActive(true);

			iTween.MoveTo(popupControls, iTween.Hash("y", 1.0,
			                                         "time", popupOpenTime, 
			                                         "easetype", iTween.EaseType.easeOutBack,
			                                         "islocal", true,
			                                         "ignoretimescale", true));
		
		} else if(strButtonName == "btnPauseHome") {
			
			// Hides the whole root of the popup hierarchy and shows the loading popup before the
			// menu scene loads.
			popupPause.transform.root.gameObject.SetActive(false);
			
			popupLoading.SetActive(true);
			isLoading = true;
			Application.LoadLevel("menu");
			
		} else if(strButtonName == "btnPauseRestart") {
			
			// No time-scale change is needed here: Awake of the reloaded scene sets it back to 1.
			isPaused = false;
			
			popupPause.transform.root.gameObject.SetActive(false);
			
			popupLoading.SetActive(true);
			Application.LoadLevel("gameplay");
			
		} else if(strButtonName == "btnControls1") {

			// The six control buttons each store a layout index from 0 to 5 and apply it at once
			// through setControls.
			PlayerPrefs.SetInt("GameControl", 0);
			setControls();
			
		} else if(strButtonName == "btnControls2") {
			
			PlayerPrefs.SetInt("GameControl", 1);
			setControls();
			
		} else if(strButtonName == "btnControls3") {
			
			PlayerPrefs.SetInt("GameControl", 2);
			setControls();
			
		} else if(strButtonName == "btnControls4") {
			
			PlayerPrefs.SetInt("GameControl", 3);
			setControls();
			
		} else if(strButtonName == "btnControls5") {
			
			PlayerPrefs.SetInt("GameControl", 4);
			setControls();
			
		} else if(strButtonName == "btnControls6") {
			
			PlayerPrefs.SetInt("GameControl", 5);
			setControls();
			
		} 
		else if(strButtonName == "btnReset") {

			// Reloads the current gameplay scene.
			popupLoading.SetActive(true);
			isLoading = true;
			Application.LoadLevel("gameplay");

		} else if(strButtonName == "btnLCDone") {
			
			// Career returns to the menu with isFromGame set. Express modes move on to the next
			// level and wrap after the last one: with totalLevels 10, level 3 becomes 4 and level
			// 9 becomes 0.
			if(MenuUI.playMode == MenuUI.PlayModes.Career) {
				
				isFromGame = true;
				
				popupLevelCleared.transform.root.gameObject.SetActive(false);
				
				popupLoading.SetActive(true);
				isLoading = true;
				Application.LoadLevel("menu");

			} else {
				
				if(levelselection.selectedLevel < (CommonFunctions.totalLevels - 1)) {
					levelselection.selectedLevel = levelselection.selectedLevel + 1;
				} else if(levelselection.selectedLevel == (CommonFunctions.totalLevels - 1)) {
					levelselection.selectedLevel = 0;
				}
				
				// Only the popup's parent is hidden here; the Career branch hides the whole root.
				popupLevelCleared.transform.parent.gameObject.SetActive(false);
				
				popupLoading.SetActive(true);
				isLoading = true;
				Application.LoadLevel("gameplay");

			}
		} else if(strButtonName == "btnLCHome") {

			// Each of the following buttons hides its popup tree, shows the loading popup, sets
			// isLoading and then loads the named scene.
			popupLevelCleared.transform.root.gameObject.SetActive(false);

			popupLoading.SetActive(true);
			isLoading = true;
			Application.LoadLevel("menu");

		} else if(strButtonName == "btnLFHome") {

			popupLevelFailed.transform.root.gameObject.SetActive(false);

			popupLoading.SetActive(true);
			isLoading = true;
			Application.LoadLevel("menu");

		} else if(strButtonName == "btnLFReset") {

			popupLevelFailed.transform.root.gameObject.SetActive(false);

			popupLoading.SetActive(true);
			isLoading = true;
			Application.LoadLevel("gameplay");

		} else if(strButtonName == "btnLFLevels") {

			popupLevelFailed.transform.root.gameObject.SetActive(false);

			popupLoading.SetActive(true);
			isLoading = true;
			Application.LoadLevel("levelselection");

		}
		
	}

	/// <summary>
	/// Touches are ignored while paused, loading, showing a popup or after the level ends. Pause
	/// only clicks and calls ADManager here; the popup itself opens on release.
	/// </summary>
	public void processButtonsDown(ObserverTouch source) {

		string strButtonName = source.TouchCollider.name;

		if(isPaused || isLoading || isPopup || isGameStopped) {
			return;
		}
		if(strButtonName == "btnPause") {	

			auButton.Play();
			Debug.Log("ÊÜØ³±ÇÔÐÇ·¨");
	ADManager.instance.OnPanelCha();

		}

		if(strButtonName == "btnLeft") {

			// The button's first child swaps to the dark material as press feedback, and the
			// release handler restores the light one. This needs a child with a Renderer.
			source.TouchCollider.gameObject.transform.GetChild(0).GetComponent<Renderer>().material = matBtnDark;
						
			isTurnLeft = true;
			isTurnRight = false;
		} else if (strButtonName == "btnRight") {

			source.TouchCollider.gameObject.transform.GetChild(0).GetComponent<Renderer>().material = matBtnDark;
			
			isTurnRight = true;
			isTurnLeft = false;
		} else if (strButtonName == "btnAccelerate") {

			source.TouchCollider.gameObject.transform.GetChild(0).GetComponent<Renderer>().material = matBtnDark;

			if(objCar.transform.GetComponent<Rigidbody>().constraints == RigidbodyConstraints.FreezePositionX ||
				 objCar.transform.GetComponent<Rigidbody>().constraints == RigidbodyConstraints.FreezePositionZ) {
				objCar.transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			}
						
			isAccelerate = true;
			isBrake = false;
			// Starts the engine loop if it is not already playing, so the first accelerate touch
			// is audible.
			if(!auCar.isPlaying) {
				auCar.Play();
			}

		} else if (strButtonName == "btnBreak") {

			source.TouchCollider.gameObject.transform.GetChild(0).GetComponent<Renderer>().material = matBtnDark;

			if(objCar.transform.GetComponent<Rigidbody>().constraints == RigidbodyConstraints.FreezePositionX ||
				 objCar.transform.GetComponent<Rigidbody>().constraints == RigidbodyConstraints.FreezePositionZ) {
				objCar.transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			}

			isBrake = true;
			isAccelerate = false;

		} 
	}

	/// <summary>
	/// Same gating as the press handler. A release after a popup has opened is ignored, so the
	/// button keeps its dark material and its flag.
	/// </summary>
	public void processButtonsUp(ObserverTouch source) {

		string strButtonName = source.TouchCollider.name;

		if(isPopup || isLoading || isPaused || isGameStopped) {
			return;
		}
		if(strButtonName == "btnLeft") {

			source.TouchCollider.gameObject.transform.GetChild(0).GetComponent<Renderer>().material = matBtnLight;

			isTurnLeft = false;		

		} else if (strButtonName == "btnRight") {

			source.TouchCollider.gameObject.transform.GetChild(0).GetComponent<Renderer>().material = matBtnLight;

			isTurnRight = false;

		} else if (strButtonName == "btnAccelerate") {
			source.TouchCollider.gameObject.transform.GetChild(0).GetComponent<Renderer>().material = matBtnLight;

			isAccelerate = false;
			objCar.motorInput = 0;
		} else if (strButtonName == "btnBreak") {
			source.TouchCollider.gameObject.transform.GetChild(0).GetComponent<Renderer>().material = matBtnLight;

			isBrake = false;
			objCar.motorInput = 0;
		} else if(strButtonName == "btnPause") {
			
			// The time scale goes from 1 to 0 and physics freezes; the popup tween below still
			// plays because it ignores the time scale.
			setTimeScale();
			
			// Both flags block the driving handlers until the popup closes.
			isPopup = true;
			isPaused = true;
			auCar.Stop();
			popupPause.SetActive(true);
			popupPause.transform.parent.gameObject.SetActive(true);
			
			iTween.MoveTo(popupPause, iTween.Hash("y", 1.0,
			                                      "time", popupOpenTime, 
			                                      "easetype", iTween.EaseType.easeOutBack,
			                                      "islocal", true,
			                                      "oncompletetarget", this.gameObject,
			                                      "ignoretimescale", true));
		}
	}

	/// <summary>
	/// Toggles the time scale: 0 becomes 1 and any other value, such as 1, becomes 0.
	/// </summary>
	private void setTimeScale() {
		if(Time.timeScale == 0) {
			Time.timeScale = 1.0f;
		} else {
			Time.timeScale = 0.0f;
		}
	}
	
	/// <summary>
	/// iTween oncomplete callback, which receives the popup passed in oncompleteparams. It hides
	/// the popup's parent container and re-enables driving input.
	/// </summary>
	private void doAnim(GameObject obj) {
		
		obj.transform.parent.gameObject.SetActive(false);
		isPopup = false;
		
	}
	
	/// <summary>
	/// Same as doAnim but keeps isPopup set, for when another popup takes over right after.
	/// </summary>
	private void doAnim1(GameObject obj) {
		
		obj.transform.parent.gameObject.SetActive(false);
	}

	/// <summary>
	/// Ends the level as failed. It sets isGameStopped after the popup is set up, so any later call
	/// returns early.
	/// </summary>
	public void showLevelFailed() {

		if(isGameStopped) {
			return;
		}

		auCrash.Play();

		isPopup = true;
		
		// The integer range 1 to 6 excludes 6, so the value is 1 to 5. The loop shows only that
		// msgBox child and hides the others, so children msgBox1 to msgBox5 must exist.
		int randFailImage = UnityEngine.Random.Range(1, 6);
		
		popupLevelFailed.transform.parent.gameObject.SetActive(true);
		
		for(int i = 1; i < 6; i++) {
			if(randFailImage == i) {
				popupLevelFailed.transform.Find("msgBox" + i).gameObject.SetActive(true);
			} else {
				popupLevelFailed.transform.Find("msgBox" + i).gameObject.SetActive(false);
			}
		}
		
		iTween.MoveTo(popupLevelFailed, iTween.Hash("y", 1.0,
		                                            "time", popupOpenTime, 
		                                            "easetype", iTween.EaseType.easeOutBack,
		                                            "islocal", true));
		// A failed level earns nothing; the saved total is shown unchanged.
		tmLFTotalCash.text = "$" + PlayerPrefs.GetInt("totalcash").ToString();
		isGameStopped = true;
		auCar.Stop();
		Debug.Log("showLevelFailed");
		ADManager.instance.OnPanelCha();
	}

	/// <summary>
	/// Ends the level as cleared. It pays for the delivered quantity, fills the summary popup,
	/// unlocks the next Express level and reports the score. The isGameStopped guard keeps it from
	/// paying twice.
	/// </summary>
	public void showLevelCleared(int qty) {

		if(isGameStopped) {
			return;
		}

		int qtyAvail;
		int cost;
		int cash;
		
		int qtyDelivered = qty;
		
		// Cylinders, tyres and barrels (1, 2, 3) count two units per item, and integer division
		// rounds down, so qty 7 becomes 3.
		if(MenuUI.selectedDeliverable == 1 || MenuUI.selectedDeliverable == 2 || MenuUI.selectedDeliverable == 3) {
			qtyDelivered = qty / 2;
		}

		isPopup = true;
		
		popupLevelCleared.SetActive(true);
		popupLevelCleared.transform.parent.gameObject.SetActive(true);
		auPopupOpen.Play();
		// Slides in after a 0.5 second delay. No ignoretimescale is given, since time is running
		// at this point.
		iTween.MoveTo(popupLevelCleared, iTween.Hash("y", 1.0,
		                                             "time", popupOpenTime, 
		                                             "easetype", iTween.EaseType.easeOutBack,
		                                             "islocal", true,
		                                             "delay", 0.5f));
		
		// The quantity key is built from deliverable and car number plus one: deliverable 5 with
		// car 2 reads props5Quantity3, with Kids appended in kids mode. int.Parse throws if the
		// stored text is not an integer.
		if(MenuUI.isKidsMode) {
			qtyAvail = int.Parse(CommonFunctions.getGameDictionaryData("props" + MenuUI.selectedDeliverable + "Quantity" + (MenuUI.selectedCar + 1) + "Kids"));
		} else {
			qtyAvail = int.Parse(CommonFunctions.getGameDictionaryData("props" + MenuUI.selectedDeliverable + "Quantity" + (MenuUI.selectedCar + 1)));
		}
		
		// The unit price key depends on the mode: props, propsexpress or propsexpresskids, then
		// deliverable number and Cost.
		if(MenuUI.playMode == MenuUI.PlayModes.Career) {
			cost = int.Parse(CommonFunctions.getGameDictionaryData("props" + MenuUI.selectedDeliverable + "Cost"));
		} else if(MenuUI.playMode == MenuUI.PlayModes.Express) {
			cost = int.Parse(CommonFunctions.getGameDictionaryData("propsexpress" + MenuUI.selectedDeliverable + "Cost"));
		} else {
			cost = int.Parse(CommonFunctions.getGameDictionaryData("propsexpresskids" + MenuUI.selectedDeliverable + "Cost"));
		}

		// Example: 3 delivered at cost 50 adds 150 to the saved totalcash. If 5 were available,
		// lost shows 2 and cash lost shows 100.
		cash = qtyDelivered * cost;
		PlayerPrefs.SetInt("totalcash", PlayerPrefs.GetInt("totalcash") + cash);
		
		tmLCDelivered.text = qtyDelivered.ToString();
		tmLCLost.text = (qtyAvail - qtyDelivered).ToString();
		tmLCEarned.text = cash.ToString();
		tmLCCashLost.text = ((qtyAvail - qtyDelivered) * cost).ToString();
		tmLCTotal.text = "$" + PlayerPrefs.GetInt("totalcash").ToString();
		
		// Status 2 marks the current Express level as cleared; Career progress is not tracked
		// here.
		if(MenuUI.playMode == MenuUI.PlayModes.Express) {
			CommonFunctions.changeGameDictionary("level" + levelselection.selectedLevel + "status", "2");
		} else if(MenuUI.playMode == MenuUI.PlayModes.ExpressKids) {
			CommonFunctions.changeGameDictionary("levelkids" + levelselection.selectedLevel + "status", "2");
		}

		// Unless this is the last level, the next level moves from status 0 to 1. For example,
		// clearing level 3 unlocks level4status, but only if it is still 0, so a cleared level is
		// never set back to 1.
		if(levelselection.selectedLevel < (CommonFunctions.totalLevels - 1)) {

			if(MenuUI.playMode == MenuUI.PlayModes.Express) {

				if(CommonFunctions.getGameDictionaryData("level" + (levelselection.selectedLevel + 1) + "status") == "0") {
					
					CommonFunctions.changeGameDictionary("level" + (levelselection.selectedLevel + 1) + "status", "1");
					
				}
			} else if(MenuUI.playMode == MenuUI.PlayModes.ExpressKids) {
				if(CommonFunctions.getGameDictionaryData("levelkids" + (levelselection.selectedLevel + 1) + "status") == "0") {
					
					CommonFunctions.changeGameDictionary("levelkids" + (levelselection.selectedLevel + 1) + "status", "1");
					
				}
			}

		}
		
		// Stopping the game after the saves means Update and LateUpdate stop from the next frame.
		auCar.Stop();
		isGameStopped = true;

		// Uses the delivered quantity after halving, not the raw qty.
		ReportScore(MenuUI.selectedDeliverable, qtyDelivered);

		Debug.Log("showLevelCleared");
		ADManager.instance.OnPanelCha();

	}

	/// <summary>
	/// Adds qty to a lifetime counter per cargo type, stored in PlayerPrefs on every platform.
	/// Example: GCcrates at 40 with qty 3 becomes 43. A deliveryItem outside 0 to 6 leaves the
	/// leaderboard empty and the score 0.
	/// </summary>
	void ReportScore(int deliveryItem, int qty) {

		string leaderboard = string.Empty;
		int score = 0;
		
		switch(deliveryItem) {

		case 0:
			leaderboard = CommonFunctions.gcCratesLBId;
			PlayerPrefs.SetInt("GCcrates", PlayerPrefs.GetInt("GCcrates") + qty);
			score = PlayerPrefs.GetInt("GCcrates");
			break;

		case 1:
			leaderboard = CommonFunctions.gcCylinderLBId;
			PlayerPrefs.SetInt("GCcylinder", PlayerPrefs.GetInt("GCcylinder") + qty);
			score = PlayerPrefs.GetInt("GCcylinder");
			break;

		case 2:
			leaderboard = CommonFunctions.gcTyresLBId;
			PlayerPrefs.SetInt("GCtyres", PlayerPrefs.GetInt("GCtyres") + qty);
			score = PlayerPrefs.GetInt("GCtyres");
			break;
			
		case 3:
			leaderboard = CommonFunctions.gcBarrelsLBId;
			PlayerPrefs.SetInt("GCbarrels", PlayerPrefs.GetInt("GCbarrels") + qty);
			score = PlayerPrefs.GetInt("GCbarrels");
			break;

		case 4:
			leaderboard = CommonFunctions.gcPipesLBId;
			PlayerPrefs.SetInt("GCpipes", PlayerPrefs.GetInt("GCpipes") + qty);
			score = PlayerPrefs.GetInt("GCpipes");
			break;

		case 5:
			leaderboard = CommonFunctions.gcCargoBoxLBId;
			PlayerPrefs.SetInt("GCcargo", PlayerPrefs.GetInt("GCcargo") + qty);
			score = PlayerPrefs.GetInt("GCcargo");
			break;

		case 6:
			leaderboard = CommonFunctions.gcVendingLBId;
			PlayerPrefs.SetInt("GCvending", PlayerPrefs.GetInt("GCvending") + qty);
			score = PlayerPrefs.GetInt("GCvending");
			break;

		}

		// Scores go to the Social API only on Android, and each callback only logs the result.
		if (Application.platform == RuntimePlatform.Android) {

			// Career reports both the per-cargo total and a running all-items total. Express and
			// Express Kids each keep one total of their own and report only that one.
			if(MenuUI.playMode == MenuUI.PlayModes.Career) {
				
				PlayerPrefs.SetInt("totalItems", PlayerPrefs.GetInt("totalItems") + qty);
				Social.ReportScore(score, leaderboard, (bool success) => {
					Debug.Log(success ? "Reported score successfully" : "Failed to report score");
				});

				Social.ReportScore(PlayerPrefs.GetInt("totalItems"), CommonFunctions.gcAllLBId, (bool success1) => {
					Debug.Log(success1 ? "Reported score successfully" : "Failed to report score");
				});

			} else if(MenuUI.playMode == MenuUI.PlayModes.Express) {
				
				PlayerPrefs.SetInt("expresstotalItems", PlayerPrefs.GetInt("expresstotalItems") + qty);
				Social.ReportScore(PlayerPrefs.GetInt("expresstotalItems"), CommonFunctions.gcExpressId, (bool success1) => {
					Debug.Log(success1 ? "Reported score successfully" : "Failed to report score");
				});

			} else if(MenuUI.playMode == MenuUI.PlayModes.ExpressKids) {
				
				PlayerPrefs.SetInt("expresskidstotalItems", PlayerPrefs.GetInt("expresskidstotalItems") + qty);
				Social.ReportScore(PlayerPrefs.GetInt("expresskidstotalItems"), CommonFunctions.gcExpressKidsId, (bool success1) => {
					Debug.Log(success1 ? "Reported score successfully" : "Failed to report score");
				});

			}
		}

	}

	/// <summary>
	/// Places the control plate and buttons for the stored layout and the GUI camera's aspect
	/// ratio. A missing GameControl key reads as 0. Values above 6 throw when they index
	/// trControls.
	/// </summary>
	private void setControls() {

		int controlType = PlayerPrefs.GetInt("GameControl");
		
		// The plate takes the x and y of the chosen marker and sits at z 0.3.
		Vector3 vt = trControls[6].localPosition; //Plate Position
		vt.x = trControls[controlType].localPosition.x;
		vt.y = trControls[controlType].localPosition.y;
		vt.z = 0.3f;
		trControls[6].localPosition = vt;
		
		// Layouts 0 and 1 use left and right buttons, 4 and 5 use the steering wheel, and 2 and 3
		// show neither.
		switch(PlayerPrefs.GetInt("GameControl")) {

		case 0:
		case 1:

			trBtnLeft.gameObject.SetActive(true);
			trBtnRight.gameObject.SetActive(true);
			trSteering.gameObject.SetActive(false);

			break;
			
		case 2:
		case 3:

			trSteering.gameObject.SetActive(false);
			trBtnLeft.gameObject.SetActive(false);
			trBtnRight.gameObject.SetActive(false);

			break;
			
		case 4:
		case 5:

			trSteering.gameObject.SetActive(true);
			trBtnLeft.gameObject.SetActive(false);
			trBtnRight.gameObject.SetActive(false);

			break;
		}
		
		/**
		 * Setting up Controls for the Aspect Ratio of 1.5f
		 * */
		if(camGUI.aspect == 1.5f) {
			
			// The aspect must be exactly 1.5, as with a 960 by 640 view. Even layouts put the
			// pedals on the right and steering on the left; odd layouts mirror them, and the lower
			// turn button becomes Left.
			trPause.localPosition = new Vector3(-13.4f, 8.5f, -2f);
			trSteering.localScale = new Vector3(0.35f, 1, 0.35f);
			
			switch(PlayerPrefs.GetInt("GameControl")) {
				
			case 0:
			case 2:
			case 4:
				trBtnAcc.localPosition = new Vector3(11.4f, 0.5f, 0);
				trBtnBreak.localPosition = new Vector3(11.4f, -4.8f, 0);

				trBtnLeft.localPosition = new Vector3(-12.2f, -0.5f, 0);
				trBtnRight.localPosition = new Vector3(-12.2f, -5.1f, 0);
				trSteering.localPosition = new Vector3(-10, -4, 0);
				break;
				
			case 1:
			case 3:
			case 5:
				trBtnAcc.localPosition = new Vector3(-11.4f, 0.5f, 0);
				trBtnBreak.localPosition = new Vector3(-11.4f, -4.8f, 0);

				trBtnLeft.localPosition = new Vector3(12.2f, -5.1f, 0);
				trBtnRight.localPosition = new Vector3(12.2f, -0.5f, 0);
				trSteering.localPosition = new Vector3(10, -4, 0);
				break;
			}
			
		} else if(camGUI.aspect >= 1.7f && camGUI.aspect < 2.0f) {

			// Aspects from 1.7 up to but not including 2.0, such as 16:9 at about 1.78, spread the
			// controls wider.
			trPause.localPosition = new Vector3(-16.2f, 8.5f, -2f);
			trSteering.localScale = new Vector3(0.35f, 1, 0.35f);

			switch(PlayerPrefs.GetInt("GameControl")) {
		
			case 0:
			case 2:
			case 4:

				trBtnAcc.localPosition = new Vector3(14f, 0.4f, 0);
				trBtnBreak.localPosition = new Vector3(14f, -4.8f, 0);
				
				trBtnLeft.localPosition = new Vector3(-14.6f, -0.5f, 0);
				trBtnRight.localPosition = new Vector3(-14.6f, -5.1f, 0);
				trSteering.localPosition = new Vector3(-12.5f, -4, 0);
				break;
				
			case 1:
			case 3:
			case 5:
				
				trBtnAcc.localPosition = new Vector3(-14f, 0.4f, 0);
				trBtnBreak.localPosition = new Vector3(-14f, -4.8f, 0);
				
				trBtnLeft.localPosition = new Vector3(14.6f, -5.1f, 0);
				trBtnRight.localPosition = new Vector3(14.6f, -0.5f, 0);
				trSteering.localPosition = new Vector3(12.5f, -4, 0);
				break;
			}

		} else {

			// Any other aspect uses the narrowest positions and a smaller wheel scale of 0.25.
			trPause.localPosition = new Vector3(-11.8f, 8.5f, -2f);
			trSteering.localScale = new Vector3(0.25f, 1, 0.25f);
			
			switch(PlayerPrefs.GetInt("GameControl")) {
				
			case 0:
			case 2:
			case 4:
				trBtnAcc.localPosition = new Vector3(10, 0.5f, 0);
				trBtnBreak.localPosition = new Vector3(10, -4.7f, 0);
				
				trBtnLeft.localPosition = new Vector3(-10.5f, -0.5f, 0);
				trBtnRight.localPosition = new Vector3(-10.5f, -5.3f, 0);
				trSteering.localPosition = new Vector3(-9.5f, -4, 0);
				break;
				
			case 1:
			case 3:
			case 5:
				trBtnAcc.localPosition = new Vector3(-10, 0.5f, 0);
				trBtnBreak.localPosition = new Vector3(-10, -4.7f, 6f);
				
				trBtnLeft.localPosition = new Vector3(10.5f, -5.3f, 0);
				trBtnRight.localPosition = new Vector3(10.5f, -0.5f, 0);
				trSteering.localPosition = new Vector3(9.5f, -4, 0);
				break;
			}			
		}
		
		// Only wheel layouts need the wheel's screen rectangle and a reset angle.
		if(PlayerPrefs.GetInt("GameControl") == 4 || PlayerPrefs.GetInt("GameControl") == 5) {
			InitializeSteering();
		}
	}
	
	private void OnGUI() {
	}

	/// <summary>
	/// Deactivates every car, then activates one and points the follow camera at it; an index out
	/// of range throws.
	/// </summary>
	private void enableCar(int car) {
		for(int i = 0; i < cars.Length; i++) {
			cars[i].SetActive(false);
		}
		
		cars[car].SetActive(true);
		SmoothFollow.target = cars[car].transform;
	}
	
	/// <summary>
	/// Leaves only the given track active.
	/// </summary>
	private void enableTrack(int track) {
		for(int i = 0; i < tracks.Length; i++) {
			tracks[i].SetActive(false);
		}
		
		tracks[track].SetActive(true);
	}

	//Wheel -------------------->
	//Public variables in the Inspector panel.
	public float maximumAngle = 85;
	public float wheelSize = 256;
	public Vector2 deltaPivot = Vector2.zero;
	/// <summary>
	/// Speed in degrees per second at which a released wheel returns to centre. At 60 fps that is
	/// about 3.33 degrees per frame, so a wheel at 85 degrees centres in 26 frames.
	/// </summary>
	public float wheelFreeSpeed = 200;

	/// <summary>
	/// Its bounding rectangle is the grab area, and its local Y rotation shows the current wheel
	/// angle.
	/// </summary>
	public Transform trBtnSteering;
	
	//A variable to check if the mouse Button has been released.
	private bool wheelBeingHeld = true;

	//Holds finger ID.
	private int touchId = -1;
	/// <summary>
	/// Public and static so it can be read without a reference to this object; it is kept within
	/// plus or minus maximumAngle.
	/// </summary>
	public static float wheelAngle = 0;
	
	//Location of our touch.
	private Vector2 touchPosition = Vector2.zero;
	/// <summary>
	/// Holds the grab area in GUI coordinates, with y measured down from the top; that is why touch
	/// and mouse positions are flipped with Screen.height before Contains.
	/// </summary>
	private Rect wheelPosition;
	
	//Center of The wheel.
	private Vector2 wheelCenter;
	
	//Previous & temp angles ------------------------<
	private float wheelTempAngle = 0;

	private Rect rectSteering;
	
	/// Starting Initial Press pisition 
	private void InitializeSteering ()
	{
		wheelBeingHeld = false;

		//Location of the wheel on screen.
		rectSteering = CommonFunctions.getBoundingRect(trBtnSteering, camGUI);
		// Both the rectangle and the centre come from the wheel transform as seen by the GUI
		// camera.
		wheelPosition = rectSteering;
		// The centre is turned back to screen space with y up. For a rect at x 100, y 500, size
		// 200 on a 1080-high screen, the centre is (200, 480).
		wheelCenter = new Vector2(wheelPosition.x + wheelPosition.width*0.5f,Screen.height - wheelPosition.y - wheelPosition.height*0.5f);
		// Setting wheelBeingHeld false and the angle to 0 means a layout change always starts with
		// a centred, released wheel.
		wheelAngle = 0;
	}
	
	//The main steering loop in the script.
	private void LateUpdate ()
	{ 
		// Runs after Update each frame; while paused, on a popup or after the level ends, the
		// wheel keeps its last rotation.
		if(isPaused || isPopup || isGameStopped) {
			return;
		}

		// Only the macOS editor uses the mouse; every other platform, other editors included,
		// reads touches.
		if(Application.platform == RuntimePlatform.OSXEditor) {
			
			// Are we holding the wheel with our mouse?...
			if (wheelBeingHeld)
			{
				//Original mouse position.						
				Vector2 currentMousePos = Input.mousePosition;
				//Subtract the current mouseposition from our center of the wheel.
				// This will yeild the angle between up vector and the pressed location
				var angle = Vector2.Angle(Vector2.up,currentMousePos - wheelCenter);
				// As we don't know the direction anfle, we will check if the mouse position (x) goes to the left of right of the center of it.
				if(Vector2.Distance(currentMousePos,wheelCenter) > 20)
				{
					// if it is to the right of the center
					if(currentMousePos.x > wheelCenter.x)
					{
						// subtract the last location angle from the new angle
						wheelAngle -= angle - wheelTempAngle;
					}
					else
					{
						//add the difference
						wheelAngle += angle - wheelTempAngle;
					}
				}
				//After subtractions clamp the angle value between the maximum angles.
				if(wheelAngle > maximumAngle)
					wheelAngle = maximumAngle;
				else if(wheelAngle < -maximumAngle)
					wheelAngle = -maximumAngle;
				
				//save the last known angle value.
				wheelTempAngle = angle;
				
				//Turn the wheel hold system off if mouse button was released.
				if(Input.GetMouseButtonUp(0))
					wheelBeingHeld = false;
			}
			else
			{
				//Check if were clicking the mouse.
				if(Input.GetMouseButtonDown(0))
				{   
					//Get out input position,
					if(wheelPosition.Contains(new Vector2(Input.mousePosition.x,Screen.height - Input.mousePosition.y)))
					{
						//Input is in the set area, we can now set our check loop to true.
						wheelBeingHeld = true;
						// save the location in angle format as we will need to subtract the center from it.
						wheelTempAngle = Vector2.Angle(Vector2.up,(Vector2)Input.mousePosition - wheelCenter);
					}
				}
				
				//Hold state check ends here.
				
				//If the input is stop being held we need to free the wheel to its original position.
				if(!Mathf.Approximately(0,wheelAngle))
				{
					//Set the wheel speed.
					var wheelSpeed = wheelFreeSpeed * Time.deltaTime;
					//Check if we arent lerping beyond the first position.
					if(Mathf.Abs(wheelSpeed)>Mathf.Abs(wheelAngle))
					{
						// When one step would pass zero, the angle snaps to 0 and the frame ends
						// before the rotation is set; the next frame applies the zero rotation.
						wheelAngle = 0;
						return;
					}
					else
					{
						// using simple math check is the wheel angle either negative or positive.
						if(wheelAngle>0)
							wheelAngle -= wheelSpeed;
						else
							wheelAngle += wheelSpeed;
					}
				}
			}
		} else { //Not the editor.
			
			// While held, the finger saved in touchId is followed. If that finger is missing this
			// frame, its last position is reused.
			if (wheelBeingHeld){
				
				//Cycle through touches.
				foreach (Touch touch in Input.touches)
				{
					//Find our initial Finger ID
					if (touch.fingerId == touchId){
						//Save the touch position.
						touchPosition = touch.position;
						//If the touch phase is completed or cancelled we are able to free the wheel.
						if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
						{
							// The release still applies this frame's movement below; the wheel
							// starts returning to centre on the next frame.
							wheelBeingHeld = false; // set the hold state to false.
						}
					}
				}
				
				// Do the same mouse input calculations as in the previous section.
				var angle = Vector2.Angle(Vector2.up,touchPosition - wheelCenter);
				// Vector2.Angle has no sign, from 0 to 180 degrees off up, so the side of the
				// centre gives the direction. Within 20 pixels of the centre the angle is not
				// applied, to avoid jumps.
				if(Vector2.Distance(touchPosition,wheelCenter) > 20){
					if(touchPosition.x > wheelCenter.x){
						// Only the change since last frame is added. Example: on the right side,
						// going from 30 to 40 degrees subtracts 10 from wheelAngle.
						wheelAngle -= angle - wheelTempAngle;
					}
					else
					{
						wheelAngle += angle - wheelTempAngle;
					}
				}
				// Clamped to plus or minus maximumAngle after every update.
				if(wheelAngle > maximumAngle)
					wheelAngle = maximumAngle;
				else if(wheelAngle < -maximumAngle)
					wheelAngle = -maximumAngle;
				
				// Stored even inside the dead zone, so leaving it does not add a jump.
				wheelTempAngle = angle;
				
			}else{
				//Cycle through the touches.
				foreach (Touch touch in Input.touches)
				{   Debug.Log("000");
					// Only a touch that begins inside the wheel rectangle grabs it; if several do
					// in one frame, the last one in the list wins.
					if (touch.phase == TouchPhase.Began){
						if(wheelPosition.Contains(new Vector2(touch.position.x,Screen.height - touch.position.y)))
						{
							wheelBeingHeld = true;
							wheelTempAngle = Vector2.Angle(Vector2.up,touch.position - wheelCenter);
							// Saves the finger so later frames follow only this touch.
							touchId = touch.fingerId; // Save the id
						}
					}
				}

				// Do the freeing of the wheel here.
				if(!Mathf.Approximately(0,wheelAngle))
				{
					// The returning step scales with frame time, so centring takes the same real
					// time at any frame rate.
					var wheelSpeed = wheelFreeSpeed * Time.deltaTime;
					if(Mathf.Abs(wheelSpeed)>Mathf.Abs(wheelAngle)){
						wheelAngle = 0;
						return;
					}
					// Moves the angle toward zero from either side.
					if(wheelAngle > 0)
						wheelAngle -= wheelSpeed;
					else
						wheelAngle += wheelSpeed;
				}
			}
		}

		//Assign our result to the wheel.
		trBtnSteering.localRotation = Quaternion.Euler(0,-wheelAngle,0);
	}
}
