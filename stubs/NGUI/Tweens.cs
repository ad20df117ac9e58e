// Stand-in for NGUI (Tasharen, asset store): UITweener and TweenScale, which tweens localScale
// from where it was to a target over duration (after delay) along animationCurve, and back.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    public float delay;
    public float duration = 1f;
    /// <summary>NGUI's default: UI tweens run in real time, so they play while the game is paused.</summary>
    public bool ignoreTimeScale = true;

    float m_factor;
    int m_direction = 1;
    float m_delayLeft;
    bool m_started;

    /// <summary>Plays from the current point back to the start value.</summary>
    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        m_direction = forward ? 1 : -1;
        enabled = true;
    }

    protected void Restart()
    {
        m_factor = 0f;
        m_direction = 1;
        m_started = false;
        enabled = true;
    }

    void Update()
    {
        float dt = ignoreTimeScale ? Engine.StepSeconds : Time.deltaTime;
        if (!m_started)
        {
            // As in NGUI, the delay (read now, so it can be set after Begin) counts from the first update.
            m_started = true;
            m_delayLeft = delay;
            dt = 0f;
        }
        if (m_delayLeft > 0f)
        {
            m_delayLeft -= dt;
            if (m_delayLeft > 0f) return;
            dt = -m_delayLeft;
        }
        m_factor += (duration > 0f ? dt / duration : 1f) * m_direction;
        bool done = m_direction > 0 ? m_factor >= 1f : m_factor <= 0f;
        m_factor = Mathf.Clamp01(m_factor);
        Sample(m_factor);
        if (done)
        {
            enabled = false;
        }
    }

    void Sample(float factor)
    {
        float f = animationCurve != null ? animationCurve.Evaluate(factor) : factor;
        OnUpdate(f);
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    protected override void OnUpdate(float factor)
    {
        // Unclamped, so a curve that overshoots 1 overshoots the target scale.
        value = from * (1f - factor) + to * factor;
    }

    /// <summary>Tweens go's localScale from its current value to scale over duration (adds the tween if missing).</summary>
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = go.GetComponent<TweenScale>();
        if (comp == null)
        {
            comp = go.AddComponent<TweenScale>();
        }
        comp.from = comp.value;
        comp.to = scale;
        comp.duration = duration;
        comp.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
        comp.Restart();
        if (duration <= 0f)
        {
            comp.value = scale;
            comp.enabled = false;
        }
        return comp;
    }
}
