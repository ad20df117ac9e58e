using UnityEngine;

public class TEST : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Start and Update are both empty, so this component does nothing.
    /// </summary>
    void Update()
    {
		
	}
}
