/*
 * Logs the entered user id with masked passwords, then loads the MENU scene when registerUserToSvr
 * reports 1.
 */
using UnityEngine;

public class RegisterUser : MonoBehaviour
{

    public UIInput userId;
    public UIInput password1;
    public UIInput password2;

    public void registerUser()
    {
        Debug.Log("USER ID  : [" + userId.value + "]");
        Debug.Log("PASS WD  : [****]");
        Debug.Log("PASS WD2 : [****]");

        int isSuccess = registerUserToSvr();

        // Only exactly 1 counts as success; any other value logs an error and leaves the current
        // scene in place.
        if (1 == isSuccess)
        {
            loadMenu();
        }
        else
        {
            Debug.Log("Error on Login or Register user.");
        }
    }

    public void loadMenu()
    {
        Application.LoadLevel("MENU");
    }

    public int registerUserToSvr()
    {
        Debug.Log(string.Empty);

        return 1;
    }
}
