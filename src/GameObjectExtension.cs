using UnityEngine;

/// <summary>
/// Helpers on GameObject that the UI code uses everywhere (global, so every namespace sees them).
/// </summary>
public static class GameObjectExtension
{
    /// <summary>Sets the object active or inactive only when its own state differs.</summary>
    public static void SetActiveAsNeed(this GameObject go, bool active)
    {
        if (go != null && go.activeSelf != active)
            go.SetActive(active);
    }

    /// <summary>
    /// The first descendant named name: the direct children first, then each child's own
    /// descendants in order; null when there is none.
    /// </summary>
    public static GameObject FindChildGameObject(this GameObject go, string name)
    {
        if (go == null)
            return null;
        var t = FindChild(go.transform, name);
        return t != null ? t.gameObject : null;
    }

    private static Transform FindChild(Transform parent, string name)
    {
        var direct = parent.Find(name);
        if (direct != null)
            return direct;
        for (int i = 0; i < parent.childCount; i++)
        {
            var found = FindChild(parent.GetChild(i), name);
            if (found != null)
                return found;
        }
        return null;
    }
}
