/*
 * Runs a charged laser as one coroutine per Shot. It cycles charge sprites for beamIndicateTime
 * and then plays the charge-end frames. The beam then shows with its BoxCollider2D on for beamTime
 * while it resizes and turns. Finally it plays closing frames, restores speed and scale, and calls
 * FiredShot and FinishedShot. A FIXED laser speeds up the spline mover two levels up while the
 * beam is live. stopLaser ends the beam phase early.
 */
using UnityEngine;
using UnityEngine.Serialization;
using System.Collections;

//レーザー攻撃のスクリプト
[AddComponentMenu ("UniBulletHell/Shot Pattern/Laser Shot")]
public class UbhLaserController : UbhBaseShot
{
		//レーザーの種類
		public enum LaserMovingType
		{
				FIXED,	//固定
				MOVABLE,	//移動
		}

		/// <summary>
		/// Increase and Decrease multiply the beam's x scale each beam step until the matching
		/// limit is crossed; None leaves it as set.
		/// </summary>
		public enum SizeType
		{
				Increase,
				Decrease,
				None
		}
	
		public float startAngle;
	
		/// <summary>
		/// Degrees added to the target rotation about z on every beam step.
		/// </summary>
		public float angleTurn;
	
		Quaternion targetRotation;
	
	
		[Space (15)]
	
		//１シーケンスの時間
		public float beamIndicateTime;
		//遅延
		public float beamTime;

		//レーザーの挙動設定
		public LaserMovingType laserMovingType;
	
		//ビームの大きさ変更の設定
		[Space (15)]
		//設定時のビームの大きさ
		public Vector3 beamSize;

		//サイズ変更のタイプ
		public SizeType sizeType;

		//変更値
		public float beamSizeInc;		//水平方向の時に、横幅をどれだけ伸ばすか
		public float beamSizeIncMax;		//どこまで伸ばすか
		public float beamSizeDec;		//横幅をどれだけ縮めるか
		public float beamSizeDecMax;		//どこまで縮めるか
		//サイズ変更の間隔
		public float beamSizeChangeDelay;
	
		//レーザースプライト変更速度
		public float spriteChangeTermIndicate;
		public float spriteChangeTermBeam;
	
	
		//ビーム直線に寄るChildオブジェクト
		[Space (10)]
		public GameObject laserBeamObj;
		public GameObject beamChargeObj;
	
		[Space (15)]
		private SWS.splineMove splineMoveObj;
		//速度設定
		private float orgMoveSpeed;
		public float speedMulti;
	
		//スプリトをシーケンス変化させるため使用
		SpriteRenderer spRenderer;
		SpriteRenderer spChargeRenderer;
	
		//スプライト
		public Sprite[] beamChargingSprite;
		public Sprite[] beamChargingEndSprite;
		public Sprite[] beamSprite;
		public Sprite[] beamCloseSprite;
	
		//効果音
		public AudioClip beamChargeUp;
		public AudioClip beamShooting;
		public AudioClip beamChargeDown;
	
	
		[HeaderAttribute ("===== LinearShot Settings =====")]
		/// <summary>発射角度</summary>
		[Range (0, 360), FormerlySerializedAs ("_Angle")]
		public float m_angle = 180.0f;
	
		//シーケンス完了判定
		[Space (15)]
		Coroutine shotRoutine;
		bool beamindicateCompleted;
		bool beamCompleted;
	
		//タイマー
		float timerIndicate;	
		float timerBeam;	
	
		//シーケンスを回すためのカウンタ
		int i;
		int j;
		int k;
		int l;
		/// <summary>
		/// Sets the lerp factor 10 × smooth × deltaTime used to turn the beam toward its target.
		/// </summary>
		public float smooth = 1f;
	
		private void Start ()
		{
				// Durations at or below these floors fall back to one second, so a zero setting
				// still gives a visible charge and beam.
				if (beamIndicateTime <= 0.1f) {
						beamIndicateTime = 1;
				}
		
				if (beamTime <= 0.5f) {
						beamTime = 1;
				}
		
				//シーケンスを回すコンポーネントを取得
				spRenderer = laserBeamObj.GetComponent<SpriteRenderer> ();
				spChargeRenderer = beamChargeObj.GetComponent<SpriteRenderer> ();
		
				laserBeamObj.transform.localScale = beamSize;
		
				// The mover is taken from the grandparent, so this shot must sit two levels below
				// the moving enemy; its current speed is kept as the base to restore.
				splineMoveObj = transform.parent.transform.parent.transform.GetComponent<SWS.splineMove> ();
				orgMoveSpeed = splineMoveObj.speed;

		}
	
		public override void Shot ()
		{
				shotRoutine = StartCoroutine (ShotCoroutine ());
		}
	

	

		private IEnumerator ShotCoroutine ()
		{

				//サイズのリセット
				laserBeamObj.transform.localScale = new Vector3 (1f, 1f, 1f);

				//角度のリセット
				laserBeamObj.transform.rotation = Quaternion.identity;
				beamChargeObj.transform.rotation = Quaternion.identity;
				// The target starts at identity, so angleTurn accumulates from the unrotated
				// direction on every shot.
				targetRotation = laserBeamObj.transform.rotation;
				//シーケンスのリセット
				i = 0;
				j = 0;
				k = 0;
				l = 0;
				
				//タイマーのリセット
				timerIndicate = 0f;
				timerBeam = 0f;
				
				//シーケンス完了判定のリセット
				beamCompleted = false;
				beamindicateCompleted = false;

				//スポーンした子供が非アクティブなら、処理を飛ばす
				if (!(transform.parent.transform.parent.gameObject.activeSelf)) {
						// If the enemy two levels up is inactive, the shot stops here without
						// calling FiredShot or FinishedShot.
						yield break;
				}

				//Beemチャージ音の出来

				DarkTonic.MasterAudio.MasterAudio.PlaySound ((beamChargeUp.name).ToString ());

				// The timer advances one term per step. With beamIndicateTime 1 and a term of
				// 0.25, four charge sprites show, and i wraps to 0 at the array's end.
				while (timerIndicate < beamIndicateTime &&
						!beamindicateCompleted) {
						spChargeRenderer.sprite = beamChargingSprite [i++];
						timerIndicate += spriteChangeTermIndicate;
						if (i == beamChargingSprite.Length) {
								i = 0;
						}
			
						yield return UbhUtil.WaitForSeconds (spriteChangeTermIndicate);
				}
		
				// Each charge-end sprite shows once, in order; j is reset only at the start of a
				// shot.
				while (j < beamChargingEndSprite.Length) {
						spChargeRenderer.sprite = beamChargingEndSprite [j++];
						timerIndicate += spriteChangeTermIndicate;
				
						yield return UbhUtil.WaitForSeconds (spriteChangeTermIndicate);
				}
		
				spChargeRenderer.sprite = null;

				//大きさ設定
				laserBeamObj.transform.localScale = beamSize;
	

				//Beem発射音の出だし
				DarkTonic.MasterAudio.MasterAudio.PlaySound ((beamShooting.name).ToString ());
		
				//ビーム開始のフラグを立てる
				beamindicateCompleted = true;
	
				//ビーム直線に近づいて、速度アップ
				if (laserMovingType == LaserMovingType.FIXED) {
						// Only FIXED lasers change speed, to orgMoveSpeed × speedMulti; MOVABLE
						// ones keep their current speed.
						splineMoveObj.ChangeSpeed (orgMoveSpeed * speedMulti);
				}
				//（直線の）あたり判定を出す
				laserBeamObj.GetComponent<BoxCollider2D> ().enabled = true;
		
		
				//開始から終了までの間、ビームを表示し続けたり、ZIGZAGだったら角度を見たりする
				while (timerBeam < beamTime && !beamCompleted) {
						// The loop ends when beamTime is used up in spriteChangeTermBeam steps, or
						// when stopLaser sets beamCompleted, checked once per step.
						spRenderer.sprite = beamSprite [k++];
						timerBeam += spriteChangeTermBeam;
			
			
			
						if (sizeType == SizeType.Increase) {
								// x is multiplied while still at or below the max, so the last
								// step overshoots. From 1 with factor 1.5 and max 2, x goes 1.5,
								// then 2.25, then stops. Y and z are forced to 1.
								if (laserBeamObj.transform.localScale.x <= beamSizeIncMax) {
										laserBeamObj.transform.SetLocalScale (laserBeamObj.transform.localScale.x * beamSizeInc, 1f, 1f);
								}
						} else if (sizeType == SizeType.Decrease) {
								if (laserBeamObj.transform.localScale.x >= beamSizeDecMax) {
										// x shrinks while still at or above the minimum, so the
										// last step can fall below it.
										laserBeamObj.transform.SetLocalScale (laserBeamObj.transform.localScale.x * beamSizeDec, 1f, 1f);
								}
						}
				
						// The target advances by angleTurn each step while the beam covers only
						// part of the gap, so the beam trails a steadily turning target.
						targetRotation = targetRotation * Quaternion.AngleAxis (angleTurn, Vector3.forward);
						laserBeamObj.transform.rotation = Quaternion.Lerp (laserBeamObj.transform.rotation, targetRotation, 10f * smooth * Time.deltaTime);
				
						if (k == beamSprite.Length) {
								k = 0;
						}
			
						yield return UbhUtil.WaitForSeconds (spriteChangeTermBeam);
				}


				//ビーム終了
				beamCompleted = true;
				// Stopping this transform's sounds ends the shooting sound before the closing
				// sound plays.
				DarkTonic.MasterAudio.MasterAudio.StopAllSoundsOfTransform (transform);

				//Beem発射音の終了音
				DarkTonic.MasterAudio.MasterAudio.PlaySound ((beamChargeDown.name).ToString ());
		
				//（直線の）あたり判定を消す
				laserBeamObj.GetComponent<BoxCollider2D> ().enabled = false;
		
				//ビームの短し
				l = 0;
				// Closing frames play once each, one beam term apart, with the collider already
				// off.
				while (l < beamCloseSprite.Length) {
						spRenderer.sprite = beamCloseSprite [l];
						yield return UbhUtil.WaitForSeconds (spriteChangeTermBeam);
						l++;
				}
		
				//レーザーの片づけ
				spRenderer.sprite = null;
		
		
				//ビーム発射した時に近づいた速度を、spline上の本来の速度に戻す
				if (laserMovingType == LaserMovingType.FIXED) {
						// The restored speed is the value read in Start, not the speed just before
						// the beam.
						splineMoveObj.ChangeSpeed (orgMoveSpeed);
				}
		
				//ビーム直線のscaleを元に戻す
				laserBeamObj.transform.SetLocalScale (beamSize.x, beamSize.y, 1f);
		
				//終わったタイプをセット
				FiredShot ();
				FinishedShot ();
		}

		//ビームをストップさせるための関数
		//スクリプトでビームをストップさせるときに使用
		public void stopLaser ()
		{
				// The beam loop exits at its next check, and the normal close-down still runs.
				// Clearing the sprite now hides the beam at once.
				beamCompleted = true;
				if (spRenderer != null) {
						spRenderer.sprite = null;
				}
		}
}
