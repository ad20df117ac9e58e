using UnityEngine;

/// <summary>
/// Holds an item's integer value for other code to read.
/// </summary>
public class ItemValue : MonoBehaviour {


	Header header;
	public int value;

	void Start () {
	
	}
}
