using UnityEngine;
using DarkTonic.MasterAudio;

/// <summary>
/// Moves along local up at speed per second; each enable plays fireFx by name through MasterAudio.
/// </summary>
public class Mover : MonoBehaviour
{
	public float speed;
	public AudioClip fireFx;

	public void resetMove(){
		
	}


	void Update ()
	{
		this.transform.Translate (Vector2.up * speed * Time.deltaTime);
	}


	void OnEnable(){
		if (fireFx != null) {
			MasterAudio.PlaySound (fireFx.name);
		}
	}
}
