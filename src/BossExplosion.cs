using UnityEngine;
using PathologicalGames;
using MovementEffects;

public class BossExplosion : MonoBehaviour
{


		public void procDoExplosion ()
		{
		}
}
