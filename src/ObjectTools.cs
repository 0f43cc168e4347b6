/*
 * Finds a child object by name under a parent: a direct child, or, when recursive, the first one
 * at any depth. Returns null when no child has the name.
 */
using UnityEngine;

public static class ObjectTools
{
    public static GameObject FindChild(GameObject parent, string name, bool recursive = false)
    {
        Transform found = recursive ? Search(parent.transform, name) : null;
        if (found == null)
        {
            found = parent.transform.Find(name);
        }
        return found == null ? null : found.gameObject;
    }

    private static Transform Search(Transform parent, string name)
    {
        foreach (Transform child in parent)
        {
            if (child.name == name)
            {
                return child;
            }
            Transform found = Search(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
