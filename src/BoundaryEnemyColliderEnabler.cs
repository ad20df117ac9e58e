/*
 * When an EnemyBoss-tagged object enters this trigger, its PolygonCollider2D is turned on.
 */
using UnityEngine;

public class BoundaryEnemyColliderEnabler : MonoBehaviour
{
		void OnTriggerEnter2D (Collider2D other)
		{
				Util.Msg ("----->>> other.tag : " + other.tag);
				if (other.tag == "EnemyBoss") {
						other.gameObject.GetComponent<PolygonCollider2D> ().enabled = true;
				}
		}
}
