/*
 * Caches the Image parts of a card dungeon view in its constructor. Each part is resolved by a
 * fixed path under the transform held by ComponentBase, and the class has no behaviour beyond
 * these references.
 */
namespace HotUpdate.Play
{
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.Events;
    using HotUpdate.UIExtern;

    /// <summary>
    /// CardDungeon组件基类
    /// </summary>
    public class CardDungeonComponent : ComponentBase
    {
        /// <summary>
        /// Bg
        /// </summary>
        [HideInInspector]
        public Image bg;
        /// <summary>
        /// PregrossBar
        /// </summary>
        [HideInInspector]
        public Image pregrossBar;
        /// <summary>
        /// LightBar
        /// </summary>
        [HideInInspector]
        public Image lightBar;
        /// <summary>
        /// TreasueIma
        /// </summary>
        [HideInInspector]
        public Image treasueIma;
        /// <summary>
        /// HeadBg
        /// </summary>
        [HideInInspector]
        public Image headBg;
        /// <summary>
        /// HeadIma
        /// </summary>
        [HideInInspector]
        public Image headIma;
        /// <summary>
        /// CardDungeonComponent构造器
        /// </summary>
        /// <param name="transform">组件transform</param>
        public CardDungeonComponent(Transform transform) : base(transform)
        {
            bg = mTransform.Find("Bg").GetComponent<Image>();
            // The path strings must match node names exactly, including PregrossBar and TreasueIma
            // as spelled. PregrossBar also parents three of the other lookups here, so moving it
            // breaks them too.
            pregrossBar = mTransform.Find("PregrossBar").GetComponent<Image>();
            lightBar = mTransform.Find("PregrossBar/LightBar").GetComponent<Image>();
            treasueIma = mTransform.Find("PregrossBar/TreasueIma").GetComponent<Image>();
            headBg = mTransform.Find("PregrossBar/HeadBg").GetComponent<Image>();
            // HeadIma sits two levels down, under HeadBg, so the full path is needed. Find follows
            // the path segment by segment and does not search the tree by bare name.
            headIma = mTransform.Find("PregrossBar/HeadBg/HeadIma").GetComponent<Image>();
        }
    }
}
