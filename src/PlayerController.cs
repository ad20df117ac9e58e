/*
 * Sets up and runs the player's ship. Start reads the selected ship index from ObscuredPrefs and
 * instantiates that ship prefab as a child. It then hangs the chosen drones under the droneList
 * slots and runs a coroutine that glides the player up and back down before any weapon fires. Hits
 * come through procHitEffect, which spends shield before health, updates the UI through
 * gameController and calls gameOver at zero health, while pickups arrive at onItemCollect as heals
 * or coin. The super weapon path halves Time.timeScale for a short spell, then starts the effect
 * chosen by characterNumber, and gameController and proCamera2D must be assigned before Start
 * reads them.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Com.LuisPedroFonseca.ProCamera2D;
using CodeStage.AntiCheat.ObscuredTypes;
using DarkTonic.MasterAudio;
using PathologicalGames;

public class PlayerController : MonoBehaviour
{

	/// <summary>
	/// Ship instance created by bindCharacter; its PlayerUbhShotController and its "Sprite" child
	/// are cached from it.
	/// </summary>
	GameObject character;
	GameObject drone_L;
	GameObject drone_L2;
	GameObject drone_R;
	GameObject drone_R2;
	/// <summary>
	/// Drone prefab numbers for the four slots, where -1 leaves a slot empty; only the first two
	/// are read from ObscuredPrefs, the other two keep their serialized values.
	/// </summary>
	public int drone_1_Num;
	public int drone_2_Num;
	public int drone_3_Num;
	public int drone_4_Num;


	/// <summary>
	/// Slot objects the drones are parented to: index 0 left, 1 right, 2 second left, 3 second
	/// right, so bindDrone needs four entries whenever all four drones exist.
	/// </summary>
	public GameObject[] droneList;
	public GameObject[] deadParticle;
	public GameObject hitPoint;

	public GameObject chargedWeaponAura;

	public Done_Boundary boundary;
	
	public GameObject superWeaponAura;
	public GameObject superWeapon;

	public GameObject shieldEffectObj;
	ParticleSystem shieldParticle;

	[HideInInspector]
	public PlayerUbhShotController playerUbhShotController;
	

	[Header("Audio")]
	[Space(15)]
	public AudioClip hitFx;
	public AudioClip attackSpeedUpFx;
	public AudioClip attackPowerUpFx;
	public AudioClip healFx;
	public AudioClip specialAttackFx;
	public AudioClip getCoinFx;

	/// <summary>
	/// Lerp fraction per step of the entry glide; it must be above 0 for the glide to reach its
	/// thresholds.
	/// </summary>
	public float increment;
	float delayTime;
	bool setUpPhase_1_Completed;
	bool setUpPhase_2_Completed;

	Vector2 setUpPosition_1;
	Vector2 setUpPosition_2;
	Vector2 setUpPosition_3;
	Vector2 setUpPosition_4;

	[Header("NullReference")]
	[Space(15)]
	[HideInInspector]
	ProCamera2DShake mainCameraShake;
	[HideInInspector]
	public GameController gameController;
	[HideInInspector]
	public ProCamera2D proCamera2D;
	[HideInInspector]
	public TouchController touchController;


	[Header("Options")]
	[Space(15)]
	public float fireRate;
	public float speed;
	public float tilt;

	public int playerHealth;
	public int playerShield;

	/// <summary>
	/// Caps taken from the inspector values of playerHealth and playerShield when Start runs;
	/// restorePlayer and restorePlayerFull heal up to these.
	/// </summary>
	int playerHealthMax;
	int playerShieldMax;

	/// <summary>
	/// Number of off/on blink pairs in hitEffect; with its 0.2 s delay the default 4 keeps the hit
	/// collider off for 1.6 s of scaled time.
	/// </summary>
	public int hitSplashCount = 4;
	
	public Transform playerShipSprite;

	[Header("FOR_TEST")]
	[Space(15)]
	bool isTimeScaleSlowed;


	[Header("Capacity")]
	[Space(15)]
	public int characterNumber;
	public int powerOrbBlueLimit = 10;
	public int powerOrbRedLimit = 10;
	public int powerOrbPurpleLimit = 10;


	// Use this for initialization
	void Start()
	{
		

		// The shake component lives on the camera object, so proCamera2D must already be assigned
		// here.
		mainCameraShake = proCamera2D.GetComponent<ProCamera2DShake> ();

		// Captures the starting values as caps before any damage or healing changes them.
		playerHealthMax = playerHealth;
		playerShieldMax = playerShield;

		gameController.setPlayerHealthBar (playerHealthMax, playerShieldMax);


		int shipNum = ObscuredPrefs.GetInt (Header.SELECTED_SHIP);
		bindCharacter (shipNum);

		bindDrone ();

		shieldParticle = (ParticleSystem)shieldEffectObj.GetComponent (typeof(ParticleSystem));



		setUpPosition_1 = new Vector2 (0.0f, 1.0f);
		setUpPosition_2 = new Vector2 (0.0f, 0.0f);
		setUpPosition_3 = new Vector2 (0.0f, -14.0f);
		setUpPosition_4 = new Vector2 (0.0f, -15.0f);

		// delayTime is private and not assigned before this point, so it is 0 here and becomes
		// 0.01 s, giving one glide step per 0.01 s or per frame, whichever is longer.
		if (this.delayTime == 0) {
			this.delayTime = 0.01f;
		}

		setUpPhase_1_Completed = false;
		setUpPhase_2_Completed = false;
		// Firing starts only when this coroutine finishes, so the ship and drones do not shoot
		// during the entry glide.
		StartCoroutine (setUpPlayerStartPosition ());


	}

	/// <summary>
	/// Deactivating a slot also hides any drone parented to it, since an inactive parent
	/// deactivates its children.
	/// </summary>
	public void disableDrones()
	{
		for (int i = 0; i < droneList.Length; i++) {
			droneList [i].SetActive (false);
		}
	}

	public void enableDrones()
	{
		for (int i = 0; i < droneList.Length; i++) {
			droneList [i].SetActive (true);
		}
	}

	/// <summary>
	/// Each step moves the fraction increment of the remaining distance. Phase 1 aims at y = 1 but
	/// stops once y reaches 0, and phase 2 aims at y = -15 but stops at y = -14; each target lies
	/// past its threshold because Lerp only approaches its target. From y = -10 with increment 0.1,
	/// the first step gives -10 + 0.1 × 11 = -8.9. x is pulled toward 0 as well.
	/// </summary>
	IEnumerator setUpPlayerStartPosition()
	{
		while (!setUpPhase_1_Completed) {
			transform.position = Vector2.Lerp (transform.position, setUpPosition_1, increment);

			if (transform.position.y >= setUpPosition_2.y) {
				setUpPhase_1_Completed = true;
			}
			yield return new WaitForSeconds (delayTime);
		}

		while (!setUpPhase_2_Completed) {
			transform.position = Vector2.Lerp (transform.position, setUpPosition_4, increment);

			if (transform.position.y <= setUpPosition_3.y) {
				setUpPhase_2_Completed = true;
			}
			yield return new WaitForSeconds (delayTime);
		}

		startShot_ShipNDrone ();

		yield return null;
		
	}

	/// <summary>
	/// Drones are optional; an empty slot is null and is skipped.
	/// </summary>
	void startShot_ShipNDrone()
	{
		playerUbhShotController.StartShot ();
		if (drone_L != null) {
			drone_L.GetComponent<PlayerUbhShotController> ().StartShot ();
		}
		if (drone_L2 != null) {
			drone_L2.GetComponent<PlayerUbhShotController> ().StartShot ();
		}
		if (drone_R != null) {
			drone_R.GetComponent<PlayerUbhShotController> ().StartShot ();
		}
		if (drone_R2 != null) {
			drone_R2.GetComponent<PlayerUbhShotController> ().StartShot ();
		}
	}



	/// <summary>
	/// Calls procStartSpWp on the PlayerController of the instantiated ship rather than on this
	/// component, so the ship prefab must carry its own PlayerController with its own
	/// characterNumber and superWeapon.
	/// </summary>
	public void procLaunchSuperWeapon()
	{
		character.GetComponent<PlayerController>().procStartSpWp();
	}

	// set ship character and shot of ship
	public void bindCharacter(int shipNum)
	{
		
		/* procedure for play level */
		switch (shipNum) {
		case 0:
			character  = Instantiate (Resources.Load ("Prefabs/Player/PlayerList/Player_Ship_1")) as GameObject;
			break;
		case 1:
			character  = Instantiate (Resources.Load ("Prefabs/Player/PlayerList/Player_Ship_2")) as GameObject;
			break;
		case 2:
			character  = Instantiate (Resources.Load ("Prefabs/Player/PlayerList/Player_Ship_3")) as GameObject;
			break;
		case 3:
			character  = Instantiate (Resources.Load ("Prefabs/Player/PlayerList/Player_Ship_4")) as GameObject;
			break;
		case 4:
			character  = Instantiate (Resources.Load ("Prefabs/Player/PlayerList/Player_Ship_5")) as GameObject;
			break;
		case 5:
			character  = Instantiate (Resources.Load ("Prefabs/Player/PlayerList/Player_Ship_6")) as GameObject;
			break;
		}
		character.transform.SetParent (gameObject.transform);
		// Places the ship on the player's x and y with z forced to 0.
		character.transform.position = new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y, 0.0f);


		// Later StartShot calls go to the ship's own shot controller, replacing any value set in
		// the inspector.
		playerUbhShotController = character.GetComponent<PlayerUbhShotController> ();

		// The "Sprite" child is what hitEffect switches off and on to blink the ship.
		playerShipSprite = DTMonoHelper.GetChildTransform (character.transform, "Sprite");
	}


	// set ship character and shot of drone
	public void bindDrone()
	{
		drone_1_Num = ObscuredPrefs.GetInt (Header.DRONE_SET_KEY + 0);
		drone_2_Num = ObscuredPrefs.GetInt (Header.DRONE_SET_KEY + 1);
		Util.Msg (" drone 1 :" + drone_1_Num);
		Util.Msg (" drone 2 :" + drone_2_Num);

		if (-1 != drone_1_Num) {
			// Prefab names use three-digit padding, so drone number 7 loads Drone_007.
			drone_L = Instantiate(Resources.Load ("Prefabs/Player/Drone/Drone_" + string.Format ("{0:D3}", drone_1_Num))) as GameObject;
		}

		if (-1 != drone_2_Num) {
			drone_R = Instantiate(Resources.Load ("Prefabs/Player/Drone/Drone_" + string.Format ("{0:D3}", drone_2_Num))) as GameObject;
		}

		if (-1 != drone_3_Num) {
			drone_L2 = Instantiate(Resources.Load ("Prefabs/Player/Drone/Drone_" + string.Format ("{0:D3}", drone_3_Num))) as GameObject;
		}

		if (-1 != drone_4_Num) {
			drone_R2 = Instantiate(Resources.Load ("Prefabs/Player/Drone/Drone_" + string.Format ("{0:D3}", drone_4_Num))) as GameObject;
		}


		// Each drone is parented to its slot so it follows the player and is hidden by
		// disableDrones.
		if (null != drone_L) {
			drone_L.transform.SetParent (droneList [0].gameObject.transform);
			drone_L.transform.position = new Vector3 (droneList [0].gameObject.transform.position.x, droneList [0].gameObject.transform.position.y, 0.0f);
		}

		if (null != drone_L2) {
			drone_L2.transform.SetParent (droneList [2].gameObject.transform);
			drone_L2.transform.position = new Vector3 (droneList [2].gameObject.transform.position.x, droneList [2].gameObject.transform.position.y, 0.0f);
		}

		if (null != drone_R) {
			drone_R.transform.SetParent (droneList [1].gameObject.transform);
			drone_R.transform.position = new Vector3 (droneList [1].gameObject.transform.position.x, droneList [1].gameObject.transform.position.y, 0.0f);
		}

		if (null != drone_R2) {
			drone_R2.transform.SetParent (droneList [3].gameObject.transform);
			drone_R2.transform.position = new Vector3 (droneList [3].gameObject.transform.position.x, droneList [3].gameObject.transform.position.y, 0.0f);
		}


	}


	IEnumerator activateShieldEffect()
	{
		shieldParticle.Play ();
		yield return  new WaitForSeconds (1.5f);
		shieldParticle.Stop ();
	}


	// if contacted with enemy shot, run this function
	public void SubstractPlayerHealth()
	{
		// A hit spends one shield point while any remain, otherwise one health point. With shield
		// 2 and health 3, the first two hits empty the shield and the third drops health to 2.
		if (playerShield > 0) {
			StartCoroutine (activateShieldEffect());
			playerShield--;
			gameController.updatePlayerShield (playerShield);
		} else {
			playerHealth--;
			gameController.updatePlayerHealth (playerHealth);
		}

		if (playerHealth <= 0) {
			gameOver ();
		}
	}

	// if item 'restore player HP full acquired, eacute this func.
	public void restorePlayerFull()
	{
		// MasterAudio plays by sound group name, here the name of the assigned clip.
		MasterAudio.PlaySound(healFx.name);

		playerHealth = playerHealthMax;
		gameController.updatePlayerHealth (playerHealth);

		playerShield = playerShieldMax;
		gameController.updatePlayerShield (playerShield);

	}
	// if item 'restore player HP acquired, eacute this func.
	public void restorePlayer()
	{
		MasterAudio.PlaySound(healFx.name);

		// Health is refilled before shield, one point per pickup; when both are full only the
		// sound plays.
		if (playerHealth < playerHealthMax) {
			restorePlayerHealth ();
		} else if (playerShield < playerShieldMax) {
			restorePlayerShield ();
		}
	}

	public void restorePlayerHealth()
	{
		// This method applies no cap itself; restorePlayer checks the maximum before calling it.
		playerHealth++;
		gameController.updatePlayerHealth (playerHealth);
	}

	public void restorePlayerShield()
	{
		playerShield++;
		gameController.updatePlayerShield (playerShield);
	}


	public void gameOver()
	{
		
		// Each death effect prefab is spawned at the player and destroyed after 2 s.
		for (int i = 0; i < deadParticle.Length; i++) {
			var newExplosion = (GameObject)Instantiate (deadParticle[i], this.gameObject.transform.position, transform.rotation);
			Destroy (newExplosion, 2.0f);
		}
		// Destroy takes effect at the end of the frame, so the GameOver call below still runs.
		Destroy (gameObject);
		gameController.GameOver ();
	}

	public void addScore(int score)
	{
		gameController.addScore (score);
	}

	public void addCoin(int coin)
	{
		MasterAudio.PlaySound(getCoinFx.name);
		gameController.addCoin (coin);
	}

	//--- super power call (sp_wp)
	public void launchSpWpAura()
	{
		MasterAudio.PlaySound(specialAttackFx.name);

		// The aura is taken from the particle pool and parented to the player so it follows; the
		// delayed Despawn returns it to the pool after 1.5 s instead of destroying it.
		Transform trF = PoolManager.Pools [Header.POOL_PARTICLE].Spawn (superWeaponAura.transform, transform.position, transform.rotation);
		trF.parent = transform;
		PoolManager.Pools [Header.POOL_PARTICLE].Despawn (trF, 1.5f);
	}

	//--- normal time procedure
	public void procHitEffect ()
	{
		int nHitSplash = 5;
		float delay = 0.2f;
		// Order: apply damage, spawn the first death effect from the explosion pool as a hit
		// flash, play the hit sound, then blink the ship.
		SubstractPlayerHealth ();

		PoolManager.Pools [Header.POOL_EXPLOSION].Spawn (deadParticle [0].gameObject.transform, transform.position, transform.rotation);

		MasterAudio.PlaySound(hitFx.name);
		StartCoroutine (hitEffect (delay, nHitSplash));
	}	

	IEnumerator hitEffect(float delayTime, int nTimes)
	{
		// The hitPoint collider stays disabled for the whole blink, so it takes no triggers for
		// hitSplashCount × 2 × delayTime scaled seconds.
		CircleCollider2D sCollider = hitPoint.GetComponent<CircleCollider2D> ();
		mainCameraShake.Shake ();
		var generatedColliderComponent = sCollider.GetComponent<Collider2D> ();
		generatedColliderComponent.enabled = false;

		for (int i = 0; i < hitSplashCount; i++) {
			playerShipSprite.gameObject.SetActive (false);
			yield return new WaitForSeconds (delayTime);

			playerShipSprite.gameObject.SetActive (true);
			yield return new WaitForSeconds (delayTime);
		}

		generatedColliderComponent.enabled = true;
	}

	/// <summary>
	/// Toggles between normal and half speed; startSpWp writes the same flag.
	/// </summary>
	public void setTimeScaleHalf()
	{
		if (isTimeScaleSlowed) {
			Time.timeScale = 1.0f;
			isTimeScaleSlowed = false;
		} else {
			Time.timeScale = 0.5f;
			isTimeScaleSlowed = true;
		}
	}

	public void procStartSpWp()
	{
		launchSpWpAura ();
		StartCoroutine (startSpWp ());
	}


	/// <summary>
	/// At half time scale the loop adds 0.2 per pass: 0.2, 0.4, 0.6. It waits three times, 0.6
	/// scaled seconds or about 1.2 real seconds, before time is restored and the super weapon
	/// starts.
	/// </summary>
	IEnumerator startSpWp()
	{
		float durationVal = 0.5f;
		float currentTime = 0.0f;
		float delay = 0.2f;
		isTimeScaleSlowed = true;

		Time.timeScale = 0.5f;

		while (currentTime <= durationVal) {
			currentTime += delay;
			yield return new WaitForSeconds (delay);
		}
		Time.timeScale = 1.0f;

		currentTime = 0.0f;

		isTimeScaleSlowed = false;

		// characterNumber 1–6 picks the super weapon component on superWeapon; any other value
		// starts none.
		switch (characterNumber) {
		case 1:
			superWeapon.GetComponent<SpWp_SuperMoon> ().spWpStart ();
			break;
		case 2:
			superWeapon.GetComponent<SpWp_StarFall> ().spWpStart ();
			break;
		case 3:
			superWeapon.GetComponent<SpWp_Lightning> ().spWpStart ();
			break;
		case 4:
			superWeapon.GetComponent<SpWp_FireWrath> ().spWpStart ();
			break;
		case 5:
			superWeapon.GetComponent<SpWp_IceStorm> ().spWpStart ();
			break;
		case 6:
			superWeapon.GetComponent<SpWp_RockStorm> ().spWpStart ();
			break;
		}
	}


	void attackSpecial()
	{
	}



	/// <summary>
	/// Coin grades multiply the value by the grade, so grade 3 with itemValue 10 adds 30 coins.
	/// </summary>
	public void onItemCollect(Header.ITEM_TYPE itemType, int itemValue)
	{
		if (Header.ITEM_TYPE.ITEM_ATTACK_POWER == itemType) {
		} else if (Header.ITEM_TYPE.ITEM_ATTACK_SPECIAL == itemType) {
			attackSpecial ();
		} else if (Header.ITEM_TYPE.ITEM_ATTACK_MORE_SHOT == itemType) {
		} else if (Header.ITEM_TYPE.ITEM_RESTORE_HEALTH == itemType) {
			restorePlayer ();
		} else if (Header.ITEM_TYPE.ITEM_RESTORE_HEALTH_FULL == itemType) {
			restorePlayerFull ();
		} else if (Header.ITEM_TYPE.COIN_AMOUNT_GRADE_1 == itemType) {
			addCoin (itemValue);
		} else if (Header.ITEM_TYPE.COIN_AMOUNT_GRADE_2 == itemType) {
			addCoin (itemValue * 2);
		} else if (Header.ITEM_TYPE.COIN_AMOUNT_GRADE_3 == itemType) {
			addCoin (itemValue * 3);
		} else if (Header.ITEM_TYPE.COIN_AMOUNT_GRADE_4 == itemType) {
			addCoin (itemValue * 4);
		} else if (Header.ITEM_TYPE.COIN_AMOUNT_GRADE_5 == itemType) {
			addCoin (itemValue * 5);
		}
	}




}
