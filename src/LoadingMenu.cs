/*
 * loadMenu switches to the MENU scene by name, replacing the current scene.
 */
using UnityEngine;

public class LoadingMenu : MonoBehaviour
{
    public LoadingMenu()
    { }

    public void loadMenu()
    {
        Application.LoadLevel("MENU");
    }
}
