/*
 * Declares a boss explosion method whose body is empty.
 */
using UnityEngine;
using PathologicalGames;

public class BossExplosion : MonoBehaviour
{


		public void procDoExplosion ()
		{
		}
}
