using UnityEngine;
using PathologicalGames;
using DarkTonic.MasterAudio;

/// <summary>
/// Special-weapon gun that fires one bullet from each of its spawn points per enableShoot call.
/// </summary>
public class WeaponController_Player_Mult : MonoBehaviour
{
	/** 발사할 탄 프리팹 */
	public GameObject shot;
	/** 발사 위치들; 비어 있으면 이 오브젝트에서 발사 */
	public Transform[] shotSpawns;

	/** 발사음 */
	public AudioClip shotAudio;

	public void enableShoot()
	{
		if (shot == null) {
			return;
		}

		if (shotSpawns == null || shotSpawns.Length == 0) {
			fire(transform);
		} else {
			for (int i = 0; i < shotSpawns.Length; i++) {
				if (shotSpawns[i] != null) {
					fire(shotSpawns[i]);
				}
			}
		}

		if (shotAudio != null) {
			MasterAudio.PlaySound(shotAudio.name);
		}
	}

	void fire(Transform spawn)
	{
		Transform bullet = PoolManager.Pools[Header.POOL_BULLET].Spawn(shot.transform, spawn.position, spawn.rotation);
		bullet.rotation = spawn.rotation;
	}
}
