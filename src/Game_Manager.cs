/*
 * Runs one driving level. It spawns the selected vehicle with engine specs chosen per scene, then
 * steps a GameStatus state machine in Update and switches between the gameplay, pause, complete,
 * failed, respawn, reposition, time-alert and NOS panels. Coins, win/try/fail counters and
 * purchased unlocks persist through PlayerPrefs, and a static instance lets other scripts call in
 * for checkpoints, progress, boost and rewards. Each rewarded-video button sets at most one reward
 * flag before requesting an ad, and grant_Reward_InGamePlay later pays out according to which flag
 * is set. Awake has to instantiate the car before Start's delayed calls use it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using System.Text.RegularExpressions;
using UnityEngine.UI;

public class Game_Manager : MonoBehaviour
{

	/// <summary>
	/// Assigned in OnEnable, so the most recently enabled manager is the one other scripts reach.
	/// </summary>
	public static Game_Manager instance;

	/// <summary>
	/// Static, so it survives scene loads. Start, onResumeClick and onReloadLevel clear it, and the
	/// Escape handler toggles it.
	/// </summary>
	public static bool isPause;


	public enum GameStatus
	{
		Game_Play,
		Game_Pause,
		Game_Failed,
		Game_Complete,
		Game_Revive,
		Halt

	}

	/// <summary>
	/// Update handles Game_Complete and Game_Failed once each, because it switches to Halt at once
	/// and the end-of-level work does not repeat every frame.
	/// </summary>
	public GameStatus current_Status;

	/// <summary>
	/// Set by GoToStore_FromWaringDialogue just before the store scene loads, and cleared again at
	/// level start and on reload.
	/// </summary>
	public static bool isDirectLevel_Loading;

	public GameObject gamePlayDialogue;
	public GameObject ShowingGamePlay_Panel;

	public GameObject pauseDialogue;

	public GameObject completeDialogue;
	public GameObject Reward2x_Buton;
	public GameObject failedDialogue;

	public GameObject timeAlertPanel;
	public GameObject timeDialogueInner;
	public GameObject respawnDialogue;
	public GameObject respawn_Button;
	public GameObject respawnAllTime_Button;
	public GameObject watchVideo_Button;

	public GameObject rateUs_Panel;
	public GameObject WarningForCars;
	public GameObject TakeRisk_Button;
	public Image control_switch_Button;
	public Sprite[] control_switch_sprites;
	public GameObject loading_panel;

	/// <summary>
	/// Loaded from the "scores" key in Start when that key exists. countScore writes it back after
	/// half a second.
	/// </summary>
	public static int score;
	[HideInInspector]
	public GameObject current_car;
	public GameObject[] all_vehicles;//current_selected_car
	public GameObject repositionDialogue;
	public GameObject RepositionButton;
	/// <summary>
	/// Input mode index mapped by switch_control: 0 is touch, 1 is gyro, and 2 or -1 is steering
	/// wheel.
	/// </summary>
	int vehicle_control_number;
	[HideInInspector]
	public bool isTimeBased;
	[HideInInspector]
	public bool isCount_Down;
	/// <summary>
	/// Timer reading captured by CheckPoint_Time and restored by reset_time. Both values stay 0
	/// until a checkpoint stores them.
	/// </summary>
	float checkPointHit_min, checkPointHit_Sec;

	public Animation CoinAnimation;
	public Text loading_text, Coin_Counter, Coin_Counter_Pause, Coin_Counter_Failed, Coin_Counter_Complete, Coin_Counter_Respawn, Coin_Counter_Reposition,coin_Counter_TimeDialogue,coin_Counter_Nos;

	public Text loading_text_repo;
	public Text loading_text_TimeVideo;
	public Text countDown_Gameplay_Text;

	public Text loading_text_NosVideo;
	/// <summary>
	/// Label that loadingVideo_text animates. Each watch_video method points it at its own
	/// dialogue's text before starting the animation.
	/// </summary>
	Text loading_;

	/// <summary>
	/// Selects what a finished rewarded video pays for. The requesting method sets at most one of
	/// them, and grant_Reward_InGamePlay tests them in this order, falling back to repositioning
	/// when none is set.
	/// </summary>
	bool isRespawnCheckPoint, isTimeReward, isDoubleReward, isNosReward;
	public Transform startPoint;

	public static int win_counter, fail_counter, try_counter;



	public Slider Progress_Slider;
	/// <summary>
	/// progress_val is the slider's target and last_Progress is the value currently shown while
	/// Progress animates toward it.
	/// </summary>
	float progress_val, last_Progress;
	public Image[] CheckPoints;
	/// <summary>
	/// Coin amounts from the current completion. Show_Reward_OnComplete displays them and
	/// Grant_DoubleReward doubles them.
	/// </summary>
	int time_Reward, LevelComplete_Reward;
	public Text Time_Reward_Text, Level_Reward_Text, Total_Reward_Text;
	string Current_ActiveScene;
	/// <summary>
	/// Cached by Get_LevelNumber. A scene name it does not know leaves the previous value, which is
	/// 0 at first.
	/// </summary>
	int Current_ActiveScene_Number;
	/// <summary>
	/// Static, so it outlives a scene. OnEnable clears it, and respawn_vehicle opens the revive
	/// dialogue only when other code has set it since.
	/// </summary>
	public static bool isReviveChance;

	/// <summary>
	/// Looked up by name in Start. LevelComplete_Effect looks it up again if it is still null.
	/// </summary>
	GameObject mainCamera;
	public GameObject coinsParticles, NosPanel, LevelCompleteCamera;
	public GameObject Disable_TimeVideoButton;
	public GameObject Disable_NosVideoButton;
	public GameObject Disable_RespawnVideoButton;
	public GameObject Disable_RespawnVideoButtonScript;
	/// <summary>
	/// Particle system of the instance that spawnParticles creates, not of the prefab.
	/// </summary>
	ParticleSystem coinsParticlesSystem;

	public Image nosImage;

	void OnEnable()
	{
		instance = this;
		// The reward flags and the static revive chance are cleared on enable, so nothing carries
		// over from a previous scene.
		isRespawnCheckPoint = isTimeReward = isDoubleReward = isNosReward = false;
		isReviveChance = false;
	}
	void Awake()
	{
		// The scene name drives the vehicle specs, rewards, analytics level index and reload. It
		// has to be read before enable_car, because SetVehicleSpecs matches against it.
		Current_ActiveScene = SceneManager.GetActiveScene().name;
		if (ShowingGamePlay_Panel)
		{
			ShowingGamePlay_Panel.SetActive(true);
		}
		// The car is created in Awake so it already exists when Start's delayed find_player_car
		// activates it.
		enable_car();
		// Halt lasts until GamePlay_Status runs, about 1.1 s after Start. Until then the Escape
		// handler and the end-state checks in Update do nothing.
		current_Status = GameStatus.Halt;
		// Missing counters default to 0 and are then loaded into the statics that popUpAd_failed
		// and popUpAd_complete count with.
		if (!PlayerPrefs.HasKey("win_counter"))
		{
			PlayerPrefs.SetInt("win_counter", 0);
		}
		if (!PlayerPrefs.HasKey("try_counter"))
		{
			PlayerPrefs.SetInt("try_counter", 0);
		}
		if (!PlayerPrefs.HasKey("fail_counter"))
		{
			PlayerPrefs.SetInt("fail_counter", 0);
		}
		win_counter = PlayerPrefs.GetInt("win_counter");
		try_counter = PlayerPrefs.GetInt("try_counter");
		fail_counter = PlayerPrefs.GetInt("fail_counter");


	}
	void Start()
	{
		Store_Manager.isStoreVideo = false;
		// Time.timeScale is global and survives scene loads, so a freeze from the previous scene's
		// pause or failure has to be undone here.
		Time.timeScale = 1;
		level_Events("start");
		isPause = false;
		isDirectLevel_Loading = false;

		Store_Manager.showLevelScreen = false;
		next_level = string.Empty;
		// store UI...
		gamePlayDialogue.SetActive(true);
		pauseDialogue.SetActive(false);
		completeDialogue.SetActive(false);
		failedDialogue.SetActive(false);

		if (PlayerPrefs.HasKey("scores"))
		{
			score = PlayerPrefs.GetInt("scores");
		}
		// find_player_car runs 0.1 s later and schedules GamePlay_Status 1 s after that.
		Invoke("find_player_car", 0.1f);
		// Adding 0 only refreshes every coin label from the stored total.
		Update_Coins(0);
		spawnParticles();

		vehicle_control_number = Store_Manager.Current_control_Number;
		// Applies the control mode saved from the store. For example, a stored -1 selects the
		// steering wheel.
		switch_control();
		mainCamera = GameObject.Find("RCCCamera");
		hide_allAds();
		Hide_Interstitial();
	}
	void hide_allAds()
	{
		hide_LargeBanner();
		Hide_smallBanner();
	}
	/// <summary>
	/// Returns the run to its start without reloading the scene: it restores the chance counters
	/// and dialogues, moves the car to the object named StartCheckPoint, re-arms respawn after
	/// isRespawnDelay and restores the checkpoint timer.
	/// </summary>
	void reset_all()
	{

		Time.timeScale = 1;
		isPause = false;
		isDirectLevel_Loading = false;

		Store_Manager.showLevelScreen = false;
		next_level = string.Empty;

		repositionChance = 3;
		reset_chance = 1;
		// store UI...
		gamePlayDialogue.SetActive(true);
		pauseDialogue.SetActive(false);
		completeDialogue.SetActive(false);
		failedDialogue.SetActive(false);
		respawnDialogue.SetActive(false);

		if (repositionDialogue)
		{
			repositionDialogue.SetActive(false);
		}
		// The spawn point has to be set before resetCar_at_CheckPoint so that the reset uses the
		// start position and not the last checkpoint.
		current_car.GetComponent<RCC_CarControllerV3>().spawn_point = GameObject.Find("StartCheckPoint").transform;
		current_car.GetComponent<RCC_CarControllerV3>().resetCar_at_CheckPoint();
		StartCoroutine(isRespawnDelay());
		reset_time();
		current_Status = GameStatus.Game_Play;
		Update_Coins(0);
		hide_allAds();
	}
	void reset_time()
	{
		// Only timed levels restore the timer. They get back the minutes and seconds stored at the
		// last checkpoint, or 0 and 0 if none was stored.
		if (isTimeBased)
		{
			Timer.timer_instance.minutes = checkPointHit_min;
			Timer.timer_instance.seconds = checkPointHit_Sec;
			isCount_Down = true;
		}
	}

	/// <summary>
	/// Adds val to the stored total, saves it, and writes the new total into every assigned coin
	/// label. Example: with 500 stored, Update_Coins(250) stores and shows 750. A negative val
	/// subtracts.
	/// </summary>
	public void Update_Coins(int val)
	{


		PlayerPrefs.SetInt("total_cash", PlayerPrefs.GetInt("total_cash") + val);
		PlayerPrefs.Save();
		int cashval;
		cashval = PlayerPrefs.GetInt("total_cash");
		if (Coin_Counter)
		{
			Coin_Counter.text = cashval + string.Empty;
		}
		if (CoinAnimation)
		{
			CoinAnimation.Play();
		}
		if (Coin_Counter_Pause)
		{
			Coin_Counter_Pause.text = cashval + string.Empty;
		}
		if (Coin_Counter_Failed)
		{
			Coin_Counter_Failed.text = cashval + string.Empty;
		}
		if (Coin_Counter_Complete)
		{
			Coin_Counter_Complete.text = cashval + string.Empty;
		}
		if (Coin_Counter_Respawn)
		{
			Coin_Counter_Respawn.text = cashval + string.Empty;
		}
		if (coin_Counter_Nos)
		{
			coin_Counter_Nos.text = cashval + string.Empty;
		}
		if (coin_Counter_TimeDialogue)
		{
			coin_Counter_TimeDialogue.text = cashval + string.Empty;
		}
	}


	void spawnParticles()
	{
		if (coinsParticles)
		{
			// The prefab reference is replaced by the spawned instance, so Show_CoinParticles
			// moves and replays this one object.
			coinsParticles = Instantiate(coinsParticles, transform.position, transform.rotation) as GameObject;
			coinsParticlesSystem = coinsParticles.GetComponent<ParticleSystem>();
		}

	}

	public void Show_CoinParticles(Vector3 pos)
	{

		if (coinsParticles)
		{
			coinsParticles.transform.position = pos;
			coinsParticlesSystem.Play();
		}
	}

	void enable_car()
	{
		// The vehicle index comes from Store_Manager. If that slot is empty, the scene's object
		// tagged Player is used instead and SetVehicleSpecs is skipped, so that car keeps its own
		// specs.
		if (all_vehicles[Store_Manager.current_vehicle_no])
		{
			current_car = Instantiate(all_vehicles[Store_Manager.current_vehicle_no], startPoint.position, startPoint.rotation) as GameObject;

			SetVehicleSpecs();
		}
		else
		{
			current_car = GameObject.FindGameObjectWithTag("Player");
		}
	}

	void find_player_car()
	{
		// GamePlay_Status is scheduled first so that play starts 1 s after the car becomes active.
		Invoke("GamePlay_Status", 1);
		current_car.SetActive(true);
		// Setting the start as the spawn point means a respawn before any checkpoint returns the
		// car to the start.
		current_car.GetComponent<RCC_CarControllerV3>().spawn_point = GameObject.Find("StartCheckPoint").transform;
	}

	void GamePlay_Status()
	{
		current_Status = GameStatus.Game_Play;
	}
	/// <summary>
	/// The active scene name, anchored at both ends, is the regex pattern and each literal level name
	/// is the input, so "Level1" matches only "Level1".
	/// Branches are tested in order and the first match wins. Example: car 0 in scene "Level3" gets
	/// torque 1800, max speed 100, RPM 1000-6000 and brake 4000.
	/// </summary>
	void SetVehicleSpecs()
	{
		// Every branch below writes into this controller, so the instantiated car has to have one.
		RCC_CarControllerV3 rcc = current_car.GetComponent<RCC_CarControllerV3>();
		var reg = new Regex("^" + Current_ActiveScene + "$");
		// A vehicle number outside 0-9 matches no case and leaves the prefab's specs unchanged.
		switch (Store_Manager.current_vehicle_no)
		{
			case 0:
				if (reg.IsMatch("Level1") || reg.IsMatch("Level2"))
				{
					setSpecs(rcc, 2500, 110, 1000, 8000, 5000);
				}
				else if (reg.IsMatch("Level3") || reg.IsMatch("Level4"))
				{
					setSpecs(rcc, 1800, 100, 1000, 6000, 4000);

				}
				else if (reg.IsMatch("Level16") || reg.IsMatch("Level17"))
				{
					// Only these Level16/Level17 branches, and a few others below, also set
					// Rigidbody mass. The other branches keep the prefab's mass.
					setSpecs(rcc, 1000, 60, 1000, 4000, 1000);
					SetVehicleMass(600f);
				}
				else
				{
					setSpecs(rcc, 1000, 60, 1000, 6000, 1000);
				}
				break;
			case 1:
				if (reg.IsMatch("Level1") || reg.IsMatch("Level2") || reg.IsMatch("Level3") || reg.IsMatch("Level4") || reg.IsMatch("Level5"))
				{
					setSpecs(rcc, 2500, 130, 1000, 8000, 5000);
				}
				else if (reg.IsMatch("Level6"))
				{
					setSpecs(rcc, 2200, 120, 1000, 7000, 4000);

				}
				else if (reg.IsMatch("Level7"))
				{
					setSpecs(rcc, 1500, 90, 1000, 6000, 3000);

				}
				else if (reg.IsMatch("Level16") || reg.IsMatch("Level17"))
				{
					setSpecs(rcc, 800, 50, 1000, 5000, 1000);
					SetVehicleMass(650f);
				}
				else
				{
					setSpecs(rcc, 800, 60, 1000, 6000, 1000);
				}
				break;
			case 2:
				if (reg.IsMatch("Level1") || reg.IsMatch("Level2") || reg.IsMatch("Level3") || reg.IsMatch("Level4") || reg.IsMatch("Level5") || reg.IsMatch("Level6") || reg.IsMatch("Level7") || reg.IsMatch("Level8") || reg.IsMatch("Level9"))
				{
					setSpecs(rcc, 2800, 145, 1000, 8000, 8000);
				}
				else if (reg.IsMatch("Level10"))
				{
					setSpecs(rcc, 2500, 120, 1000, 6000, 6000);

				}
				else if (reg.IsMatch("Level11"))
				{
					setSpecs(rcc, 1200, 80, 1000, 5000, 3000);

				}
				else if (reg.IsMatch("Level16") || reg.IsMatch("Level17"))
				{
					setSpecs(rcc, 1000, 60, 1000, 5500, 1000);
					SetVehicleMass(700f);
				}
				else
				{
					setSpecs(rcc, 700, 50, 1000, 6000, 1000);
				}
				break;
			case 3:
				if (reg.IsMatch("Level1") || reg.IsMatch("Level2") || reg.IsMatch("Level3") || reg.IsMatch("Level4") || reg.IsMatch("Level5") || reg.IsMatch("Level6") || reg.IsMatch("Level7") || reg.IsMatch("Level8") || reg.IsMatch("Level9") || reg.IsMatch("Level10"))
				{
					setSpecs(rcc, 3000, 140, 1000, 8000, 8000);
				}
				else if (reg.IsMatch("Level11") || reg.IsMatch("Level12") || reg.IsMatch("Level13"))
				{
					setSpecs(rcc, 3000, 135, 1000, 8000, 8000);

				}
				else if (reg.IsMatch("Level14"))
				{
					setSpecs(rcc, 1200, 70, 1000, 2000, 3000);
				}
				else if (reg.IsMatch("Level16") || reg.IsMatch("Level17"))
				{
					setSpecs(rcc, 1000, 60, 1000, 6000, 1000);
					SetVehicleMass(750f);
				}
				else
				{
					setSpecs(rcc, 800, 60, 1000, 6000, 1000);
				}
				break;
			case 4:
				if (reg.IsMatch("Level17"))
				{
					setSpecs(rcc, 1000, 100, 1000, 5500, 1500);
					SetVehicleMass(800f);
				}
				else if (reg.IsMatch("Level16"))
				{
					setSpecs(rcc, 2000, 120, 1200, 4000, 4000);
					SetVehicleMass(800f);
				}
				else
				{
					setSpecs(rcc, 3000, 150, 1500, 8000, 8000);
				}
				break;
			case 5:
				if (reg.IsMatch("Level17")|| reg.IsMatch("Level16"))
				{
					setSpecs(rcc, 1000, 130, 1000, 5500, 1500);
					SetVehicleMass(800f);
				}
				else
				{
					setSpecs(rcc, 3000, 160, 1500, 8000, 8000);
				}
				break;
			case 6:
				if (reg.IsMatch("Level17")|| reg.IsMatch("Level16"))
				{
					setSpecs(rcc, 1000, 100, 1000, 5500, 1500);
					SetVehicleMass(800f);
				}
				else
				{
					setSpecs(rcc, 3000, 155, 1500, 8000, 8000);
				}
				break;
			case 7:
				if (reg.IsMatch("Level12") || reg.IsMatch("Level13") || reg.IsMatch("Level14") || reg.IsMatch("Level15") || reg.IsMatch("Level16") || reg.IsMatch("Level17"))
				{
					setSpecs(rcc, 1800, 140, 1300, 7000, 4000);
					SetVehicleMass(900f);
				}
				else
				{
					setSpecs(rcc, 2800, 180, 1200, 8000, 8000);
				}
				break;
			case 8:
				if (reg.IsMatch("Level16") || reg.IsMatch("Level17"))
				{
					setSpecs(rcc, 1800, 140, 1500, 7500, 4500);
					SetVehicleMass(1000f);
				}
				else
				{
					setSpecs(rcc, 2800, 220, 2000, 8000, 9000);
				}
				break;
			case 9:
				if (reg.IsMatch("Level16") || reg.IsMatch("Level17"))
				{
					setSpecs(rcc, 1800, 180, 2000, 8000, 9000);
					SetVehicleMass(1000f);
				}
				else
				{
					setSpecs(rcc, 3000, 240, 2500, 8000, 10000);
				}
				break;
		}
		// Set after the specs whether or not any case matched.
		isCount_Down = true;


	}

	/// <summary>
	/// Copies the five values straight onto the controller in this order: torque, top speed,
	/// minimum RPM, maximum RPM, brake torque. For example, (2500, 110, 1000, 8000, 5000) for car 0
	/// in Level1.
	/// </summary>
	void setSpecs(RCC_CarControllerV3 rcc, float engineTorque, float maxspeed, float minERpm, float maxErpm, float brake)
	{
		rcc.engineTorque = engineTorque;
		rcc.maxspeed = maxspeed;
		rcc.minEngineRPM = minERpm;
		rcc.maxEngineRPM = maxErpm;
		rcc.brakeTorque = brake;
	}
	void SetVehicleMass(float _mass)
	{
		// Requires a Rigidbody on the car, because GetComponent is used without a check.
		if (current_car)
		{
			current_car.GetComponent<Rigidbody>().mass = _mass;
		}
	}

	public void CheckPoint_Time()
	{

		// Records the timer reading at the moment the checkpoint is hit, so reset_time can rewind
		// to it after a revive or reposition.
		if (isTimeBased)
		{
			checkPointHit_min = Timer.timer_instance.minutes;
			checkPointHit_Sec = Timer.timer_instance.seconds;
			isCount_Down = true;
		}

	}

	void popUpAd_pause()
	{
	}
	/// <summary>
	/// Counts a failure and clears the win streak. Every second consecutive failure (fail_counter
	/// reaching 2) resets the count and shows an ad, but only when Remove_ads is stored as exactly
	/// "false".
	/// </summary>
	void popUpAd_failed()
	{
		win_counter = 0;
		try_counter++;
		fail_counter++;
		PlayerPrefs.SetInt("win_counter", win_counter);
		PlayerPrefs.SetInt("try_counter", try_counter);
		PlayerPrefs.SetInt("fail_counter", fail_counter);
		if (fail_counter > 1)
		{
			fail_counter = 0;
			PlayerPrefs.SetInt("fail_counter", 0);
			PlayerPrefs.Save();
			if (PlayerPrefs.GetString("Remove_ads").Equals("false"))
			{
				UnityAdsManager.instance.showUnity_ElseAdmob();
			}
		}
	}

	/// <summary>
	/// Counts a win and clears the fail streak. Try 6 opens the rate panel and resets the tries.
	/// Example with fresh counters: the first win gives win=1 and offers the double-reward button,
	/// and the second gives win=2 and try=2 and shows an ad, then resets wins.
	/// </summary>
	void popUpAd_complete()
	{
		win_counter++;
		try_counter++;
		fail_counter = 0;
		PlayerPrefs.SetInt("fail_counter", fail_counter);
		PlayerPrefs.SetInt("win_counter", win_counter);
		PlayerPrefs.SetInt("try_counter", try_counter);
		if (try_counter > 5)
		{
			try_counter = 0;
			PlayerPrefs.SetInt("try_counter", try_counter);
			PlayerPrefs.Save();
			if (rateUs_Panel)
			{
				rateUs_Panel.SetActive(true);
			}
		}
		// When try_counter was just reset to 0 above, the ad branch is skipped and the
		// double-reward button is offered instead.
		if (win_counter > 1 && try_counter > 0)
		{
			win_counter = 0;

			PlayerPrefs.SetInt("win_counter", win_counter);
			PlayerPrefs.Save();
			// Show Ad...
			if (PlayerPrefs.GetString("Remove_ads").Equals("false"))
			{
				UnityAdsManager.instance.showUnity_ElseAdmob();
			}
		}
		else
		{
			Reward2x_Buton_Status(true);
		}
	}
	public void Close_RateUS_Panel()
	{
		if (rateUs_Panel)
		{
			rateUs_Panel.SetActive(false);
		}
	}
	public void Reward2x_Buton_Status(bool status)
	{
		if (Reward2x_Buton)
		{
			Reward2x_Buton.SetActive(status);
		}
	}

	public void RateUS()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
	}



	void show_smartBanner()
	{
		// The banner helpers show ads only when Remove_ads is stored as exactly "false". Hiding is
		// unconditional.
		if (PlayerPrefs.GetString("Remove_ads").Equals("false"))
		{
			AdsManager.Instance.showSmartBanner();
		}
	}
	void hide_smartBanner()
	{

		AdsManager.Instance.hideSmartBanner();
	}
	void show_smallBanner()
	{
		if (PlayerPrefs.GetString("Remove_ads").Equals("false"))
		{
			AdsManager.Instance.showSmallBanner();
		}
	}
	void Hide_smallBanner()
	{
		AdsManager.Instance.hideSmallBanner();
	}
	void show_LargeBanner()
	{
		if (PlayerPrefs.GetString("Remove_ads").Equals("false"))
		{
			AdsManager.Instance.showBanner_Large();
		}

	}
	void hide_LargeBanner()
	{
		AdsManager.Instance.hideBanner_Large();
	}
	void Hide_Interstitial()
	{
		AdsManager.Instance.HideAdmobInterstitial();
	}
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape toggles pause only in Game_Play or Game_Pause. In every other state it closes
			// whichever dialogue is open below.
			if (current_Status == GameStatus.Game_Play || current_Status == GameStatus.Game_Pause)
			{
				isPause = !isPause;
				if (isPause)
				{
					isCount_Down = false;
					current_Status = GameStatus.Game_Pause;
					pauseDialogue.SetActive(true);
					gamePlayDialogue.SetActive(false);
					completeDialogue.SetActive(false);
					failedDialogue.SetActive(false);
					// Pause freezes time through the timeScale coroutine a number of frames later,
					// not at once.
					StartCoroutine(timeScale());

					current_car.GetComponent<RCC_CarControllerV3>().sound_off();
					PlaySound.instance.off_boost_sound();
					PlaySound.instance.PauseTimeTickingSound();
					show_LargeBanner();
					Invoke("popUpAd_pause", 0.1f);


					PlaySound.instance.PlayButtonSound();
				}
				else
				{
					isCount_Down = true;
					current_Status = GameStatus.Game_Play;
					// Time resumes at once, and timeScale1 keeps forcing 1 for a while so that a
					// timeScale coroutine still running from the pause cannot freeze the game
					// again.
					Time.timeScale = 1;
					StartCoroutine(timeScale1());


					pauseDialogue.SetActive(false);
					gamePlayDialogue.SetActive(true);
					completeDialogue.SetActive(false);
					failedDialogue.SetActive(false);
					PlaySound.instance.UnPauseTimeTickingSound();
					Hide_smallBanner();
					hide_LargeBanner();
					PlaySound.instance.PlayButtonSound();
				}
			}
			else if (respawnDialogue.activeInHierarchy)
			{
				respawnDialogue.SetActive(false);
				// Closing the respawn dialogue with Escape counts as giving up, and the next frame
				// shows the failed screen.
				current_Status = GameStatus.Game_Failed;
				PlaySound.instance.PlayButtonSound();
			}
			else if (timeAlertPanel.activeInHierarchy)
			{
				TimeDialogueInner(false);
			}
		}
		if (current_Status == GameStatus.Game_Complete)
		{
			// Switching to Halt first makes this block run only once per completion.
			current_Status = GameStatus.Halt;
			isCount_Down = false;
			LevelComplete_Effect();
			if (gamePlayDialogue)
			{
				gamePlayDialogue.SetActive(false);
			}

			// TimeReward runs before level_reward so the time bonus is already set when
			// Show_Reward_OnComplete fills the texts.
			TimeReward();
			// The dialogue, the ad check and the banner wait 2 s of scaled time while the camera's
			// completion rotation plays.
			Invoke("Enable_CompleteDialogue", 2f);

			level_completed();
			level_reward();

			current_car.GetComponent<RCC_CarControllerV3>().sound_off();
			PlaySound.instance.off_boost_sound();
			PlaySound.instance.PauseTimeTickingSound();

			Invoke("popUpAd_complete", 2);
			Invoke("show_LargeBanner", 2);
			PlaySound.instance.BgMusicVolume();
		}
		else if (current_Status == GameStatus.Game_Failed)
		{
			current_Status = GameStatus.Halt;
			isCount_Down = false;
			current_car.GetComponent<RCC_CarControllerV3>().sound_off();
			PlaySound.instance.off_boost_sound();
			PlaySound.instance.PauseTimeTickingSound();

			gamePlayDialogue.SetActive(false);
			failedDialogue.SetActive(true);
			// Failure plays in slow motion at 0.6 until the timeScale coroutine freezes time a few
			// frames later.
			Time.timeScale = .6f;
			StartCoroutine(timeScale());
			show_LargeBanner();
			popUpAd_failed();
		}
	}

	void LevelComplete_Effect()
	{

		// Uses the cached camera if there is one, otherwise looks it up by name again. Either way
		// it needs an RCC_Camera component.
		if (mainCamera != null)
		{
			mainCamera.GetComponent<RCC_Camera>().Level_CompleteRotation();
		}
		else
		{
			mainCamera = GameObject.Find("RCCCamera");
			mainCamera.GetComponent<RCC_Camera>().Level_CompleteRotation();
		}
		if (LevelCompleteCamera)
		{
			LevelCompleteCamera.SetActive(true);
		}
	}
	IEnumerator countScore()
	{
		yield return new WaitForSeconds(0.5f);
		PlayerPrefs.SetInt("scores", score);

	}
	IEnumerator timeScale()
	{
		float i;
		// Yields 20 times, 0 to 10 in steps of 0.5, about one frame each, and then sets the time
		// scale to 0.
		for (i = 0; i < 10; i += 0.5f)
		{
			yield return new WaitForSeconds(0f);
		}
		Time.timeScale = 0;


	}
	// once again...
	IEnumerator timeScale1()
	{
		float i;
		// 100 frames of forcing 1, so a freeze scheduled by timeScale is overwritten on the frame
		// after it happens.
		for (i = 0; i < 50; i += 0.5f)
		{
			Time.timeScale = 1;

			yield return new WaitForSeconds(0f);
		}
		Time.timeScale = 1;
	}
	void level_completed()
	{

		// The flag tells the store to open on the level screen. The next level unlocks only if
		// data_utility exists.
		Store_Manager.showLevelScreen = true;

		if (data_utility.instance != null)
		{
			data_utility.instance.Unlock_Nextlevel(Current_ActiveScene);
		}
	}
	void Enable_CompleteDialogue()
	{
		completeDialogue.SetActive(true);
	}
	void level_reward()
	{

		level_Events("complete");

		// Maps the scene name to a fixed coin payout, for example Level5 pays 1200. A name not
		// listed adds nothing and leaves LevelComplete_Reward at its previous value, which is 0 at
		// first. Level18 logs an error and pays the same as Level17.
		switch (Current_ActiveScene)
		{
			case "Level1":
				LevelComplete_Reward = 250;
				Update_Coins(LevelComplete_Reward);
				break;
			case "Level2":
				LevelComplete_Reward = 350;
				Update_Coins(LevelComplete_Reward);
				break;
			case "Level3":
				LevelComplete_Reward = 450;
				Update_Coins(LevelComplete_Reward);
				break;
			case "Level4":
				LevelComplete_Reward = 650;
				Update_Coins(LevelComplete_Reward);
				break;
			case "Level5":
				LevelComplete_Reward = 1200;
				Update_Coins(LevelComplete_Reward);
				break;
			case "Level6":
				LevelComplete_Reward = 1400;
				Update_Coins(LevelComplete_Reward);
				break;
			case "Level7":
				LevelComplete_Reward = 1500;
				Update_Coins(LevelComplete_Reward);
				break;
			case "Level8":
				LevelComplete_Reward = 1650;
				Update_Coins(LevelComplete_Reward);
				break;
			case "Level9":
				LevelComplete_Reward = 1800;
				Update_Coins(LevelComplete_Reward);
				break;
			case "Level10":
				LevelComplete_Reward = 1900;
				Update_Coins(LevelComplete_Reward);
				break;
			case "Level11":
				LevelComplete_Reward = 2200;
				Update_Coins(LevelComplete_Reward);
				break;
			case "Level12":
				LevelComplete_Reward = 2400;
				Update_Coins(LevelComplete_Reward);
				break;
			case "Level13":
				LevelComplete_Reward = 2500;
				Update_Coins(LevelComplete_Reward);
				break;
			case "Level14":
				LevelComplete_Reward = 2700;
				Update_Coins(LevelComplete_Reward);
				break;
			case "Level15":
				LevelComplete_Reward = 3000;
				Update_Coins(LevelComplete_Reward);
				break;
			case "Level16":
				LevelComplete_Reward = 3200;
				Update_Coins(LevelComplete_Reward);
				break;
			case "Level17":
				LevelComplete_Reward = 3500;
				Update_Coins(LevelComplete_Reward);
				break;
			case "Level18":
				Debug.LogError("Adjust Game Reward");
				LevelComplete_Reward = 3500;
				Update_Coins(LevelComplete_Reward);
				break;
		}
		// The time bonus from TimeReward is written straight to PlayerPrefs, so this Save also
		// stores it.
		PlayerPrefs.Save();

		Show_Reward_OnComplete();
	}
	void Show_Reward_OnComplete()
	{
		if (Time_Reward_Text)
		{
			// The total shown is the time bonus plus the level payout, for example 800 + 250 =
			// 1050.
			Time_Reward_Text.text = time_Reward + string.Empty;
		}
		if (Level_Reward_Text)
		{
			Level_Reward_Text.text = LevelComplete_Reward + string.Empty;
		}
		if (Total_Reward_Text)
		{
			Total_Reward_Text.text = (time_Reward + LevelComplete_Reward) + string.Empty;
		}
	}




	public void Double_LevelReward()
	{
		// Only the double-reward flag is set, so grant_Reward_InGamePlay routes the video payout
		// to Grant_DoubleReward.
		isDoubleReward = true;
		isRespawnCheckPoint = false;
		isTimeReward = false;
		isNosReward = false;

		UnityAdsManager.instance.ShowUnityRewarded();
	}
	void Grant_DoubleReward()
	{
		Reward2x_Buton_Status(false);
		// Both parts are doubled and the doubled sum is added on top of what was already paid.
		// Example: 800 time + 250 level becomes 1600 + 500, adding 2100, and the texts then show
		// the doubled figures.
		LevelComplete_Reward = LevelComplete_Reward * 2;
		time_Reward = time_Reward * 2;
		Update_Coins(time_Reward + LevelComplete_Reward);
		Show_Reward_OnComplete();
	}
	void TimeReward()
	{
		float minute = Timer.timer_instance.minutes;
		float seconds = Timer.timer_instance.seconds;
		// The remaining time is converted to seconds and pays 10 coins per second. Example: 1 min
		// 20 s gives 80 s and 800 coins. Convert.ToInt32 rounds, so 80.6 s counts as 81 s. If no
		// time is left, time_Reward keeps its previous value.
		seconds = (minute * 60) + seconds;
		if (seconds > 0)
		{
			time_Reward = Convert.ToInt32(seconds);
			time_Reward = time_Reward * 10;

			// Written directly to PlayerPrefs without refreshing the labels. The Update_Coins call
			// in level_reward refreshes them afterwards.
			PlayerPrefs.SetInt("total_cash", PlayerPrefs.GetInt("total_cash") + time_Reward);
		}


	}
	public void level_Events(string status)
	{
		// The event name is the fixed prefix plus status ("start" from Start, "complete" from
		// level_reward), and it carries the level index from Get_LevelNumber.
		string event_name = "level_vc13_" + status;
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add("level_index", Get_LevelNumber());
		Analytics.CustomEvent(event_name, parameters);
	}
	int Get_LevelNumber()
	{
		// Turns "LevelN" into N for the 19 known scenes and caches it in
		// Current_ActiveScene_Number. Any other name returns whatever was cached before.
		switch (Current_ActiveScene)
		{
			case "Level1":
				Current_ActiveScene_Number = 1;
				break;
			case "Level2":
				Current_ActiveScene_Number = 2;
				break;
			case "Level3":
				Current_ActiveScene_Number = 3;
				break;
			case "Level4":
				Current_ActiveScene_Number = 4;
				break;
			case "Level5":
				Current_ActiveScene_Number = 5;
				break;
			case "Level6":
				Current_ActiveScene_Number = 6;
				break;
			case "Level7":
				Current_ActiveScene_Number = 7;
				break;
			case "Level8":
				Current_ActiveScene_Number = 8;
				break;
			case "Level9":
				Current_ActiveScene_Number = 9;
				break;
			case "Level10":
				Current_ActiveScene_Number = 10;
				break;
			case "Level11":
				Current_ActiveScene_Number = 11;
				break;
			case "Level12":
				Current_ActiveScene_Number = 12;
				break;
			case "Level13":
				Current_ActiveScene_Number = 13;
				break;
			case "Level14":
				Current_ActiveScene_Number = 14;
				break;
			case "Level15":
				Current_ActiveScene_Number = 15;
				break;
			case "Level16":
				Current_ActiveScene_Number = 16;
				break;
			case "Level17":
				Current_ActiveScene_Number = 17;
				break;
			case "Level18":
				Current_ActiveScene_Number = 18;
				break;
			case "Level19":
				Current_ActiveScene_Number = 19;
				break;
		}
		return Current_ActiveScene_Number;
	}
	public void LevelFailedRestart_Event()
	{
	}

	/// <summary>
	/// Static and shared across scenes. This class only ever clears it.
	/// </summary>
	public static string next_level = string.Empty;
	// on Buttons Click...
	public void onPauseClick()
	{
		// The status is set to Game_Pause before the toggle. Only the branch where isPause becomes
		// true opens the pause dialogue, mutes the car and freezes time.
		current_Status = GameStatus.Game_Pause;

		isCount_Down = false;
		isPause = !isPause;
		if (isPause)
		{
			pauseDialogue.SetActive(true);
			gamePlayDialogue.SetActive(false);
			completeDialogue.SetActive(false);
			failedDialogue.SetActive(false);
			StartCoroutine(timeScale());

			current_car.GetComponent<RCC_CarControllerV3>().sound_off();
			PlaySound.instance.off_boost_sound();
			PlaySound.instance.PauseTimeTickingSound();
			show_LargeBanner();
			Invoke("popUpAd_pause", 0.1f);


		}
		PlaySound.instance.PlayButtonSound();
	}
	public void onResumeClick()
	{
		isCount_Down = true;
		current_Status = GameStatus.Game_Play;

		// Time is restored before anything else, and timeScale1 overrides a freeze still pending
		// from the pause coroutine.
		Time.timeScale = 1;
		StartCoroutine(timeScale1());

		isPause = false;
		pauseDialogue.SetActive(false);
		gamePlayDialogue.SetActive(true);
		completeDialogue.SetActive(false);
		failedDialogue.SetActive(false);
		PlaySound.instance.UnPauseTimeTickingSound();
		hide_LargeBanner();
		Hide_smallBanner();
		PlaySound.instance.PlayButtonSound();
	}
	/// <summary>
	/// Scene that start_loading opens for both the menu button and the store warning button.
	/// </summary>
	string menuLevelName = "Store";
	public void onMenuClick()
	{
		// Stops pending freezes and other coroutines first. The time scale then has to be 1,
		// because Invoke counts scaled time and would never fire at 0.
		StopAllCoroutines();
		Time.timeScale = 1;
		next_level = string.Empty;
		Store_Manager.showLevelScreen = true;
		if (loading_panel)
		{
			loading_panel.SetActive(true);
		}
		Invoke("start_loading", 0.5f);
		Hide_smallBanner();
		hide_LargeBanner();
		PlaySound.instance.PlayButtonSound();
		StartCoroutine("timeScale1");
	}
	public void GoToStore_FromWaringDialogue()
	{
		Time.timeScale = 1;
		// Store_Manager receives the next level's build index, so after the player picks a
		// suitable car the store can load that level directly.
		Store_Manager.next_level = SceneManager.GetActiveScene().buildIndex + 1;
		isDirectLevel_Loading = true;
		StartCoroutine(timeScale1());
		next_level = string.Empty;
		if (loading_panel)
		{
			loading_panel.SetActive(true);
		}
		Invoke("start_loading", 0.5f);
		Hide_smallBanner();
		hide_LargeBanner();
		PlaySound.instance.PlayButtonSound();
	}
	void start_loading()
	{
		SceneManager.LoadScene(menuLevelName);

	}

	public void CheckCarStatus_onNext()
	{



		Time.timeScale = 1;
		StopCoroutine("timeScale");
		Time.timeScale = 1;

		PlaySound.instance.PlayButtonSound();
		// Checks the next scene's build index against the selected car. Example: from build index
		// 9 the next is 10, which blocks cars 0 and 1. A blocked car shows WarningForCars and
		// stops here, and indices not listed pass through.
		switch (SceneManager.GetActiveScene().buildIndex + 1)
		{

			case 7:
			case 8:
			case 9:
				if (Store_Manager.current_vehicle_no.Equals(0))
				{
					if (WarningForCars)
					{
						WarningForCars.SetActive(true);

					}
					return;
				}
				break;
			case 10:
			case 11:
			case 12:
				if (Store_Manager.current_vehicle_no.Equals(0) || Store_Manager.current_vehicle_no.Equals(1))
				{
					if (WarningForCars)
					{
						WarningForCars.SetActive(true);

					}
					return;
				}
				break;
			case 13:
			case 14:
			case 15:
				if (Store_Manager.current_vehicle_no.Equals(0) || Store_Manager.current_vehicle_no.Equals(1) || Store_Manager.current_vehicle_no.Equals(2))
				{
					if (WarningForCars)
					{
						WarningForCars.SetActive(true);

					}
					return;
				}
				break;
			case 16:
			case 17:
				if (Store_Manager.current_vehicle_no.Equals(0) || Store_Manager.current_vehicle_no.Equals(1) || Store_Manager.current_vehicle_no.Equals(2) || Store_Manager.current_vehicle_no.Equals(3))
				{
					if (WarningForCars)
					{
						WarningForCars.SetActive(true);

					}
					return;
				}
				break;
			case 18:
			case 19:
				if (Store_Manager.current_vehicle_no.Equals(0) || Store_Manager.current_vehicle_no.Equals(1) || Store_Manager.current_vehicle_no.Equals(2) || Store_Manager.current_vehicle_no.Equals(3) || Store_Manager.current_vehicle_no.Equals(4))
				{
					if (WarningForCars)
					{
						WarningForCars.SetActive(true);

					}
					return;
				}
				break;
		}
		StartCoroutine("timeScale1");
		onNextClick();
	}

	public void onNextClick()
	{
		// Time is restored first because the 0.5 s Invoke waits in scaled time.
		Time.timeScale = 1;
		if (loading_panel)
		{
			loading_panel.SetActive(true);
		}
		StartCoroutine("timeScale1");
		Invoke("Start_NextLevel_Loading", 0.5f);
		Hide_smallBanner();
		hide_LargeBanner();
	}

	void Start_NextLevel_Loading()
	{
		Time.timeScale = 1;
		// Loads the next scene by build order, so scenes must be laid out in level order in the
		// build settings.
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
	}
	public void onRestartClick()
	{
		// Only restores time, sound and the banner. Loading the level again is left to
		// onReloadLevel.
		StopAllCoroutines();
		Time.timeScale = 1;
		PlaySound.instance.PlayButtonSound();
		StartCoroutine("timeScale1");
		Hide_smallBanner();
	}
	public void onReloadLevel()
	{
		// Clears the same static state as Start before reloading the scene by name.
		Time.timeScale = 1;
		isPause = false;
		isDirectLevel_Loading = false;

		Store_Manager.showLevelScreen = false;
		next_level = string.Empty;
		StartCoroutine("timeScale1");
		SceneManager.LoadScene(Current_ActiveScene);
		hide_allAds();
	}

	public void RepositionButton_Status(bool status)
	{
		if (RepositionButton)
		{
			RepositionButton.SetActive(status);
		}
	}

	public void fbShare()
	{
		Application.OpenURL("");
	}


	/// <summary>
	/// Chance counter: set to 1 by respawn_vehicle and reset_all, and set to 0 by Revive_chance.
	/// </summary>
	[HideInInspector]
	public int reset_chance = 1;
	/// <summary>
	/// Guards respawn_vehicle against repeat triggers. isRespawnDelay re-arms it after a revive.
	/// </summary>
	[HideInInspector]
	public bool isRespawn = true;
	public void respawn_vehicle()
	{
		// Only the first call after re-arming does anything. It stops play and opens the respawn
		// dialogue if a revive chance exists, otherwise it goes straight to failure through
		// Respawn_dialogue(false).
		if (isRespawn)
		{
			isRespawn = false;
			isCount_Down = false;
			current_Status = GameStatus.Halt;
			if (PlayerPrefs.GetString("isRespawnAllTime").Equals("true"))
			{
				reset_chance = 1;
			}
			else
			{
				reset_chance = 1;
			}
			if (isReviveChance)
			{
				Respawn_dialogue(true);
				watchVideo_Button.SetActive(true);
				if (PlayerPrefs.GetString("isRespawnAllTime").Equals("true"))
				{
					respawnAllTime_Button.SetActive(false);
				}

				current_car.GetComponent<RCC_CarControllerV3>().sound_off();
			}
			else
			{
				Respawn_dialogue(false);
			}
		}
	}
	int repositionChance = 3;
	public void Reposition_Vehicle()
	{
		if (PlayerPrefs.GetString("isRepositionAllTime").Equals("true"))
		{
			repositionChance = 2;
		}
		// Puts the car back through the controller's own reset and makes sure time is running.
		current_car.GetComponent<RCC_CarControllerV3>().resetCarPosition();
		Time.timeScale = 1;
	}
	public bool isReposition_dialogue()
	{
		if (repositionDialogue.activeInHierarchy)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	public void hide_RepositionDialogue()
	{
		// Declining the reposition ends the run: Game_Failed lets the next Update show the failed
		// screen.
		Time.timeScale = 1;
		if (repositionDialogue)
		{
			repositionDialogue.SetActive(false);
		}
		current_Status = GameStatus.Game_Failed;
		StopAllCoroutines();
		hide_allAds();
		hide_smartBanner();
	}
	IEnumerator isRespawnDelay()
	{
		float i;
		// Yields 40 times, about 40 frames, before respawn is allowed again.
		for (i = 0; i < 20; i += 0.5f)
		{
			yield return new WaitForSeconds(0f);
		}
		isRespawn = true;
	}

	// car control...
	public void Switch_Car_Control()
	{
		// The increment walks 0 to 1 to 2. Since the wheel is stored as -1, the increment after it
		// lands on 0 (touch).
		vehicle_control_number++;
		switch_control();
	}
	/// <summary>
	/// The control cycles touch, gyro, steering wheel. Setting -1 in the steering case makes the
	/// next Switch_Car_Control increment return to 0 (touch); a level starting on -1 keeps the wheel.
	/// </summary>
	public void switch_control()
	{
		switch (vehicle_control_number)
		{
			case 0:
				RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.TouchScreen;
				Store_Manager.Current_control_Number = vehicle_control_number;
				control_switch_Button.sprite = control_switch_sprites[0];
				break;
			case 1:
				RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.Gyro;
				Store_Manager.Current_control_Number = vehicle_control_number;
				control_switch_Button.sprite = control_switch_sprites[1];
				break;
			case 2:
			case -1:
				RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.SteeringWheel;
				vehicle_control_number = -1;
				Store_Manager.Current_control_Number = vehicle_control_number;
				control_switch_Button.sprite = control_switch_sprites[2];
				break;
		}
	}
	public void switch_Camera()
	{
		current_car.GetComponent<RCC_CameraConfig>().switch_current_camera();
	}

	public void Respawn_dialogue(bool status)
	{
		// Any running freeze or progress coroutine is stopped before the revive or failure state
		// is applied.
		StopAllCoroutines();
		if (status)
		{
			// Game_Revive keeps Update from treating the run as failed while the player chooses.
			current_Status = GameStatus.Game_Revive;
			gamePlayDialogue.SetActive(false);
		}
		else
		{
			// Game_Failed makes the next Update show the failed screen.
			current_Status = GameStatus.Game_Failed;
			StopAllCoroutines();
			set_loading_text(loading_text, string.Empty);
			hide_LargeBanner();
		}
		respawnDialogue.SetActive(status);
	}
	public void Revive_From_Coins()
	{
		// A revive costs 100 coins. With fewer coins nothing happens and the dialogue stays open.
		if (PlayerPrefs.GetInt("total_cash") >= 100)
		{
			PlayerPrefs.SetInt("total_cash", PlayerPrefs.GetInt("total_cash") - 100);
			PlayerPrefs.Save();
			StartCoroutine(isRespawnDelay());


			current_car.GetComponent<RCC_CarControllerV3>().resetCar_at_CheckPoint();
			respawnDialogue.SetActive(false);
			gamePlayDialogue.SetActive(true);
			current_Status = GameStatus.Game_Play;
			// Adding 0 refreshes the labels after the deduction above.
			Update_Coins(0);
			reset_time();
			hide_allAds();
		}
	}

	public void watch_videoTo_Revice()
	{

		// Disables the revive video button and starts its Timer_Bundle, then sets only the revive
		// flag so the video's payout goes to grant_revive_reward.
		Enable_GameObject(Disable_RespawnVideoButton, true);
		if (Disable_RespawnVideoButtonScript)
		{
			Disable_RespawnVideoButtonScript.GetComponent<Timer_Bundle>().Start_Timer(1);
		}
		StartCoroutine(isRespawnDelay());
		isRespawnCheckPoint = true;
		isTimeReward = false;
		isDoubleReward = false;
		isNosReward = false;
		loading_ = loading_text;
		// Stopping by name before starting keeps a single loading animation running.
		StopCoroutine("loadingVideo_text");
		StartCoroutine("loadingVideo_text");
		UnityAdsManager.instance.ShowUnityRewarded();
	}
	public void watch_videoTo_Reposition()
	{
		// With every flag cleared, grant_Reward_InGamePlay falls through to granted_reposition.
		isRespawnCheckPoint = false;
		isTimeReward = false;
		isDoubleReward = false;
		isNosReward = false;
		loading_ = loading_text_repo;
		StopCoroutine("loadingVideo_text");
		StartCoroutine("loadingVideo_text");
		UnityAdsManager.instance.ShowUnityRewarded();
	}
	public void grant_Reward_InGamePlay()
	{
		// Called when a rewarded video completes. The first set flag wins, so the order here
		// decides the payout if more than one were set.
		if (isRespawnCheckPoint)
		{
			grant_revive_reward();
		}
		else if (isTimeReward)
		{
			grant_Time_Reward();
		}
		else if (isDoubleReward)
		{
			Grant_DoubleReward();
		}
		else if (isNosReward)
		{
			grant_Nos_Reward();
		}
		else
		{
			granted_reposition();
		}
	}
	public void grant_revive_reward()
	{
		// Puts the car back at its last checkpoint, clears the loading label, rewinds the timer to
		// the checkpoint reading and resumes play.
		current_car.GetComponent<RCC_CarControllerV3>().resetCar_at_CheckPoint();
		if (loading_)
		{
			loading_.text = string.Empty;
		}

		respawnDialogue.SetActive(false);
		gamePlayDialogue.SetActive(true);
		current_Status = GameStatus.Game_Play;
		reset_time();
		Hide_smallBanner();
		hide_LargeBanner();
	}
	public void granted_reposition()
	{
		Time.timeScale = 1;
		// Puts the car back through the controller and resumes, rewinding the timer to the last
		// checkpoint.
		repositionChance++;
		current_car.GetComponent<RCC_CarControllerV3>().resetCarPosition();
		repositionDialogue.SetActive(false);
		gamePlayDialogue.SetActive(true);
		if (loading_)
		{
			loading_.text = string.Empty;
		}
		reset_time();
		Hide_smallBanner();
		hide_LargeBanner();
	}
	public void Revive_chance()
	{
		// Free revive used after the respawn-all-time purchase. The car returns to its checkpoint
		// and play resumes like a paid revive.
		reset_chance = 0;
		StartCoroutine(isRespawnDelay());

		current_car.GetComponent<RCC_CarControllerV3>().resetCar_at_CheckPoint();
		respawnDialogue.SetActive(false);
		gamePlayDialogue.SetActive(true);
		current_Status = GameStatus.Game_Play;
		reset_time();
		hide_allAds();
	}


	public void boost_fill_amount(float boostVal)
	{
		if (nosImage.fillAmount >= 0)
		{
			// Maps the boost value (0-100) to the image's 0-1 fill. For example, 100 fills it
			// completely and 50 fills half.
			nosImage.fillAmount = boostVal * 0.01f;
		}
	}

	public void watch_videoTo_RewardNos()
	{
		// Disables the NOS video button and starts the shared Timer_Bundle, then sets only the NOS
		// flag.
		Enable_GameObject(Disable_NosVideoButton, true);
		if (Disable_RespawnVideoButtonScript)
		{
			Disable_RespawnVideoButtonScript.GetComponent<Timer_Bundle>().Start_Timer(1);
		}
		isRespawnCheckPoint = false;
		isTimeReward = false;
		isDoubleReward = false;
		isNosReward = true;
		loading_ = loading_text_NosVideo;
		StopCoroutine("loadingVideo_text");
		StartCoroutine("loadingVideo_text");
		UnityAdsManager.instance.ShowUnityRewarded();
	}

	public void Purchase_Nos()
	{
		// Costs 100 coins, using at least 100. The car's NOS is then refilled as if the video had
		// been watched.
		if (PlayerPrefs.GetInt("total_cash") >= 100)
		{
			Time.timeScale = 1;
			PlayerPrefs.SetInt("total_cash", PlayerPrefs.GetInt("total_cash") - 100);
			PlayerPrefs.Save();
			Update_Coins(0);
			grant_Nos_Reward();
		}
	}
	void grant_Nos_Reward()
	{
		Time.timeScale = 1;
		NosPanel_Staus(false);
		// Refills the car's NOS to 100, closes the NOS panel and resumes, with the bar shown full.
		current_car.GetComponent<RCC_CarControllerV3>().NoS = 100;
		boost_fill_amount(100);
	}
	IEnumerator loadingVideo_text()
	{
		// Counts 81 steps, about one frame each. It writes "Loading" with growing dots at chosen
		// steps, "Video Not Found!" at step 64 and clears the label at step 80, unless a reward
		// grant clears the label first.
		float j = 0;

		while (j <= 80)
		{
			j++;
			if (j == 1)
			{
				set_loading_text(loading_, "Loading");
			}
			else if (j == 8)
			{
				set_loading_text(loading_, "Loading.");
			}
			else if (j == 15)
			{
				set_loading_text(loading_, "Loading..");
			}
			else if (j == 22)
			{
				set_loading_text(loading_, "Loading...");
			}
			else if (j == 29)
			{
				set_loading_text(loading_, "Loading");
			}
			else if (j == 26)
			{
				set_loading_text(loading_, "Loading.");
			}
			else if (j == 23)
			{
				set_loading_text(loading_, "Loading..");
			}
			else if (j == 30)
			{
				set_loading_text(loading_, "Loading...");
			}
			else if (j == 37)
			{
				set_loading_text(loading_, "Loading");
			}
			else if (j == 44)
			{
				set_loading_text(loading_, "Loading.");
			}
			else if (j == 51)
			{
				set_loading_text(loading_, "Loading..");
			}
			else if (j == 57)
			{
				set_loading_text(loading_, "Loading...");
			}
			else if (j == 64)
			{
				set_loading_text(loading_, "Video Not Found!");
			}
			else if (j >= 80)
			{
				set_loading_text(loading_, string.Empty);
			}


			yield return new WaitForSeconds(0f);
		}
		StopCoroutine(loadingVideo_text());
	}
	void set_loading_text(Text tex, string st)
	{
		// Writes only while the label's object is active in the hierarchy, so a closed dialogue's
		// text is left alone.
		if (tex.gameObject.activeInHierarchy)
		{
			tex.text = st;
		}
	}
	public void Purchase_RespawnAllTime()
	{
		// Returns at once if already bought. Otherwise, when no Purchaser exists, it creates one
		// and defers the purchase call by 10 s of scaled time.
		if (PlayerPrefs.GetString("isRespawnAllTime").Equals("true"))
		{
			return;
		}
		if (Purchaser.instance == null)
		{
			Invoke("_Respawn_proceed", 10.0f);
			GameObject go = new GameObject();
			go.name = "Purchaser_Obj";
			go.AddComponent<Purchaser>();
		}
		else
		{
			_Respawn_proceed();
		}
	}
	void _Respawn_proceed()
	{
		Purchaser.instance.BuyRespawnAllTimes();
	}
	public void PurchasedSuccess_RespawnAllTime()
	{
		// The purchase is stored permanently, and then the player is revived for free.
		PlayerPrefs.SetString("isRespawnAllTime", "true");
		PlayerPrefs.Save();
		Revive_chance();
		Hide_smallBanner();
		hide_LargeBanner();
	}

	public void Purchase_RepositionAllTime()
	{
		// Same flow as the respawn purchase, for the reposition unlock.
		if (PlayerPrefs.GetString("isRepositionAllTime").Equals("true"))
		{
			return;
		}
		if (Purchaser.instance == null)
		{
			Invoke("_Reposition_proceed", 10.0f);
			GameObject go = new GameObject();
			go.name = "Purchaser_Obj";
			go.AddComponent<Purchaser>();
		}
		else
		{
			_Reposition_proceed();
		}
	}
	void _Reposition_proceed()
	{
		Purchaser.instance.BuyRepositionAllTimes();
	}
	public void PurchasedSuccess_RepositionnAllTime()
	{
		Time.timeScale = 1;
		// The unlock is stored, then the car is put back and gameplay resumes without the video.
		PlayerPrefs.SetString("isRepositionAllTime", "true");
		PlayerPrefs.Save();

		current_car.GetComponent<RCC_CarControllerV3>().resetCarPosition();
		if (repositionDialogue)
		{
			repositionDialogue.SetActive(false);
		}
		if (gamePlayDialogue)
		{
			gamePlayDialogue.SetActive(true);
		}
		Hide_smallBanner();
		hide_LargeBanner();
	}
	public void ProgressBar_CheckPointColors(int checkPointNumber)
	{
		// Only the slot matching checkPointNumber turns green and all others turn white. A number
		// outside the array makes them all white.
		for (int i = 0; i < CheckPoints.Length; i++)
		{
			if (i.Equals(checkPointNumber))
			{
				if (CheckPoints[i])
				{
					CheckPoints[i].color = Color.green;
				}
			}
			else
			{
				if (CheckPoints[i])
				{
					CheckPoints[i].color = Color.white;
				}
			}
		}
	}

	public void Update_ProgressBar(int val)
	{
		// A higher value animates the slider up through Progress. An equal or lower value jumps
		// straight there.
		if (val > progress_val)
		{
			progress_val = val;
			StartCoroutine(Progress());
		}
		else
		{
			progress_val = val;
			last_Progress = progress_val;
			Progress_Slider.value = last_Progress;
		}
	}
	IEnumerator Progress()
	{
		while (last_Progress < progress_val)
		{
			// Rises 1.7 units per second of scaled time, so going from 2 to 3 takes about 0.6 s
			// and stops while time is frozen.
			last_Progress += 1.7f * Time.deltaTime;
			Progress_Slider.value = last_Progress;
			yield return new WaitForSeconds(0);
		}
		last_Progress = progress_val;
	}


	public bool isTimeAlertPanel()
	{
		if (timeAlertPanel.activeInHierarchy)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public void TimeDialogueInner(bool status)
	{
		// The argument is not read. Closing the panel always ends the run as failed.
		timeAlertPanel.SetActive(false);
		current_Status = GameStatus.Game_Failed;
		PlaySound.instance.PauseTimeTickingSound();
	}
	void game_playerCount3()
	{
		// Countdown steps that grant_Time_Reward schedules 1 s apart. The last one hides the alert
		// and resumes play.
		countDown_Gameplay_Text.text = "3";
	}
	void game_playerCount2()
	{
		countDown_Gameplay_Text.text = "2";
	}
	void game_playerCount1()
	{
		countDown_Gameplay_Text.text = "1";
	}
	void game_playerCount0()
	{
		countDown_Gameplay_Text.text = string.Empty;
		deactivate_timeAlertPanel();
	}
	public void activate_timeAlertPanel()
	{
		// Freezes the car by making its Rigidbody kinematic and halts the state machine while the
		// time-out offer is shown.
		timeAlertPanel.SetActive(true);
		timeDialogueInner.SetActive(true);
		isCount_Down = false;
		current_Status = GameStatus.Halt;
		current_car.GetComponent<RCC_CarControllerV3>().sound_off();
		current_car.GetComponent<Rigidbody>().isKinematic = true;
		PlaySound.instance.PauseTimeTickingSound();
	}
	public void deactivate_timeAlertPanel()
	{

		// Releases the car's physics and resumes play. The ticking sound restarts only when time
		// came from the video reward.
		current_car.GetComponent<Rigidbody>().isKinematic = false;
		timeAlertPanel.SetActive(false);
		isCount_Down = true;
		current_Status = GameStatus.Game_Play;
		if (isTimeReward)
		{
			PlaySound.instance.PlayTimeTickingSound();
		}
	}
	public void watch_videoTo_RewardTime()
	{
		// Disables the time video button, starts the shared Timer_Bundle and sets only the time
		// flag.
		Enable_GameObject(Disable_TimeVideoButton, true);
		if (Disable_RespawnVideoButtonScript)
		{
			Disable_RespawnVideoButtonScript.GetComponent<Timer_Bundle>().Start_Timer(1);
		}
		isRespawnCheckPoint = false;
		isTimeReward = true;
		isDoubleReward = false;
		isNosReward = false;
		loading_ = loading_text_TimeVideo;
		StopCoroutine("loadingVideo_text");
		StartCoroutine("loadingVideo_text");
		UnityAdsManager.instance.ShowUnityRewarded();
	}
	public void purchase_Time()
	{
		// Needs more than 100 coins, and charges 100.
		if (PlayerPrefs.GetInt("total_cash") > 100)
		{
			PlayerPrefs.SetInt("total_cash", PlayerPrefs.GetInt("total_cash") - 100);
			grant_Time_Reward();
		}
	}
	public void grant_Time_Reward()
	{
		if (loading_)
		{
			loading_.text = string.Empty;
		}
		timeDialogueInner.SetActive(false);
		float seconds = Timer.timer_instance.seconds;
		float minute = Timer.timer_instance.minutes;
		float valAdd = 30;

		// Adds 30 s to the timer and carries over into minutes. For example, 30 s becomes 1 minute
		// more and 0 s, 10 s becomes 40 s, and 45 s gives 75/60 = 1.25, so 1 minute more and 15 s.
		if (seconds == 30)
		{
			Timer.timer_instance.minutes = minute + 1;
			Timer.timer_instance.seconds = 0;
		}
		else if (seconds < 30)
		{
			Timer.timer_instance.seconds = seconds + valAdd;
		}
		else if (seconds > 30)
		{
			float val = seconds + valAdd;
			val = val / 60;
			float wholeMinutes = (float)System.Math.Truncate(val);
			val = val - wholeMinutes;
			val = val * 60;
			Timer.timer_instance.seconds = val;
			Timer.timer_instance.minutes = minute + wholeMinutes;
		}



		// The countdown shows 3, 2, 1 over 3 s of scaled time, and game_playerCount0 then closes
		// the alert and resumes play.
		game_playerCount3();
		Invoke("game_playerCount2", 1f);
		Invoke("game_playerCount1", 2f);
		Invoke("game_playerCount0", 3f);
		Timer.timer_instance.Disable_Animation();
		PlaySound.instance.StopTimeTickingSound();
	}




	public bool isNosPanel()
	{
		if (NosPanel.activeInHierarchy)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	public void NosPanel_Staus(bool status)
	{
		// Opening freezes the car's physics, mutes it and halts play. Closing restores time and
		// physics and returns to Game_Play.
		if (status)
		{
			current_car.GetComponent<Rigidbody>().isKinematic = true;
			if (NosPanel)
			{
				NosPanel.SetActive(status);
			}
			isCount_Down = false;
			current_car.GetComponent<RCC_CarControllerV3>().sound_off();
			current_Status = GameStatus.Halt;
		}
		else
		{
			Time.timeScale = 1;
			current_car.GetComponent<Rigidbody>().isKinematic = false;
			if (NosPanel)
			{
				NosPanel.SetActive(status);
			}
			isCount_Down = true;
			current_Status = GameStatus.Game_Play;
		}
	}

	void Enable_GameObject(GameObject go, bool status)
    {
		if (go)
		{
			go.SetActive(status);
		}
	}
}
