/*
 * Looks up a fixed set of child nodes under the given transform and keeps each button, image, text
 * or GameObject it finds in a public field for other code to use. Every reference is resolved
 * once, in the constructor. A missing path makes the chained call throw and stops construction.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    public class DungeonRingHurtRewardComponent : ComponentBase
    {
        [UnityEngine.HideInInspector]public HotUpdate.UIExtern.S3Button mask;
        [UnityEngine.HideInInspector]public HotUpdate.UIExtern.S3Button closeBtn;
        [UnityEngine.HideInInspector]public HotUpdate.UIExtern.S3Button iconImg;
        [UnityEngine.HideInInspector]public HotUpdate.UIExtern.S3Button iconImg0;
        [UnityEngine.HideInInspector]public UnityEngine.UI.Image curImg;
        [UnityEngine.HideInInspector]public UnityEngine.UI.Text title_Txt;
        [UnityEngine.HideInInspector]public UnityEngine.UI.Text rankTxt0;
        [UnityEngine.HideInInspector]public UnityEngine.UI.Text rankTxt1;
        [UnityEngine.HideInInspector]public UnityEngine.UI.Text numTxt;
        [UnityEngine.HideInInspector]public UnityEngine.UI.Text numTxt0;
        [UnityEngine.HideInInspector]public UnityEngine.GameObject mainArea;
        [UnityEngine.HideInInspector]public UnityEngine.GameObject rewardList;
        /// <summary>
        /// Mask is a direct child of the root, while everything else sits under MainArea, so
        /// mainArea covers every bound node except mask. TopContain holds the close button, both
        /// icon buttons, the title and rankTxt0; Container/CurHurtRewardtem holds curImg, rankTxt1,
        /// numTxt and numTxt0.
        /// </summary>
        public DungeonRingHurtRewardComponent(Transform transform) : base(transform)
        {
            mask = mTransform.Find("Mask").GetComponent<HotUpdate.UIExtern.S3Button >();
            closeBtn = mTransform.Find("MainArea/TopContain/CloseBtn").GetComponent<HotUpdate.UIExtern.S3Button >();
            iconImg = mTransform.Find("MainArea/TopContain/IconImg").GetComponent<HotUpdate.UIExtern.S3Button >();
            iconImg0 = mTransform.Find("MainArea/TopContain/IconImg0").GetComponent<HotUpdate.UIExtern.S3Button >();
            curImg = mTransform.Find("MainArea/Container/CurHurtRewardtem/curImg").GetComponent<UnityEngine.UI.Image >();
            title_Txt = mTransform.Find("MainArea/TopContain/Title_Txt").GetComponent<UnityEngine.UI.Text >();
            rankTxt0 = mTransform.Find("MainArea/TopContain/RankTxt0").GetComponent<UnityEngine.UI.Text >();
            rankTxt1 = mTransform.Find("MainArea/Container/CurHurtRewardtem/RankTxt1").GetComponent<UnityEngine.UI.Text >();
            numTxt = mTransform.Find("MainArea/Container/CurHurtRewardtem/NumTxt").GetComponent<UnityEngine.UI.Text >();
            numTxt0 = mTransform.Find("MainArea/Container/CurHurtRewardtem/NumTxt0").GetComponent<UnityEngine.UI.Text >();
            mainArea = mTransform.Find("MainArea").gameObject;
            // rewardList is kept only as a GameObject, and nothing beneath it is bound here.
            rewardList = mTransform.Find("MainArea/Container/RewardList").gameObject;
        }
    }
}
