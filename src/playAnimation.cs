using UnityEngine;
using System.Collections;

	/// <summary>
	/// Frame animation chosen by AS. Walk swaps sprites, while Hit, Dead and Revive swap the
	/// material texture.
	/// </summary>
	public class playAnimation : MonoBehaviour {
	
		public AniState AS;
	
	public Texture[] idle;
	
	public Sprite[] walking;
	
	public Texture[] hit;
	
	public Texture[] dead;
	
	public Texture[] revive;

	public float animationFps;

	public float aniFrameWaitTime;

	int animationCount;

	float nextFrameTime;

	Renderer renderrer;


	// Use this for initialization
	void Start ()
	{
		AS = AniState.Walk;
		
		// Only 0 is replaced. A negative fps would give a negative wait.
		if( animationFps == 0 ){
			animationFps = 2;
		}
		
		// Seconds per frame, so the default fps of 2 gives 0.5 s.
		aniFrameWaitTime = 1f / animationFps;
		
	}
	
	
	// Update is called once per frame
	void Update () {
		
		// A state's routine shows one frame and then waits aniFrameWaitTime, so one is started
		// per that time, not one every frame.
		if( Time.time < nextFrameTime ) {
			return;
		}
		nextFrameTime = Time.time + aniFrameWaitTime;
		
		if( AS == AniState.None ) {
			StartCoroutine(None_ing());
		}
		
		if( AS == AniState.Idle)
		{
			StartCoroutine(Idle_ing());
		}
		if( AS == AniState.Walk)
		{
		
			StartCoroutine(Walk_ing());
		}
		if( AS == AniState.Hit)
		{
			
			StartCoroutine(Hit_ing());
		}
		if( AS == AniState.Dead)
		{
			StartCoroutine(Dead_ing());
		}
		if( AS == AniState.Revive)
		{
			StartCoroutine(Revive_ing());
		}
		
	}

	
	/// <summary>
	/// 애니메이션 없음...
	/// </summary>
	IEnumerator None_ing()
	{	
		AS = AniState.None;
		
		yield return new WaitForSeconds(aniFrameWaitTime);
	}
	
	
	/// <summary>
	/// 애니메이션 플레이...
	/// </summary>
	IEnumerator Idle_ing()
	{	
		// Idle has no frames of its own and hands the state over to None.
		AS = AniState.None;
		
		
		
		yield return new WaitForSeconds(aniFrameWaitTime);
	}
	
	
	/// <summary>
	/// 애니메이션 플레이...
	/// </summary>
	IEnumerator Walk_ing()
	{	
		AS = AniState.Walk;

		// animationCount is shared by every state and wraps to 0 at the end of this state's array.
		GetComponent<SpriteRenderer>().sprite = walking[animationCount];
		
		animationCount++;
		
		if( animationCount >= walking.Length ){
			animationCount = 0;
		}
		
		yield return new WaitForSeconds(aniFrameWaitTime);
	}

	/// <summary>
	/// 애니메이션 플레이...
	/// </summary>
	IEnumerator Hit_ing()
	{	
		AS = AniState.Hit;
		
		// Hit, Dead and Revive set Texture arrays on the Renderer's material rather than sprites.
		GetComponent<Renderer>().material.mainTexture = hit[animationCount];
		
		animationCount++;
		
		if( animationCount >= hit.Length ){
			animationCount = 0;
		}
		
		
		
		yield return new WaitForSeconds(aniFrameWaitTime);
	}
	
	
	/// <summary>
	/// 애니메이션 플레이...
	/// </summary>
	IEnumerator Dead_ing()
	{	
		AS = AniState.Dead;
		
		GetComponent<Renderer>().material.mainTexture = dead[animationCount];
		
		animationCount++;
		
		if( animationCount >= dead.Length ){
			animationCount = 0;
		}
		
		yield return new WaitForSeconds(aniFrameWaitTime);
	}
	
	
	/// <summary>
	/// 애니메이션 플레이...
	/// </summary>
	IEnumerator Revive_ing()
	{	
		AS = AniState.Revive;
		
		GetComponent<Renderer>().material.mainTexture = revive[animationCount];
		
		animationCount++;
		
		if( animationCount >= revive.Length ){
			animationCount = 0;
		}
		
		
		
		yield return new WaitForSeconds(aniFrameWaitTime);
	}
}
