using UnityEngine;
using UnityEngine.Serialization;
using System.Collections;

/// <summary>
/// Fires lines of m_wayNum bullets spread m_betweenAngle apart around m_centerAngle, each bullet
/// weaving on a sine wave; m_bulletNum bullets in all, m_nextLineDelay between lines. m_shooting
/// stays true until the last line, so the lock-on subclass can re-aim meanwhile.
/// </summary>
[AddComponentMenu ("UniBulletHell/Shot Pattern/Sin Wave Bullet nWay Shot" )]
public class UbhSinWaveBulletNwayShot_Custom : UbhBaseShot {

	[HeaderAttribute ("===== SinWaveBulletNwayShot Settings =====" )]

	/// <summary>1列の弾数</summary>
	[Range (1, 50), FormerlySerializedAs ("_WayNum")]
	public int m_wayNum = 5;

	/// <summary>中心角度</summary>
	[Range (0f, 360f), FormerlySerializedAs ("_CenterAngle")]
	public float m_centerAngle = 180f;

	/// <summary>弾の間の角度</summary>
	[Range (0f, 360f), FormerlySerializedAs ("_BetweenAngle")]
	public float m_betweenAngle = 10f;

	/// <summary>次の列までの待機時間</summary>
	[FormerlySerializedAs ("_NextLineDelay")]
	public float m_nextLineDelay = 0.1f;

	/// <summary>サインウェーブの速度</summary>
	[FormerlySerializedAs ("_WaveSpeed")]
	public float m_waveSpeed = 10f;

	/// <summary>サインウェーブの振れ幅</summary>
	[FormerlySerializedAs ("_WaveRangeSize")]
	public float m_waveRangeSize = 10f;



	public override void Shot () {
		StartCoroutine ( ShotCoroutine () );
	}



	IEnumerator ShotCoroutine () {
		if ( m_bulletNum <= 0 || m_bulletSpeed <= 0f || m_wayNum <= 0 ) {
			Debug.LogWarning ( "Cannot shot because BulletNum or BulletSpeed or WayNum is not set." );
			yield break;
		}
		if ( m_shooting ) {
			yield break;
		}
		m_shooting = true;

		int wayIndex = 0;

		for ( int i = 0; i < m_bulletNum; i++ ) {
			// A full line is out: wait before the next one, so the lock-on subclass can re-aim.
			if ( m_wayNum <= wayIndex ) {
				wayIndex = 0;
				if ( 0f < m_nextLineDelay ) {
					FiredShot ();
					yield return UbhUtil.WaitForSeconds ( m_nextLineDelay );
				}
			}

			UbhBullet bullet = GetBullet ( transform.position, transform.rotation );
			if ( bullet == null ) {
				break;
			}

			// With an even count the line straddles the center angle, with an odd one a bullet
			// flies along it.
			float baseAngle = m_wayNum % 2 == 0 ? m_centerAngle - ( m_betweenAngle / 2f ) : m_centerAngle;
			float angle = getShiftedAngle ( wayIndex, baseAngle, m_betweenAngle );

			ShotBullet ( bullet, m_bulletSpeed, angle, false, null, 0f, true, m_waveSpeed, m_waveRangeSize );

			wayIndex++;
		}

		FiredShot ();

		m_shooting = false;

		FinishedShot ();
	}



	/// <summary>
	/// Alternates sides around baseAngle: index 0 on it, 1 one step right, 2 one step left, ...
	/// </summary>
	float getShiftedAngle ( int wayIndex, float baseAngle, float betweenAngle ) {
		float angle = wayIndex % 2 == 0 ?
			baseAngle - ( betweenAngle * ( float ) wayIndex / 2f ) :
			baseAngle + ( betweenAngle * ( ( wayIndex + 1 ) / 2 ) );
		return angle;
	}
}
