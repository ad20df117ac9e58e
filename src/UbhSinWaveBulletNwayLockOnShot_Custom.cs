/*
 * Fires the base sine-wave n-way pattern aimed at a target found by an overlap-area lookup. Shot
 * picks the target and sets the centre angle before calling the base shot, and fires nothing while
 * a shot runs or when no target is found; with aiming on, a coroutine re-aims each frame during
 * the shot.
 */
using UnityEngine;
using UnityEngine.Serialization;
using System.Collections;
using System.Collections.Generic;



[AddComponentMenu ("UniBulletHell/Shot Pattern/Sin Wave Bullet nWay Shot (Lock On)" )]
public class UbhSinWaveBulletNwayLockOnShot_Custom : UbhSinWaveBulletNwayShot_Custom {

	public bool m_randomSelectTagTarget;

	[HeaderAttribute ("===== SinWaveBulletNwayLockOnShot Settings =====" )]

	[FormerlySerializedAs ("_SetTargetFromTag")]
	public bool m_setTargetFromTag = true;

	[FormerlySerializedAs ("_TargetTagName")]
	public string m_targetTagName = "Player";

	[FormerlySerializedAs ("_TargetTransform")]
	public Transform m_targetTransform;

	[FormerlySerializedAs ("_Aiming")]
	public bool m_aiming;



	override public bool lockOnShot {
		get { return true; }
	}



	override public void Shot () {
		if ( m_shooting ) {
			return;
		}

		AimTarget ();
		// With no target found, the base shot is never started.
		if ( m_targetTransform == null ) {
			return;
		}

		base.Shot ();

		if ( m_aiming ) {
			StartCoroutine ( AimingCoroutine () );
		}
	}



	void AimTarget () {
        m_targetTransform = Util.getTargetTransformOverlapArea();

		if ( m_targetTransform != null ) {
			m_centerAngle = UbhUtil.GetAngleFromTwoPosition( transform, m_targetTransform, shotCtrl.m_axisMove );
		}
	}



	IEnumerator AimingCoroutine () {
		while ( m_aiming ) {
			// The loop ends as soon as m_shooting is false, so re-aiming lasts only as long as the
			// current shot.
			if ( !m_shooting ) {
				yield break;
			}

			AimTarget ();

			yield return null;
		}
	}
}
