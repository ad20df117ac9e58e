/*
 * Shows or hides a logger panel through NGUI; the panel is hidden when the component starts.
 */
using UnityEngine;

public class DeviceLogger : MonoBehaviour
{
		public GameObject deviceLoggerPanel;

		void Start ()
		{
				this.hideLogger ();
		}

		public void showLogger ()
		{
				NGUITools.SetActive (deviceLoggerPanel, true);
		}

		public void hideLogger ()
		{
				NGUITools.SetActive (deviceLoggerPanel, false);
		}

	

}
