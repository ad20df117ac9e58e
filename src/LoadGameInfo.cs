/*
 * Reports first-login state: loadSystemInfo returns the isFirstLogin flag, which starts true and
 * is not changed here, and getSystemInfo always returns 1.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class LoadGameInfo : MonoBehaviour
{
    private bool isFirstLogin = true;
    void Start()
    {
        if (loadSystemInfo() == true)
        {

        }
    }

    public bool loadSystemInfo()
    {

        if (isFirstLogin == true)
        {
            return true;


        }

        return false;

    }

    public int getSystemInfo()
    {
        return 1;
    }
}
