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
    public float alpha = 1f;
    public int depth;
}

public class UIInput : MonoBehaviour
{
    string m_value = "";
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public static UIInput current;

    /// <summary>The typed text; a change runs onChange.</summary>
    public string value
    {
        get { return m_value; }
        set
        {
            string v = value ?? "";
            if (v == m_value) return;
            m_value = v;
            UIInput prev = current;
            current = this;
            try { EventDelegate.Execute(onChange); } finally { current = prev; }
        }
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public bool isEnabled = true;
    public static UIButton current;

    /// <summary>What a click does: runs onClick (while enabled).</summary>
    public void OnClick()
    {
        if (!isEnabled || !enabled) return;
        UIButton prev = current;
        current = this;
        try { EventDelegate.Execute(onClick); } finally { current = prev; }
    }
}

public class UIToggle : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public static UIToggle current;
    /// <summary>Radio group: checking a toggle of a non-zero group unchecks the others of that group.</summary>
    public int group;
    bool m_isActive;

    /// <summary>The checked state; setting it notifies like Set(value, true).</summary>
    public bool value
    {
        get { return m_isActive; }
        set { Set(value, true); }
    }

    /// <summary>Changes the state; when it changed and notify, runs onChange with current set to this toggle.</summary>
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
        if (notify)
        {
            UIToggle prev = current;
            current = this;
            try { EventDelegate.Execute(onChange); } finally { current = prev; }
        }
    }
}

public class UISlider : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public static UISlider current;
    float m_value = 1f;

    /// <summary>0..1; a change runs onChange with current set to this slider.</summary>
    public float value
    {
        get { return m_value; }
        set
        {
            float v = value < 0f ? 0f : value > 1f ? 1f : value;
            if (v == m_value) return;
            m_value = v;
            UISlider prev = current;
            current = this;
            try { EventDelegate.Execute(onChange); } finally { current = prev; }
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
