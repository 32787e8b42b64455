/*
 * Caches the button, images, timer text and Info node of a main actor item, each resolved in the
 * constructor by a path under the transform held by ComponentBase.
 */
namespace HotUpdate.Play
{
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.Events;
    using HotUpdate.UIExtern;

    /// <summary>
    /// MainActorItem组件基类
    /// </summary>
    public class MainActorItemComponent : ComponentBase
    {
        /// <summary>
        /// ActorIcon
        /// </summary>
        [HideInInspector]
        public S3Button actorIcon;
        /// <summary>
        /// ActorBg
        /// </summary>
        [HideInInspector]
        public Image actorBg;
        /// <summary>
        /// Mask
        /// </summary>
        [HideInInspector]
        public Image mask;
        /// <summary>
        /// Hp_Ima
        /// </summary>
        [HideInInspector]
        public Image hp_Ima;
        /// <summary>
        /// Time_Txt
        /// </summary>
        [HideInInspector]
        public Text time_Txt;
        /// <summary>
        /// Info
        /// </summary>
        [HideInInspector]
        public GameObject info;
        /// <summary>
        /// MainActorItemComponent构造器
        /// </summary>
        /// <param name="transform">组件transform</param>
        public MainActorItemComponent(Transform transform) : base(transform)
        {
            // ActorIcon is an S3Button that also parents the Mask image and the Time_Txt text. If
            // it is renamed or moved, those two lookups break with it.
            actorIcon = mTransform.Find("ActorBg/Info/ActorIcon").GetComponent<S3Button>();
            actorBg = mTransform.Find("ActorBg").GetComponent<Image>();
            mask = mTransform.Find("ActorBg/Info/ActorIcon/Mask").GetComponent<Image>();
            hp_Ima = mTransform.Find("ActorBg/Info/Hp_Ima").GetComponent<Image>();
            time_Txt = mTransform.Find("ActorBg/Info/ActorIcon/Time_Txt").GetComponent<Text>();
            // Info holds ActorIcon and Hp_Ima and is kept as a GameObject, with no component
            // fetched.
            info = mTransform.Find("ActorBg/Info").gameObject;
        }
    }
}
