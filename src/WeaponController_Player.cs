using System.Collections;
using UnityEngine;
using PathologicalGames;
using DarkTonic.MasterAudio;

/// <summary>
/// Player and drone gun, sibling of WeaponController_Enemy: fires bursts of shotCount bullets
/// delayPerShot apart from the bullet pool, pausing delayPerConsequence between bursts, until
/// stopShot.
/// </summary>
public class WeaponController_Player : MonoBehaviour
{
	/// <summary>
	/// Kinds of player bullet, matching the tags enemies take damage from.
	/// </summary>
	public enum BulletType {
		Bolt,
		PiercingBolt,
		ExplodeBolt,
		LaserBeam
	}

	public BulletType bulletType;

	/** 발사할 탄 프리팹 */
	public GameObject shot;
	/** 발사할 탄이 스폰될 시작 벡터 */
	public Transform shotSpawn;

	/** 한번에 총알 발사 횟수 */
	public int shotCount = 1;
	/** 개별 발사 간격 */
	public float delayPerShot = 0.1f;
	/** 연사일 경우 발사 간격 */
	public float delayPerConsequence;

	/** 발사음 */
	public AudioClip shotAudio;

	/** 첫 발사 지연시간 */
	public float firstShotDelay;

	float orgDelayPerShot;
	bool orgDelaySaved;

	private Coroutine shootingRoutine;

	void Awake()
	{
		saveOrgDelay();
	}

	void saveOrgDelay()
	{
		if (!orgDelaySaved) {
			orgDelayPerShot = delayPerShot;
			orgDelaySaved = true;
		}
	}

	/// <summary>
	/// Restarts the bursts; a shot already running is stopped first.
	/// </summary>
	public void startShot()
	{
		stopShot();
		if (!gameObject.activeSelf) {
			return;
		}
		shootingRoutine = StartCoroutine(StartShooting());
	}

	public void stopShot()
	{
		if (shootingRoutine != null) {
			StopCoroutine(shootingRoutine);
			shootingRoutine = null;
		}
	}

	public void speedUpFireRate()
	{
		saveOrgDelay();
		delayPerShot /= 2.0f;
	}

	public void speedDownFireRate()
	{
		saveOrgDelay();
		delayPerShot *= 2.0f;
	}

	public void recoverFireRate()
	{
		saveOrgDelay();
		delayPerShot = orgDelayPerShot;
	}

	IEnumerator StartShooting()
	{
		if (firstShotDelay > 0) {
			yield return new WaitForSeconds(firstShotDelay);
		}

		while (true) {
			// shotCount and delayPerShot are read each burst, so upgrades apply on the next one.
			for (int i = 0; i < shotCount; i++) {
				fire();
				yield return new WaitForSeconds(delayPerShot > 0 ? delayPerShot : 0.01f);
			}
			if (delayPerConsequence > 0) {
				yield return new WaitForSeconds(delayPerConsequence);
			}
		}
	}

	void fire()
	{
		if (shot == null) {
			return;
		}
		// With no spawn point set, bullets come from this object.
		Transform spawn = shotSpawn != null ? shotSpawn : transform;
		Transform bullet = PoolManager.Pools[Header.POOL_BULLET].Spawn(shot.transform, spawn.position, spawn.rotation);
		// Rotation is set again since a pooled bullet may keep its last rotation.
		bullet.rotation = spawn.rotation;

		if (shotAudio != null) {
			MasterAudio.PlaySound(shotAudio.name);
		}
	}
}
