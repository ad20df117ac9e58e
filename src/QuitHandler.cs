/*
 * Opens the pause panel while Escape is held; nothing here closes it.
 */
using UnityEngine;

public class QuitHandler : MonoBehaviour
{
		public GameObject pauseGamePanel;

		
		void Update ()
		{
		
				if (Input.GetKey (KeyCode.Escape)) {
		
						NGUITools.SetActive (pauseGamePanel, true);
		
				}
		
		}
}
