// Stand-in for Unity: the parts a UI control's prefab holds (label, content, fill...), grown on a blank placeholder prefab by the core's placeholder rule.
namespace UnityEngine.UI
{
    internal static class Placeholders
    {
        /// <summary>On a placeholder, the child at Unity's usual path for that part, with the component; otherwise null.</summary>
        internal static T Grow<T>(Component owner, string path) where T : Component
        {
            if (owner == null || owner.gameObject == null || !owner.gameObject.placeholder)
                return null;
            var t = owner.transform.Find(path);
            return t != null ? t.GetComponent<T>() : null;
        }
    }
}
