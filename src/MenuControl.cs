/*
 * Switches between play and a menu by setting Time.timeScale and toggling NGUI panels: pausing
 * stops time, shows the menu, hides the pause panel and disables touch input, and resuming
 * reverses each step.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class MenuControl : MonoBehaviour {
	
	public GameObject touchController;
	UIPanel menuPanel;
	UIPanel pausePanel;
	public GameObject menuPanelObj;
	public GameObject pausePanelObj;

	// Use this for initialization
	void Start () {		
		menuPanel = menuPanelObj.GetComponent<UIPanel>();
		NGUITools.SetActive(menuPanelObj, false);
		Time.timeScale = 1;
	}
	
	public void loadMenu(){
		// timeScale is global, so it stays 0 after the load until something resets it, as Start
		// here does.
		Time.timeScale = 0;
		NGUITools.SetActive(menuPanelObj, false);
		SceneManager.LoadScene("MENU");		
	}

	public void pauseGame(){
		Time.timeScale = 0;
		NGUITools.SetActive(menuPanelObj, true);
		NGUITools.SetActive(pausePanelObj, false);
		touchController.GetComponent<TouchController> ().OnDisable ();
	}
	
	public void resumGame(){
		Time.timeScale = 1;
		NGUITools.SetActive(menuPanelObj, false);
		NGUITools.SetActive(pausePanelObj, true);
		touchController.GetComponent<TouchController> ().OnEnable ();
	}

}
