// Stand-in for NGUI's UIWidget, the base of the drawn widgets: keeps color and alpha (nothing is drawn).
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
    public Color color = Color.white;

    public float alpha
    {
        get { return color.a; }
        set { color.a = Mathf.Clamp01(value); }
    }
}
