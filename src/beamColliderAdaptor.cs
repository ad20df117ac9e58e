/*
 * Every delay seconds, resizes the BoxCollider2D to the line renderer's beam: width is
 * endWidth/2.5, height is point 1's y plus 5, centred at half that y plus 3; for example, endWidth
 * 1 and y 10 give size (0.4, 15) and offset (0, 8).
 */
using UnityEngine;
using System.Collections;

public class beamColliderAdaptor : MonoBehaviour
{
	LineRenderer beamLineRenderer;
	BoxCollider2D beamBoxCollider;
	Vector3 lineRendererSize;
	float lineRendererWidth;
	public float delay;
	
	void Start ()
	{
		beamLineRenderer = gameObject.GetComponent<LineRenderer> ();
		beamBoxCollider = gameObject.GetComponent<BoxCollider2D> ();
		// A zero delay falls back to 0.1 s.
		if (delay == 0) {
			delay = 0.1f;
		}
		startUpdateColliderSize ();
	}

	public void startUpdateColliderSize () {
		StartCoroutine (updateColliderSize ());
	}
	
	IEnumerator updateColliderSize() {
		while (true) {
			lineRendererSize = beamLineRenderer.GetPosition (1);
			lineRendererWidth = beamLineRenderer.endWidth;
			beamBoxCollider.size = new Vector2 (lineRendererWidth / 2.5f, lineRendererSize.y + 5);
			//ターゲットの真後ろだとcolliderが表示がされなくなるために
			beamBoxCollider.offset = new Vector2 (0, lineRendererSize.y / 2 + 3);
			yield return new WaitForSeconds (delay);
		}
	}
}
