/*
 * Fires an Animator-driven laser. Shot slows the spline mover two levels up to speed 1 and sets
 * state 1 for m_beamIndicatorTime. It then sets state 2 with the BoxCollider2D on for m_beamTime.
 * Next it returns to state 0 and, after another m_beamIndicatorTime, restores the saved speed and
 * calls FiredShot and FinishedShot. A Shot made while m_shooting is set does nothing.
 */
using UnityEngine;
using UnityEngine.Serialization;
using System.Collections;

//直線発射を行うスクリプト
[AddComponentMenu ("UniBulletHell/Shot Pattern/Laser Shot")]
public class UbhLaserShot : UbhBaseShot
{


		//ステートのフラグ
		private bool stateBeamPredicting;
		private bool stateBeamShooting;

		//アニメーター
		private Animator anim;

		public GameObject laserBeamObj;
	
		//予告表示の時間
		public float m_beamIndicatorTime;
		//ビーム表示時間
		public float m_beamTime;
	
	
		//アニメーションのHASH値
		private int beamPedictHash = Animator.StringToHash ("Base Layer.Beam_Predict");
		private int beamShootHash = Animator.StringToHash ("Base Layer.BeamShoot");
	
	
		//速度設定
		private float orgMoveSpeed;
	

		[HeaderAttribute ("===== LinearShot Settings =====")]
		/// <summary>発射角度</summary>
		[Range (0, 360), FormerlySerializedAs ("_Angle")]
		public float m_angle = 180.0f;
	
		/// <summary>弾発射の余韻</summary>
		[FormerlySerializedAs ("_BetweenDelay")]
		public float m_betweenDelay = 0.1f;
	

		private void Start ()
		{
				//表示時間のチェック
				if (m_beamIndicatorTime <= 0.1f) {
						// Settings at or below these floors fall back to 2.2 s of warning and 5 s
						// of beam.
						m_beamIndicatorTime = 2.2f;
				}
		
				if (m_beamTime <= 0.5f) {
						m_beamTime = 5;
				}

		
				//アニメーションコンポーネントの取得
				anim = laserBeamObj.GetComponent<Animator> ();


		}

		public override void Shot ()
		{
				StartCoroutine (ShotCoroutine ());
		}
	

		private IEnumerator ShotCoroutine ()
		{
				//表示時間がない時は、処理をしない
				if (m_beamIndicatorTime <= 0) {
						Debug.LogWarning ("Cannot shot because Beam time is not set.");
						yield break;
				}
		
				//発射中は処理を行わない
				if (m_shooting) {
						yield break;
				}
				
				//発射中フラグを立てる
				m_shooting = true;

				// The speed is saved from the same mover before slowing it, so the end of the shot
				// can restore it.
				orgMoveSpeed = transform.parent.gameObject.transform.parent.transform.GetComponent<SWS.splineMove> ().speed;
				transform.parent.gameObject.transform.parent.transform.GetComponent<SWS.splineMove> ().ChangeSpeed (1);

				//アニメーションを変更
				anim.SetInteger ("state", 1);

				//表示時間分待つ
				yield return UbhUtil.WaitForSeconds (m_beamIndicatorTime);

				//あたり判定を付ける
				anim.SetInteger ("state", 2);
		
				//フレーム表示しながら、あたり判定をつける
				laserBeamObj.GetComponent<BoxCollider2D> ().enabled = true;

				
				//表示後少しだけ待つ
				yield return UbhUtil.WaitForSeconds (m_beamTime);
		
				//あたり判定を消す
				laserBeamObj.GetComponent<BoxCollider2D> ().enabled = false;
				// The collider is switched off before the state returns to 0, so the hit area ends
				// together with the shooting state.
				anim.SetInteger ("state", 0);
				
				//ステートフラグを元に戻す
				stateBeamPredicting = false;
				stateBeamShooting = false;

				//もう少し待つ
				yield return UbhUtil.WaitForSeconds (m_beamIndicatorTime);

				//速度を戻す
				transform.parent.gameObject.transform.parent.transform.GetComponent<SWS.splineMove> ().ChangeSpeed (orgMoveSpeed);
		
				//終わったタイプをセット
				FiredShot ();
				FinishedShot ();
		}
}
