// Stand-in for NGUI's UITweener, the base of the tweens: while enabled, moves its factor from 0 to 1
// (or back) over duration seconds of game time, and stops at the end.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    // The object told, by the method named, when the tween has run its course.
    public GameObject eventReceiver;
    public string callWhenFinished;

    float mFactor;
    int mDirection = 1;

    // Puts the value at factor t between from (0) and to (1).
    protected abstract void Sample(float t);

    protected void Update()
    {
        mFactor = Mathf.Clamp01(mFactor + (duration > 0f ? Time.deltaTime / duration : 1f) * mDirection);
        Sample(mFactor);
        if (mFactor != (mDirection > 0 ? 1f : 0f)) return;
        enabled = false;
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
    }

    // Plays towards to (forward) or back towards from, from where it stands.
    public void Play(bool forward)
    {
        mDirection = forward ? 1 : -1;
        enabled = true;
    }

    // Goes back to the start of the current direction.
    public void Reset()
    {
        mFactor = mDirection > 0 ? 0f : 1f;
    }

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T tween = go.GetComponent<T>();
        if (tween == null) tween = go.AddComponent<T>();
        tween.duration = duration;
        tween.mDirection = 1;
        tween.mFactor = 0f;
        tween.enabled = true;
        return tween;
    }
}
