using UnityEngine;
using System.Collections;

/// <summary>
/// Fires lines of m_wayNum bullets spread m_betweenAngle apart around m_centerAngle, each bullet
/// weaving on a sine wave; m_bulletNum bullets in all, m_nextLineDelay between lines. m_shooting
/// stays true until the last line, so the lock-on subclass can re-aim meanwhile.
/// </summary>
[AddComponentMenu ("UniBulletHell/Shot Pattern/Sin Wave Bullet nWay Shot" )]
public class UbhSinWaveBulletNwayShot_Custom : UbhBaseShot {

	[HeaderAttribute ("===== SinWaveBulletNwayShot Settings =====" )]

	public int m_wayNum = 5;

	public float m_centerAngle = 180f;

	public float m_betweenAngle = 10f;

	public float m_nextLineDelay = 0.1f;

	public float m_waveSpeed = 10f;

	public float m_waveRangeSize = 10f;



	public override void Shot () {
		if ( m_shooting || m_bulletNum <= 0 || m_wayNum <= 0 ) {
			return;
		}
		m_shooting = true;
		StartCoroutine ( ShotLines () );
	}



	IEnumerator ShotLines () {
		for ( int fired = 0; fired < m_bulletNum; fired += m_wayNum ) {
			if ( 0 < fired ) {
				FiredShot ();
				yield return UbhUtil.WaitForSeconds ( m_nextLineDelay );
			}

			// m_centerAngle is read per line: the lock-on subclass moves it between lines.
			float firstAngle = m_centerAngle - m_betweenAngle * ( m_wayNum - 1 ) / 2f;
			for ( int way = 0; way < m_wayNum && fired + way < m_bulletNum; way++ ) {
				ShotBullet ( GetBullet ( transform.position ), m_bulletSpeed, firstAngle + m_betweenAngle * way, m_waveSpeed, m_waveRangeSize );
			}
		}

		FiredShot ();
		m_shooting = false;
		FinishedShot ();
	}
}
