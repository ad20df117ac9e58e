/*
 * loadGame switches to the LOAD_GAME scene by name, replacing the current scene.
 */
using UnityEngine;

public class GameControl : MonoBehaviour
{
    public GameControl()
    { }

    public void loadGame()
    {
        Application.LoadLevel("LOAD_GAME");
    }
}
