/*
 * Component whose Start, Init and deInit methods are all empty.
 */
using UnityEngine;



public class DataControl : MonoBehaviour
{
	
		void Start ()
		{
				

		}
	
		public void Init(){

		}
	
		public void deInit(){

		}

}
