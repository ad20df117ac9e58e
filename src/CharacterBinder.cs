using UnityEngine;
using PathologicalGames;

/// <summary>
/// Has no state or behaviour, because its Start body is empty.
/// </summary>
public class CharacterBinder : MonoBehaviour { 
	// Use this for initialization
	void Start () {
	}
}
