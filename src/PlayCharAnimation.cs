/*
 * Plays walk and run animations by firing Animator triggers. The trigger hashes are computed once
 * in Start.
 */
using UnityEngine;

public class PlayCharAnimation : MonoBehaviour {
	
	private Animator anim;
	private AnimatorStateInfo stateInfo;

	private int girlWalkHash;
	private int girlWalkStateHash;
	
	private int girlRunHash;
	private int girlRunStateHash;
	
	// Use this for initialization
	void Start () {
        anim = GetComponent<Animator>();
		// The Animator needs trigger parameters named exactly "Walk" and "Run".
		girlWalkHash = Animator.StringToHash("Walk");
		girlWalkStateHash = Animator.StringToHash("Base Layer.Walk");
		
		girlRunHash = Animator.StringToHash("Run");
		girlRunStateHash = Animator.StringToHash("Base Layer.Run");
		
		// This is a single snapshot of layer 0 taken at Start. It is not refreshed afterwards.
		stateInfo = anim.GetCurrentAnimatorStateInfo(0);
    }
	
	
	// Update is called once per frame
	void Update () {
	}
	
	public void playWalk()
	{
		// SetTrigger stays set until a transition consumes it, so the Animator's transitions
		// decide when the walk actually starts.
		anim.SetTrigger(girlWalkHash);
		Debug.Log("WALK");
	}
	
	public void playRun()
	{
		anim.SetTrigger(girlRunHash);
		Debug.Log("RUN");
	}
}
