/*
 * Rescales the GUIText font every frame against a 600 by 450 reference using the shorter screen
 * side; for example, 1920 by 1080 gives 1080/450 = 2.4, so size 20 becomes 48.
 */
using UnityEngine;

[RequireComponent(typeof(GUIText))]
public class UbhAutoScaleGUIText : MonoBehaviour
{
    GUIText m_guiText;
    float m_orgFontSize;

    void Awake()
    {
        m_guiText = GetComponent<GUIText>();
        m_orgFontSize = m_guiText.fontSize;
    }

    void Update()
    {
        float widthRatio = (float)Screen.width / 600;
        float heightRatio = (float)Screen.height / 450;
        float ratio = (Screen.height < Screen.width) ? heightRatio : widthRatio;

        m_guiText.fontSize = (int)(m_orgFontSize * ratio);
    }
}
