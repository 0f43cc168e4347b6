// Stand-in for NGUI's TweenAlpha: fades the object's widget (or panel) from `from` to `to`.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    float alpha
    {
        get
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) return w.alpha;
            UIPanel[] p = GetComponents<UIPanel>();
            return p.Length > 0 ? p[0].alpha : 1f;
        }
        set
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) w.alpha = value;
            foreach (UIPanel p in GetComponents<UIPanel>()) p.alpha = value;
        }
    }

    protected override void Sample(float t) { alpha = Mathf.Lerp(from, to, t); }

    /// <summary>
    /// NGUI's Begin sets the alpha at once when duration is zero or less; this stub waits for
    /// Update.
    /// </summary>
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = Begin<TweenAlpha>(go, duration);
        tween.from = tween.alpha;
        tween.to = alpha;
        return tween;
    }
}
