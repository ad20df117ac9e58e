/*
 * Builds every object either stage scene needs, under the one builder that both STAGE_NORMAL and
 * STAGE_VIEW_BOSS...
 */
using UnityEngine;
using PathologicalGames;
using Com.LuisPedroFonseca.ProCamera2D;
using static SceneKit;

/// <summary>
/// STAGE_NORMAL and STAGE_VS_BOSS, one builder: GameController and BossController read the mode
/// (GAME_MODE) themselves. Holds what the stage's scripts look up, as the scene file would: camera,
/// the GameController object with the spawners and their prefabs and paths, the boundary, clouds,
/// the player with its hit point, item trigger, magnet and drone anchors, touch input, every pool,
/// the HUD, the pause menu, the game-over panel and the special-weapon button.
/// </summary>
public static class StageScene
{
	public static void Build(string sceneName)
	{
		StagePrefabs.RegisterResources();

		// ---- camera
		GameObject cam = Obj("Main Camera", null, "MainCamera");
		cam.transform.position = new Vector3(0f, 4f, -10f);
		Camera camera = cam.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 26f;
		cam.AddComponent<ProCamera2D>();
		cam.AddComponent<ProCamera2DShake>();
		cam.AddComponent<CameraShake>();

		Obj("FrameController").AddComponent<FrameController>();

		// ---- play area
		GameObject boundary = Obj("Boundary", null, "Boundary");
		boundary.transform.position = new Vector3(0f, 4f, 0f);
		boundary.AddComponent<BoxCollider2D>().size = new Vector2(32f, 52f);
		boundary.AddComponent<BoundaryEnemyColliderEnabler>();
		// Bullets are cleared in a frame around the play area, on entering it.
		foreach (Vector4 strip in new[] { new Vector4(0f, 35f, 52f, 10f), new Vector4(0f, -27f, 52f, 10f), new Vector4(-21f, 4f, 10f, 52f), new Vector4(21f, 4f, 10f, 52f) })
		{
			GameObject edge = Obj("BulletClearEdge", null, new Vector3(strip.x, strip.y, 0f));
			edge.AddComponent<BoxCollider2D>().size = new Vector2(strip.z, strip.w);
			edge.AddComponent<Boundary_DestroyAllBullet>();
		}

		// Where the falling stars of the StarFall weapon land.
		GameObject floor = Obj("ImpactFloor", null, "impactFloor");
		floor.transform.position = new Vector3(0f, 4f, 0f);
		floor.AddComponent<BoxCollider>().size = new Vector3(30f, 40f, 1f);

		// ---- pools
		Transform pools = Obj("Pools").transform;
		GameObject explosionSmall = StagePrefabs.Explosion("Explosion_Small", 1.0f);
		GameObject explosionPlayer = StagePrefabs.Explosion("Explosion_Player", 1.5f);
		Pool(Header.POOL_EXPLOSION, pools, explosionSmall, explosionPlayer,
			StagePrefabs.Explosion("Explosion_Big_1", 1.5f), StagePrefabs.Explosion("Explosion_Big_2", 1.5f),
			StagePrefabs.Explosion("Explosion_Boss_End", 2.0f));
		Pool(Header.POOL_BULLET, pools, StagePrefabs.MoonBolt());
		Pool(Header.POOL_ITEM, pools, StagePrefabs.Coin(), StagePrefabs.CoinBig(), StagePrefabs.HealOrb(),
			StagePrefabs.PowerOrb(), StagePrefabs.CoinBurst());
		Pool(Header.POOL_PARTICLE, pools, StagePrefabs.Aura());
		Pool(Header.POOL_MUZZLE, pools, StagePrefabs.Muzzle());
		GameObject cloud1 = StagePrefabs.Cloud("Cloud_1"), cloud2 = StagePrefabs.Cloud("Cloud_2");
		Pool(Header.POOL_CLOUD, pools, cloud1, cloud2);
		Pool("SuperLightningPool", pools, StagePrefabs.Lightning("Lightning_1", 1f), StagePrefabs.Lightning("Lightning_2", 1f),
			StagePrefabs.Lightning("Lightning_Big", 4f));
		Pool("SpWpStarFallPool", pools, StagePrefabs.Star("Star_Small_1", false), StagePrefabs.Star("Star_Small_2", false),
			StagePrefabs.Star("Star_Small_3", false), StagePrefabs.Star("CFX3_LightBall_A_x16", false), StagePrefabs.Star("Star_Super", true));
		Pool("ParticleEffectPool", pools, StagePrefabs.ImpactParticle());
		SpawnPool dronePool = Pool(Header.POOL_DRONE, pools);
		foreach (int n in Prefabs.DroneNumbers())
			dronePool.AddPrefab(Prefabs.Drone(n).transform);

		// ---- paths: enemy waves enter from the top and leave at the bottom, pairs mirrored
		Transform paths = Obj("Paths").transform;
		SWS.PathManager[] enemyPaths = {
			Path("Path_Curve_L", paths, -10, 34, -10, 14, 0, 6, 10, -2, 10, -34),
			Path("Path_Straight_L", paths, -6, 34, -6, -34),
			Path("Path_Zigzag_L", paths, -12, 34, 12, 20, -12, 8, 12, -4, 12, -34),
		};
		SWS.PathManager[] enemyPathsPair = {
			Path("Path_Curve_R", paths, 10, 34, 10, 14, 0, 6, -10, -2, -10, -34),
			Path("Path_Straight_R", paths, 6, 34, 6, -34),
			Path("Path_Zigzag_R", paths, 12, 34, -12, 20, 12, 8, -12, -4, -12, -34),
		};
		SWS.PathManager bossPath = Path("Path_Boss", paths, 0, 38, 0, 18, -7, 16, 7, 16, 0, 18);

		// ---- prefabs the spawners and enemies use
		GameObject[] enemies = {
			StagePrefabs.Enemy("Enemy_Gunner_1", Header.ENEMY_HP_GRADE_3_VALUE, 100, StagePrefabs.PowerOrb()),
			StagePrefabs.Enemy("Enemy_Gunner_2", Header.ENEMY_HP_GRADE_5_VALUE, 200, StagePrefabs.HealOrb()),
			StagePrefabs.Enemy("Enemy_Gunner_3", Header.ENEMY_HP_GRADE_8_VALUE, 300, StagePrefabs.HealOrb()),
		};
		GameObject[] bosses = {
			StagePrefabs.Boss("Boss_1", Header.ENEMY_BOSS_HP_GRADE_1_VALUE, 5000, bossPath, false, 4),
			StagePrefabs.Boss("Boss_2", Header.ENEMY_BOSS_HP_GRADE_2_VALUE, 8000, bossPath, true, 6),
		};
		GameObject[] hazards = {
			StagePrefabs.Hazard("Hazard_Rock_S", Header.HazardHealthGrade.HAZARD_HP_GRADE_1, Header.HAZARD_HP_GRADE_1_VALUE, 50, 1.2f, 6f),
			StagePrefabs.Hazard("Hazard_Rock_M", Header.HazardHealthGrade.HAZARD_HP_GRADE_2, Header.HAZARD_HP_GRADE_2_VALUE, 100, 1.8f, 5f),
			StagePrefabs.Hazard("Hazard_Rock_L", Header.HazardHealthGrade.HAZARD_HP_GRADE_3, Header.HAZARD_HP_GRADE_3_VALUE, 150, 2.4f, 4f),
		};
		Pool(Header.POOL_ENEMY, pools, enemies[0], enemies[1], enemies[2], bosses[0], bosses[1]);
		Pool(Header.POOL_HAZARD, pools, hazards);

		// ---- the GameController object: spawners first, GameController last
		GameObject gc = Obj("GameController", null, "GameController");
		BossController boss = gc.AddComponent<BossController>();
		boss.bosses = bosses;
		boss.spawnValues = new Vector3(0f, 38f, 0f);
		boss.spawnWait = 2f;
		boss.startWait = 2f;
		boss.waveWait = 10f;
		boss.nextBossWait = 6f;

		EnemySpawnController esc = gc.AddComponent<EnemySpawnController>();
		esc.enemyType = EnemySpawnController.EnemyType.SimpleGunner;
		esc.spawnAreaValues = new Vector3(0f, 38f, 0f);
		esc.hazards = enemies;
		esc.hazardsPair = enemies;
		esc.hazardsSpawnCount = new int[] { 3, 2, 1 };
		esc.spawnIntervalWait = 0.6f;
		esc.hazardCount = 3;
		esc.spawnWait = 2f;
		esc.startWait = 1f;
		esc.waveWait = 1f;
		esc.enemyPathContainerArray = enemyPaths;
		esc.enemyPathContainerArrayPair = enemyPathsPair;

		HazardSpawnController hsc = gc.AddComponent<HazardSpawnController>();
		hsc.enemyType = HazardSpawnController.EnemyType.NoShot;
		hsc.spawnAreaValues = new Vector3(13f, 36f, 0f);
		hsc.hazards = hazards;
		hsc.hazardsSpawnCount = new int[] { 3, 2, 1 };
		hsc.spawnIntervalWait = 0.5f;
		hsc.hazardCount = 4;
		hsc.spawnWait = 1.5f;
		hsc.startWait = 2f;
		hsc.waveWait = 3f;

		GameController game = gc.AddComponent<GameController>();

		// ---- clouds
		CloudGenerator clouds = Obj("CloudGenerator").AddComponent<CloudGenerator>();
		clouds.clouds = new GameObject[] { cloud1, cloud2 };
		clouds.spawnValues = new Vector2(14f, 40f);
		clouds.genWait = 2f;

		// ---- the player
		GameObject player = Obj("Player", null, "PlayerBase");
		player.transform.position = new Vector3(0f, -30f, 0f);
		PlayerController pc = player.AddComponent<PlayerController>();
		GameObject hitPoint = Obj("HitPoint", player.transform, "PlayerHitPoint");
		hitPoint.AddComponent<CircleCollider2D>().radius = 0.6f;
		hitPoint.AddComponent<HitTrigger>();
		GameObject itemTrigger = Obj("ItemTrigger", player.transform, "ItemTrigger");
		itemTrigger.AddComponent<CircleCollider2D>().radius = 1.5f;
		itemTrigger.AddComponent<ItemTrigger>();
		GameObject magnet = Obj("Magnet", player.transform, "magnetPower");
		magnet.AddComponent<CircleCollider2D>().radius = 10f;
		GameObject shield = Obj("ShieldEffect", player.transform);
		ParticleSystem shieldPs = shield.AddComponent<ParticleSystem>();
		ParticleSystem.MainModule shieldMain = shieldPs.main;
		shieldMain.duration = 1.5f;
		shieldMain.playOnAwake = false;
		GameObject charged = Obj("ChargedWeaponAura", player.transform, null, false);
		pc.droneList = new GameObject[] {
			Obj("Drone_Anchor_L", player.transform, new Vector3(-3f, -1f, 0f)),
			Obj("Drone_Anchor_R", player.transform, new Vector3(3f, -1f, 0f)),
			Obj("Drone_Anchor_L2", player.transform, new Vector3(-5f, -2f, 0f)),
			Obj("Drone_Anchor_R2", player.transform, new Vector3(5f, -2f, 0f)),
		};
		pc.deadParticle = new GameObject[] { explosionPlayer };
		pc.hitPoint = hitPoint;
		pc.chargedWeaponAura = charged;
		pc.boundary = new Done_Boundary { xMin = -14f, xMax = 14f, zMin = -20f, zMax = 24f };
		pc.superWeaponAura = StagePrefabs.Aura();
		pc.shieldEffectObj = shield;
		pc.hitFx = Clip("Player_Hit");
		pc.attackSpeedUpFx = Clip("Player_SpeedUp");
		pc.attackPowerUpFx = Clip("Player_PowerUp");
		pc.healFx = Clip("Player_Heal");
		pc.specialAttackFx = Clip("SpWp_Attack");
		pc.getCoinFx = Clip("Get_Coin");
		pc.increment = 0.05f;
		pc.fireRate = 0.12f;
		pc.speed = 20f;
		pc.playerHealth = Header.PLAYER_HP_GRADE_1_VALUE;
		pc.playerShield = Header.PLAYER_SHIELD_GRADE_1_VALUE;
		pc.drone_3_Num = -1;
		pc.drone_4_Num = -1;

		GameObject touch = Obj("TouchController");
		touch.AddComponent<TouchController>();

		// ---- HUD
		Transform ui = Obj("UI Root").transform;
		Transform hud = Obj("Panel_HUD", ui).transform;
		hud.gameObject.AddComponent<UIPanel>();
		game.scoreLabel = Label("Label_Score", hud, "0");
		game.coinLabel = Label("Label_Coin", hud, "0");
		game.roundLabel = Label("Label_Round", hud, "1");
		game.healthLabel = Label("Label_Health", hud);
		game.shieldLabel = Label("Label_Shield", hud);
		game.healthSlider = Slider("Slider_Health", hud, 1f);
		game.shieldSlider = Slider("Slider_Shield", hud, 1f);
		game.bossEnergyBarObj = Slider("Boss_Energy_Bar", hud, 1f).gameObject;

		// The pause button panel, with the special-weapon button.
		GameObject pausePanel = Obj("Panel_Pause", ui);
		pausePanel.AddComponent<UIPanel>();
		GameObject control = Obj("PauseControl");
		MenuControl menu = control.AddComponent<MenuControl>();
		QuitHandler quit = control.AddComponent<QuitHandler>();
		Button("Btn_Pause", pausePanel.transform, menu, "pauseGame");
		Button("Btn_SpecialWeapon", pausePanel.transform, pc, "procLaunchSuperWeapon");

		// The pause menu: resume, back to the menu, retry.
		GameObject menuPanel = Obj("Panel_Menu", ui);
		menuPanel.AddComponent<UIPanel>();
		Label("Label_Paused", menuPanel.transform, "PAUSED");
		Button("Btn_Resume", menuPanel.transform, menu, "resumGame");
		Button("Btn_Menu", menuPanel.transform, menu, "loadMenu");
		menu.touchController = touch;
		menu.menuPanelObj = menuPanel;
		menu.pausePanelObj = pausePanel;
		quit.pauseGamePanel = menuPanel;

		// Game over: the messages GameController writes, retry (LOAD_GAME) and home (MENU).
		GameObject overPanel = Obj("Panel_GameOver", ui);
		overPanel.AddComponent<UIPanel>();
		game.gameOverPanel = overPanel;
		game.gameOverLabel = Label("Label_GameOver", overPanel.transform);
		game.restartLabel = Label("Label_Restart", overPanel.transform);
		GameControl retry = overPanel.AddComponent<GameControl>();
		LoadingMenu home = overPanel.AddComponent<LoadingMenu>();
		Button("Btn_Retry", overPanel.transform, retry, "loadGame");
		Button("Btn_Home", overPanel.transform, home, "loadMenu");
	}

	/// <summary>A PathManager whose child waypoints sit at the given x, y pairs.</summary>
	static SWS.PathManager Path(string name, Transform parent, params float[] xy)
	{
		GameObject go = Obj(name, parent);
		for (int i = 0; i + 1 < xy.Length; i += 2)
			Obj("Waypoint " + (i / 2), go.transform, new Vector3(xy[i], xy[i + 1], 0f));
		return go.AddComponent<SWS.PathManager>();
	}
}
