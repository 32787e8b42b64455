using UnityEngine;

/// <summary>
/// Base of the UI scripts; UIUtils finds a panel's children by their path under the panel.
/// </summary>
public abstract class UIScriptBase : MonoBehaviour
{
    public static class UIUtils
    {
        public static Transform GetTrans(Transform root, string path)
        {
            return root.Find(path);
        }

        public static GameObject GetObj(Transform root, string path)
        {
            return GetTrans(root, path).gameObject;
        }

        public static T GetCmp<T>(Transform root, string path) where T : Component
        {
            return GetTrans(root, path).GetComponent<T>();
        }
    }
}
