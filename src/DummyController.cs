/*
 * Drives a dummy enemy that reacts to player shots without losing health. A hit flashes the sprite
 * red and consumes, explodes or ignores the bullet by its tag. Hits count only after the dummy has
 * entered a Boundary trigger and delayBeforeTriggerEnable has passed. startActing waits for init,
 * restores health and starts the spline path; stopActing resets the path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class DummyController : MonoBehaviour
{
    
		public Header.EnemySizeType enemySizeType;
		public Header.EnemyHealthGrade enemyHealthGrade;
    
		public GameObject explosion;
		public int explosionTimes;
    
		public GameObject coin;
		public GameObject powerOrb;
    
		//始めの体力保持
		public float enemyHealth;
		private float orgHealth;

		public int enemyScore;
		bool enemyDead;
    
		//フレームの表示
		Transform explosionStart;
		SpriteRenderer spRenderer;
    
		//コインのパワー
		Vector3 coinForce;
    
		bool activeState;
    
		//移動設定ためのComponent
		SWS.splineMove enemySplineMove;
    
		public float splineMoveOrgSpeed;
    
		bool initialized;

		//被弾の判定

		int beamHitCounter;	//0だったらヒットする

		/// <summary>
		/// With the default 2, laser stay events 0, 2, 4… count as hits and odd ones are skipped.
		/// </summary>
		public int beamHitDivider = 2;	//プレイヤーのビームサイズが大きくなるとDUMMYにあたたる回数が増えるので、それを防止するため
    
		float delayBeforeTriggerEnable = 0.5f;	//ダミーが出て、0.5秒後にあたり判定が出てくる
    
		void Start ()
		{
	
				init ();

	
		}
    
		void init ()
		{
				orgHealth = enemyHealth;
        
		
				spRenderer = gameObject.GetComponentInChildren<SpriteRenderer> ();
        
		
				initialized = true;
		}
    
    
		void OnTriggerEnter2D (Collider2D other)
		{
    
				// Crossing the boundary starts the delayed enable; until it fires, activeState is
				// false and every hit is ignored.
				if (other.tag == "Boundary") {
						StartCoroutine (CR_enableState ());
				}
        
        
				//プレイヤーのBoltと、ボスのBoltのアタッチ位置を変えるため、current tagを使う
		
    
				if (other.tag == "ubhPlayerBullet" || other.tag == "ubhPlayerBulletExplode" || other.tag == "ubhPlayerBulletPiercing" || other.tag == "Bolt" || other.tag == "piercingBolt" || other.tag == "ExplodeBolt" || other.tag == "laserBeam") {
            
						//死亡中、つまり当たったばかりのDummyはダメージを与えない
						if (enemyDead || !activeState) {
								return;
						}
						procHit (other);
            
						return;
				}
		
    
		}
		
		void OnTriggerStay2D (Collider2D other)
		{
				if (other.tag == "laserBeam") {
						//死亡中、つまり当たったばかりのDummyはダメージを与えない
						if (enemyDead || !activeState) {
								return;
						}
            
						
            
						//Beemの時のみ、ヒット回数を制限する
						if (beamHitCounter % beamHitDivider == 0) {
								procHit (other);
						} 
            
						beamHitCounter++;
						// Wrapping at 500 keeps the counter bounded. Because 500 is even, the
						// default divider's alternating pattern carries on across the wrap.
						if (beamHitCounter >= 500) {
								beamHitCounter = 0;
						}
            
            
						return;
				}
		}
		IEnumerator CR_enableState ()
		{
				yield return new WaitForSeconds (delayBeforeTriggerEnable);
        
				setStateEnable ();
		}
		public void setStatedisable ()
		{
				activeState = false;
		}
    
		public void setStateEnable ()
		{
				activeState = true;
		}
    
    
		private void procHit (Collider2D other)
		{
				//点滅
				if (gameObject.activeSelf) {
						// A coroutine can only start on an active object.
						StartCoroutine (flashWhenHit (0.05f));
				}
        
				//PlayerBulletExplode
				//プレイヤーのBoltにのみ存在するExplodeスクリプトを使う
				if (other.gameObject.tag == "ubhPlayerBulletExplode") {
						// Explode bullets spawn their explosion. Piercing bullets and lasers are
						// left alone. All other bullets are released to the pool.
						other.gameObject.GetComponent<SpawnExplodeObj> ().spawnExplode ();
				} else if (other.gameObject.tag == "ubhPlayerBulletPiercing" || other.gameObject.tag == "laserBeam") {
				} else {
						UbhBullet b = other.transform.parent.GetComponentInParent<UbhBullet> ();
						if (b != null) {
								UbhSingletonMonoBehavior<UbhObjectPool>.instance.ReleaseBullet (b);
						}
				}
        
				enemyDead = false;
		}
    
    

		IEnumerator flashWhenHit (float delayTime)
		{
				spRenderer.color = Color.red;
        
				yield return new WaitForSeconds (delayTime);
        
				// Restores white after the delay, so each flash lasts 0.05 s as procHit calls it.
				spRenderer.color = Color.white;
        
		}

		public void startActing ()
		{
				// Polls every 0.5 s until init has run, so a freshly spawned dummy can be started
				// before its Start.
				StartCoroutine (waitUntilInit (0.5f));
		}
	
		public void stopActing ()
		{
				enemySplineMove = gameObject.GetComponent<SWS.splineMove> ();
				enemySplineMove.ResetToStart ();  
		}


	
		IEnumerator waitUntilInit (float delayTime)
		{
				while (!initialized) {
						yield return new WaitForSeconds (delayTime);
				}

				enemyDead = false;
				// orgHealth was captured in init, so each start restores the first configured
				// health.
				enemyHealth = orgHealth;
		
				enemySplineMove = gameObject.GetComponent<SWS.splineMove> ();
				// Going to waypoint 0 before StartMove makes each run begin at the path's first
				// point.
				enemySplineMove.GoToWaypoint (0);
				enemySplineMove.StartMove ();  
		}



}
