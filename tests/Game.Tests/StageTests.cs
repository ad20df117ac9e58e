/*
 * Xunit tests that load a stage scene through TestKit, advance the simulated Engine step by step,
 * and assert on live scene objects, UI label text and ObscuredPrefs values. Before any load, Stage
 * writes the loadout (mode, ship, ship level, drone slots and drone ownership) into prefs, so the
 * loaded stage starts with that loadout. Most tests then use Settled to wait for the fly-in and
 * StepUntil to poll a condition within a time budget. SpawnEnemy, NoShotEnemy and FromEnemyPool
 * build or spawn enemies the way the game's spawners do, and SetBossClock uses reflection to move
 * the boss timer forward. Every test starts with Stage or TestKit.Fresh.
 */
using System;
using System.Linq;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using DarkTonic.MasterAudio;
using PathologicalGames;
using UnityEngine;
using Xunit;

/// <summary>
/// The stage jobs, each played through the stage as StageScene builds it, then the
/// GameController and gun rules.
/// </summary>
public class StageTests
{
	// ---------------------------------------------------------------- helpers

	/// <summary>A fresh stage with this loadout (ship index 0..5, drone numbers or -1).</summary>
	static void Stage(int mode = 0, int ship = 0, int drone1 = -1, int drone2 = -1, int shipLevel = 1)
	{
		// Runs before any pref is written, so the keys set below are the only loadout this test
		// gives.
		TestKit.Fresh();
		ObscuredPrefs.SetInt(Header.GAME_MODE, mode);
		ObscuredPrefs.SetInt(Header.SELECTED_SHIP, ship);
		// The level key is per ship: the ship index is appended, so ship 2 at level 5 writes 5
		// under PLAYER_SHIP_LEVEL_KEY followed by "2".
		ObscuredPrefs.SetInt(Header.PLAYER_SHIP_LEVEL_KEY + ship, shipLevel);
		ObscuredPrefs.SetInt(Header.DRONE_SET_KEY + 0, drone1);
		// Slot values go in as given, -1 included. The ownership loop after this pads numbers to
		// three digits, so drone 23 is owned under a key ending in "023". Only positive numbers
		// are marked owned.
		ObscuredPrefs.SetInt(Header.DRONE_SET_KEY + 1, drone2);
		// An equipped drone is an owned one.
		foreach (int drone in new[] { drone1, drone2 })
			if (drone > 0) ObscuredPrefs.SetInt(Header.DRONE_OWN_NUM_KEY + string.Format("{0:D3}", drone), 1);
		// Mode 1 loads the boss scene and any other mode the normal one. The load comes last so
		// the scene starts with the prefs above.
		TestKit.Load(mode == 1 ? "STAGE_VS_BOSS" : "STAGE_NORMAL");
	}

	/// <summary>Runs game time until the player has flown in (y about -14).</summary>
	static PlayerController Settled()
	{
		// Three seconds of game time cover the fly-in checked in
		// SavedShipAndDronesFlyInSettleAndFire. The player is then looked up again by tag.
		Engine.RunGameSeconds(3f);
		return Player;
	}

	/// <summary>
	/// The lookup is repeated on each use. The null-conditional gives null when no PlayerBase
	/// object is left, which the game-over test asserts.
	/// </summary>
	static PlayerController Player => GameObject.FindGameObjectWithTag("PlayerBase")?.GetComponent<PlayerController>();
	/// <summary>
	/// No null guard: every caller needs the GameController-tagged object in the loaded scene.
	/// </summary>
	static GameController Game => GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();

	/// <summary>
	/// Each call builds a new array from the objects active at that moment, taking the first T
	/// component of each and dropping objects without one.
	/// </summary>
	static T[] Active<T>() where T : Component =>
		Engine.SceneObjects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();

	/// <summary>Active UBH bullets whose body carries the given tag.</summary>
	static UbhBullet[] Bullets(string tag) =>
		UbhObjectPool.instance.ActiveBullets.Where(b => b.transform.GetChild(0).tag == tag).ToArray();

	/// <summary>
	/// Budget in steps is seconds / StepSeconds rounded up, because the float comparison lets i
	/// reach the last whole number below the ratio. The condition is checked before each step and
	/// once more at the end, so a condition that already holds returns true without stepping.
	/// </summary>
	static bool StepUntil(Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds / Engine.StepSeconds; i++)
		{
			if (done()) return true;
			Engine.Step();
		}
		// This final check covers the state left by the last step.
		return done();
	}

	/// <summary>Spawns a wave enemy as EnemySpawnController does, on the given path of the stage.</summary>
	static EnemyController SpawnEnemy(int kind, int path)
	{
		// Uses the spawner's own prefab list, spawn area and path list, so kind and path are
		// indexes into those arrays.
		EnemySpawnController spawner = Game.GetComponent<EnemySpawnController>();
		GameObject prefab = spawner.hazards[kind];
		Transform t = PoolManager.Pools[Header.POOL_ENEMY].Spawn(prefab.transform, spawner.spawnAreaValues, prefab.transform.rotation);
		EnemyController enemy = t.GetComponent<EnemyController>();
		// The controller and path are set before startActing, so the enemy starts acting with both
		// in place.
		enemy.gameController = Game;
		t.GetComponent<SWS.splineMove>().pathContainer = spawner.enemyPathContainerArray[path];
		enemy.startActing();
		return enemy;
	}

	/// <summary>
	/// Sets the private startTime of BossController to the current wall-clock time minus
	/// secondsAgo, so elapsed time measured from it reads secondsAgo at once. If the field is
	/// renamed, GetField returns null and SetValue throws NullReferenceException.
	/// </summary>
	static void SetBossClock(double secondsAgo)
	{
		typeof(BossController).GetField("startTime", BindingFlags.NonPublic | BindingFlags.Instance)
			.SetValue(Game.GetComponent<BossController>(), DateTime.Now.AddSeconds(-secondsAgo));
	}

	/// <summary>
	/// First active EnemyBoss-tagged enemy, or null while none is out.
	/// </summary>
	static EnemyController Boss => Active<EnemyController>().FirstOrDefault(e => e.tag == "EnemyBoss");

	// ---------------------------------------------------------------- the stage jobs

	[Fact]
	public void SavedShipAndDronesFlyInSettleAndFire()
	{
		// Ship index 1 shows up as child Player_Ship_2 with characterNumber 2, so the saved index
		// counts from 0 and the ship number from 1.
		Stage(ship: 1, drone1: 23, drone2: 105);
		PlayerController player = Player;
		// Right after loading, the player is below y -25. After 0.6 s it is above -20, so it moves
		// up before settling.
		Assert.True(player.transform.position.y < -25f);
		Engine.RunGameSeconds(0.6f);
		Assert.True(player.transform.position.y > -20f, "flies up first");

		PlayerController settled = Settled();
		// Settled position must fall between -14.6 and -13.9.
		Assert.InRange(settled.transform.position.y, -14.6f, -13.9f);
		// Single throws unless exactly one child's name starts with Player_Ship_2.
		Transform ship = player.transform.Cast<Transform>().Single(t => t.name.StartsWith("Player_Ship_2"));
		Assert.Equal(2, ship.GetComponent<PlayerController>().characterNumber);
		// droneList follows the slot order: slot 0 holds drone 023 and slot 1 holds drone 105.
		Assert.StartsWith("Drone_023", player.droneList[0].transform.GetChild(0).name);
		Assert.StartsWith("Drone_105", player.droneList[1].transform.GetChild(0).name);

		// Hazards come in; the lock-on guns of ship and drones open fire at them.
		Assert.True(StepUntil(() => Bullets("ubhPlayerBullet").Select(b => b.GetComponentInChildren<WeaponPower>().weaponGroupName).Distinct().Count() == 3, 6f));
		// The wait above passes once live player bullets carry three distinct weapon group names.
		// Every live player bullet must then have positive speed.
		Assert.All(Bullets("ubhPlayerBullet"), b => Assert.True(b.speed > 0));
	}

	[Fact]
	public void TouchMovesThePlayerInsideTheBoundaryUntilPaused()
	{
		// Default loadout: normal mode, ship 0, no drones.
		Stage();
		PlayerController player = Settled();
		// Pointer at (6, -8). After 0.1 s the ship is only between x 0.5 and 3, so it travels at a
		// capped speed. After one more second it sits on the pointer to two decimals.
		Engine.SetPointer(6f, -8f);
		Engine.RunGameSeconds(0.1f);
		Assert.True(player.transform.position.x > 0.5f && player.transform.position.x < 3f, "moves at its speed");
		Engine.RunGameSeconds(1f);
		Assert.Equal(6f, player.transform.position.x, 2);
		Assert.Equal(-8f, player.transform.position.y, 2);
		// A pointer at x 30 stops the ship at x 14, the right edge of the boundary.
		Engine.SetPointer(30f, -8f);
		Engine.RunGameSeconds(1.5f);
		Assert.Equal(14f, player.transform.position.x, 2);

		// While paused, 20 steps with the pointer moved leave x at 14.
		TestKit.Click("Btn_Pause");
		Engine.SetPointer(-5f, 5f);
		Engine.Step(20);
		Assert.Equal(14f, player.transform.position.x, 2);

		// After resume the ship reaches the pointer set during the pause.
		TestKit.Click("Btn_Resume");
		Engine.RunGameSeconds(1.5f);
		Assert.Equal(-5f, player.transform.position.x, 2);
		Assert.Equal(5f, player.transform.position.y, 2);
		// The pointer is released at the end.
		Engine.ReleasePointer();
	}

	[Fact]
	public void NormalModeSendsHazardWavesDown()
	{
		Stage();
		// Four seconds are enough for the first hazard wave.
		Engine.RunGameSeconds(4f);
		HazardControllerNoShot[] hazards = Active<HazardControllerNoShot>();
		Assert.NotEmpty(hazards);
		float y = hazards[0].transform.position.y;
		Engine.RunGameSeconds(0.5f);
		// Falling more than 2 units in 0.5 s means more than 4 units per second downward.
		Assert.True(hazards[0].transform.position.y < y - 2f);
		// Normal mode sends no EnemyController units in this window.
		Assert.Empty(Active<EnemyController>());
	}

	[Fact]
	public void BossModeSendsBossesThenEnemyWavesOnPathsFiring()
	{
		// Mode 1 loads STAGE_VS_BOSS.
		Stage(mode: 1);
		Engine.RunGameSeconds(4f);
		// Replace strips the clone suffix of the instance name so it can be compared with the
		// prefab name.
		Assert.Equal("Boss_1", Boss.name.Replace("(Clone)", ""));
		Assert.NotEmpty(Bullets("UbhBullet"));
		// The boss is the only EnemyController while it lives.
		Assert.DoesNotContain(Active<EnemyController>(), e => e.tag != "EnemyBoss");

		// While the boss lives no minions come; once it is gone they fly their paths and fire.
		Boss.enemyHealth = 1f;
		// With the boss's health set to 1, player fire finishes it, and a non-boss enemy must then
		// appear within 8 s.
		Assert.True(StepUntil(() => Active<EnemyController>().Any(e => e.tag != "EnemyBoss"), 8f));
		EnemyController minion = Active<EnemyController>().First(e => e.tag != "EnemyBoss");
		SWS.PathManager path = minion.GetComponent<SWS.splineMove>().pathContainer;
		// The minion's path must come from either the single or the paired path array.
		Assert.Contains(path, Game.GetComponent<EnemySpawnController>().enemyPathContainerArray
			.Concat(Game.GetComponent<EnemySpawnController>().enemyPathContainerArrayPair));
		Engine.RunGameSeconds(2f);
		// After 2 s it has flown below y 34.
		Assert.True(minion.transform.position.y < 34f);
		// Counts only enemy bullets whose parent shot sits under the minion's transform.
		Assert.True(StepUntil(() => Bullets("UbhBullet").Any(b => b.parentShot != null && b.parentShot.transform.IsChildOf(minion.transform)), 4f));
		Assert.True(StepUntil(() => Boss != null && Boss.name.StartsWith("Boss_2"), 10f), "the next boss comes in turn");
	}

	[Fact]
	public void BulletsDamageByShipLevelFlashKillExplodeDropAndScore()
	{
		Stage(shipLevel: 5, drone1: 23);
		// Two steps first, so the hazard spawner has run before its SpawnWaves coroutine is
		// stopped by name.
		Engine.Step(2);
		// No hazards: the enemy is the only target.
		Game.GetComponent<HazardSpawnController>().StopCoroutine("SpawnWaves");
		PlayerController player = Settled();
		// The ship's guns held first: drone 023's bullets (base 1, group D02, one grade-3 drone
		// owned) take, at ship level 5, (5 * 3 * 0.01 + 1) * 1 + 1 * (0.1 + 1) = 2.25 each.
		player.playerUbhShotController.StopShot();
		// Kind 2 from the spawner's hazards, on path 1.
		EnemyController enemy = SpawnEnemy(2, 1);
		float full = 0;
		// full stores the health at the first check, with 0 meaning not read yet. The wait ends at
		// the first drop.
		Assert.True(StepUntil(() => { if (full == 0) full = enemy.enemyHealth; return enemy.enemyHealth < full; }, 6f));
		// The lost health must be a whole multiple of 2.25 to three decimals. For example, a loss
		// of 4.5 gives a ratio of 2.0 and a remainder of 0.
		Assert.Equal(0f, Math.Abs((full - enemy.enemyHealth) / 2.25f - Math.Round((full - enemy.enemyHealth) / 2.25f)), 3);
		// A struck enemy's sprite turns red.
		Assert.Equal(Color.red, enemy.GetComponentInChildren<SpriteRenderer>().color);

		// Then the ship's: one bullet (base 2, group P01) takes (5 * 3 * 0.01 + 1) * 2 = 2.3.
		player.playerUbhShotController.StartShot();
		bool shipHit = false;
		float last = enemy.enemyHealth;
		// shipHit keeps true once any single step drops health by 2.3 within 0.001. A step where a
		// drone bullet also lands drops 4.55 and does not count.
		StepUntil(() => { shipHit |= Math.Abs(last - enemy.enemyHealth - 2.3f) < 0.001f; last = enemy.enemyHealth; return shipHit; }, 4f);
		Assert.True(shipHit);
		// Death deactivates the object rather than destroying it.
		Assert.True(StepUntil(() => !enemy.gameObject.activeSelf, 6f), "dies");
		Assert.Contains(Active<SelfDestructByTime>(), e => e.name.StartsWith("Explosion_Small"));
		Assert.Contains(Active<ItemController>(), i => i.tag == "coin");
		Assert.Contains(Active<ItemController>(), i => i.tag == "heal");
		// One kill scores 300.
		Assert.Equal("300", TestKit.Text("Label_Score"));
	}

	[Fact]
	public void ItemsFallMagnetPullsAndPickupPaysOrHeals()
	{
		Stage();
		// Written after the load and before settling, so the pickup adds to 1000.
		ObscuredPrefs.SetInt(Header.GOLD_AMOUNT, 1000);
		PlayerController player = Settled();
		Vector3 p = player.transform.position;
		// Spawned 6 units right of the player and 14 above.
		Transform coin = PoolManager.Pools[Header.POOL_ITEM].Spawn(StagePrefabs.Coin().transform, p + new Vector3(6f, 14f, 0f), Quaternion.identity);
		Engine.RunGameSeconds(0.5f);
		Assert.True(coin.position.y < p.y + 13f, "falls");
		// It falls into the magnet range and is flagged enterMagnet, then it is drawn to the ship.
		Assert.True(StepUntil(() => coin.GetComponent<ItemController>().enterMagnet, 3f), "the magnet catches it");
		Assert.True(StepUntil(() => !coin.gameObject.activeSelf, 2f), "pulled in and picked up");
		Assert.Equal("1", TestKit.Text("Label_Coin"));
		// The pickup shows on the stage label and is also added to the saved gold.
		Assert.Equal(1001, ObscuredPrefs.GetInt(Header.GOLD_AMOUNT));

		// With no shield, a direct hit on HitTrigger takes health from 3 to 2.
		player.playerShield = 0;
		player.hitPoint.GetComponent<HitTrigger>().hit();
		Assert.Equal(2, player.playerHealth);
		// A heal orb 4 units above the ship must bring health back to 3.
		PoolManager.Pools[Header.POOL_ITEM].Spawn(StagePrefabs.HealOrb().transform, player.transform.position + new Vector3(0f, 4f, 0f), Quaternion.identity);
		Assert.True(StepUntil(() => player.playerHealth == 3, 3f));
		Assert.Equal("3", TestKit.Text("Label_Health"));
	}

	[Fact]
	public void HitsTakeShieldThenHealthThenGameOverKeepsBestScoreAndRRestarts()
	{
		Stage();
		// A saved best of 100 that the final score beats.
		ObscuredPrefs.SetInt(Header.NORMAL_MODE_HIGH_SCORE, 100);
		PlayerController player = Settled();
		Game.addScore(250);
		Collider2D hit = player.hitPoint.GetComponent<Collider2D>();

		// An enemy bullet on the hit point: the shield goes first, the ship blinks and cannot be hit.
		UbhObjectPool.instance.GetBullet(StagePrefabs.EnemyBullet(), player.hitPoint.transform.position);
		// Two steps let the pooled bullet reach the hit point.
		Engine.Step(2);
		Assert.Equal(0, player.playerShield);
		Assert.Equal(3, player.playerHealth);
		Assert.Equal("0", TestKit.Text("Label_Shield"));
		// The hit collider is off while the ship is invulnerable.
		Assert.False(hit.enabled);
		Assert.True(StepUntil(() => !player.playerShipSprite.gameObject.activeSelf, 0.5f), "blinks");
		// A second bullet during that time does no harm.
		UbhObjectPool.instance.GetBullet(StagePrefabs.EnemyBullet(), player.hitPoint.transform.position);
		Engine.Step(2);
		Assert.Equal(3, player.playerHealth);
		// Invulnerability ends within 2 s.
		Assert.True(StepUntil(() => hit.enabled, 2f));

		// Then bodies take health, down to game over.
		for (int health = 2; health >= 0; health--)
		{
			// Each pass drops the first hazard prefab one unit above the hit point, taking health
			// to 2, then 1, then 0.
			GameObject rock = Game.GetComponent<HazardSpawnController>().hazards[0];
			PoolManager.Pools[Header.POOL_HAZARD].Spawn(rock.transform, player.hitPoint.transform.position + Vector3.up, Quaternion.identity);
			// player == null uses Unity's overloaded equality, so it is also true once the player
			// object is destroyed.
			Assert.True(StepUntil(() => player == null || player.playerHealth == health, 1f));
			// After the last hit there is no invulnerability to wait for.
			if (health > 0) Assert.True(StepUntil(() => hit.enabled, 2f));
		}
		Engine.Step();
		// The PlayerBase object is gone after game over.
		Assert.Null(Player);
		Assert.Equal(Header.MSG_GAME_OVER, TestKit.Text("Label_GameOver"));
		Assert.Equal(Header.MSG_RESTART, TestKit.Text("Label_Restart"));
		Assert.NotNull(TestKit.Find("Btn_Retry"));
		// The saved best equals the final displayed score, which beat 100.
		Assert.Equal(int.Parse(TestKit.Text("Label_Score")), ObscuredPrefs.GetInt(Header.NORMAL_MODE_HIGH_SCORE));

		// Holding R for two steps restarts the stage: a player again, score 0, no game-over panel.
		Engine.HoldKey(KeyCode.R);
		Engine.Step(2);
		Assert.NotNull(Player);
		Assert.Equal("0", TestKit.Text("Label_Score"));
		Assert.Null(TestKit.Find("Panel_GameOver"));
	}

	[Fact]
	public void NormalModeBossComesAt30sArmsWithItsShotsDiesInStagesAndTheLastRaisesTheRound()
	{
		Stage();
		Settled();
		// 26 s back plus 1.1 s of play puts the clock near 27 s: the encounter is flagged, but no
		// boss is out yet.
		SetBossClock(26);
		Engine.RunGameSeconds(1.1f);
		Assert.Equal(1, Game.bossEncounter);
		Assert.Null(Boss);
		// New hazards show above y 30 for a second: none come while the boss is due or fought.
		Func<bool> newHazard = () => Active<HazardControllerNoShot>().Any(h => h.transform.position.y > 30f);
		Engine.RunGameSeconds(1.5f);
		Assert.False(newHazard());
		// Moving the clock to 31 s brings the boss in within 1.2 s.
		SetBossClock(31);
		Assert.True(StepUntil(() => Boss != null, 1.2f));
		EnemyController boss = Boss;
		Assert.True(StepUntil(() => Game.bossEnergyBarObj.activeSelf, 1f));

		// Hit before its shots start, it takes no damage; then it does and the bar follows.
		for (int i = 0; i < 4; i++)
		{
			// Two seconds in half-second checks, all with no new hazard.
			Engine.RunGameSeconds(0.5f);
			Assert.False(newHazard());
		}
		Assert.True(Bullets("ubhPlayerBullet").Length > 0);
		// Player bullets are flying, yet the boss still has its full grade-1 health and the bar
		// reads 1.
		Assert.Equal(Header.ENEMY_BOSS_HP_GRADE_1_VALUE, boss.enemyHealth);
		Assert.Equal(1f, Game.bossEnergyBarObj.GetComponent<UISlider>().value);
		// Once its shots start, it takes damage and the bar drops below 1.
		Assert.True(StepUntil(() => boss.enemyHealth < Header.ENEMY_BOSS_HP_GRADE_1_VALUE, 3f));
		Assert.True(StepUntil(() => Game.bossEnergyBarObj.GetComponent<UISlider>().value < 1f, 1f));

		boss.enemyHealth = 1f;
		// At 1 health it dies quickly, and the bar hides.
		Assert.True(StepUntil(() => !Game.bossEnergyBarObj.activeSelf, 2f));
		Assert.Contains(Active<CoinController>(), c => true);
		// Two big explosions play before the boss deactivates.
		Assert.True(StepUntil(() => Active<SelfDestructByTime>().Count(e => e.name.StartsWith("Explosion_Big")) == 2, 3f), "big blasts");
		Assert.True(StepUntil(() => !boss.gameObject.activeSelf, 3f));
		Assert.Equal(0, Game.bossEncounter);
		// At least five coins burst out, and the round stays 1 because this was not the last boss.
		Assert.True(Active<ItemController>().Count(i => i.tag == "coin") >= 5, "coin burst");
		Assert.Equal("1", TestKit.Text("Label_Round"));

		// The next boss is the last of the list: its death raises the next round.
		SetBossClock(31);
		// The clock is moved to 31 s again, and Boss_2 arrives within 2.5 s.
		Assert.True(StepUntil(() => Boss != null, 2.5f));
		Assert.StartsWith("Boss_2", Boss.name);
		// Four seconds so its shots start; before that it takes no damage.
		Engine.RunGameSeconds(4f);
		Boss.enemyHealth = 1f;
		Assert.True(StepUntil(() => TestKit.Text("Label_Round") == "2", 3f));
		// After one round, each modifier equals its Header constant.
		Assert.Equal(Header.WAVE_MODIFIER_ENEMY_HEALTH, Game.waveHealthModifier, 4);
		Assert.Equal(Header.WAVE_MODIFIER_ENEMY_HEALTH_BOSS, Game.waveHealthModifierBoss, 4);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(4)]
	[InlineData(5)]
	public void SpecialWeaponButtonLaunchesTheShipsWeaponAfterHalfSpeed(int ship)
	{
		Stage(ship: ship);
		Settled();
		// Cleared so that only sounds played after the click count for ships 4 and 5.
		MasterAudio.PlayedSounds.Clear();
		Func<bool> launched = () =>
		{
			switch (ship)
			{
				case 0: return Active<Mover>().Any(m => m.name.StartsWith("MoonBolt"));
				case 1: return Active<FallMover>().Any();
				case 2: return Active<SelfFadeOut>().Any();
				case 3: return Active<WeaponPower>().Any(w => w.name == "FireCollider");
				default: return MasterAudio.PlayedSounds.Contains("StarFall_dropFx");
			}
		};
		TestKit.Click("Btn_SpecialWeapon");
		// The click halves time at once and shows the aura.
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Contains(Active<ParticleSystem>(), p => p.name.StartsWith("SpWp_Aura"));
		// Three 0.2 s waits at half speed (60 steps of 0.01 s), then the weapon.
		for (int i = 0; i < 50; i++, Engine.Step())
			Assert.True(Time.timeScale == 0.5f && !launched());
		Assert.True(StepUntil(launched, 3f));
		// After the launch, timeScale is back to 1.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PauseStopsTimeAndInputResumeRestartsMenuShowsEarnedCoins()
	{
		TestKit.Fresh();
		TestKit.Load("MENU");
		// The label may hold thousands separators, for example "1,250" parses to 1250 with the
		// invariant culture.
		int gold = int.Parse(TestKit.Text("goldAmountLbl"), System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture);
		TestKit.Click("startGame");
		Assert.Equal("STAGE_NORMAL", Engine.ActiveSceneName);
		PlayerController player = Settled();
		// A coin spawned on the player is picked up within two steps.
		PoolManager.Pools[Header.POOL_ITEM].Spawn(StagePrefabs.Coin().transform, player.transform.position, Quaternion.identity);
		Engine.Step(2);
		Assert.Equal("1", TestKit.Text("Label_Coin"));

		TestKit.Click("Btn_Pause");
		// Pause sets timeScale to 0, shows Panel_Menu and hides the pause button.
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(TestKit.Find("Panel_Menu"));
		Assert.Null(TestKit.Find("Btn_Pause"));
		HazardControllerNoShot rock = Active<HazardControllerNoShot>().First();
		Vector3 rockAt = rock.transform.position;
		// 25 steps with the pointer set move neither the player, still at x 0, nor the rock, which
		// must match its old position exactly.
		Engine.SetPointer(8f, -14f);
		Engine.Step(25);
		Assert.Equal(0f, player.transform.position.x, 3);
		Assert.Equal(rockAt, rock.transform.position);
		TestKit.Click("Btn_Resume");
		Assert.Equal(1f, Time.timeScale);
		// After resume, 10 steps carry the ship past x 1 toward the pointer.
		Engine.Step(10);
		Assert.True(player.transform.position.x > 1f);
		Engine.ReleasePointer();

		TestKit.Click("Btn_Pause");
		TestKit.Click("Btn_Menu");
		Assert.Equal("MENU", Engine.ActiveSceneName);
		// One step lets the menu refresh its gold label, which must show the one coin earned.
		Engine.Step();
		Assert.Equal(gold + 1, int.Parse(TestKit.Text("goldAmountLbl"), System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture));
	}

	// ---------------------------------------------------------------- GameController and gun rules

	[Fact]
	public void ScoreAndCoinsAddUpAndCoinsGoToTheSavedWallet()
	{
		Stage();
		ObscuredPrefs.SetInt(Header.GOLD_AMOUNT, 500);
		// Score 120 + 30 = 150. Coins 2 + 3 = 5, added to the saved 500 for 505.
		Game.addScore(120);
		Game.addScore(30);
		Game.addCoin(2);
		Game.addCoin(3);
		Assert.Equal("150", TestKit.Text("Label_Score"));
		Assert.Equal("5", TestKit.Text("Label_Coin"));
		Assert.Equal(505, ObscuredPrefs.GetInt(Header.GOLD_AMOUNT));
		// Reads again after UseFile on the same FilePath, checking that 505 survives the switch.
		ObscuredPrefs.UseFile(ObscuredPrefs.FilePath);
		Assert.Equal(505, ObscuredPrefs.GetInt(Header.GOLD_AMOUNT));
	}

	[Fact]
	public void BossBarShowsHealthOverItsMaximum()
	{
		Stage();
		GameController game = Game;
		UISlider bar = game.bossEnergyBarObj.GetComponent<UISlider>();
		Assert.False(game.bossEnergyBarObj.activeSelf);
		game.initBossHealth(2000);
		game.showBossHealthBar();
		Assert.True(game.bossEnergyBarObj.activeSelf);
		// Right after initBossHealth and show, the bar reads full.
		Assert.Equal(1f, bar.value);
		game.updateBossHealth(500);
		// The bar is health over the maximum: 500 / 2000 = 0.25.
		Assert.Equal(0.25f, bar.value, 4);
		game.updateBossHealth(-40);
		// Negative health gives 0, not a negative value.
		Assert.Equal(0f, bar.value);
		game.hideBossHealthBar();
		Assert.False(game.bossEnergyBarObj.activeSelf);
	}

	[Fact]
	public void EachNextRoundCompoundsTheHealthModifiers()
	{
		Stage();
		Assert.Equal(1f, Game.waveHealthModifier);
		// Two rounds from round 1 lead to round 3. The modifiers compound: 1.2 × 1.2 = 1.44 and 2
		// × 2 = 4.
		Game.setUpNextRound();
		Game.setUpNextRound();
		Assert.Equal("3", TestKit.Text("Label_Round"));
		Assert.Equal(1.44f, Game.waveHealthModifier, 4);
		Assert.Equal(4f, Game.waveHealthModifierBoss, 4);
	}

	[Theory]
	[InlineData(0, 900, 1000, 1000)]
	[InlineData(0, 1200, 1000, 1200)]
	[InlineData(1, 1200, 1000, 1200)]
	public void HighScoreOfTheModeIsKeptOnlyWhenBeaten(int mode, int score, int best, int kept)
	{
		// Rows: 900 against a best of 1000 keeps 1000. 1200 beats 1000 in either mode.
		Stage(mode: mode);
		string key = mode == 1 ? Header.BOSS_MODE_HIGH_SCORE : Header.NORMAL_MODE_HIGH_SCORE;
		string other = mode == 1 ? Header.NORMAL_MODE_HIGH_SCORE : Header.BOSS_MODE_HIGH_SCORE;
		ObscuredPrefs.SetInt(key, best);
		Game.addScore(score);
		// The second game over, after another 5000, must not change the kept value.
		Game.GameOver();
		Game.addScore(5000);
		Game.GameOver();
		Assert.Equal(kept, ObscuredPrefs.GetInt(key));
		// The other mode's key still reads 0.
		Assert.Equal(0, ObscuredPrefs.GetInt(other));
	}

	[Fact]
	public void FireRateSpeedsUpSlowsDownAndRecovers()
	{
		Stage();
		GameObject bolt = SceneKit.Prefab("TestBolt");
		// Set as the inspector would, before the gun wakes up.
		GameObject gunPrefab = SceneKit.Prefab("PlayerGun");
		// Fields are set on the prefab's component before Instantiate, so the copy starts with
		// them.
		WeaponController_Player template = gunPrefab.AddComponent<WeaponController_Player>();
		template.shot = bolt;
		template.delayPerShot = 0.2f;
		template.shotCount = 3;
		WeaponController_Player gun = UnityEngine.Object.Instantiate(gunPrefab).GetComponent<WeaponController_Player>();
		Engine.Step();

		// Shots fired in two seconds at the gun's current rate.
		Func<int> fired = () =>
		{
			int before = Engine.SceneObjects.Count(o => o.name.StartsWith("TestBolt"));
			Engine.RunGameSeconds(2f);
			return Engine.SceneObjects.Count(o => o.name.StartsWith("TestBolt")) - before;
		};
		gun.startShot();
		// A delay of 0.2 over 2 s gives about 10 shots, so the count may be 9 to 11.
		Assert.InRange(fired(), 9, 11);
		gun.speedUpFireRate();
		// speedUpFireRate halves the delay to 0.1, for about 20 shots.
		Assert.Equal(0.1f, gun.delayPerShot, 4);
		Assert.InRange(fired(), 19, 21);
		gun.speedDownFireRate();
		gun.speedDownFireRate();
		// Two slowdowns double the delay twice, 0.1 to 0.2 to 0.4, for about 5 shots.
		Assert.Equal(0.4f, gun.delayPerShot, 4);
		Assert.InRange(fired(), 4, 6);
		gun.recoverFireRate();
		// recoverFireRate restores the starting 0.2.
		Assert.Equal(0.2f, gun.delayPerShot, 4);
		Assert.InRange(fired(), 9, 11);
		gun.stopShot();
		// After stopShot, no new bolts appear.
		Assert.Equal(0, fired());
	}

	[Fact]
	public void SineWaveNwayFiresLinesOfWaysSpreadAroundTheCenter()
	{
		Stage();
		GameObject gunObj = new GameObject("EnemyGun");
		UbhSinWaveBulletNwayShot_Custom shot = gunObj.AddComponent<UbhSinWaveBulletNwayShot_Custom>();
		shot.m_bulletPrefab = StagePrefabs.EnemyBullet();
		shot.m_bulletSpeed = 5f;
		shot.m_wayNum = 5;
		shot.m_bulletNum = 10;
		shot.m_centerAngle = 180f;
		shot.m_betweenAngle = 10f;
		shot.m_nextLineDelay = 0.2f;
		Engine.Step();

		shot.Shot();
		UbhBullet[] line = UbhObjectPool.instance.ActiveBullets.Where(b => b.parentShot == shot).ToArray();
		Assert.True(shot.shooting);
		// Five ways at 10° apart around 180° span 180 ± 20: 160, 170, 180, 190, 200.
		Assert.Equal(new float[] { 160, 170, 180, 190, 200 }, line.Select(b => b.angle).OrderBy(a => a));
		Engine.RunGameSeconds(0.25f);
		// Ten bullets at five per line make two lines. The second is due after the 0.2 s line
		// delay, so both are out by 0.25 s and shooting has ended.
		Assert.Equal(10, UbhObjectPool.instance.ActiveBullets.Count(b => b.parentShot == shot));
		Assert.False(shot.shooting);
		Assert.Equal(2, shot.firedCount);
	}

	// ---------------------------------------------------------------- player, weapons and bullets

	[Theory]
	[InlineData(10, 2f, 2.6f)]
	[InlineData(5, 3f, 3.45f)]
	[InlineData(1, 1f, 1.03f)]
	public void BulletDamageTakesThreePercentPerShipLevelOnceTimesThePower(int level, float power, float damage)
	{
		Stage(ship: 2, shipLevel: level);
		// Damage is (level × 3 × 0.01 + 1) × power. For example, level 10 with power 2 gives 1.3 ×
		// 2 = 2.6.
		Assert.Equal(damage, Header.getBulletDamage("P01", power), 4);
	}

	[Fact]
	public void DronesSitOnTheirOwnAnchorsAndGetChildTransformFindsThem()
	{
		Stage(drone1: 23, drone2: 105);
		PlayerController player = Settled();
		for (int i = 0; i < 2; i++)
		{
			Transform anchor = player.droneList[i].transform;
			// The drone sits at its anchor's height, and getChildTransform returns that first
			// child.
			Assert.Equal(anchor.position.y, anchor.GetChild(0).position.y, 3);
			Assert.Same(anchor.GetChild(0), Util.getChildTransform(anchor));
		}
	}

	[Theory]
	[InlineData(0)]
	[InlineData(2)]
	public void SpecialWeaponStopEndsTheRunningStrikes(int ship)
	{
		Stage(ship: ship);
		Settled();
		// SingleOrDefault throws if more than one is active. Ship 0 is expected to have the moon
		// weapon, ship 2 the lightning.
		SpWp_SuperMoon moon = Active<SpWp_SuperMoon>().SingleOrDefault();
		SpWp_Lightning lightning = Active<SpWp_Lightning>().SingleOrDefault();
		// Counts as striking while any fading object exists or a MoonShot or ReflectBar object can
		// be found.
		Func<bool> striking = () => Active<SelfFadeOut>().Any() || TestKit.Find("MoonShot") != null || TestKit.Find("ReflectBar") != null;
		if (moon != null) moon.spWpStart(); else lightning.spWpStart();
		Engine.RunGameSeconds(1.5f);
		Assert.True(striking());
		if (moon != null) moon.spWpStop(); else lightning.spWpStop();
		Engine.RunGameSeconds(0.5f);
		// After stop and 0.5 s to settle, nothing striking may appear for 5 s.
		Assert.False(StepUntil(striking, 5f));
	}

	[Fact]
	public void FallingStarsReturnTheirImpactsToTheImpactPool()
	{
		Stage(ship: 1);
		Settled();
		System.IO.TextWriter err = Console.Error;
		System.IO.StringWriter log = new System.IO.StringWriter();
		// Error output is captured and restored in finally, even if an assertion inside throws.
		Console.SetError(log);
		try
		{
			Active<SpWp_StarFall>().Single().spWpStart();
			Assert.True(StepUntil(() => Active<FallMoverSuper>().Any(), 6f));
			Engine.RunGameSeconds(3f);
		}
		finally { Console.SetError(err); }
		Assert.Contains(Engine.SceneObjects, o => o.name.StartsWith("StarFall_Impact"));
		// The captured log must not contain this pool message.
		Assert.DoesNotContain("SpawnPool ParticleEffectPool", log.ToString());
	}

	[Fact]
	public void LaserColliderStaysOnSizedToTheHitAndARestartRunsOneLoop()
	{
		Stage();
		GameObject target = new GameObject("LaserTarget");
		target.layer = Header.TARGET_LAYER;
		target.transform.position = new Vector3(0f, 10f, 0f);
		target.AddComponent<BoxCollider>();
		GameObject gun = new GameObject("Laser");
		// -90° about x turns the gun's forward axis to +y.
		gun.transform.rotation = Quaternion.Euler(-90f, 0f, 0f);
		LaserController laser = gun.AddComponent<LaserController>();
		laser.boxCollider = gun.AddComponent<BoxCollider>();
		laser.muzzleEffect = StagePrefabs.Muzzle();
		laser.delayPerConsequence = 1f;
		Engine.Step(2);
		// The ray points up and enters the target's face at y 9.5.
		Assert.True(laser.boxCollider.enabled, "left on for the next physics step");
		// A unit box centred at y 10 has its lower face at 9.5, the distance from the gun at the
		// origin, so the collider is 9.5 long.
		Assert.Equal(9.5f, laser.boxCollider.size.y, 3);

		// Each muzzle flash lasts 0.5 s and one loop fires once a second: never two at once.
		Engine.RunGameSeconds(0.6f);
		// Restarts the loop 0.6 s in.
		laser.disableShoot();
		laser.enableShoot();
		int most = 0;
		for (int i = 0; i < 150; i++, Engine.Step())
			most = Math.Max(most, Active<ParticleSystem>().Count(p => p.name.StartsWith("Muzzle")));
		// Over the next 150 steps, at most one muzzle effect is live at any time.
		Assert.Equal(1, most);
	}

	[Fact]
	public void PlayAnimationWalksItsSpritesAtItsFps()
	{
		Stage();
		GameObject go = new GameObject("Walker");
		SpriteRenderer sprite = go.AddComponent<SpriteRenderer>();
		playAnimation anim = go.AddComponent<playAnimation>();
		anim.walking = new[] { new Sprite("W0"), new Sprite("W1"), new Sprite("W2") };
		// 5 fps is 0.2 s a frame: still W0 at 0.1 s, W1 by 0.3 s.
		anim.animationFps = 5f;
		Engine.Step();
		Assert.Equal("W0", sprite.sprite.name);
		Engine.RunGameSeconds(0.1f);
		Assert.Equal("W0", sprite.sprite.name);
		Engine.RunGameSeconds(0.2f);
		Assert.Equal("W1", sprite.sprite.name);
	}

	[Fact]
	public void BulletAnimatorShotRestartsTheAnimationNotAddsOne()
	{
		Stage();
		GameObject go = new GameObject("Beam");
		go.AddComponent<SpriteRenderer>();
		BulletAnimator anim = go.AddComponent<BulletAnimator>();
		anim.bulletSprites = new[] { new Sprite("B0"), new Sprite("B1") };
		anim.sizeType = BulletAnimator.SizeType.Increase;
		anim.bulletSizeInc = 2f;
		// A huge maximum so the width is never capped.
		anim.bulletSizeIncMax = 1e9f;
		anim.spriteChangeTermBeam = 0.1f;
		Engine.Step();
		anim.Shot();
		float x = go.transform.localScale.x;
		// One run doubles the width every 0.1 s: ten times in a second.
		Engine.RunGameSeconds(1f);
		// Ten doublings give 2^10, so log2 is about 10. A second, overlapping run would double the
		// rate.
		Assert.InRange(Math.Log(go.transform.localScale.x / x, 2), 9, 11);
	}

	[Fact]
	public void EnemyBulletsAreReleasedOnEnteringTheEdgeOfThePlayArea()
	{
		Stage();
		GameObject gunObj = new GameObject("EnemyGun");
		// Fired straight down at 5 units per second from y -18.
		gunObj.transform.position = new Vector3(10f, -18f, 0f);
		UbhSinWaveBulletNwayShot_Custom shot = gunObj.AddComponent<UbhSinWaveBulletNwayShot_Custom>();
		shot.m_bulletPrefab = StagePrefabs.EnemyBullet();
		shot.m_bulletSpeed = 5f;
		shot.m_wayNum = 1;
		shot.m_bulletNum = 1;
		shot.m_centerAngle = 180f;
		Engine.Step();
		shot.Shot();
		Assert.Single(UbhObjectPool.instance.ActiveBullets, b => b.parentShot == shot);
		// Beside the player. The play area ends at y -22 and the edge below it is 10 deep: 2 s to cross.
		Engine.RunGameSeconds(1.2f);
		// After 1.2 s the bullet has moved 6 units to about y -24, inside the edge, and is already
		// released.
		Assert.DoesNotContain(UbhObjectPool.instance.ActiveBullets, b => b.parentShot == shot);
	}

	// ---------------------------------------------------------------- enemies, hazards and spawners

	/// <summary>A blast whose own timer (10 s) outlasts the despawn delay its controller gives it.</summary>
	static GameObject SlowBlast() => StagePrefabs.Explosion("Explosion_Slow", 10f);

	/// <summary>
	/// First active slow blast, or null.
	/// </summary>
	static GameObject LiveBlast() => Engine.SceneObjects.FirstOrDefault(o => o.activeInHierarchy && o.name.StartsWith("Explosion_Slow"));

	/// <summary>An EnemyControllerNoShot prefab with the given tag, on the path, exploding in the slow blast.</summary>
	static EnemyControllerNoShot NoShotEnemy(string tag, float health, SWS.PathManager path)
	{
		// The prefab gets the given tag, the target layer, a sprite child, a 4 × 4 collider and
		// the path.
		GameObject prefab = SceneKit.Prefab("NoShot_" + tag, null, tag);
		prefab.layer = Header.TARGET_LAYER;
		SceneKit.Prefab("Sprite", prefab.transform).AddComponent<SpriteRenderer>();
		prefab.AddComponent<BoxCollider2D>().size = new Vector2(4f, 4f);
		prefab.AddComponent<SWS.splineMove>().pathContainer = path;
		EnemyControllerNoShot enemy = prefab.AddComponent<EnemyControllerNoShot>();
		enemy.gameController = Game;
		enemy.enemyHealth = health;
		enemy.explosion = SlowBlast();
		enemy.explosionTimes = 1;
		enemy.explosionSnd = SceneKit.Clip("Blast");
		// One empty array is shared by all three fields.
		enemy.shotSpawn = enemy.explosionStarts = enemy.explosionEnds = new GameObject[0];
		return enemy;
	}

	/// <summary>
	/// Spawns from the enemy pool at (10, 10).
	/// </summary>
	static T FromEnemyPool<T>(T prefab) where T : Component =>
		PoolManager.Pools[Header.POOL_ENEMY].Spawn(prefab.transform, new Vector3(10f, 10f, 0f), Quaternion.identity).GetComponent<T>();

	[Fact]
	public void ShotHazardsBlastGoesBackToItsPoolAfterItsDelay()
	{
		Stage();
		foreach (GameObject rock in Game.GetComponent<HazardSpawnController>().hazards)
			rock.GetComponent<HazardControllerNoShot>().explosion = SlowBlast();
		GameObject blast = null;
		Assert.True(StepUntil(() => (blast = LiveBlast()) != null, 10f));
		Engine.RunGameSeconds(1.2f);
		// 1.2 s after it appears the blast is inactive, well before its own 10 s timer.
		Assert.False(blast.activeSelf);
	}

	[Fact]
	public void NoShotEnemyLeavesTheBossBarAloneAndItsBlastGoesBackAfterThreeSeconds()
	{
		Stage();
		Game.initBossHealth(2000);
		// 1000 / 2000 puts the bar at 0.5.
		Game.updateBossHealth(1000);
		FromEnemyPool(NoShotEnemy("EnemyUbh", 1f, Game.GetComponent<EnemySpawnController>().enemyPathContainerArray[1]));
		GameObject blast = null;
		Assert.True(StepUntil(() => (blast = LiveBlast()) != null, 8f), "shot down");
		// Killing this EnemyUbh-tagged enemy leaves the bar at 0.5.
		Assert.Equal(0.5f, Game.bossEnergyBarObj.GetComponent<UISlider>().value, 4);
		Engine.RunGameSeconds(3.1f);
		Assert.False(blast.activeSelf);
	}

	[Fact]
	public void NoShotBossDropsCoinsWhenShotDown()
	{
		Stage();
		// Tagged EnemyBoss, on the first boss prefab's path.
		EnemyControllerNoShot prefab = NoShotEnemy("EnemyBoss", 100f, Game.GetComponent<BossController>().bosses[0].GetComponent<SWS.splineMove>().pathContainer);
		prefab.bossDropper = SceneKit.Prefab("BossDropper");
		prefab.bossDropper.AddComponent<ItemDropController>().coinBank = new GameObject[] { StagePrefabs.Coin() };
		EnemyControllerNoShot boss = FromEnemyPool(prefab);
		// Its bar must show before it is killed.
		Assert.True(StepUntil(() => Game.bossEnergyBarObj.activeSelf, 4f), "armed");
		boss.enemyHealth = 1f;
		Assert.True(StepUntil(() => Active<ItemController>().Any(i => i.tag == "coin"), 4f));
	}

	[Fact]
	public void NoSplineEnemyReusedFromThePoolFiresAgainAndItsBlastGoesBackAfterThreeSeconds()
	{
		Stage();
		GameObject prefab = SceneKit.Prefab("NoSpline", null, "EnemyUbh");
		prefab.AddComponent<SpriteRenderer>();
		prefab.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 1f);
		EnemyController_No_Spline template = prefab.AddComponent<EnemyController_No_Spline>();
		template.enemyHealth = 1f;
		template.explosion = SlowBlast();
		template.shotSpawn = new GameObject[] { StagePrefabs.EnemyGun(SceneKit.Prefab("ShotSpawn", prefab.transform), 3, 20f, 7f, 1, 1f) };
		// Starts inactive. It is placed on the enemy and switched on to kill it.
		GameObject bolt = SceneKit.Obj("Bolt", null, "piercingBolt", false);
		bolt.AddComponent<BoxCollider>();
		bolt.AddComponent<WeaponPower>().weaponGroupName = Header.FIRED_BY_PLAYER;
		bolt.GetComponent<WeaponPower>().weaponBaseDamage = 5f;

		EnemyController_No_Spline enemy = FromEnemyPool(template);
		UbhShotCtrl gun = enemy.GetComponentInChildren<UbhShotCtrl>();
		for (int life = 0; life < 2; life++)
		{
			// The second life must get the same instance back from the pool.
			if (life > 0) Assert.Same(enemy, FromEnemyPool(template));
			enemy.startActing(null);
			// The gun must fire again in each life.
			Assert.True(StepUntil(() => gun.shooting, 1f), "fires");
			bolt.transform.position = enemy.transform.position;
			bolt.SetActive(true);
			Assert.True(StepUntil(() => !enemy.gameObject.activeSelf, 1f), "dies");
			bolt.SetActive(false);
			GameObject blast = LiveBlast();
			Engine.RunGameSeconds(3.1f);
			// Each life's blast is gone 3.1 s after death.
			Assert.False(blast.activeSelf);
		}
	}

	[Fact]
	public void WavesSendEveryKindOfRockAndGunner()
	{
		Stage(mode: 1);
		Assert.True(StepUntil(() => Boss != null, 2f));
		// Stops further bosses, then kills the current one, so only waves remain.
		Game.GetComponent<BossController>().StopCoroutine("SpawnBossWaves");
		Boss.enemyHealth = 1f;
		var kinds = new System.Collections.Generic.HashSet<string>();
		StepUntil(() =>
		{
			foreach (Component c in Active<HazardControllerNoShot>().Concat<Component>(Active<EnemyController>()))
				if (c.tag != "EnemyBoss") kinds.Add(c.name.Replace("(Clone)", ""));
			// Names without the clone suffix, boss excluded, until six kinds are seen within 60 s.
			return kinds.Count == 6;
		}, 60f);
		Assert.Contains("Hazard_Rock_L", kinds);
		Assert.Contains("Enemy_Gunner_3", kinds);
		Assert.Equal(6, kinds.Count);
	}
}
