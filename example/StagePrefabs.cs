using System.Collections.Generic;
using UnityEngine;
using static SceneKit;

/// <summary>
/// The stage's prefabs, as its inspector and Resources folder hold them: the ships
/// (Prefabs/Player/PlayerList/Player_Ship_1..6) with their guns and super weapons, enemy and player
/// bullets, enemies, bosses and hazards on the target layer, coins and orbs, explosions, clouds and
/// the super weapons' effects. Missing art is a blank SpriteRenderer.
/// </summary>
public static class StagePrefabs
{
	static GameObject Blank(string name, Transform parent, Vector3 localPosition)
	{
		GameObject go = SceneKit.Prefab(name, parent);
		go.transform.localPosition = localPosition;
		return go;
	}

	static SpriteRenderer Sprite(GameObject parent)
	{
		return SceneKit.Prefab("Sprite", parent.transform).AddComponent<SpriteRenderer>();
	}

	static WeaponPower Power(GameObject go, string group, float damage)
	{
		WeaponPower power = go.AddComponent<WeaponPower>();
		power.weaponGroupName = group;
		power.weaponBaseDamage = damage;
		return power;
	}

	static ParticleSystem Particles(GameObject go, float duration)
	{
		ParticleSystem ps = go.AddComponent<ParticleSystem>();
		ParticleSystem.MainModule main = ps.main;
		main.duration = duration;
		return ps;
	}

	// ---------------------------------------------------------------- effects

	/// <summary>A blank blast that goes back to its pool (Header.POOL_EXPLOSION) after lifeTime.</summary>
	public static GameObject Explosion(string name, float lifeTime)
	{
		return Cached(name, () =>
		{
			GameObject go = SceneKit.Prefab(name);
			go.AddComponent<SpriteRenderer>();
			Particles(go, lifeTime);
			go.AddComponent<SelfDestructByTime>().lifeTime = lifeTime;
			return go;
		});
	}

	public static GameObject Cloud(string name)
	{
		return Cached(name, () =>
		{
			GameObject go = SceneKit.Prefab(name);
			go.AddComponent<SpriteRenderer>();
			go.AddComponent<Mover>().speed = -6f;
			go.AddComponent<SelfDestructByTime>().lifeTime = 12f;
			return go;
		});
	}

	// ---------------------------------------------------------------- bullets

	/// <summary>An enemy UBH bullet: UbhSimpleBullet root, child collider tagged UbhBullet.</summary>
	public static GameObject EnemyBullet()
	{
		return Cached("Bullet_Enemy", () =>
		{
			GameObject bullet = SceneKit.Prefab("Bullet_Enemy");
			bullet.AddComponent<UbhSimpleBullet>();
			GameObject body = SceneKit.Prefab("Body", bullet.transform, "UbhBullet");
			body.AddComponent<SpriteRenderer>();
			body.AddComponent<CircleCollider2D>().radius = 0.3f;
			return bullet;
		});
	}

	/// <summary>A UBH gun aimed down (180) for enemies: lines of ways bullets, looping.</summary>
	public static GameObject EnemyGun(GameObject gun, int ways, float between, float speed, int lines, float afterDelay)
	{
		UbhSinWaveBulletNwayShot_Custom shot = gun.AddComponent<UbhSinWaveBulletNwayShot_Custom>();
		shot.m_bulletPrefab = EnemyBullet();
		shot.m_wayNum = ways;
		shot.m_bulletNum = ways * lines;
		shot.m_bulletSpeed = speed;
		shot.m_centerAngle = 180f;
		shot.m_betweenAngle = between;
		shot.m_nextLineDelay = 0.3f;
		shot.m_waveSpeed = 4f;
		shot.m_waveRangeSize = 8f;
		UbhShotCtrl ctrl = gun.AddComponent<UbhShotCtrl>();
		ctrl.m_loop = true;
		ctrl.m_shotList.Add(new UbhShotCtrl.ShotInfo { m_shotObj = shot, m_afterDelay = afterDelay });
		return gun;
	}

	/// <summary>A ship gun: lock-on sine-wave n-way shot at the nearest target on the target layer.</summary>
	public static GameObject LockOnGun(GameObject gun, GameObject bullet, int ways, float afterDelay, bool loop = true)
	{
		UbhSinWaveBulletNwayLockOnShot_Custom shot = gun.AddComponent<UbhSinWaveBulletNwayLockOnShot_Custom>();
		shot.m_bulletPrefab = bullet;
		shot.m_wayNum = ways;
		shot.m_bulletNum = ways;
		shot.m_bulletSpeed = 24f;
		shot.m_centerAngle = 0f;
		shot.m_betweenAngle = 4f;
		shot.m_waveSpeed = 10f;
		shot.m_waveRangeSize = 3f;
		shot.m_targetTagName = "EnemyUbh";
		// Bullets that miss leave the top of the screen: they go back to the UBH pool.
		shot.m_useAutoRelease = true;
		shot.m_autoReleaseTime = 2.5f;
		UbhShotCtrl ctrl = gun.AddComponent<UbhShotCtrl>();
		ctrl.m_loop = loop;
		ctrl.m_shotList.Add(new UbhShotCtrl.ShotInfo { m_shotObj = shot, m_afterDelay = afterDelay });
		return gun;
	}

	// ---------------------------------------------------------------- items

	/// <summary>A pickup: ItemController, Rigidbody2D, SelfAddForce, trigger, tagged coin, heal or power.</summary>
	public static GameObject Item(string name, string tag, Header.ITEM_TYPE type, int value)
	{
		return Cached(name, () =>
		{
			GameObject go = SceneKit.Prefab(name, null, tag);
			go.AddComponent<SpriteRenderer>();
			go.AddComponent<Rigidbody2D>();
			go.AddComponent<CircleCollider2D>().radius = 0.5f;
			go.AddComponent<SelfAddForce>().orgDropSpeed = 10f;
			ItemController item = go.AddComponent<ItemController>();
			item.itemType = type;
			item.itemValue = value;
			item.increment = 0.3f;
			go.AddComponent<SelfDestructByTime>().lifeTime = 12f;
			return go;
		});
	}

	public static GameObject Coin() { return Item("Coin", "coin", Header.ITEM_TYPE.COIN_AMOUNT_GRADE_1, Header.COIN_AMOUNT_GRADE_1_VALUE); }
	public static GameObject CoinBig() { return Item("Coin_Big", "coin", Header.ITEM_TYPE.COIN_AMOUNT_GRADE_2, Header.COIN_AMOUNT_GRADE_1_VALUE); }
	public static GameObject HealOrb() { return Item("Orb_Heal", "heal", Header.ITEM_TYPE.ITEM_RESTORE_HEALTH, 1); }
	public static GameObject PowerOrb() { return Item("Orb_Power", "power", Header.ITEM_TYPE.ITEM_ATTACK_POWER, 1); }

	/// <summary>The boss's coin burst (CoinController), spawned from the item pool.</summary>
	public static GameObject CoinBurst()
	{
		return Cached("CoinBurst", () =>
		{
			GameObject go = SceneKit.Prefab("CoinBurst");
			CoinController cc = go.AddComponent<CoinController>();
			cc.hazards = new GameObject[] { Coin(), CoinBig() };
			cc.hazardCount = 5;
			cc.spawnWait = 0.05f;
			cc.startWait = 0.3f;
			cc.coinForceX = 300f;
			cc.coinForceY = 600f;
			return go;
		});
	}

	// ---------------------------------------------------------------- enemies

	/// <summary>
	/// A wave enemy (tag EnemyUbh, layer 17): EnemyController with its explosion, drops and gun, a
	/// splineMove the spawner gives a path, and EnemyShotEnabler_EC to start its gun.
	/// </summary>
	public static GameObject Enemy(string name, float health, int score, GameObject orb)
	{
		return Cached(name, () =>
		{
			GameObject go = SceneKit.Prefab(name, null, "EnemyUbh");
			go.layer = Header.TARGET_LAYER;
			Sprite(go);
			go.AddComponent<BoxCollider2D>().size = new Vector2(2f, 2f);
			SWS.splineMove move = go.AddComponent<SWS.splineMove>();
			move.speed = 7f;
			GameObject gun = EnemyGun(Blank("ShotSpawn", go.transform, new Vector3(0f, -1f, 0f)), 3, 20f, 7f, 1, 1.6f);
			EnemyController ec = go.AddComponent<EnemyController>();
			ec.enemySizeType = Header.EnemySizeType.ENEMY_BASIC;
			ec.enemyHealthGrade = Header.EnemyHealthGrade.ENEMY_HP_GRADE_3;
			ec.enemyHealth = health;
			ec.enemyScore = score;
			ec.explosion = Explosion("Explosion_Small", 1.0f);
			ec.explosionTimes = 1;
			ec.explosionSnd = Clip("Explosion_Small_Snd");
			ec.coin = Coin();
			ec.powerOrb = orb;
			ec.shotSpawn = new GameObject[] { gun };
			ec.coinBank = new GameObject[0];
			ec.explosionStarts = new GameObject[0];
			ec.explosionEnds = new GameObject[0];
			go.AddComponent<EnemyShotEnabler_EC>().delayTime = 1.0f;
			// Back to the pool once its path has taken it off screen.
			go.AddComponent<SelfDestructByTime>().lifeTime = 20f;
			return go;
		});
	}

	/// <summary>
	/// A boss (tag EnemyBoss, layer 17, a polygon hit box the boundary enables) on its own path; its
	/// shots (and its arming) start shotDelay after it appears. It explodes in stages and bursts coins.
	/// </summary>
	public static GameObject Boss(string name, float health, int score, SWS.PathManager path, bool isLastBoss, int ways)
	{
		GameObject go = SceneKit.Prefab(name, null, "EnemyBoss");
		go.layer = Header.TARGET_LAYER;
		Sprite(go);
		go.transform.localScale = new Vector3(6f, 4f, 1f);
		go.AddComponent<PolygonCollider2D>();
		SWS.splineMove move = go.AddComponent<SWS.splineMove>();
		move.speed = 5f;
		move.pathContainer = path;
		GameObject gunL = EnemyGun(Blank("ShotSpawn_L", go.transform, new Vector3(-0.3f, -0.4f, 0f)), ways, 14f, 8f, 2, 1.2f);
		GameObject gunR = EnemyGun(Blank("ShotSpawn_R", go.transform, new Vector3(0.3f, -0.4f, 0f)), ways, 14f, 8f, 2, 1.2f);
		EnemyController ec = go.AddComponent<EnemyController>();
		ec.isLastBoss = isLastBoss;
		ec.enemySizeType = Header.EnemySizeType.ENEMY_BOSS_MID;
		ec.enemyHealth = health;
		ec.enemyScore = score;
		ec.explosion = Explosion("Explosion_Small", 1.0f);
		ec.explosionTimes = 6;
		ec.explosionStartDelayTime = 0.15f;
		ec.explosionStarts = new GameObject[] { Explosion("Explosion_Big_1", 1.5f), Explosion("Explosion_Big_2", 1.5f) };
		ec.explosionDelayTimeBig = 0.4f;
		ec.explosionEnds = new GameObject[] { Explosion("Explosion_Boss_End", 2.0f) };
		ec.explosionSnd = Clip("Explosion_Big_Snd");
		ec.explosionSndBoss = Clip("Explosion_Boss_Snd");
		ec.coin = Coin();
		ec.coinControllerBoss = CoinBurst();
		ec.coinBank = new GameObject[] { Coin(), CoinBig() };
		ec.shotSpawn = new GameObject[] { gunL, gunR };
		go.AddComponent<EnemyShotEnabler_EC>().delayTime = 2.5f;
		return go;
	}

	/// <summary>A falling hazard (tag Enemy, layer 17): HazardControllerNoShot and a Mover heading down.</summary>
	public static GameObject Hazard(string name, Header.HazardHealthGrade grade, float health, int score, float radius, float speed)
	{
		return Cached(name, () =>
		{
			GameObject go = SceneKit.Prefab(name, null, "Enemy");
			go.layer = Header.TARGET_LAYER;
			Sprite(go);
			go.AddComponent<CircleCollider2D>().radius = radius;
			go.AddComponent<Mover>().speed = -speed;
			HazardControllerNoShot hc = go.AddComponent<HazardControllerNoShot>();
			hc.hazardHealthGrade = grade;
			hc.enemyHealth = health;
			hc.enemyScore = score;
			hc.explosion = Explosion("Explosion_Small", 1.0f);
			hc.explosionTimes = 1;
			// Back to the pool once it has fallen off the bottom of the screen.
			go.AddComponent<SelfDestructByTime>().lifeTime = 64f / speed;
			return go;
		});
	}

	// ---------------------------------------------------------------- super weapons

	public static GameObject Aura() { return Cached("SpWp_Aura", () => { GameObject go = SceneKit.Prefab("SpWp_Aura"); Particles(go, 1.5f); return go; }); }
	public static GameObject Muzzle() { return Cached("Muzzle", () => { GameObject go = SceneKit.Prefab("Muzzle"); Particles(go, 0.2f); return go; }); }
	public static GameObject ImpactParticle() { return Explosion("StarFall_Impact", 1.0f); }

	/// <summary>A piercing super-weapon body: a trigger with WeaponPower that enemies take damage from.</summary>
	static BoxCollider2D Piercing(GameObject go, string tag, Vector2 size, float damage)
	{
		go.tag = tag;
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = size;
		Power(go, Header.FIRED_BY_PLAYER, damage);
		return box;
	}

	public static GameObject Star(string name, bool super)
	{
		return Cached(name, () =>
		{
			GameObject go = SceneKit.Prefab(name);
			go.AddComponent<SpriteRenderer>();
			Piercing(go, "ubhPlayerBulletPiercing", new Vector2(super ? 4f : 2f, super ? 4f : 2f), super ? 6f : 3f);
			go.AddComponent<BoxCollider>().size = new Vector3(1f, 1f, 1f);
			if (super) go.AddComponent<FallMoverSuper>().explosion = ImpactParticle();
			else go.AddComponent<FallMover>().explosion = ImpactParticle();
			return go;
		});
	}

	public static GameObject Lightning(string name, float width)
	{
		return Cached(name, () =>
		{
			GameObject go = SceneKit.Prefab(name);
			go.AddComponent<SpriteRenderer>();
			Piercing(go, "laserBeam", new Vector2(width, 50f), 3f);
			go.AddComponent<SelfFadeOut>();
			return go;
		});
	}

	public static GameObject MoonBolt()
	{
		return Cached("MoonBolt", () =>
		{
			GameObject go = SceneKit.Prefab("MoonBolt");
			go.AddComponent<SpriteRenderer>();
			Piercing(go, "piercingBolt", new Vector2(3f, 3f), 5f);
			go.AddComponent<Mover>().speed = 20f;
			go.AddComponent<SelfDestructByTime>().lifeTime = 2.5f;
			return go;
		});
	}

	/// <summary>The ship's super weapon, a child of the ship that the ship's own PlayerController launches.</summary>
	static GameObject SuperWeapon(GameObject ship, int number, GameObject shipBullet)
	{
		GameObject sw = SceneKit.Prefab("SuperWeapon", ship.transform);
		switch (number)
		{
			case 1:
			{
				SpWp_SuperMoon moon = sw.AddComponent<SpWp_SuperMoon>();
				moon.playerBody = ship;
				moon.circularShot = SceneKit.Prefab("CircularShot", sw.transform);
				moon.reflectBar = Blank("ReflectBar", sw.transform, new Vector3(0f, 4f, 0f));
				Piercing(moon.reflectBar, "ubhPlayerBulletPiercing", new Vector2(12f, 1f), 2f);
				moon.reflectBar.SetActive(false);
				moon.moonShot = Blank("MoonShot", sw.transform, new Vector3(0f, 3f, 0f));
				Piercing(moon.moonShot, "ubhPlayerBulletPiercing", new Vector2(5f, 5f), 5f);
				moon.moonShot.SetActive(false);
				for (int i = 0; i < 2; i++)
				{
					GameObject spawn = Blank("MoonShotSpawn" + (i + 1), sw.transform, new Vector3(i == 0 ? -2f : 2f, 1f, 0f));
					WeaponController_Player_Mult mult = spawn.AddComponent<WeaponController_Player_Mult>();
					mult.shot = MoonBolt();
					mult.shotSpawns = new Transform[] { spawn.transform };
					if (i == 0) moon.moonShotSpawn1 = spawn; else moon.moonShotSpawn2 = spawn;
				}
				break;
			}
			case 2:
			{
				SpWp_StarFall star = sw.AddComponent<SpWp_StarFall>();
				star.playerBody = ship;
				star.superDrop = 1;
				star.dropNum = 20;
				star.mediumDropNum = 6;
				star.superDropNum = 3;
				star.fallStars = new GameObject[] { Star("Star_Small_1", false), Star("Star_Small_2", false), Star("Star_Small_3", false) };
				star.fallMediumStar = Star("CFX3_LightBall_A_x16", false);
				star.fallSuperStar = Star("Star_Super", true);
				star.targetFocus = Blank("TargetFocus", sw.transform, new Vector3(0f, 16f, 0f));
				star.targetFocus.SetActive(false);
				break;
			}
			case 3:
			{
				SpWp_Lightning lightning = sw.AddComponent<SpWp_Lightning>();
				lightning.playerBody = ship;
				lightning.lightnings = new GameObject[] { Lightning("Lightning_1", 1f), Lightning("Lightning_2", 1f) };
				lightning.lightningBigs = new GameObject[] { Lightning("Lightning_Big", 4f) };
				lightning.strikeCount = 15;
				lightning.strikeCountBig = 15;
				// The closing volley once the big strikes end.
				LockOnGun(sw, shipBullet, 9, 0.1f, false).GetComponent<UbhSinWaveBulletNwayLockOnShot_Custom>().m_betweenAngle = 10f;
				break;
			}
			case 4:
			{
				SpWp_FireWrath fire = sw.AddComponent<SpWp_FireWrath>();
				fire.playerBody = ship;
				Particles(sw, 5f);
				fire.fireCollider = Blank("FireCollider", sw.transform, new Vector3(0f, 12f, 0f));
				Piercing(fire.fireCollider, "laserBeam", new Vector2(5f, 22f), 3f);
				break;
			}
			case 5: sw.AddComponent<SpWp_IceStorm>(); break;
			default: sw.AddComponent<SpWp_RockStorm>(); break;
		}
		return sw;
	}

	// ---------------------------------------------------------------- ships

	public static string ShipPath(int number) { return Header.RESOURCE_PATH_PLAYER_SHIP + number; }

	/// <summary>
	/// Player_Ship_N: a PlayerUbhShotController whose lock-on guns fire player bullets (group P01),
	/// the "Sprite" child that blinks when hit, and a disabled PlayerController holding the ship's
	/// number and its super weapon, which PlayerController.procLaunchSuperWeapon starts.
	/// </summary>
	public static GameObject Ship(int number)
	{
		return Cached("Player_Ship_" + number, () =>
		{
			GameObject ship = SceneKit.Prefab("Player_Ship_" + number);
			Sprite(ship);
			GameObject bullet = Prefabs.PlayerBullet("Bullet_Player_Ship_" + number, Header.FIRED_BY_PLAYER, 2f);
			int ways = 2 + (number + 1) / 2;
			List<GameObject> guns = new List<GameObject>();
			guns.Add(LockOnGun(Blank("ShotSpawn_C", ship.transform, new Vector3(0f, 1f, 0f)), bullet, ways, 0.12f));
			if (number % 2 == 0)
			{
				guns.Add(LockOnGun(Blank("ShotSpawn_L", ship.transform, new Vector3(-0.8f, 0.5f, 0f)), bullet, 1, 0.2f));
				guns.Add(LockOnGun(Blank("ShotSpawn_R", ship.transform, new Vector3(0.8f, 0.5f, 0f)), bullet, 1, 0.2f));
			}
			GameObject superGun = LockOnGun(Blank("ShotSpawn_Super", ship.transform, new Vector3(0f, 1f, 0f)), bullet, 7, 0.1f, false);
			PlayerUbhShotController shots = ship.AddComponent<PlayerUbhShotController>();
			shots.shotSpawns = guns.ToArray();
			shots.shotSpawnSuperShot = superGun;

			PlayerController pc = ship.AddComponent<PlayerController>();
			pc.enabled = false;
			pc.characterNumber = number;
			pc.superWeapon = SuperWeapon(ship, number, bullet);
			pc.superWeaponAura = Aura();
			pc.getCoinFx = Clip("SpWp_Launch");
			pc.hitFx = Clip("Player_Hit");
			pc.healFx = Clip("Player_Heal");
			pc.specialAttackFx = Clip("SpWp_Attack");
			pc.droneList = new GameObject[0];
			pc.deadParticle = new GameObject[0];
			return ship;
		});
	}

	/// <summary>Registers the ships and the drones in Resources, where PlayerController loads them.</summary>
	public static void RegisterResources()
	{
		for (int i = 1; i <= 6; i++) Engine.RegisterResource(ShipPath(i), Ship(i));
		Prefabs.RegisterDroneResources();
	}
}
