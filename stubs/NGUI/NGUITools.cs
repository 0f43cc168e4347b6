// Stand-in for NGUI's NGUITools: the helpers the game calls.
using UnityEngine;

public static class NGUITools
{
    // The first T on the object or one of its parents; null when none has one.
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
        {
            T[] found = t.GetComponents<T>();
            if (found.Length > 0) return found[0];
        }
        return null;
    }
}
