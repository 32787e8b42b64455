/*
 * Holds one GameObject reference for a diamond dungeon view, looked up once in the constructor
 * through the transform kept by ComponentBase, and defines no other state or behaviour.
 */
namespace HotUpdate.Play
{
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.Events;
    using HotUpdate.UIExtern;

    /// <summary>
    /// DiamondDungeon组件基类
    /// </summary>
    public class DiamondDungeonComponent : ComponentBase
    {
        /// <summary>
        /// DiamondDungeon
        /// </summary>
        [HideInInspector]
        public GameObject diamondDungeon;
        /// <summary>
        /// DiamondDungeonComponent构造器
        /// </summary>
        /// <param name="transform">组件transform</param>
        public DiamondDungeonComponent(Transform transform) : base(transform)
        {
            diamondDungeon = mTransform.Find("").gameObject;
        }
    }
}
