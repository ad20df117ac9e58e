/*
 * Runs the game's main menu. On start it writes default player data on first run, loads currencies
 * and ship ownership from ObscuredPrefs into fields and labels, sets the audio buses from the
 * saved volumes, and starts one energy-recovery coroutine for normal mode and one for boss mode.
 * UI callbacks for ship buttons, drone slots, menu tabs and game-mode checkboxes read and write
 * the same ObscuredPrefs keys and then refresh NGUI labels and toggles, so the prefs hold the
 * state and the fields mostly mirror them. Ship handling keeps the ship being previewed apart from
 * the equipped one. Drone handling keeps a current slot index that the spawn and equip helpers
 * share. startGame spends one unit of the chosen mode's energy and loads the stage scene.
 */
using UnityEngine;
using System;
using System.Collections;
using PathologicalGames;
using DarkTonic.MasterAudio;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Start calls init, which reaches most of the inspector references below, so they must be assigned
/// in the scene before this component runs.
/// </summary>
public class MenuController : MonoBehaviour
{
	/// <summary>
	/// Gates only the logging at the end of loadAllPrefData; the other Util.Msg calls in this class
	/// always run.
	/// </summary>
	private bool DEBUG_ENABLE = false;

	/// <summary>
	/// Must hold at least one clip, because init indexes it with Random.Range(0, Length), and the
	/// chosen clip's name is passed to MasterAudio.PlaySound as the sound to play.
	/// </summary>
	public AudioClip[]	bgmList;					// 배경음 AudioClip - 랜덤으로 재생
	public AudioClip	spawnFx;					// 스폰 효과음 AudioClip
	public bool			playMusic;					// MasterAudio 게임 BGM Play Flag
	public bool			playFx;						// MasterAudio 게임 FX Play Flag
	/// <summary>
	/// Loaded from prefs in init and pushed to the sliders and buses; the sliders and buses use a 0
	/// to 1 scale.
	/// </summary>
	public float		bgmVolume;
	public float		fxVolume;
	public GameObject	bgmVolumeObj;
	public GameObject	fxVolumeObj;

	public int stage			= 1;
	public int wave				= 1;
	public int stageMode		= 1;
	public float backGroundSpeedMulti = 1f;

	/// <summary>
	/// Indexed by ship number 0 to 5, in the same order as shipPurchased. Each element needs a
	/// PlayerUbhShotController, because showCurrentShip and disableShip start and stop its shots.
	/// </summary>
	public GameObject[] demoPlayerShipObj;
	public GameObject[]	dronePos;
	/// <summary>
	/// Shown beside the demo ship for ship indexes above 2 and on the home and drone panels, and
	/// hidden on the shop and config panels.
	/// </summary>
	public GameObject demoEnemyDummyObj;
	/// <summary>
	/// Indexed by Header.MenuPanel values; changeMenuPanel turns on the panel whose index equals
	/// the requested value and checks menuCheckBox at the same index.
	/// </summary>
	public GameObject[] menuUIPanel;
	
	/// <summary>
	/// Holds one pooled drone per slot. The shown code only ever uses indexes 0 and 1, and null
	/// marks an empty slot, so Despawn is never called on a transform that has already been
	/// returned.
	/// </summary>
	private Transform[] droneTransform	= new Transform[4];

	/// <summary>
	/// The raw SELECTED_SHIP value from the last loadAllPrefData; -1 is treated as no selection.
	/// </summary>
	public int savedSelectShip		= 0;

	public int	playerLevel			= 0;
	/// <summary>
	/// These currency fields copy the stored amounts. The purchase and level-up paths read prefs
	/// again before spending instead of trusting these fields.
	/// </summary>
	public int goldAmount			= 0;
	public int enerstoneAmount		= 0;
	public int energyAmount			= 0;
	public int energyBossAmount		= 0;

	/// <summary>
	/// Loaded from prefs, but in this class they are only printed when DEBUG_ENABLE is set.
	/// </summary>
	private int normalModeHighScore	= 0;
	private int hardModeHighScore	= 0;
	private int bossModeHighScore	= 0;
	/// <summary>
	/// Index of the equipped ship, which is persisted by saveSelectedShip. choosedShip is the ship
	/// being previewed; the two differ while the player browses ships they have not equipped.
	/// </summary>
	public int selectedShip			= 1;
	private int choosedShip			= -1;
	/// <summary>
	/// A value of 1 means owned, and any other value counts as locked. loadAllPrefData overwrites
	/// the inline values, and this array, shipPurchasedKey, shipPurchasedDefaultVal, shipPrice,
	/// shipLockObj and shipCheckBox are all indexed by the same ship number.
	/// </summary>
	public int[] shipPurchased = { 1, 1, 0, 0, 0, 0 };
	private string[] shipPurchasedKey	= { "SHIP_1_PURCHASED", "SHIP_2_PURCHASED", "SHIP_3_PURCHASED", "SHIP_4_PURCHASED", "SHIP_5_PURCHASED", "SHIP_6_PURCHASED" };
	/// <summary>
	/// Written only on first run by setDefaultEnv, so the first two ships start owned.
	/// </summary>
	private int[] shipPurchasedDefaultVal	= { 1, 1, 0, 0, 0, 0 };

	private string[] shipDescText		= { "A1", "A2W", "S1", "S2", "X1", "X1s" };
	private float[] attackPowerPerGrade	= { 1.0f, 1.3f, 1.8f, 2.5f, 3.5f };
	private string[] shipStatText		= { "3\r\n3", "3\r\n3", "3\r\n4", "3\r\n4", "3\r\n5", "3\r\n5" };

	/// <summary>
	/// Enerstone cost per ship. It is shown on the price label and in the purchase popup, and
	/// purchaseShip deducts it.
	/// </summary>
	private int[] shipPrice		= { 00, 00, 100, 100, 100, 100 };

	public GameObject[] shipLockObj;
	public GameObject[] shipCheckBox;
	public GameObject[] menuCheckBox;
	/// <summary>
	/// For the previewed ship exactly one of these three is shown: unlock when not owned, equip
	/// when owned but not equipped, or the equipped label.
	/// </summary>
	public GameObject shipUnlockButton;
	public GameObject shipEquipButton;
	public GameObject equippedLabel;

	/// <summary>
	/// Each popup is opened with NGUITools.SetActive plus UIScaleAnimation.setEnable; purchaseShip
	/// closes the ship popup with setDisable.
	/// </summary>
	public GameObject shipPurchasePopup;
	public GameObject	goldPurchasePopup;
	public GameObject	enerstonePurchasePopup;
	
	public GameObject insufficientFundPopup;

	public GameObject insufficientEnergyPopup;
	public GameObject insufficientEnergyBossPopup;

	public GameObject shipPriceLabel;

	private Vector3 droneLocalScale;
	private Vector3 droneLocalPosition;

	/// <summary>
	/// Shown by equipSeletedDrone when no usable copies are left, and hidden on every panel change.
	/// </summary>
	public GameObject droneNotAvailablePanel;
	
	// Menu ...
	public GameObject playerShipDamageLbl;
	public GameObject playerShipLevelLbl;
	public GameObject playerShipLevelUpBtnLabel;

	public GameObject goldAmountLbl;
	public GameObject enerstoneAmountLbl;
	public GameObject energyAmountLbl;
	public GameObject energyBossAmountLbl;

	public GameObject getRandomDronePanel;

	public GameObject purchseControllerObj;
	/// <summary>
	/// Fetched in init before the first changeMenuPanel call, which needs it to call
	/// endRandomDroneGet.
	/// </summary>
	private PurchaseController purchaseController;

	public GameObject energyTimerLabel;
	public GameObject energyBossTimerLabel;

	public GameObject gameModeCheckBoxNormal;
	public GameObject gameModeCheckBoxBoss;

	public GameObject quitGamePanel;

	/// <summary>
	/// Current drone slot, 0 or 1. spawnDrone, setDroneEquipped, setDroneEquippable and
	/// equipSeletedDrone all act on whichever slot this names.
	/// </summary>
	private int selectedDroneSlot = 0;
	public GameObject selectedDroneSlotObj;
	public GameObject DroneSlotObj1;
	public GameObject DroneSlotObj2;
	/// <summary>
	/// Drone number parsed from the last clicked drone button in changeDrone; equipSeletedDrone
	/// equips this number.
	/// </summary>
	private int selectedDroneNum;
	private GameObject selectedDroneBtn;

	private UILabel[] droneUsableCountLabelArray;
	/// <summary>
	/// Filled in initializeDroneOwnCount with the first-level children of droneList, and indexed
	/// through Util.getDroneArrayNumByDroneNum to find a drone's list entry.
	/// </summary>
	private GameObject[] droneListObjArr;
	public GameObject droneList;
	
	/// <summary>
	/// The drone stored for the current slot, as read by selectDroneSlot or initializeDroneOwnCount
	/// or as last equipped. equipSeletedDrone uses it to refresh the count label of the drone being
	/// replaced.
	/// </summary>
	private int savedDroneNumber;

	public int[] droneSlotPurchased = new int[6];
	private string[] droneSlotPurchasedKey = {
		"DRONE_SLOT_1_PURCHASED", "DRONE_SLOT_2_PURCHASED", "DRONE_SLOT_3_PURCHASED",
		"DRONE_SLOT_4_PURCHASED", "DRONE_SLOT_5_PURCHASED", "DRONE_SLOT_6_PURCHASED"
	};
	private int[] droneSlotPurchasedDefaultVal = { 1, 1, 0, 0, 0, 0 };

	public int[] droneSlotUsable = new int[6];

	private void Start()
	{
		// Set to 1 because the energy timers wait with WaitForSeconds, which runs on scaled time
		// and would never finish at a time scale of 0.
		Time.timeScale = 1f;
		init();
	}


	//-------------------------------------------
	// NGUI 객체 초기화
	//-------------------------------------------
	private void init()
	{
		// Any value other than 1 sends the code through setDefaultEnv, which writes the defaults
		// and then stores 1, so later launches skip it.
		int evtanixDataInitialized = ObscuredPrefs.GetInt(Header.GAME_DATA_INITIALIZED);

		if(evtanixDataInitialized != 1)
		{
			setDefaultEnv();
		}

        // Fills the fields and currency labels before initShip, which reads selectedShip.
        loadAllPrefData();

		setHomeMenuInfo();

		initShip();

		// This must come before changeMenuPanel below, which calls into purchaseController.
		purchaseController= purchseControllerObj.GetComponent<PurchaseController>();
		
		// Random.Range with ints excludes the upper bound, so any clip in bgmList can be picked.
		int playRandNum	= UnityEngine.Random.Range(0, bgmList.Length);
		string bgmName	= bgmList[playRandNum].name;
		
		// The saved volumes are applied to the UI sliders and the BGM and FX buses, so the
		// settings panel starts where the player left it.
		bgmVolume	= ObscuredPrefs.GetFloat(Header.BGM_VOLUME);
		fxVolume	= ObscuredPrefs.GetFloat(Header.FX_VOLUME);
		
		bgmVolumeObj.GetComponent<UISlider>().value	= bgmVolume;
		fxVolumeObj.GetComponent<UISlider>().value	= fxVolume;

		MasterAudio.SetBusVolumeByName("BGM", bgmVolume);
		MasterAudio.SetBusVolumeByName("FX", fxVolume);

		if( playMusic )
		{
			MasterAudio.PlaySound(bgmName);
		}

		// Runs after the saved FX volume has been applied, so with playFx off the FX bus starts
		// muted whatever the slider shows; the EXPLOSION and BeamFx buses are not touched here.
		if( !playFx )
		{
			MasterAudio.SetBusVolumeByName("FX", 0f);
		}
		
		// Each launch opens on the home panel, which also shows the equipped ship and spawns the
		// saved drones.
		changeMenuPanel( (int)Header.MenuPanel.MenuBase );

		// Each timer first credits the energy earned while the game was closed, then counts down
		// live.
		startEnergyRecoveryTimer();
		startEnergyRecoveryTimer_Boss();

		// Sets the mode checkboxes from the stored GAME_MODE; any value other than Normal checks
		// Boss.
		setGameModeToButton();


	}

	//-------------------------------------------
	// 게임 실행이 처음이라면 세팅값 설정
	//-------------------------------------------
	private void setDefaultEnv()
	{
		//-------------------------------------
		// GAME_DATA_INITIALIZED가 1이 아니라면
		// 데이터는 초기화되지 않았음
		//-------------------------------------
		Util.Msg("=== INIT START ===");

		// Full volume on the UISlider scale the sliders and changeBGMVolume use, which runs from 0 to 1.
		ObscuredPrefs.SetFloat(Header.BGM_VOLUME, 	1);
		ObscuredPrefs.SetFloat(Header.FX_VOLUME, 	1);

		// Read back so the fields match what was just written.
		bgmVolume	= ObscuredPrefs.GetFloat(Header.BGM_VOLUME);
		fxVolume	= ObscuredPrefs.GetFloat(Header.FX_VOLUME);

		// Ship levels are stored under PLAYER_SHIP_LEVEL_KEY followed by the ship index 0 to 5.
		// updatePlayerShipLevel and levelUpPlayerShip read the key for selectedShip.
		ObscuredPrefs.SetInt(Header.PLAYER_SHIP_LEVEL_KEY + 1,	Header.PLAYER_SHIP_LEVEL_START);
		ObscuredPrefs.SetInt(Header.PLAYER_SHIP_LEVEL_KEY + 2,		Header.PLAYER_SHIP_LEVEL_START);
		ObscuredPrefs.SetInt(Header.PLAYER_SHIP_LEVEL_KEY + 3,		Header.PLAYER_SHIP_LEVEL_START);
		ObscuredPrefs.SetInt(Header.PLAYER_SHIP_LEVEL_KEY + 4,	Header.PLAYER_SHIP_LEVEL_START);
		ObscuredPrefs.SetInt(Header.PLAYER_SHIP_LEVEL_KEY + 5,	Header.PLAYER_SHIP_LEVEL_START);
		ObscuredPrefs.SetInt(Header.PLAYER_SHIP_LEVEL_KEY + 0,	Header.PLAYER_SHIP_LEVEL_START);

		// Starting balances come from the Header constants.
		ObscuredPrefs.SetInt(Header.GOLD_AMOUNT, 					Header.START_GOLD_AMOUNT);
		ObscuredPrefs.SetInt(Header.ENERSTONE_AMOUNT, 				Header.START_ENERSTONE_AMOUNT);
		ObscuredPrefs.SetInt(Header.ENERGY_AMOUNT, 				Header.START_ENERGY_AMOUNT);
		ObscuredPrefs.SetInt(Header.ENERGY_BOSS_AMOUNT, 			Header.START_ENERGY_BOSS_AMOUNT);

		for( int i = 0; i < shipPurchasedKey.Length; ++i)
		{
			ObscuredPrefs.SetInt(shipPurchasedKey[i], shipPurchasedDefaultVal[i]);
		}
		// Ship 0 starts equipped.
		ObscuredPrefs.SetInt(Header.SELECTED_SHIP, 0);

		// 초기화는 1번으로
		ObscuredPrefs.SetInt(Header.GAME_DATA_INITIALIZED, 1);

		// -1 marks an empty drone slot; initializeDroneOwnCount spawns nothing for it, and
		// equipSeletedDrone returns nothing to the usable count for it.
		ObscuredPrefs.SetInt(Header.DRONE_SET_KEY + 0, -1);
		ObscuredPrefs.SetInt(Header.DRONE_SET_KEY + 1, -1);

		for( int i = 1; i <= 10; ++i)
		{
			for( int j = 1; j <= Header.DRONE_GRADE_MAX; ++j)
			{
				// Keys are the drone group as two digits followed by the grade digit, e.g. group 3
				// grade 4 gives a suffix of "034".
				ObscuredPrefs.SetInt(Header.DRONE_OWN_NUM_KEY + String.Format("{0:D2}", i) + ""+ j, 0);
			}
		}

		// Usable counts use the same key layout as the owned counts and start at zero;
		// initializeDroneOwnCount later rebuilds them from the owned counts.
		for( int i = 1; i <= 10; ++i)
		{
			for( int j = 1; j <= Header.DRONE_GRADE_MAX; ++j)
			{
				ObscuredPrefs.SetInt(Header.DRONE_USABLE_KEY + String.Format("{0:D2}", i) + ""+ j, 0);
			}
		}

		// Saved before the reload below, so loadAllPrefData reads the new defaults.
		ObscuredPrefs.Save();

		loadAllPrefData();

		setHomeMenuInfo();

		Util.Msg("=== INIT COMPLETED ===");
	}

	//-------------------------------------------
	// 데이터 로딩
	//-------------------------------------------
	public void loadAllPrefData()
	{
		// Copies each ship's ownership flag into shipPurchased by index.
		for( int i = 0; i < shipPurchasedKey.Length; ++i)
		{
			shipPurchased[i] = ObscuredPrefs.GetInt(shipPurchasedKey[i]);
		}

		goldAmount 				= ObscuredPrefs.GetInt(Header.GOLD_AMOUNT);
		enerstoneAmount 			= ObscuredPrefs.GetInt(Header.ENERSTONE_AMOUNT);
		energyAmount 				= ObscuredPrefs.GetInt(Header.ENERGY_AMOUNT);
		energyBossAmount 			= ObscuredPrefs.GetInt(Header.ENERGY_BOSS_AMOUNT);

		// The custom format "#,###" prints nothing for 0, so zero is written as "0" explicitly;
		// 1234567 would print as "1,234,567".
		if( goldAmount == 0)
			goldAmountLbl.GetComponent<UILabel>().text		= "0";
		else
			goldAmountLbl.GetComponent<UILabel>().text		= String.Format("{0:#,###}", goldAmount);

		if( enerstoneAmount == 0)
			enerstoneAmountLbl.GetComponent<UILabel>().text	= "0";
		else
			enerstoneAmountLbl.GetComponent<UILabel>().text	= String.Format("{0:#,###}", enerstoneAmount);


		if( energyAmount == 0)
			energyAmountLbl.GetComponent<UILabel>().text	= "0";
		else
			energyAmountLbl.GetComponent<UILabel>().text	= String.Format("{0:#,###}", energyAmount);


		if( energyBossAmount == 0)
			energyBossAmountLbl.GetComponent<UILabel>().text	= "0";
		else
			energyBossAmountLbl.GetComponent<UILabel>().text	= String.Format("{0:#,###}", energyBossAmount);



		// -1 falls back to ship 0. Any other value is taken as it is, and initShip maps values
		// outside 0 to 5 to ship 0.
		savedSelectShip 			= ObscuredPrefs.GetInt(Header.SELECTED_SHIP);
		if( savedSelectShip != -1)
		{
			selectedShip = savedSelectShip;
			choosedShip = savedSelectShip;
		}
		else
		{
			selectedShip = choosedShip = 0;
		}

		normalModeHighScore 	= ObscuredPrefs.GetInt(Header.NORMAL_MODE_HIGH_SCORE);
		hardModeHighScore 		= ObscuredPrefs.GetInt(Header.HARD_MODE_HIGH_SCORE);
		bossModeHighScore 		= ObscuredPrefs.GetInt(Header.BOSS_MODE_HIGH_SCORE);
		
		if( DEBUG_ENABLE)
			Util.Msg("goldAmount " +	goldAmount);
		if( DEBUG_ENABLE)
			Util.Msg("enerstoneAmount  "  +	enerstoneAmount);
		if( DEBUG_ENABLE)
			Util.Msg("normalModeHighScore " +	normalModeHighScore);
		if( DEBUG_ENABLE)
			Util.Msg("hardModeHighScore" +	hardModeHighScore);
		if( DEBUG_ENABLE)
			Util.Msg("bossModeHighScore" +	bossModeHighScore);
	}

	// 홈 화면 초기화
	private void setHomeMenuInfo()
	{
		// A lock icon shows for every ship whose flag is not 1, so shipLockObj needs as many
		// entries as shipPurchased.
		for( int i = 0; i < shipPurchased.Length; ++i)
		{
			if( shipPurchased[i] == 1 )
			{
				shipLockObj[i].SetActive(false);
			}
			else
			{
				shipLockObj[i].SetActive(true);
			}
		}
	}

	//-------------------------------------------
	// SetActive
	//-------------------------------------------
	private void setUIStatus(GameObject target, bool status)
	{
		NGUITools.SetActive(target, status);
	}

	//-------------------------------------------
	// 배경음 볼륨 조절
	//-------------------------------------------
	public void changeBGMVolume(GameObject volumeSlider)
	{
		// Each slider move is applied to the bus and saved at once, so init restores the value on
		// the next launch.
		float val =  volumeSlider.GetComponent<UISlider>().value;
		MasterAudio.SetBusVolumeByName("BGM", val);

		ObscuredPrefs.SetFloat(Header.BGM_VOLUME, val);
		ObscuredPrefs.Save();
	}

	//-------------------------------------------
	// FX 볼륨 조절
	//-------------------------------------------
	public void changeFXVolume(GameObject volumeSlider)
	{
		// One slider sets the FX, EXPLOSION and BeamFx buses together.
		float val =  volumeSlider.GetComponent<UISlider>().value;
		MasterAudio.SetBusVolumeByName("FX", val);
		MasterAudio.SetBusVolumeByName("EXPLOSION", val);
		MasterAudio.SetBusVolumeByName("BeamFx", val);

		// Saved under Header.FX_VOLUME, the key init reads.
		ObscuredPrefs.SetFloat(Header.FX_VOLUME, val);
		ObscuredPrefs.Save();
	}

	//-------------------------------------------
	// 게임 종료
	//-------------------------------------------
	public void quitGame()
	{
		// Flushes any pending prefs before the application exits.
		ObscuredPrefs.Save();
		Application.Quit();
	}
	
	private void initShip()
	{
		// Maps 0 to 5 to themselves and any other saved value to 0, so the shipCheckBox index
		// below stays in range.
		switch(selectedShip)
		{
		case 0:
			choosedShip = 0;
			break;
		case 1:
			choosedShip = 1;
			break;
		case 2:
			choosedShip = 2;
			break;
		case 3:
			choosedShip = 3;
			break;
		case 4:
			choosedShip = 4;
			break;
		case 5:
			choosedShip = 5;
			break;
		default:
			choosedShip = 0;
			break;
		}
			


	
		shipCheckBox[ choosedShip ].GetComponent<UIToggle>().Set(true, true);
		
		// This holds for any saved value from 0 to 5. For a value outside that range choosedShip
		// becomes 0 while selectedShip keeps the odd value, and the buttons are left as they were.
		if( selectedShip == choosedShip )
		{
			NGUITools.SetActive(shipUnlockButton, false);
			NGUITools.SetActive(shipEquipButton, false);
			NGUITools.SetActive(equippedLabel, true);
			
			equippedLabel.transform.GetComponent<UIScaleAnimation>().setEnable();
		}

		// The level labels follow selectedShip, the equipped ship, not the ship being previewed.
		updatePlayerShipLevel();

	}

	private void disableShip(int selectedShipNum)
	{
		// Shots are stopped before the ship is turned off so the demo ship does not keep firing.
		demoPlayerShipObj[selectedShipNum].GetComponent<PlayerUbhShotController>().StopShot();
		demoPlayerShipObj[selectedShipNum].SetActive(false);
	}

	public void changeShip(GameObject shipBtn)
	{
		// Maps the button name to a ship index. An unknown name leaves choosedShip at its previous
		// value.
		switch( shipBtn.name )
		{
		case "Ship_1" :
			choosedShip = 0;
			break;
		case "Ship_2" :
			choosedShip = 1;
			break;
		case "Ship_3" :
			choosedShip = 2;
			break;
		case "Ship_4" :
			choosedShip = 3;
			break;
		case "Ship_5" :
			choosedShip = 4;
			break;
		case "Ship_6" :
			choosedShip = 5;
			break;
		}
		
		shipCheckBox[ choosedShip ].GetComponent<UIToggle>().Set(true, true);
		
		// If the previewed ship is the equipped one, only the equipped label shows. Otherwise
		// checkShipPurchased picks the unlock or equip button. Both paths update the demo ship.
		if( selectedShip == choosedShip )
		{
			NGUITools.SetActive(shipUnlockButton, false);
			NGUITools.SetActive(shipEquipButton, false);
			NGUITools.SetActive(equippedLabel, true);
			
			equippedLabel.transform.GetComponent<UIScaleAnimation>().setEnable();

			//-------------------------------------------
			// 보여지는 함선 변경
			//-------------------------------------------
			setSelectedShip(choosedShip);
		}
		else
		{
			checkShipPurchased(choosedShip);
		}
	}

	private void checkShipPurchased(int shipNum)
	{
		if( shipPurchased[ shipNum ] != 1 )
		{
			// The price label shows shipPrice for the previewed ship; a price of 0 shows "0".
			shipPriceLabel.GetComponent<UILabel>().text = "" + shipPrice[shipNum];
			
			NGUITools.SetActive(shipUnlockButton, true);
			NGUITools.SetActive(shipEquipButton, false);
			NGUITools.SetActive(equippedLabel, false);
		}
		else
		{
			NGUITools.SetActive(shipUnlockButton, false);
			NGUITools.SetActive(shipEquipButton, true);
			NGUITools.SetActive(equippedLabel, false);
		}
		
		//-------------------------------------------
		// 보여지는 함선 변경
		//-------------------------------------------
		setSelectedShip(shipNum);
	}
	
	public void saveSelectedShip()
	{
		// Saves the previewed ship as the equipped one. From then on selectedShip chooses which
		// level key the level-up code reads and writes.
		ObscuredPrefs.SetInt(Header.SELECTED_SHIP, choosedShip);
		ObscuredPrefs.Save();
		
		selectedShip = choosedShip;
		
		NGUITools.SetActive(shipEquipButton, false);
		NGUITools.SetActive(equippedLabel, true);
		equippedLabel.transform.GetComponent<UIScaleAnimation>().setEnable();
		
		// 선택된 함선의 레벨 표시
		updatePlayerShipLevel();
	}

	private void setSelectedShip(int choosedShip)
	{
		showCurrentShip(choosedShip);
		
		// The enemy dummy appears only for ship indexes 3 to 5.
		if( choosedShip > 2 )
		{
			demoEnemyDummyObj.SetActive(true);
		}
		else
		{
			demoEnemyDummyObj.SetActive(false);
		}
	}

	private void showCurrentShip( int choosedShip )
	{
		// The parameter hides the choosedShip field. Exactly the given index is turned on and
		// firing, every other ship is stopped and turned off, and an index outside the array
		// leaves every ship hidden.
		for( int i = 0; i < demoPlayerShipObj.Length; ++i)
		{
			if( i == choosedShip )
			{
				demoPlayerShipObj[choosedShip].SetActive(true);
				demoPlayerShipObj[choosedShip].GetComponent<PlayerUbhShotController>().StartShot();
			}
			else
			{
				demoPlayerShipObj[i].GetComponent<PlayerUbhShotController>().StopShot();
				demoPlayerShipObj[i].SetActive(false);
			}

		}
	}

	public void openShipPurchasePopup()
	{
		// The popup needs a child named "shipPrice"; it shows the price of the ship being
		// previewed.
		GameObject obj  = Util.getChildGameObjectWithName(shipPurchasePopup.transform, "shipPrice");
		obj.GetComponent<UILabel>().text = "" + shipPrice[ choosedShip ];

		NGUITools.SetActive(shipPurchasePopup, true);

		shipPurchasePopup.transform.GetComponent<UIScaleAnimation>().setEnable();
	}

	// 골드 구매 팝업
	public void openGoldPurchasePopup()
	{
		NGUITools.SetActive(goldPurchasePopup, true);
		goldPurchasePopup.transform.GetComponent<UIScaleAnimation>().setEnable();
	}

	// 에너스톤 구매 팝업
	public void openEnerstonePurchasePopup()
	{
		NGUITools.SetActive(enerstonePurchasePopup, true);
		enerstonePurchasePopup.transform.GetComponent<UIScaleAnimation>().setEnable();
	}

	public void purchaseShip()
	{
		int price = shipPrice[ choosedShip ];
		
		// The balance is read from prefs rather than the field before the check. For example, with
		// 250 stored and a price of 100, 150 is saved.
		enerstoneAmount = ObscuredPrefs.GetInt(Header.ENERSTONE_AMOUNT);
		
		if( enerstoneAmount >= price)
		{
			enerstoneAmount = enerstoneAmount - price;
			
			ObscuredPrefs.SetInt(Header.ENERSTONE_AMOUNT, enerstoneAmount);
			
			shipPurchased[choosedShip] = 1;
			ObscuredPrefs.SetInt(shipPurchasedKey[choosedShip], 1);
			ObscuredPrefs.Save();
			
			// The label is refreshed from the saved value, with zero written as "0" because the
			// "#,###" format prints nothing for it.
			int tmpEnerstoneAmount = ObscuredPrefs.GetInt(Header.ENERSTONE_AMOUNT);
			
			if( tmpEnerstoneAmount == 0)
				enerstoneAmountLbl.GetComponent<UILabel>().text = "0";
			else
				enerstoneAmountLbl.GetComponent<UILabel>().text = String.Format("{0:#,###}", tmpEnerstoneAmount);
			
			
			shipLockObj[choosedShip].SetActive(false);
			shipCheckBox[choosedShip].GetComponent<UIToggle>().Set(true, true);		
			
			NGUITools.SetActive(shipUnlockButton, false);
			NGUITools.SetActive(shipEquipButton, true);
			NGUITools.SetActive(equippedLabel, false);
			
			// Refreshes every lock icon from shipPurchased, which has just been set for the bought
			// ship.
			setHomeMenuInfo();
		}
		else
		{
			// The message goes into the first child of the popup, which must carry a UILabel.
			UILabel askMsg = insufficientFundPopup.transform.GetChild(0).GetComponent<UILabel>();
			askMsg.text = "Insufficient enerstone.\r\nWould purchase enerstone?";
			NGUITools.SetActive(insufficientFundPopup, true);
			
			insufficientFundPopup.transform.GetComponent<UIScaleAnimation>().setEnable();
		}
		
		// The purchase popup closes whether or not the purchase went through.
		shipPurchasePopup.transform.GetComponent<UIScaleAnimation>().setDisable();
	}

	public void levelUpPlayerShip()
	{
		// Works out the cost of the next level. For example, a stored level of 3 gives nextLevel 4
		// and a cost of getPlayerShipLevelUpGold(4).
		int nextLevel	= ObscuredPrefs.GetInt(Header.PLAYER_SHIP_LEVEL_KEY + selectedShip) + 1;
		int shipLevelUpCost	= Header.getPlayerShipLevelUpGold(nextLevel);

		// Gold is read from prefs, not from the goldAmount field, before the cost is compared.
		int tmpGoldAmount = ObscuredPrefs.GetInt(Header.GOLD_AMOUNT);

		if( tmpGoldAmount >= shipLevelUpCost)
		{
			ObscuredPrefs.SetInt(Header.PLAYER_SHIP_LEVEL_KEY + selectedShip, nextLevel );
			ObscuredPrefs.SetInt(Header.GOLD_AMOUNT, tmpGoldAmount - shipLevelUpCost);
			ObscuredPrefs.Save();

			// The damage bonus shown is nextLevel times PLAYER_SHIP_UPGRADE_DAMAGE, the level just
			// bought.
			playerShipDamageLbl.GetComponent<UILabel>().text		= "DAMAGE\r\n+"+ nextLevel*Header.PLAYER_SHIP_UPGRADE_DAMAGE +"%";
			playerShipLevelLbl.GetComponent<UILabel>().text		= "LEVEL\r\n"+ String.Format("{0:#,###}", nextLevel);

			nextLevel	= ObscuredPrefs.GetInt(Header.PLAYER_SHIP_LEVEL_KEY + selectedShip) + 1;	// +1 is use to show next price.
			shipLevelUpCost	= Header.getPlayerShipLevelUpGold(nextLevel);
			playerShipLevelUpBtnLabel.GetComponent<UILabel>().text		= "LEVEL UP : "+ String.Format("{0:#,###}", shipLevelUpCost)+ "G";
			int remainingGold = ObscuredPrefs.GetInt(Header.GOLD_AMOUNT);
			
			// Zero is handled apart because the "#,###" format prints nothing for 0.
			if( remainingGold == 0)
				goldAmountLbl.GetComponent<UILabel>().text = "0";
			else
				goldAmountLbl.GetComponent<UILabel>().text =  String.Format("{0:#,###}", ObscuredPrefs.GetInt(Header.GOLD_AMOUNT));

		}
		else
		{
			// 자금 부족 팝업
			NGUITools.SetActive(goldPurchasePopup, true);
			// When there is not enough gold, nothing is spent and the gold purchase popup opens
			// instead.
			goldPurchasePopup.transform.GetComponent<UIScaleAnimation>().setEnable();
		}
	}

	//-------------------------------------------
		// 선택된 함선의 레벨 표시
		//-------------------------------------------
	public void updatePlayerShipLevel()
	{
		// Reads the stored level of the equipped ship; the button shows the cost of going to level
		// + 1.
		int level		= ObscuredPrefs.GetInt(Header.PLAYER_SHIP_LEVEL_KEY + selectedShip);
		int shipLevelUpCost	= Header.getPlayerShipLevelUpGold(level + 1);

		// Damage bonus is level times PLAYER_SHIP_UPGRADE_DAMAGE, e.g. level 4 with a value of 3
		// shows DMG+12%.
		playerShipDamageLbl.GetComponent<UILabel>().text		= "DMG+"+ level*Header.PLAYER_SHIP_UPGRADE_DAMAGE +"%";
		// A level of 0 shows as "LEVEL " with no digits, because the "#,###" format prints nothing
		// for zero.
		playerShipLevelLbl.GetComponent<UILabel>().text		= "LEVEL "+ String.Format("{0:#,###}", level);
		playerShipLevelUpBtnLabel.GetComponent<UILabel>().text		= "LEVELUP\r\n"+ String.Format("{0:#,###}", shipLevelUpCost)+ "G";
	}

	public void setZeroFund()
	{
		// Zeroes both currencies in the fields and in prefs. The only refresh called here is
		// setHomeMenuInfo, which redraws the ship locks.
		enerstoneAmount = 0;
		goldAmount = 0;
		
		ObscuredPrefs.SetInt(Header.ENERSTONE_AMOUNT, enerstoneAmount);
		ObscuredPrefs.SetInt(Header.GOLD_AMOUNT, goldAmount);
		ObscuredPrefs.Save();

		setHomeMenuInfo();
	}

	public void changeGameMode(GameObject gameMode)
	{
		// The mode follows the checkbox object's name. Any name other than the two shown is stored
		// as Normal.
		switch( gameMode.name )
		{
			case "CheckboxNormal" :
				ObscuredPrefs.SetInt(Header.GAME_MODE, (int)Header.GameMode.Normal);
				break;
			case "CheckboxBoss" :
				ObscuredPrefs.SetInt(Header.GAME_MODE, (int)Header.GameMode.Boss);
				break;
			default :
				ObscuredPrefs.SetInt(Header.GAME_MODE, (int)Header.GameMode.Normal);
				break;
		}

		gameMode.GetComponent<UIToggle>().value = true;
		
		Util.Msg("GAME MODE : " + ObscuredPrefs.GetInt(Header.GAME_MODE));
		
		ObscuredPrefs.Save();
	}

	public void startGame()
	{
		// Both modes load the STAGE_NORMAL scene; the chosen mode is left in the GAME_MODE pref.
		int gameMode = ObscuredPrefs.GetInt(Header.GAME_MODE);
		string sceneName = "STAGE_NORMAL";
		
		// Recovery times are seeded on the first game start so the timers have a base to count
		// from, and reset while full so that spending from full starts a fresh count.
		if( ObscuredPrefs.GetString(Header.ENERGY_RECOVER_TIME_SAVED_KEY) == String.Empty || energyAmount >= Header.ENERGY_RECOVERED_MAX)
				ObscuredPrefs.SetString(Header.ENERGY_RECOVER_TIME_SAVED_KEY, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));

		if( ObscuredPrefs.GetString(Header.ENERGY_BOSS_RECOVER_TIME_SAVED_KEY) == String.Empty || energyBossAmount >= Header.ENERGY_BOSS_RECOVERED_MAX)
				ObscuredPrefs.SetString(Header.ENERGY_BOSS_RECOVER_TIME_SAVED_KEY, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
		
		// Checks the energyAmount field, which loadAllPrefData and the recovery timers keep in
		// step with prefs.
		if( gameMode == (int)Header.GameMode.Normal )
		{
			// With no energy the popup opens and the method returns before spending anything or
			// loading the scene.
			if( energyAmount == 0)
			{
				NGUITools.SetActive(insufficientEnergyPopup, true);
				insufficientEnergyPopup.transform.GetComponent<UIScaleAnimation>().setEnable();

				return;
			}

			// Spends one unit of normal energy and updates the label as a plain number, without
			// grouping.
			energyAmount--;
			ObscuredPrefs.SetInt(Header.ENERGY_AMOUNT, energyAmount);
			energyAmountLbl.GetComponent<UILabel>().text = "" + energyAmount;
		}
		else if( gameMode == (int)Header.GameMode.Boss )
		{
			if( energyBossAmount == 0)
			{
				NGUITools.SetActive(insufficientEnergyBossPopup, true);
				insufficientEnergyBossPopup.transform.GetComponent<UIScaleAnimation>().setEnable();
				
				return;
			}

			// Boss mode spends from its own pool. A GAME_MODE that is neither Normal nor Boss
			// spends nothing and still loads the scene.
			energyBossAmount--;
			ObscuredPrefs.SetInt(Header.ENERGY_BOSS_AMOUNT, energyBossAmount);
			energyBossAmountLbl.GetComponent<UILabel>().text = "" + energyBossAmount;
		}

		// Saved before the scene load so the spent energy and the timestamps outlast the scene
		// change.
		ObscuredPrefs.Save();

        UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
	}

	public void setGameModeToButton()
	{
		// Any stored mode other than Normal is shown as Boss.
		int gameMode = ObscuredPrefs.GetInt(Header.GAME_MODE);
		
		if( gameMode == (int)Header.GameMode.Normal )
		{
			gameModeCheckBoxNormal.GetComponent<UIToggle>().value = true;
			gameModeCheckBoxBoss.GetComponent<UIToggle>().value = false;
		}
		else
		{
			gameModeCheckBoxNormal.GetComponent<UIToggle>().value = false;
			gameModeCheckBoxBoss.GetComponent<UIToggle>().value = true;
		}
	}

	public void changeMenu(GameObject btn)
	{
	  // Maps the tab button name to a panel. Unknown names go to the home panel.
	  switch( btn.name )
		{
			case "Btn_Home" :
				changeMenuPanel((int)Header.MenuPanel.MenuBase);
				break;
			case "Btn_Drone":
				changeMenuPanel((int)Header.MenuPanel.Drone);
				break;
			case "Btn_Shop" :
				changeMenuPanel((int)Header.MenuPanel.Shop);
				break;
			case "Btn_Config":
				changeMenuPanel((int)Header.MenuPanel.Config);
				break;
			default :
				changeMenuPanel((int)Header.MenuPanel.MenuBase);
				break;
		}
	}

	public void changeMenuPanel(int menuNum)
	{
		// Every panel switch calls endRandomDroneGet on the purchase controller and hides the
		// random-drone and quit panels.
		purchaseController.endRandomDroneGet();

		NGUITools.SetActive(getRandomDronePanel, false);
		NGUITools.SetActive(quitGamePanel, false);
		
		// The shop and config panels hide the demo scene: every ship is turned off, disableShip
		// stops the equipped ship's shots, and both drone slots are emptied.
		if( menuNum == (int)Header.MenuPanel.Shop  ||
			menuNum == (int)Header.MenuPanel.Config)
		{
			for( int i = 0; i < demoPlayerShipObj.Length; ++i)
			{
				demoPlayerShipObj[i].SetActive(false);
			}

			demoEnemyDummyObj.SetActive(false);

			disableShip(selectedShip);
			despawnDrone();
		}
		else if ( menuNum == (int)Header.MenuPanel.MenuBase  ||
				  menuNum == (int)Header.MenuPanel.Drone)
		{
			// The home and drone panels show the ship stored in SELECTED_SHIP rather than
			// choosedShip, so a preview that was not equipped is dropped.
			demoEnemyDummyObj.SetActive(true);
			showCurrentShip( ObscuredPrefs.GetInt(Header.SELECTED_SHIP) );

			initializeDroneOwnCount();	// Drone 도감을 나타내준다

		}

		// The panel index must equal the Header.MenuPanel value, and menuCheckBox must have an
		// entry at menuNum.
		for( int i = 0; i < menuUIPanel.Length; ++i)
		{
			if( menuNum == i )
			{
				NGUITools.SetActive(menuUIPanel[i], true);
				menuCheckBox[ menuNum ].GetComponent<UIToggle>().Set(true, true);
			}
			else
			{
				NGUITools.SetActive(menuUIPanel[i], false);
			}
		}

		// Closes the no-drones panel on every switch.
		NGUITools.SetActive(droneNotAvailablePanel, false);
	}

	// Drone 도감 초기화 ...
	private void initializeDroneOwnCount()
	{
		Util.Msg("============================initializeDroneOwnCount()============================ ");

		// Resets each drone type's usable count to its owned count. The saved slot drones below
		// then subtract one each, so the usable count ends as owned minus equipped; owning 3 of
		// the drone in slot 0 leaves 2 usable.
		for( int i = 0; i < Header.DRONE_TYPE_NUM; ++i )
		{
			ObscuredPrefs.SetInt(Header.DRONE_USABLE_KEY + String.Format("{0:D3}", Util.getDroneNumStrByI(i)),
				ObscuredPrefs.GetInt(Header.DRONE_OWN_NUM_KEY + String.Format("{0:D3}", Util.getDroneNumStrByI(i))));
		}

		ObscuredPrefs.Save();

		// droneListObjArr holds droneList's direct children. The loop below pairs child i with
		// Util.getDroneNumStrByI(i), so the children must be in that order.
		droneUsableCountLabelArray = droneList.GetComponentsInChildren<UILabel>();
		droneListObjArr = Util.getFirstDepthChildObj(droneList);

		for( int i = 0; i < droneListObjArr.Length; ++i)
		{
			GameObject labelOwnCount = Util.getChildGameObjectWithName(droneListObjArr[i].transform, "Label_OwnCount");
			int ownCount = ObscuredPrefs.GetInt(Header.DRONE_USABLE_KEY + String.Format("{0:D3}", Util.getDroneNumStrByI(i)));

			labelOwnCount.GetComponent<UILabel>().text = "OWN : " + ownCount;

			// The lock on a list entry is hidden only when at least one copy is usable; entries at
			// zero keep their lock as it is.
			if( ownCount > 0)
			{
				GameObject curLockObj = Util.getChildGameObjectWithName(droneListObjArr[i].transform, "Lock1");
				NGUITools.SetActive( curLockObj, false);
			}
		}

		// Both demo slots are emptied first, so the spawns below start from empty slots.
		resetDroneDemoObj(0);
		resetDroneDemoObj(1);

		int savedDrone_1	= ObscuredPrefs.GetInt(Header.DRONE_SET_KEY + 0);
		int savedDrone_2	= ObscuredPrefs.GetInt(Header.DRONE_SET_KEY + 1);
		// Matches slot 0, because slot 0 is left selected at the end.
		savedDroneNumber	= ObscuredPrefs.GetInt(Header.DRONE_SET_KEY + 0);

		// selectedDroneSlot is set before spawnDrone and setDroneEquipped because both act on the
		// current slot. If both slots hold the same drone, its usable count drops by two.
		if( savedDrone_1 != -1)
		{
			selectedDroneSlot = 0;
			spawnDrone(savedDrone_1);

			// Drone Drone 하나 차감, Label_OwnCount Text 수정
			int tmpDroneCount = ObscuredPrefs.GetInt(Header.DRONE_USABLE_KEY + String.Format("{0:D3}", savedDrone_1));
			// Takes one copy away for the equipped drone and shows the new count on that drone's
			// list entry.
			ObscuredPrefs.SetInt(Header.DRONE_USABLE_KEY + String.Format("{0:D3}", savedDrone_1), tmpDroneCount-1);
			ObscuredPrefs.Save();

			GameObject labelOwnCount1 = Util.getChildGameObjectWithName(droneListObjArr[ Util.getDroneArrayNumByDroneNum(savedDrone_1)].transform, "Label_OwnCount");
			labelOwnCount1.GetComponent<UILabel>().text = "OWN : " + ObscuredPrefs.GetInt(Header.DRONE_USABLE_KEY + String.Format("{0:D3}", savedDrone_1));

			setDroneEquipped();
		}

		if( savedDrone_2 != -1)
		{
			selectedDroneSlot = 1;
			spawnDrone(savedDrone_2);

			// Drone Drone 하나 차감, Label_OwnCount Text 수정
			int tmpDroneCount = ObscuredPrefs.GetInt(Header.DRONE_USABLE_KEY + String.Format("{0:D3}", savedDrone_2));
			ObscuredPrefs.SetInt(Header.DRONE_USABLE_KEY + String.Format("{0:D3}", savedDrone_2), tmpDroneCount-1);
			ObscuredPrefs.Save();

			GameObject labelOwnCount1 = Util.getChildGameObjectWithName(droneListObjArr[ Util.getDroneArrayNumByDroneNum(savedDrone_2)].transform, "Label_OwnCount");
			labelOwnCount1.GetComponent<UILabel>().text = "OWN : " + ObscuredPrefs.GetInt(Header.DRONE_USABLE_KEY + String.Format("{0:D3}", savedDrone_2));

			setDroneEquipped();
		}

		// Leaves slot 0 selected whatever was restored, to match savedDroneNumber above.
		selectedDroneSlotObj = DroneSlotObj1;
		selectedDroneSlot = 0;
	}

	public void selectDroneSlot(GameObject btn, UILabel label, GameObject checkbox)
	{
		// An unknown button name still becomes selectedDroneSlotObj but leaves the slot index and
		// savedDroneNumber unchanged.
		selectedDroneSlotObj = btn;

		switch( btn.name )
		{
			case "Drone_Slot_0" :
				selectedDroneSlot = 0;
				checkbox.GetComponent<UIToggle>().Set(true, true);		
				// Records which drone is stored in the chosen slot, so equipping over it can
				// refresh that drone's count label.
				savedDroneNumber	= ObscuredPrefs.GetInt(Header.DRONE_SET_KEY + 0);
				break;
			case "Drone_Slot_1" :
				selectedDroneSlot = 1;
				checkbox.GetComponent<UIToggle>().Set(true, true);		
				savedDroneNumber	= ObscuredPrefs.GetInt(Header.DRONE_SET_KEY + 1);
				break;
		}
	}

	public void changeDrone(GameObject btn)
	{
		Util.Msg("======================== changeDrone() =======================");

		//-------------------------------------------
		// 선택된 Drone 체크
		//-------------------------------------------
		setCheckBox(btn);
		
		selectedDroneBtn = btn;

		//-------------------------------------------
		// 선택된 Drone 표시 보여주기
		//-------------------------------------------
		string selDroneNumberStr = btn.name.Substring(6, 3);
		// The drone number is the three characters from index 6 of the button name; for example
		// "012" there gives 12. Int32.Parse throws if those characters are not digits.
		int selDroneInt = Int32.Parse(selDroneNumberStr);

		// Compares the clicked drone with the drone stored for the current slot to choose between
		// the selected label and the equip button.
		int equippedDroneNum	= ObscuredPrefs.GetInt(Header.DRONE_SET_KEY + selectedDroneSlot);

		if( equippedDroneNum == selDroneInt)
		{
			setDroneEquipped();
		}
		else
		{
			setDroneEquippable();
		}

		// The preview replaces whatever drone was shown in the current slot; nothing is saved
		// until equipSeletedDrone runs.
		selectedDroneNum	= selDroneInt;
		spawnDrone(selDroneInt);
	}

	//-------------------------------------------
	// Drone 표시
	//-------------------------------------------
	private void spawnDrone(int curDroneNum)
	{
		Util.Msg("======================== spawnDrone() =======================");
		Util.Msg("--- spawnDrone num : " + curDroneNum);

		// The slot's previous drone goes back to the pool first, so one slot never holds two
		// spawned drones.
		if( droneTransform[ selectedDroneSlot ] != null)
			PoolManager.Pools[Header.POOL_DRONE].Despawn(droneTransform[ selectedDroneSlot ]);
		
		// The prefab name is DRONE_NAME_PREFIX plus the number padded to three digits; drone 12
		// spawns DRONE_NAME_PREFIX + "012".
		droneTransform[ selectedDroneSlot ] = PoolManager.Pools[Header.POOL_DRONE].Spawn(	Header.DRONE_NAME_PREFIX + String.Format("{0:D3}", curDroneNum), transform.position, transform.rotation);
		
		// It spawns at this object's position and is then moved to the fixed menu spot for its
		// slot.
		if( selectedDroneSlot == 0 )
			droneTransform[ selectedDroneSlot ].position	= Header.DRONE_MENU_POSITION_0;
		else if( selectedDroneSlot == 1 )
			droneTransform[ selectedDroneSlot ].position	= Header.DRONE_MENU_POSITION_1;

			
		// The spawned drone needs a PlayerUbhShotController so it fires in the menu demo.
		droneTransform[ selectedDroneSlot ].gameObject.GetComponent<PlayerUbhShotController>().StartShot();

	}

	//-------------------------------------------
	// Drone 숨기
	//-------------------------------------------
	private void despawnDrone()
	{
		// despawnDrone and resetDroneDemoObj clear the slot, so a later spawnDrone does not pass a
		// returned transform to Despawn again.
		if( droneTransform[ 0 ] != null)
			PoolManager.Pools[Header.POOL_DRONE].Despawn(droneTransform[ 0 ]);
		droneTransform[ 0 ] = null;

		if( droneTransform[ 1 ] != null)
			PoolManager.Pools[Header.POOL_DRONE].Despawn(droneTransform[ 1 ]);
		droneTransform[ 1 ] = null;
	}

	// 드론장착
	private void setDroneEquipped()
	{
		// Picks the slot object for the current slot, then hides its equip button and shows its
		// selected label.
		if( selectedDroneSlot == 0 )
			selectedDroneSlotObj = DroneSlotObj1;
		else
			selectedDroneSlotObj = DroneSlotObj2;


		GameObject eqDroneBtn	= Util.getChildGameObjectWithName(selectedDroneSlotObj.transform, "Button_Equip_Drone", true);
		GameObject labelObj		= Util.getChildGameObjectWithName(selectedDroneSlotObj.transform, "Label_Drone_Selected", true);

		NGUITools.SetActive(eqDroneBtn, false);
		NGUITools.SetActive(labelObj, true);
	}

	// 드론 장착 가능
	private void setDroneEquippable()
	{
		// The reverse of setDroneEquipped for the current slot: the equip button shows and the
		// selected label hides.
		if( selectedDroneSlot == 0 )
			selectedDroneSlotObj = DroneSlotObj1;
		else
			selectedDroneSlotObj = DroneSlotObj2;

		GameObject eqDroneBtn	= Util.getChildGameObjectWithName(selectedDroneSlotObj.transform, "Button_Equip_Drone", true);
		GameObject labelObj		= Util.getChildGameObjectWithName(selectedDroneSlotObj.transform, "Label_Drone_Selected", true);
		NGUITools.SetActive(eqDroneBtn, true);
		NGUITools.SetActive(labelObj, false);
	}

	// Drone 장착
	//	1) 선택된 Drone을 장착한다.
	//	2) 장착하던 Drone Drone 수량을 1 추가하여 장착이 가능하게 한다.
	//	3) 새로 선택된 Drone Drone 수량을 1 차감한다.
	public void equipSeletedDrone()
	{
		Util.MsgT(" equipSeletedDrone() : " + selectedDroneNum + "/" + String.Format("{0:D3}", selectedDroneNum));
		// The usable count, not the owned count, decides whether another copy can be equipped.
		int selDroneOwnCount = ObscuredPrefs.GetInt(Header.DRONE_USABLE_KEY + String.Format("{0:D3}", selectedDroneNum));
		Util.Msg("--- eqeuipDrone : slotNum " + Header.DRONE_SET_KEY + selectedDroneSlot + "/ leftCount :" + selDroneOwnCount);

		// With no usable copies the panel opens and nothing is stored or changed.
		if( selDroneOwnCount <= 0)
		{
			showInsufficientDroneCount();
			return;
		}

		int droneSlotEquipped = ObscuredPrefs.GetInt(Header.DRONE_SET_KEY + selectedDroneSlot);
		
		// Only a stored value above 10 counts as a drone whose copy is returned, so the -1 of an
		// empty slot gets nothing back.
		if( droneSlotEquipped > 10)
		{
			// 장착 전 Drone 티켓 수량 추가
			ObscuredPrefs.SetInt(Header.DRONE_USABLE_KEY + String.Format("{0:D3}", droneSlotEquipped), 
				ObscuredPrefs.GetInt(Header.DRONE_USABLE_KEY + String.Format("{0:D3}", droneSlotEquipped)) + 1);
			ObscuredPrefs.Save();
			
			// The count label refreshed here belongs to savedDroneNumber, which should name the
			// drone being replaced in this slot.
			GameObject labelOwnCount = Util.getChildGameObjectWithName(droneListObjArr[ Util.getDroneArrayNumByDroneNum(savedDroneNumber)].transform, "Label_OwnCount");
			labelOwnCount.GetComponent<UILabel>().text = "OWN : " + ObscuredPrefs.GetInt(Header.DRONE_USABLE_KEY + String.Format("{0:D3}", savedDroneNumber));
		}

		// 새로운 선택 Drone 장착
		ObscuredPrefs.SetInt(Header.DRONE_SET_KEY + selectedDroneSlot, selectedDroneNum);
		
		// Drone 티켓 하나 차감
		ObscuredPrefs.SetInt(Header.DRONE_USABLE_KEY + String.Format("{0:D3}", selectedDroneNum), selDroneOwnCount - 1);
		ObscuredPrefs.Save();
		
		GameObject labelOwnCount2 = Util.getChildGameObjectWithName(selectedDroneBtn.transform, "Label_OwnCount");
		// Updates the count on the clicked drone's button from the value just saved.
		labelOwnCount2.GetComponent<UILabel>().text = "OWN : " +(selDroneOwnCount - 1);

		switch( selectedDroneSlot )
		{
			case 0 :
				ObscuredPrefs.SetInt(Header.DRONE_SET_KEY + 0, selectedDroneNum);
				ObscuredPrefs.Save();
				break;
			case 1 :
				ObscuredPrefs.SetInt(Header.DRONE_SET_KEY + 1, selectedDroneNum);
				ObscuredPrefs.Save();
				break;
		}

		ObscuredPrefs.Save();

		// Keeps savedDroneNumber on the slot's new drone for the next equip in the same slot.
		savedDroneNumber = selectedDroneNum;

		setDroneEquipped();
	}

	// 보유 Drone 수량 부족
	private void showInsufficientDroneCount()
	{
		Util.Msg("--- showInsufficientDroneCount");
		NGUITools.SetActive(droneNotAvailablePanel, true);
	}

	// Drone 수량 부족 패널 숨기기
	public void hideInsufficientDroneCount()
	{
		NGUITools.SetActive(droneNotAvailablePanel, false);
	}
	
	private void resetDroneDemoObj(int selectedDroneSlot)
	{
		// The parameter hides the field of the same name; only the given slot is returned to the
		// pool and cleared.
		if( droneTransform[ selectedDroneSlot ] != null)
			PoolManager.Pools[Header.POOL_DRONE].Despawn( droneTransform[ selectedDroneSlot ]);
		droneTransform[ selectedDroneSlot ] = null;
	}

	private void setCheckBox(GameObject btnObject)
	{
		// Checks the button's child named "Checkbox".
		GameObject checkBox = Util.getChildGameObjectWithName(btnObject.transform, "Checkbox");
		checkBox.GetComponent<UIToggle>().Set(true, true);	
	}
	
	private void setLabelBox(GameObject btnObject, int num)
	{
		// Writes just the number, without the "OWN : " prefix that the other count labels use.
		GameObject lblObj = Util.getChildGameObjectWithName(btnObject.transform, "Label_OwnCount");
		lblObj.GetComponent<UILabel>().text = "" + num;
	}

	private void startEnergyRecoveryTimer()
	{
		DateTime currentDate	= DateTime.Now;
		DateTime lastDate;
		string lastTime		= ObscuredPrefs.GetString(Header.ENERGY_RECOVER_TIME_SAVED_KEY);

		Util.Msg("===>>> lastTime : " + lastTime);

		// A missing or empty timestamp becomes now, so no time has passed and nothing is credited.
		if(lastTime == String.Empty || lastTime == null)
			lastDate		= DateTime.Now;
		else
			lastDate		= Convert.ToDateTime(lastTime);

		DateTime endDate		= DateTime.Now;
		
		Util.Msg("== StartDate :"+ lastDate.ToString("yyyy/MM/dd HH:mm:ss"));
		Util.Msg("== EndDate   :"+	endDate.ToString("yyyy/MM/dd HH:mm:ss"));

		// Returns the seconds already spent in the current recovery period, or -1 when energy is
		// full or has just been filled.
		int leftSeconds = setEnergyRecoveryCountBetweenTwoTimes(lastDate, endDate);
		Util.Msg("== leftSeconds : " + leftSeconds);

		StartCoroutine(energyRecoveryTimerCoroutine(leftSeconds)); 
	}

	private int setEnergyRecoveryCountBetweenTwoTimes(DateTime StartTime, DateTime endTime)
	{
		int energyLeft	= ObscuredPrefs.GetInt(Header.ENERGY_AMOUNT);
		// When energy is already at the maximum, nothing is credited and no timestamp is written.
		if( energyLeft >= Header.ENERGY_RECOVERED_MAX)
		{
			return -1;
		}

		TimeSpan span			= endTime-StartTime;
		int days				= span.Days;
		int hours				= span.Hours;
		int minutes				= span.Minutes;
		int seconds				= span.Seconds;
		int totalSeconds		= 0;
		int leftSeconds			= 0;
		
		// A gap of a day or more, or of an hour or more, fills energy to the maximum and resets
		// the timestamp to now.
		if( days > 0 )
		{
			ObscuredPrefs.SetString(Header.ENERGY_RECOVER_TIME_SAVED_KEY, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
			ObscuredPrefs.SetInt(Header.ENERGY_AMOUNT, Header.ENERGY_RECOVERED_MAX);
			ObscuredPrefs.Save();

			energyAmount = ObscuredPrefs.GetInt(Header.ENERGY_AMOUNT);
			energyAmountLbl.GetComponent<UILabel>().text = "" + energyAmount;
			
			return -1;
		}
		
		if( hours > 0 )
		{
			ObscuredPrefs.SetString(Header.ENERGY_RECOVER_TIME_SAVED_KEY, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
			ObscuredPrefs.SetInt(Header.ENERGY_AMOUNT, Header.ENERGY_RECOVERED_MAX);
			ObscuredPrefs.Save();

			energyAmount = ObscuredPrefs.GetInt(Header.ENERGY_AMOUNT);
			energyAmountLbl.GetComponent<UILabel>().text = "" + energyAmount;
			
			return -1;
		}
		
		// Only the minutes and seconds parts are left to count here, since any larger part has
		// returned above.
		if( minutes > 0 )
		{
			totalSeconds += minutes*60;
		}
		
		totalSeconds	+= seconds;
		// The remainder is how far into the next period the timer already is.
		leftSeconds		= totalSeconds % Header.ENERGY_RECOVER_TIME_PERIOD;			// 남은 시간
		
		// For example, 25 minutes is 1500 seconds; with a 600-second period that recovers two
		// energy and leaves 300 seconds toward the next.
		int energyRecoveryCount = totalSeconds/Header.ENERGY_RECOVER_TIME_PERIOD;		// 회복한 에너지량
		
		Util.Msg("== totalSeconds : " + totalSeconds + " / leftSeconds : " + leftSeconds + " / recoveryEnergyCount : " + energyRecoveryCount);

		// The threshold is the literal 5, and the fill goes to ENERGY_RECOVERED_MAX. For example,
		// 3 left plus 2 recovered reaches 5, so energy fills and the timestamp becomes now.
		if( ( energyRecoveryCount >= 5 ) ||
			((energyRecoveryCount + energyLeft) >= 5))			// 5분이 경과했는데 에너지가 비어있다면
		{
			ObscuredPrefs.SetString(Header.ENERGY_RECOVER_TIME_SAVED_KEY, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
			ObscuredPrefs.SetInt(Header.ENERGY_AMOUNT, Header.ENERGY_RECOVERED_MAX);
			ObscuredPrefs.Save();

			energyAmount = ObscuredPrefs.GetInt(Header.ENERGY_AMOUNT);
			energyAmountLbl.GetComponent<UILabel>().text = "" + energyAmount;
			
			return -1;
		}
		
		// The saved time moves on by the recovered periods only, so the remainder carries over and
		// the next start does not count the same seconds again.
		ObscuredPrefs.SetString(Header.ENERGY_RECOVER_TIME_SAVED_KEY, StartTime.AddSeconds(energyRecoveryCount * Header.ENERGY_RECOVER_TIME_PERIOD).ToString("yyyy/MM/dd HH:mm:ss"));
		// Below the threshold, the recovered count is added to what was left and the label is
		// refreshed.
		ObscuredPrefs.SetInt(Header.ENERGY_AMOUNT, energyRecoveryCount + energyLeft);
		ObscuredPrefs.Save();
		
		energyAmount = ObscuredPrefs.GetInt(Header.ENERGY_AMOUNT);
		energyAmountLbl.GetComponent<UILabel>().text = "" + energyAmount;

		return leftSeconds;
	}

	/// <summary>
	/// Counts down the rest of the current period. With a 600-second period and leftSeconds of 300
	/// the display starts at 300; with -1 it waits one frame and starts from the full period.
	/// </summary>
	IEnumerator energyRecoveryTimerCoroutine(int leftSeconds)
	{
		int energyLeft	= 0;
		int timerCount	= Header.ENERGY_RECOVER_TIME_PERIOD;
		string timeClockStr = null;
		
		if( leftSeconds == -1)
			yield return null;
		else
			timerCount = timerCount - leftSeconds;
		
		yield return new WaitForSeconds(1);

		while (true)
		{
			// Energy is read from prefs on each tick. The loop ends, showing 00:00, once energy
			// reaches the maximum, and it does not restart in this scene.
			energyLeft	= ObscuredPrefs.GetInt(Header.ENERGY_AMOUNT);
			if( energyLeft >= Header.ENERGY_RECOVERED_MAX)
			{
				timeClockStr				= makeTimeFormat(0);
				energyTimerLabel.GetComponent<UILabel>().text = "00:00";
				break;
			}
			timeClockStr				= makeTimeFormat(timerCount);
			energyTimerLabel.GetComponent<UILabel>().text = timeClockStr;
			// When the count reaches 0, one unit is added, the timestamp moves to now and the
			// count resets; the decrement below makes the next shown value period - 1.
			if( timerCount == 0 )
			{
				ObscuredPrefs.SetString(Header.ENERGY_RECOVER_TIME_SAVED_KEY, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
				ObscuredPrefs.SetInt(Header.ENERGY_AMOUNT, energyLeft + 1);
				ObscuredPrefs.Save();
				
				energyAmount = ObscuredPrefs.GetInt(Header.ENERGY_AMOUNT);
				energyAmountLbl.GetComponent<UILabel>().text = "" + energyAmount;

				timerCount = Header.ENERGY_RECOVER_TIME_PERIOD;
			}
			timerCount--;
			yield return new WaitForSeconds(1);
		}
	}

	/// <summary>
	/// The same startup path as the normal timer, using the boss energy keys, periods and labels.
	/// </summary>
	private void startEnergyRecoveryTimer_Boss()
	{
		DateTime currentDate	= DateTime.Now;
		DateTime lastDate;
		string lastTime			= ObscuredPrefs.GetString(Header.ENERGY_BOSS_RECOVER_TIME_SAVED_KEY);
		
		if(lastTime == String.Empty || lastTime == null)
			lastDate			= DateTime.Now;
		else
			lastDate			= Convert.ToDateTime(lastTime);
		
		DateTime endDate		= DateTime.Now;

		int leftSeconds = setEnergyRecoveryCountBetweenTwoTimes_Boss(lastDate, endDate);
		
		StartCoroutine(energyRecoveryTimerCoroutine_Boss(leftSeconds)); 
	}

	private int setEnergyRecoveryCountBetweenTwoTimes_Boss(DateTime StartTime, DateTime endTime)
	{
		int energyLeft			= ObscuredPrefs.GetInt(Header.ENERGY_BOSS_AMOUNT);
		if( energyLeft >= Header.ENERGY_BOSS_RECOVERED_MAX)
		{
			return -1;
		}
		
		TimeSpan span			= endTime-StartTime;
		int days				= span.Days;
		int hours				= span.Hours;
		int minutes				= span.Minutes;
		int seconds				= span.Seconds;
		// Unlike the normal count, whole hours are included, because boss energy only fills
		// outright on a day or more or an Hours part above three.
		int totalSeconds		= hours*3600;
		int leftSeconds			= 0;
		
		if( days > 0 )
		{
			ObscuredPrefs.SetString(Header.ENERGY_BOSS_RECOVER_TIME_SAVED_KEY, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
			ObscuredPrefs.SetInt(Header.ENERGY_BOSS_AMOUNT, Header.ENERGY_BOSS_RECOVERED_MAX);
			ObscuredPrefs.Save();
			
			energyBossAmount = ObscuredPrefs.GetInt(Header.ENERGY_BOSS_AMOUNT);
			energyBossAmountLbl.GetComponent<UILabel>().text = "" + energyBossAmount;
			return -1;
		}
		
		// Boss energy is filled at once when the Hours part exceeds three; shorter gaps count their
		// whole hours with the minutes and seconds, so a gap of 2h10m counts as 130 minutes.
		if( hours > 3 )
		{
			ObscuredPrefs.SetString(Header.ENERGY_BOSS_RECOVER_TIME_SAVED_KEY, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
			ObscuredPrefs.SetInt(Header.ENERGY_BOSS_AMOUNT, Header.ENERGY_BOSS_RECOVERED_MAX);
			ObscuredPrefs.Save();
			
			energyBossAmount = ObscuredPrefs.GetInt(Header.ENERGY_BOSS_AMOUNT);
			energyBossAmountLbl.GetComponent<UILabel>().text = "" + energyBossAmount;
			
			return -1;
		}
		
		if( minutes > 0 )
		{
			totalSeconds += minutes*60;
		}

		totalSeconds	+= seconds;

		// The remainder is how far into the current boss period the timer already is; the quotient
		// is the units recovered.
		leftSeconds			= totalSeconds % Header.ENERGY_BOSS_RECOVER_TIME_PERIOD;			// 남은 시간
		int energyRecoveryCount = totalSeconds/Header.ENERGY_BOSS_RECOVER_TIME_PERIOD;		// 회복한 에너지량

		// As in the normal path, reaching the literal 5, alone or with what is left, fills to
		// ENERGY_BOSS_RECOVERED_MAX.
		if( (energyRecoveryCount >= 5	) ||
			((energyRecoveryCount + energyLeft) >= 5 ) )
		{
			ObscuredPrefs.SetString(Header.ENERGY_BOSS_RECOVER_TIME_SAVED_KEY, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
			ObscuredPrefs.SetInt(Header.ENERGY_BOSS_AMOUNT, Header.ENERGY_BOSS_RECOVERED_MAX);
			ObscuredPrefs.Save();
			
			energyBossAmount = ObscuredPrefs.GetInt(Header.ENERGY_BOSS_AMOUNT);
			energyBossAmountLbl.GetComponent<UILabel>().text = "" + energyBossAmount;

			return -1;
		}
		
		// The timestamp advances by whole periods only, so the remainder carries into the next
		// count.
		ObscuredPrefs.SetString(Header.ENERGY_BOSS_RECOVER_TIME_SAVED_KEY, StartTime.AddSeconds(energyRecoveryCount * Header.ENERGY_BOSS_RECOVER_TIME_PERIOD).ToString("yyyy/MM/dd HH:mm:ss"));
		ObscuredPrefs.SetInt(Header.ENERGY_BOSS_AMOUNT, energyRecoveryCount + energyLeft);
		ObscuredPrefs.Save();
		
		energyBossAmount = ObscuredPrefs.GetInt(Header.ENERGY_BOSS_AMOUNT);
		energyBossAmountLbl.GetComponent<UILabel>().text = "" + energyBossAmount;

		return leftSeconds;
	}
	
	
	/// <summary>
	/// Mirrors energyRecoveryTimerCoroutine for boss energy, using ENERGY_BOSS_RECOVER_TIME_PERIOD
	/// and the boss label.
	/// </summary>
	IEnumerator energyRecoveryTimerCoroutine_Boss(int leftSeconds)
	{
		int energyLeft	= 0;
		int timerCount	= Header.ENERGY_BOSS_RECOVER_TIME_PERIOD;
		string timeClockStr = null;
		
		if( leftSeconds == -1)
			yield return null;
		else
			timerCount = timerCount - leftSeconds;
		
		yield return new WaitForSeconds(1);

		while (true)
		{
			// Read from prefs on each tick. Reaching the maximum ends the loop with 00:00 on the
			// boss label.
			energyLeft				= ObscuredPrefs.GetInt(Header.ENERGY_BOSS_AMOUNT);
			if( energyLeft >= Header.ENERGY_BOSS_RECOVERED_MAX)
			{
				energyBossTimerLabel.GetComponent<UILabel>().text = "00:00";
				break;
			}
			timeClockStr		= makeTimeFormat(timerCount);
			energyBossTimerLabel.GetComponent<UILabel>().text = timeClockStr;
			if( timerCount == 0 )
			{
				ObscuredPrefs.SetString(Header.ENERGY_BOSS_RECOVER_TIME_SAVED_KEY, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
				ObscuredPrefs.SetInt(Header.ENERGY_BOSS_AMOUNT, energyLeft + 1);
				ObscuredPrefs.Save();
				
				energyBossAmount = ObscuredPrefs.GetInt(Header.ENERGY_BOSS_AMOUNT);
				energyBossAmountLbl.GetComponent<UILabel>().text = "" + energyBossAmount;

				timerCount = Header.ENERGY_BOSS_RECOVER_TIME_PERIOD;
			}
			timerCount--;
			yield return new WaitForSeconds(1);
		}
	}
	
	private string makeTimeFormat(int secondsLeft)
	{
		// Formats whole seconds as minutes and seconds, each at least two digits wide; 125 gives
		// "02:05", and 6000 gives "100:00", since D2 sets only a minimum width.
		int mins		= secondsLeft/60;
		int seconds		= secondsLeft%60;
		
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		
		sb.Append(String.Format("{0:D2}", mins));
		sb.Append(":");
		sb.Append(String.Format("{0:D2}", seconds));
		
		return sb.ToString();
	}
}
