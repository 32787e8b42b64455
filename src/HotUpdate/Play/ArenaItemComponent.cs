/*
 * Holds the widget references of one arena entry cell, each resolved once by its child path under
 * the given transform. The lock image lives inside Mask, so activating or deactivating Mask shows
 * or hides the lock with it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ArenaItemComponent : ComponentBase
    {
        [HideInInspector]
        public Image hD;
        [HideInInspector]
        public Image attrIcon;
        [HideInInspector]
        public Image arrow;
        [HideInInspector]
        public Image mask;
        [HideInInspector]
        public Image lockIma;
        [HideInInspector]
        public Text bigTitle;
        [HideInInspector]
        public Text smallTitle;
        [HideInInspector]
        public Text countDown;
        [HideInInspector]
        public Text timeTxt;
        [HideInInspector]
        public Text rankTxt;
        [HideInInspector]
        public Text scoreTxt;
        [HideInInspector]
        public Text attrDes;
        [HideInInspector]
        public GameObject attrInfo;


        /// <summary>
        /// Several nodes are nested: HD sits under SmallTitle, which sits under BigTitle, and Arrow
        /// sits under AttrIcon. Moving a parent in the prefab therefore changes the path of every
        /// child below it, and a missing node makes Find return null and GetComponent throw.
        /// </summary>
        public ArenaItemComponent(Transform transform) : base(transform)
        {
            hD = mTransform.Find("BigTitle/SmallTitle/HD").GetComponent<Image>();
            attrIcon = mTransform.Find("AttrInfo/AttrIcon").GetComponent<Image>();
            arrow = mTransform.Find("AttrInfo/AttrIcon/Arrow").GetComponent<Image>();
            mask = mTransform.Find("Mask").GetComponent<Image>();
            lockIma = mTransform.Find("Mask/LockIma").GetComponent<Image>();
            bigTitle = mTransform.Find("BigTitle").GetComponent<Text>();
            smallTitle = mTransform.Find("BigTitle/SmallTitle").GetComponent<Text>();
            countDown = mTransform.Find("CountDown").GetComponent<Text>();
            timeTxt = mTransform.Find("CountDown/TimeTxt").GetComponent<Text>();
            rankTxt = mTransform.Find("RankTxt").GetComponent<Text>();
            scoreTxt = mTransform.Find("ScoreTxt").GetComponent<Text>();
            attrDes = mTransform.Find("AttrInfo/AttrDes").GetComponent<Text>();
            attrInfo = mTransform.Find("AttrInfo").gameObject;
        }
    }
}
