/*
 * Binds the dungeon-ring rank reward popup. The constructor finds fixed child nodes under
 * mTransform and stores their S3Button and Text components, plus two GameObjects, in public fields
 * for callers to wire up. Those fields are the class's only state.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using TMPro;

namespace HotUpdate.Play
{
    public class DungeonRingRankRewardComponent : ComponentBase
    {
        [HideInInspector] public S3Button mask;
        [HideInInspector] public S3Button closeBtn;
        /// <summary>
        /// IconImg0–2 are held as buttons, so those nodes must carry S3Button. They are assigned in
        /// the order 0, 2, 1, which changes nothing because each lookup stands alone.
        /// </summary>
        [HideInInspector] public S3Button iconImg0;
        [HideInInspector] public S3Button iconImg2;
        [HideInInspector] public S3Button iconImg1;

        [HideInInspector] public Text title_Txt;
        [HideInInspector] public Text rankTxt0;

        [HideInInspector] public GameObject mainArea;
        [HideInInspector] public GameObject rewardList;

        public DungeonRingRankRewardComponent(Transform transform) : base(transform)
        {
            // Mask is found at the root, outside MainArea, unlike every other node bound here.
            mask = mTransform.Find("Mask").GetComponent<S3Button>();
            closeBtn = mTransform.Find("MainArea/TopContain/CloseBtn").GetComponent<S3Button>();
            iconImg0 = mTransform.Find("MainArea/TopContain/IconImg0").GetComponent<S3Button>();
            iconImg2 = mTransform.Find("MainArea/TopContain/IconImg2").GetComponent<S3Button>();
            iconImg1 = mTransform.Find("MainArea/TopContain/IconImg1").GetComponent<S3Button>();

            title_Txt = mTransform.Find("MainArea/TopContain/Title_Txt").GetComponent<Text>();
            rankTxt0 = mTransform.Find("MainArea/TopContain/RankTxt0").GetComponent<Text>();

            mainArea = mTransform.Find("MainArea").gameObject;
            rewardList = mTransform.Find("MainArea/Container/RewardList").gameObject;
        }
    }
}
