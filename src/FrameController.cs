/*
 * Requests 60 frames per second and normal time scale when the scene starts.
 */
using UnityEngine;

public class FrameController : MonoBehaviour
{
		void Start ()
		{

				Application.targetFrameRate = 60;
				Time.timeScale = 1;

		}

}
