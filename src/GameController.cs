using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Com.LuisPedroFonseca.ProCamera2D;
using CodeStage.AntiCheat.ObscuredTypes;
using PathologicalGames;

/// <summary>
/// Stage referee on the object tagged "GameController", beside the spawners: hands the player its
/// references, starts the spawners, keeps score, coins, round and wave modifiers, drives the HUD
/// labels and the boss bar, and handles game over and restart.
/// </summary>
public class GameController : MonoBehaviour
{
	[Header("Wave")]
	[Space(15)]
	public int bossEncounter = 0;
	public bool bossAct;
	public bool spawnMinions = true;
	public float waveHealthModifier = 1.0f;
	public float waveHealthModifierBoss = 1.0f;
	public int beamHitDivider = 5;

	[Header("HUD")]
	[Space(15)]
	public UILabel scoreLabel;
	public UILabel coinLabel;
	public UILabel roundLabel;
	public UILabel healthLabel;
	public UILabel shieldLabel;
	public UISlider healthSlider;
	public UISlider shieldSlider;
	public UILabel gameOverLabel;
	public UILabel restartLabel;
	/// <summary>
	/// Game-over panel (retry and home buttons), hidden until GameOver.
	/// </summary>
	public GameObject gameOverPanel;
	/// <summary>
	/// Boss health bar; carries a UISlider (on itself or a child).
	/// </summary>
	public GameObject bossEnergyBarObj;

	int score;
	int coin;
	int round = 1;

	int playerHealthMax;
	int playerShieldMax;
	int bossHealthMax = 1;

	bool gameOver;
	bool restart;

	void Awake()
	{
		// Nothing else hands the player these references, so they are set before its Start.
		GameObject playerObj = GameObject.FindGameObjectWithTag("PlayerBase");
		if (playerObj != null) {
			PlayerController player = playerObj.GetComponent<PlayerController>();
			if (player != null) {
				player.gameController = this;
				if (Camera.main != null) {
					player.proCamera2D = Camera.main.GetComponent<ProCamera2D>();
				}
				player.touchController = FindObjectOfType<TouchController>();
			}
		} else {
			Util.Msg("Cannot find 'PlayerBase' object");
		}

		bossAct = ObscuredPrefs.GetInt(Header.GAME_MODE) == (int)Header.GameMode.Boss;
	}

	void Start()
	{
		score = 0;
		coin = 0;
		round = 1;
		showScore();
		showCoin();
		showRound();
		hideBossHealthBar();
		// The drone bonus getBulletDamage reads, from the drones owned now.
		Header.initDroneBulletDamage();
		if (gameOverPanel != null) {
			gameOverPanel.SetActive(false);
		}

		StartCoroutine(startSpawners());
	}

	/// <summary>
	/// Waits one step so the spawners' own Start has found this controller before they run.
	/// </summary>
	IEnumerator startSpawners()
	{
		yield return null;

		BossController bossController = GetComponent<BossController>();
		if (bossController != null) {
			bossController.startSpawn();
		}
		EnemySpawnController enemySpawnController = GetComponent<EnemySpawnController>();
		if (enemySpawnController != null) {
			enemySpawnController.startSpawn();
		}
		HazardSpawnController hazardSpawnController = GetComponent<HazardSpawnController>();
		if (hazardSpawnController != null) {
			hazardSpawnController.startSpawn();
		}
	}

	void Update()
	{
		if (gameOver && !restart && Input.GetKey(KeyCode.R)) {
			restart = true;
			SceneManager.LoadScene(getStageName());
		}
	}

	string getStageName()
	{
		if (ObscuredPrefs.GetInt(Header.GAME_MODE) == (int)Header.GameMode.Boss) {
			return "STAGE_VS_BOSS";
		}
		return "STAGE_NORMAL";
	}

	//--- score, coin, round
	public void addScore(int newScoreValue)
	{
		score += newScoreValue;
		showScore();
	}

	/// <summary>
	/// Coins also go to the saved gold the menu shows.
	/// </summary>
	public void addCoin(int newCoinValue)
	{
		coin += newCoinValue;
		showCoin();

		ObscuredPrefs.SetInt(Header.GOLD_AMOUNT, ObscuredPrefs.GetInt(Header.GOLD_AMOUNT) + newCoinValue);
		ObscuredPrefs.Save();
	}

	public void setUpNextRound()
	{
		round++;
		waveHealthModifier *= Header.WAVE_MODIFIER_ENEMY_HEALTH;
		waveHealthModifierBoss *= Header.WAVE_MODIFIER_ENEMY_HEALTH_BOSS;
		showRound();
		Util.Msg("=== round : " + round + " / modifier : " + waveHealthModifier + " / boss modifier : " + waveHealthModifierBoss);
	}

	void showScore()
	{
		setLabel(scoreLabel, "" + score);
	}

	void showCoin()
	{
		setLabel(coinLabel, "" + coin);
	}

	void showRound()
	{
		setLabel(roundLabel, "" + round);
	}

	//--- player health and shield
	public void setPlayerHealthBar(int healthMax, int shieldMax)
	{
		playerHealthMax = healthMax;
		playerShieldMax = shieldMax;
		updatePlayerHealth(healthMax);
		updatePlayerShield(shieldMax);
	}

	public void updatePlayerHealth(int health)
	{
		setLabel(healthLabel, "" + health);
		setSlider(healthSlider, health, playerHealthMax);
	}

	public void updatePlayerShield(int shield)
	{
		setLabel(shieldLabel, "" + shield);
		setSlider(shieldSlider, shield, playerShieldMax);
	}

	//--- boss health bar
	public void initBossHealth(int health)
	{
		bossHealthMax = health > 0 ? health : 1;
		setSlider(getBossSlider(), bossHealthMax, bossHealthMax);
	}

	public void updateBossHealth(int health)
	{
		setSlider(getBossSlider(), health, bossHealthMax);
	}

	public void showBossHealthBar()
	{
		if (bossEnergyBarObj != null) {
			bossEnergyBarObj.SetActive(true);
		}
	}

	public void hideBossHealthBar()
	{
		if (bossEnergyBarObj != null) {
			bossEnergyBarObj.SetActive(false);
		}
	}

	UISlider getBossSlider()
	{
		if (bossEnergyBarObj == null) {
			return null;
		}
		return bossEnergyBarObj.GetComponentInChildren<UISlider>(true);
	}

	//--- bullets
	/// <summary>
	/// Releases every active enemy bullet: UBH bullets back to the UBH pool, bolts back to the
	/// bullet pool (or switched off when no pool spawned them).
	/// </summary>
	public void procCleanAllEnemyBullet()
	{
		GameObject[] ubhBullets = GameObject.FindGameObjectsWithTag("UbhBullet");
		for (int i = 0; i < ubhBullets.Length; i++) {
			UbhBullet b = ubhBullets[i].transform.GetComponentInParent<UbhBullet>();
			if (b != null && b.gameObject.activeSelf) {
				UbhObjectPool.instance.ReleaseBullet(b);
			}
		}

		GameObject[] bolts = GameObject.FindGameObjectsWithTag("EnemyBolt");
		for (int i = 0; i < bolts.Length; i++) {
			SpawnPool pool = bolts[i].transform.GetComponentInParent<SpawnPool>();
			if (pool != null) {
				pool.Despawn(bolts[i].transform);
			} else {
				bolts[i].SetActive(false);
			}
		}
	}

	//--- game over
	/// <summary>
	/// Runs once: shows the messages and keeps the mode's best score; R then restarts the stage.
	/// </summary>
	public void GameOver()
	{
		if (gameOver) {
			return;
		}
		gameOver = true;

		setLabel(gameOverLabel, Header.MSG_GAME_OVER);
		setLabel(restartLabel, Header.MSG_RESTART);
		if (gameOverPanel != null) {
			gameOverPanel.SetActive(true);
		}

		string highScoreKey = Header.NORMAL_MODE_HIGH_SCORE;
		if (ObscuredPrefs.GetInt(Header.GAME_MODE) == (int)Header.GameMode.Boss) {
			highScoreKey = Header.BOSS_MODE_HIGH_SCORE;
		}
		if (score > ObscuredPrefs.GetInt(highScoreKey)) {
			ObscuredPrefs.SetInt(highScoreKey, score);
			ObscuredPrefs.Save();
		}
		Util.Msg("=== GAME OVER score : " + score + " / coin : " + coin + " / round : " + round);
	}

	void setLabel(UILabel label, string text)
	{
		if (label != null) {
			label.text = text;
		}
	}

	void setSlider(UISlider slider, int value, int max)
	{
		// The slider keeps its value within 0..1 itself.
		if (slider != null) {
			slider.value = max > 0 ? (float)value / max : 0f;
		}
	}
}
