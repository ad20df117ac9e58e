using UnityEngine;

public class ApplicationQuitHandler : MonoBehaviour {

    public GameObject quitGamePanel;

    void Update()
    {
        // GetKeyDown is true only in the frame Escape is pressed, so the pop-in plays once.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Util.Msg("------> BACK BUTTON CLICKED");
            NGUITools.SetActive(this.quitGamePanel, true);
            this.quitGamePanel.transform.GetComponent<UIScaleAnimation>().setEnable();
        }
    }
}
