using UnityEngine;
using DarkTonic.MasterAudio;

public class PopupWindowHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void closeWindow(){
		GameObject parent = gameObject.transform.parent.gameObject;
		TweenScale tween = parent.GetComponent<TweenScale>();
		// Deactivating the parent right away hides the window before the reverse tween can be
		// seen.
		tween.PlayReverse();
		parent.SetActive (false);
	}

	public void clickHandler(){
		Debug.Log("clicked : "+gameObject.name);
	}
}
