// Stand-in for NGUI's UIDraggablePanel: keeps how far it is scrolled (0 to 1); nothing drags it here.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
    public delegate void OnDragFinished();

    public OnDragFinished onDragFinished;
    public bool repositionClipping;
    public Vector2 dragAmount;

    public UIPanel panel
    {
        get
        {
            UIPanel p = GetComponent<UIPanel>();
            return p != null ? p : gameObject.AddComponent<UIPanel>();
        }
    }

    // The box around the content: the positions of the objects under the panel, relative to it.
    public Bounds bounds
    {
        get
        {
            Transform[] all = GetComponentsInChildren<Transform>();
            Vector3 min = Vector3.zero, max = Vector3.zero;
            for (int i = 1; i < all.Length; i++)
            {
                Vector3 p = all[i].position - transform.position;
                if (i == 1) { min = p; max = p; continue; }
                min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
                max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
            }
            return new Bounds((min + max) * 0.5f, max - min);
        }
    }

    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        dragAmount = new Vector2(Mathf.Clamp01(x), Mathf.Clamp01(y));
    }

    public void Scroll(float delta)
    {
        SetDragAmount(dragAmount.x, dragAmount.y + delta, false);
    }
}
