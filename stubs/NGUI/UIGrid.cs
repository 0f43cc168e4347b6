// Stand-in for NGUI's UIGrid: lays its children out in a column, one cellHeight apart.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellHeight;
    public bool sorted;
    public bool sort_by_my_rule;    // names are a state letter then a number ("a12"): by letter, then by number
    public bool repositionNow;

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }

    public void Reposition()
    {
        List<Transform> children = new List<Transform>();
        foreach (Transform child in transform) children.Add(child);
        if (sort_by_my_rule) children.Sort(CompareByRule);
        else if (sorted) children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        for (int i = 0; i < children.Count; i++)
            children[i].localPosition = new Vector3(0f, -i * cellHeight, children[i].localPosition.z);
    }

    static int CompareByRule(Transform a, Transform b)
    {
        int x, y;
        if (a.name.Length == 0 || b.name.Length == 0 || a.name[0] != b.name[0]
            || !int.TryParse(a.name.Substring(1), out x) || !int.TryParse(b.name.Substring(1), out y))
            return string.CompareOrdinal(a.name, b.name);
        return x.CompareTo(y);
    }
}
