// Stand-in for NGUI's UIPanel: keeps its alpha; nothing is drawn, so nothing is clipped.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;

    // With no clip area the content is never out of bounds, so it needs no pull back.
    public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max) { return Vector3.zero; }
}
