/// <summary>
/// BulletAnimator : スプライトアニメーションと発射処理.
/// </summary>

using UnityEngine;
using System.Collections;

public class BulletAnimator : MonoBehaviour {
	public enum SizeType {
		Increase,
		Decrease,
		None,
	}
	public float startAngle = 0f;
	public float angleTurn;
	Quaternion targetRotation;

	[Space(15)]
	public float beamIndicateTime;
	public float beamTime;

	[Space(15)]
	public Vector3 bulletSize;

	public SizeType sizeType;
	public float bulletSizeInc;
	public float bulletSizeIncMax;
	public float bulletSizeDec;
	public float bulletSizeDecMax;
	public float bulletSizeChangeDelay;

	public float spriteChangeTermBeam;
	public float smooth = 1f;
	

	[Space(15)]
	private SpriteRenderer spRenderer;
	public Sprite[] bulletSprites;
	
	[Space(15)]
	private Coroutine shotRoutine = null;
	bool beamExploded = false;

	float timerIndicate = 0f;
	float timerBeam = 0f;

	int i = 0;
	int j = 0;
	int k = 0;

	// Use this for initialization
	void Start () {
		spRenderer = gameObject.GetComponent<SpriteRenderer>();

		shotRoutine = StartCoroutine (ShotCoroutine());
	}
	
	/// <summary>
	/// Stops any running animation first, so two runs never advance the shared sprite index and
	/// rotation together.
	/// </summary>
	public void Shot () {
		if (shotRoutine != null) StopCoroutine (shotRoutine);
		shotRoutine = StartCoroutine (ShotCoroutine());
	}

	/// <summary>
	/// Runs until stopAnimate sets beamExploded; Start and Shot each start a new run, Shot
	/// stopping the one still running.
	/// </summary>
	IEnumerator ShotCoroutine () {
		gameObject.transform.rotation = Quaternion.identity;
		targetRotation = gameObject.transform.rotation;

		// Only i is reset here; j keeps its value, so a restarted run continues the sprite cycle
		// where the last one stopped.
		i = 0;
		beamExploded = false;

		if (!gameObject.activeSelf) {
			yield break;
		}

		while (!beamExploded)
		{
			spRenderer.sprite = bulletSprites [j++];
			if (sizeType == SizeType.Increase) {	// increase
				if (transform.localScale.x <= bulletSizeIncMax) {
					// Growth is checked before scaling, so it can overshoot the cap once: factor
					// 1.1 with cap 1.2 takes 1.1 to 1.21, then stops.
					transform.SetLocalScale (transform.localScale.x * bulletSizeInc, 1f, 1f);
				}
			} else if (sizeType == SizeType.Decrease) {
				// Here bulletSizeDecMax acts as a floor: shrinking repeats while x is at or above
				// it.
				if (transform.localScale.x >= bulletSizeDecMax) {		// decrease
					transform.SetLocalScale (transform.localScale.x * bulletSizeDec, 1f, 1f);
				}
			}

			targetRotation *= Quaternion.AngleAxis (angleTurn, Vector3.forward);
			// targetRotation advances by angleTurn every step, while the actual rotation eases
			// toward it by a frame-rate-scaled fraction, smoothing the spin.
			transform.rotation = Quaternion.Lerp (transform.rotation, targetRotation, 10 * smooth * Time.deltaTime);

			if (j >= bulletSprites.Length) {
				j = 0;
			}

			yield return UbhUtil.WaitForSeconds(spriteChangeTermBeam);
		}

		// stopAnimate ends the loop only at its next check, after the current wait; the scale then
		// returns to bulletSize's x and y.
		beamExploded = true;
		transform.SetLocalScale (bulletSize.x, bulletSize.y, 1f);
	}

	public void stopAnimate () {
		beamExploded = true;
	}
}
