/*
 * Binds a HighArena dungeon view to typed fields in its constructor, resolving every node by a
 * fixed path under the transform held by ComponentBase. Everything sits under TopContainer. There
 * is a TVsIcon group with the vs image and time, left and right texts, and a recorditem group with
 * killer, dao and BeKiler. There are also two scroll lists, ActorLIst and ActorLIstD, each with a
 * Viewport and Content. The class holds only these references.
 */
namespace HotUpdate.Play
{
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.Events;
    using HotUpdate.UIExtern;

    /// <summary>
    /// HighArenaDungeon组件基类
    /// </summary>
    public class HighArenaDungeonComponent : ComponentBase
    {
        /// <summary>
        /// TVsIcon
        /// </summary>
        [HideInInspector]
        public Image tVsIcon;
        /// <summary>
        /// vs
        /// </summary>
        [HideInInspector]
        public Image vs;
        /// <summary>
        /// dao
        /// </summary>
        [HideInInspector]
        public Image dao;
        /// <summary>
        /// Bg1
        /// </summary>
        [HideInInspector]
        public Image bg1;
        /// <summary>
        /// bg
        /// </summary>
        [HideInInspector]
        public Image bg;
        /// <summary>
        /// time
        /// </summary>
        [HideInInspector]
        public Text time;
        /// <summary>
        /// lefttxt
        /// </summary>
        [HideInInspector]
        public Text lefttxt;
        /// <summary>
        /// righttxt
        /// </summary>
        [HideInInspector]
        public Text righttxt;
        /// <summary>
        /// killer
        /// </summary>
        [HideInInspector]
        public Text killer;
        /// <summary>
        /// BeKiler
        /// </summary>
        [HideInInspector]
        public Text beKiler;
        /// <summary>
        /// TopContainer
        /// </summary>
        [HideInInspector]
        public GameObject topContainer;
        /// <summary>
        /// recorditem
        /// </summary>
        [HideInInspector]
        public GameObject recorditem;
        /// <summary>
        /// actorLIstD
        /// </summary>
        [HideInInspector]
        public GameObject actorLIstD;
        /// <summary>
        /// content
        /// </summary>
        [HideInInspector]
        public GameObject content;
        /// <summary>
        /// viewport
        /// </summary>
        [HideInInspector]
        public GameObject viewport;
        /// <summary>
        /// actorLIst
        /// </summary>
        [HideInInspector]
        public GameObject actorLIst;
        /// <summary>
        /// record
        /// </summary>
        [HideInInspector]
        public GameObject record;
        /// <summary>
        /// ActorLIstDViewport
        /// </summary>
        [HideInInspector]
        public GameObject ActorLIstDViewport;
        /// <summary>
        /// ViewportContent
        /// </summary>
        [HideInInspector]
        public GameObject ViewportContent;
        /// <summary>
        /// HighArenaDungeonComponent构造器
        /// </summary>
        /// <param name="transform">组件transform</param>
        public HighArenaDungeonComponent(Transform transform) : base(transform)
        {
            // The vs image and the time, lefttxt and righttxt texts all sit under TVsIcon, so its
            // path is a prefix for four more lookups.
            tVsIcon = mTransform.Find("TopContainer/TVsIcon").GetComponent<Image>();
            vs = mTransform.Find("TopContainer/TVsIcon/vs").GetComponent<Image>();
            // dao is nested under the killer Text, and BeKiler under dao, so the chain
            // recorditem/killer/dao must stay intact for three fields.
            dao = mTransform.Find("TopContainer/recorditem/killer/dao").GetComponent<Image>();
            bg1 = mTransform.Find("TopContainer/recorditem/bg1").GetComponent<Image>();
            bg = mTransform.Find("TopContainer/recorditem/bg").GetComponent<Image>();
            time = mTransform.Find("TopContainer/TVsIcon/time").GetComponent<Text>();
            lefttxt = mTransform.Find("TopContainer/TVsIcon/lefttxt").GetComponent<Text>();
            righttxt = mTransform.Find("TopContainer/TVsIcon/righttxt").GetComponent<Text>();
            killer = mTransform.Find("TopContainer/recorditem/killer").GetComponent<Text>();
            beKiler = mTransform.Find("TopContainer/recorditem/killer/dao/BeKiler").GetComponent<Text>();
            topContainer = mTransform.Find("TopContainer").gameObject;
            recorditem = mTransform.Find("TopContainer/recorditem").gameObject;
            actorLIstD = mTransform.Find("TopContainer/ActorLIstD").gameObject;
            // ActorLIst and ActorLIstD share the same Viewport/Content layout. The content and
            // viewport fields belong to ActorLIst, while ActorLIstDViewport and ViewportContent
            // belong to ActorLIstD, so tell them apart by path, not by field name.
            content = mTransform.Find("TopContainer/ActorLIst/Viewport/Content").gameObject;
            viewport = mTransform.Find("TopContainer/ActorLIst/Viewport").gameObject;
            actorLIst = mTransform.Find("TopContainer/ActorLIst").gameObject;
            // record is a sibling of recorditem under TopContainer, not its parent.
            record = mTransform.Find("TopContainer/record").gameObject;
            ActorLIstDViewport = mTransform.Find("TopContainer/ActorLIstD/Viewport").gameObject;
            ViewportContent = mTransform.Find("TopContainer/ActorLIstD/Viewport/Content").gameObject;
        }
    }
}
