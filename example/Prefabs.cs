using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Prefabs more than one scene holds: the drones Drone_011..Drone_105 (menu drone pool and the stage's
/// Resources), the player's UBH bullets and the guns that fire them, and blank particle effects.
/// </summary>
public static class Prefabs
{
	/// <summary>The drone numbers: group 1..10 then grade 1..5, e.g. 11, 12, ... 15, 21, ... 105.</summary>
	public static IEnumerable<int> DroneNumbers()
	{
		for (int i = 0; i < Header.DRONE_TYPE_NUM; i++)
			yield return int.Parse(Util.getDroneNumStrByI(i));
	}

	public static string DroneName(int number)
	{
		return Header.DRONE_NAME_PREFIX + string.Format("{0:D3}", number);
	}

	/// <summary>
	/// A drone: a blank sprite and a PlayerUbhShotController whose gun fires bullets of weapon group
	/// "D" + group (the drone bonus Header.getBulletDamage reads), more of them the higher the grade.
	/// </summary>
	public static GameObject Drone(int number)
	{
		return SceneKit.Cached(DroneName(number), () =>
		{
			int group = number / 10, grade = number % 10;
			GameObject drone = SceneKit.Prefab(DroneName(number));
			drone.AddComponent<SpriteRenderer>();
			GameObject bullet = PlayerBullet("Bullet_" + DroneName(number), "D" + string.Format("{0:D2}", group), 1f);
			// Drone bullets that miss go back to the UBH pool once off screen.
			GameObject gun = Gun(SceneKit.Prefab("ShotSpawn", drone.transform), bullet, 1 + (grade + 1) / 2, 0.4f, 2.5f);
			PlayerUbhShotController shots = drone.AddComponent<PlayerUbhShotController>();
			shots.shotSpawns = new GameObject[] { gun };
			shots.shotSpawnSuperShot = gun;
			return drone;
		});
	}

	/// <summary>Puts every drone in Resources under Prefabs/Player/Drone/Drone_NNN, as the stage loads them.</summary>
	public static void RegisterDroneResources()
	{
		foreach (int number in DroneNumbers())
			Engine.RegisterResource(Header.RESOURCE_PATH_DRONE_NAME + string.Format("{0:D3}", number), Drone(number));
	}

	/// <summary>
	/// A player UBH bullet: the UbhBullet root and a child body tagged ubhPlayerBullet with a trigger
	/// and the WeaponPower enemies read (enemies find the UbhBullet from the body's parent).
	/// </summary>
	public static GameObject PlayerBullet(string name, string weaponGroup, float baseDamage, string tag = "ubhPlayerBullet")
	{
		GameObject bullet = SceneKit.Prefab(name);
		bullet.AddComponent<UbhSimpleBullet>();
		GameObject body = SceneKit.Prefab("Body", bullet.transform, tag);
		body.AddComponent<SpriteRenderer>();
		body.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.6f);
		WeaponPower power = body.AddComponent<WeaponPower>();
		power.weaponGroupName = weaponGroup;
		power.weaponBaseDamage = baseDamage;
		return bullet;
	}

	/// <summary>
	/// Makes gun a shot spawn: a UbhShotCtrl looping one upward nWay shot of ways bullets, then
	/// waiting delay seconds; the bullets return to the pool after release seconds (off screen).
	/// </summary>
	public static GameObject Gun(GameObject gun, GameObject bullet, int ways, float delay, float release = 3f)
	{
		UbhSinWaveBulletNwayShot_Custom shot = gun.AddComponent<UbhSinWaveBulletNwayShot_Custom>();
		shot.m_bulletPrefab = bullet;
		shot.m_bulletNum = ways;
		shot.m_bulletSpeed = 12f;
		shot.m_wayNum = ways;
		shot.m_centerAngle = 0f;
		shot.m_betweenAngle = 6f;
		shot.m_waveRangeSize = 0f;
		shot.m_useAutoRelease = true;
		shot.m_autoReleaseTime = release;
		UbhShotCtrl ctrl = gun.AddComponent<UbhShotCtrl>();
		ctrl.m_loop = true;
		ctrl.m_shotList.Add(new UbhShotCtrl.ShotInfo { m_shotObj = shot, m_afterDelay = delay });
		return gun;
	}

	/// <summary>A blank effect with a ParticleSystem, as the particle pool holds them.</summary>
	public static GameObject Particle(string name)
	{
		GameObject particle = SceneKit.Prefab(name);
		particle.AddComponent<ParticleSystem>();
		return particle;
	}
}
