/*
 * confirmLogin opens the MENU scene in Single mode, which closes every scene currently loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoginControl : MonoBehaviour
{
    public LoginControl()
    {

    }

    public void confirmLogin()
    {

        SceneManager.LoadScene("MENU", LoadSceneMode.Single);

    }
}
