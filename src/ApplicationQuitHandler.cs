using UnityEngine;

public class ApplicationQuitHandler : MonoBehaviour {

    public GameObject quitGamePanel;

    void Update()
    {
        // GetKey is true every frame Escape is held, so the pop-in restarts each frame.
        if (Input.GetKey(KeyCode.Escape))
        {
            Util.Msg("------> BACK BUTTON CLICKED");
            NGUITools.SetActive(this.quitGamePanel, true);
            this.quitGamePanel.transform.GetComponent<UIScaleAnimation>().setEnable();
        }
    }
}
