/*
 * Caches the head, HP bar, mask and text parts of one HighArena actor list item, each resolved by
 * a path under the transform held by ComponentBase. The paths are relative to the item root, so
 * any copy of the item with the same layout can be wrapped.
 */
namespace HotUpdate.Play
{
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.Events;
    using HotUpdate.UIExtern;

    /// <summary>
    /// HighArenaActorItem组件基类
    /// </summary>
    public class HighArenaActorItemComponent : ComponentBase
    {
        /// <summary>
        /// LTopHeadIcon
        /// </summary>
        [HideInInspector]
        public Image lTopHeadIcon;
        /// <summary>
        /// LTKuang
        /// </summary>
        [HideInInspector]
        public Image lTKuang;
        /// <summary>
        /// LHpBar
        /// </summary>
        [HideInInspector]
        public Image lHpBar;
        /// <summary>
        /// LLightBar
        /// </summary>
        [HideInInspector]
        public Image lLightBar;
        /// <summary>
        /// mash
        /// </summary>
        [HideInInspector]
        public Image mash;
        /// <summary>
        /// LBarTxt
        /// </summary>
        [HideInInspector]
        public Text lBarTxt;
        /// <summary>
        /// name
        /// </summary>
        [HideInInspector]
        public Text name;
        /// <summary>
        /// HighArenaActorItemComponent构造器
        /// </summary>
        /// <param name="transform">组件transform</param>
        public HighArenaActorItemComponent(Transform transform) : base(transform)
        {
            // These paths start at the item root with no container prefix, so the transform passed
            // in must be the item itself rather than one of its parents.
            lTopHeadIcon = mTransform.Find("LHeadBg/LTopHeadIcon").GetComponent<Image>();
            lTKuang = mTransform.Find("LHeadBg/LTKuang").GetComponent<Image>();
            // LHpBar is cached as an Image and also parents LLightBar, so the two lookups share
            // the LHpBar segment.
            lHpBar = mTransform.Find("LHpBar").GetComponent<Image>();
            lLightBar = mTransform.Find("LHpBar/LLightBar").GetComponent<Image>();
            mash = mTransform.Find("mash").GetComponent<Image>();
            lBarTxt = mTransform.Find("LBarTxt").GetComponent<Text>();
            name = mTransform.Find("name").GetComponent<Text>();
        }
    }
}
