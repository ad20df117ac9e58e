// Stand-in for NGUI (Tasharen, asset store): widgets that hold their values (UILabel, UISprite,
// UIInput, UIToggle, UISlider), UIButton's click list, UIPanel and NGUITools.SetActive.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
}

public class UILabel : UIWidget
{
    string m_text = "";
    public string text
    {
        get { return m_text; }
        set { m_text = value ?? ""; }
    }
}

public class UISprite : UIWidget
{
    public string spriteName = "";
}

public class UIPanel : MonoBehaviour
{
}

public class UIInput : MonoBehaviour
{
    string m_value = "";

    /// <summary>The typed text.</summary>
    public string value
    {
        get { return m_value; }
        set { m_value = value ?? ""; }
    }
}

public class UIButton : MonoBehaviour
{
    /// <summary>What a click runs (the start and tests run it with EventDelegate.Execute).</summary>
    public List<EventDelegate> onClick = new List<EventDelegate>();
}

public class UIToggle : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    /// <summary>Radio group: checking a toggle of a non-zero group unchecks the others of that group.</summary>
    public int group;
    bool m_isActive;

    /// <summary>The checked state; setting it notifies like Set(value, true).</summary>
    public bool value
    {
        get { return m_isActive; }
        set { Set(value, true); }
    }

    /// <summary>Changes the state; when it changed and notify, runs onChange.</summary>
    public void Set(bool state, bool notify)
    {
        if (m_isActive == state) return;
        m_isActive = state;
        if (state && group != 0)
        {
            foreach (UIToggle other in FindObjectsOfType<UIToggle>())
            {
                if (other != this && other.group == group) other.Set(false, notify);
            }
        }
        if (notify) EventDelegate.Execute(onChange);
    }
}

public class UISlider : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    float m_value = 1f;

    /// <summary>0..1; a change runs onChange.</summary>
    public float value
    {
        get { return m_value; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == m_value) return;
            m_value = v;
            EventDelegate.Execute(onChange);
        }
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go != null)
        {
            go.SetActive(state);
        }
    }
}
