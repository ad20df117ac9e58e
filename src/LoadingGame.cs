/*
 * Chooses the stage scene from the game mode stored in ObscuredPrefs and loads it after a 1.5
 * second pause. Start maps the mode to a scene name and starts loadScene. loadSceneAsync is an
 * alternative path that streams the scene, logs progress through OnLoadLevelProgressUpdate and
 * turns off mainCamera near the end.
 */
using System.Collections;
using UnityEngine;

using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public class LoadingGame : MonoBehaviour
{
    public GameObject mainCamera;
    public GameObject loadingLabelObj;

    void Start()
    {
        int gameMode = ObscuredPrefs.GetInt(Header.GAME_MODE);
        string sceneName = null;

        switch (gameMode)
        {

            case (int)Header.GameMode.Normal:
                sceneName = "STAGE_NORMAL";
                break;
            case (int)Header.GameMode.Boss:
                sceneName = "STAGE_VS_BOSS";
                break;
            // Any stored value other than Normal or Boss falls back to the normal stage.
            default:
                sceneName = "STAGE_NORMAL";
                break;

        }

        Util.Msg("=== sceneName : " + sceneName);
        StartCoroutine(loadScene(sceneName));
    }

    IEnumerator loadScene(string sceneName)
    {
        yield return new WaitForSeconds(1.5f);
        SceneManager.LoadScene(sceneName);

        
    }

    IEnumerator loadSceneAsync(string sceneName)
    {

        string[] loadMsg = { "LOADING.", "LOADING..", "LOADING..." };
        AsyncOperation async = SceneManager.LoadSceneAsync(sceneName);

        while (!async.isDone)
        {

            OnLoadLevelProgressUpdate(async.progress);

            // At 0.9 Unity has finished reading the scene and is activating it, so the loading
            // scene's camera is switched off before the new scene takes over.
            if (async.progress >= 0.9f)
            {

                mainCamera.gameObject.SetActive(false);

            }
            yield return null;
            OnLoadLevelProgressUpdate(async.progress);

            if (async.isDone)
                SceneManager.SetActiveScene(SceneManager.GetSceneByName(sceneName));


        }


    }



    void OnLoadLevelProgressUpdate(float progress)
    {
        Util.Msg("async.progress: " + progress);

    }

}
