/*
 * Binds a match screen's hierarchy to typed fields once, at construction. It finds the background
 * images under bg, the middle group image and its icon, the mesh image, and the bg, top and bottom
 * group nodes, each by a path relative to mTransform.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    public class HighArenaMatchComponent : ComponentBase
    {
        [HideInInspector]
        public UnityEngine.UI.Image bottom_bg;
        [HideInInspector]
        public UnityEngine.UI.Image mid_bg;
        [HideInInspector]
        public UnityEngine.UI.Image image;
        [HideInInspector]
        public UnityEngine.UI.Image middle_group;
        [HideInInspector]
        public UnityEngine.UI.Image mesh;
        [HideInInspector]
        public UnityEngine.UI.Image middle_groupIconI;
        [HideInInspector]
        public UnityEngine.GameObject bg;
        [HideInInspector]
        public UnityEngine.GameObject top_group;
        [HideInInspector]
        public UnityEngine.GameObject bottom_group;
        public HighArenaMatchComponent(UnityEngine.Transform transform) : base(transform)
        {
            // top_bg is declared at the end of the class but is assigned here first. If a path is
            // missing, Find returns null and GetComponent throws, so later fields stay unset.
            top_bg = mTransform.Find("bg/top_bg").GetComponent<UnityEngine.UI.Image>();
            bottom_bg = mTransform.Find("bg/bottom_bg").GetComponent<UnityEngine.UI.Image>();
            mid_bg = mTransform.Find("bg/mid_bg").GetComponent<UnityEngine.UI.Image>();
            image = mTransform.Find("bg/mid_bg/image").GetComponent<UnityEngine.UI.Image>();
            middle_group = mTransform.Find("middle_group").GetComponent<UnityEngine.UI.Image>();
            mesh = mTransform.Find("mesh").GetComponent<UnityEngine.UI.Image>();
            // middle_groupIconI is the icon child of the same node whose Image is held in
            // middle_group.
            middle_groupIconI = mTransform.Find("middle_group/icon").GetComponent<UnityEngine.UI.Image>();
            // bg keeps the node that the three background images above are found under, so callers
            // can show or hide it as a whole.
            bg = mTransform.Find("bg").gameObject;
            top_group = mTransform.Find("top_group").gameObject;
            bottom_group = mTransform.Find("bottom_group").gameObject;
        }
        [HideInInspector]
        public UnityEngine.UI.Image top_bg;
    }
}
