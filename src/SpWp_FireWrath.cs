/*
 * Drives a fire special weapon attached to the player. Start parents it to playerBody, caches its
 * ParticleSystem and switches both the particles and fireCollider off. spWpStart waits one second,
 * plays the thruster sound, turns the collider and particles on for five seconds, then switches
 * them off again, six seconds in all.
 */
using System.Collections;
using DarkTonic.MasterAudio;
using PathologicalGames;
using UnityEngine;

public class SpWp_FireWrath : MonoBehaviour
{
	public GameObject playerBody;
	public GameObject fireCollider;
	ParticleSystem fireParticle;

	void Start()
	{
		// Start must run before spWpStart, since fireParticle is cached here.
		gameObject.transform.parent = playerBody.transform;
		gameObject.transform.position = playerBody.transform.position;
		fireParticle = (ParticleSystem)gameObject.GetComponent(typeof(ParticleSystem));
		fireParticle.Stop();
		fireCollider.SetActive(false);
	}

    public void spWpStart()
    {
        StartCoroutine(startFire(5.0f));
    }

    IEnumerator startFire(float fireTime)
    {
        yield return new WaitForSeconds(1.0f);

		MasterAudio.PlaySound("FireThruster");

		//내부의 콜라이더부터 활성화 
		fireCollider.SetActive(true);
		
		//화염 이팩트 활성화 
        fireParticle.Play();

		//fireTime 만큼 대기

		yield return new WaitForSeconds(fireTime);

		//종료처리 
		fireParticle.Stop();

        fireCollider.SetActive(false);
    }

}
