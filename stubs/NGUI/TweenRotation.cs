// Stand-in for NGUI's TweenRotation: turns the local rotation from `from` to `to` (Euler angles).
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float t) { transform.localEulerAngles = Vector3.Lerp(from, to, t); }
}
