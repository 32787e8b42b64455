/*
 * Binds the VIP privilege screen's widgets once, in the constructor, by looking each one up by its
 * path under the root transform and storing it in a public field for view code to use. The paths
 * place the widgets in a task group, an info header with title and check button, a VIP progress
 * area with left, right and max level labels and images, a level list, a description list and a
 * reward list. Transform.Find returns null for a missing child, so any renamed or moved prefab
 * node makes the constructor throw a NullReferenceException.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class VIPPrivilegeComponent : ComponentBase
    {
        /// <summary>
        /// HideInInspector keeps these public fields out of the Unity inspector. They are filled by
        /// code, not by serialization.
        /// </summary>
        [HideInInspector]
        public UnityEngine.GameObject taskList;
        [HideInInspector]
        public UnityEngine.UI.Text titleTxt;
        [HideInInspector]
        public UnityEngine.UI.Text vIPTxt;
        [HideInInspector]
        public UnityEngine.UI.Text timeTxt;
        [HideInInspector]
        public UnityEngine.UI.Image bG_BigImg;
        [HideInInspector]
        public UnityEngine.UI.Image attList;
        [HideInInspector]
        public UnityEngine.UI.Image lightIma;
        [HideInInspector]
        public UnityEngine.UI.Text barNumTxt;
        [HideInInspector]
        public UnityEngine.UI.Image rightVipImg;
        [HideInInspector]
        public UnityEngine.UI.Text maxVIPTxt;
        [HideInInspector]
        public UnityEngine.UI.Image maxVIPImg;
        [HideInInspector]
        public UnityEngine.UI.Text leftVipTxt;
        [HideInInspector]
        public UnityEngine.UI.Image leftVipImg;
        [HideInInspector]
        public UnityEngine.UI.Text rightVipTxt;
        [HideInInspector]
        public UnityEngine.GameObject uIvipEffect;
        [HideInInspector]
        public UnityEngine.UI.Image topBg;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button checkBtn;
        [HideInInspector]
        public UnityEngine.UI.Text tQTxt;
        [HideInInspector]
        public UnityEngine.UI.Image vipLvList;
        [HideInInspector]
        public UnityEngine.UI.Image rewardList;
        /// <summary>
        /// Every path below is relative to mTransform and must match the prefab hierarchy exactly.
        /// </summary>
        public VIPPrivilegeComponent(Transform transform) : base(transform)
        {
            // The task list and the effect node are kept as GameObjects, while the others are
            // fetched as specific components.
            taskList = mTransform.Find("Container/Task_Grp/TaskList").gameObject;
            titleTxt = mTransform.Find("Container/Info_Grp/Title_Grp/TitleTxt").GetComponent<UnityEngine.UI.Text>();
            vIPTxt = mTransform.Find("Container/Info_Grp/TopBg/VIPTxt").GetComponent<UnityEngine.UI.Text>();
            timeTxt = mTransform.Find("Container/Task_Grp/Time_Grp/TimeTxt").GetComponent<UnityEngine.UI.Text>();
            bG_BigImg = mTransform.Find("BG_BigImg").GetComponent<UnityEngine.UI.Image>();
            attList = mTransform.Find("Container/Info_Grp/Des_Grp/AttList").GetComponent<UnityEngine.UI.Image>();
            // Both progress bar children live under VIP_Grp/ProgressBar.
            lightIma = mTransform.Find("Container/Info_Grp/VIP_Grp/ProgressBar/LightIma").GetComponent<UnityEngine.UI.Image>();
            barNumTxt = mTransform.Find("Container/Info_Grp/VIP_Grp/ProgressBar/BarNumTxt").GetComponent<UnityEngine.UI.Text>();
            rightVipImg = mTransform.Find("Container/Info_Grp/VIP_Grp/RightVipImg").GetComponent<UnityEngine.UI.Image>();
            maxVIPTxt = mTransform.Find("Container/Info_Grp/VIP_Grp/MaxVIPTxt").GetComponent<UnityEngine.UI.Text>();
            maxVIPImg = mTransform.Find("Container/Info_Grp/VIP_Grp/MaxVIPImg").GetComponent<UnityEngine.UI.Image>();
            leftVipTxt = mTransform.Find("Container/Info_Grp/VIP_Grp/LeftVipTxt").GetComponent<UnityEngine.UI.Text>();
            leftVipImg = mTransform.Find("Container/Info_Grp/VIP_Grp/LeftVipImg").GetComponent<UnityEngine.UI.Image>();
            rightVipTxt = mTransform.Find("Container/Info_Grp/VIP_Grp/RightVipTxt").GetComponent<UnityEngine.UI.Text>();
            uIvipEffect = mTransform.Find("Container/Info_Grp/VIP_Grp/UIvipEffect").gameObject;
            topBg = mTransform.Find("Container/Info_Grp/TopBg").GetComponent<UnityEngine.UI.Image>();
            // checkBtn is an S3Button, the same button type the list cells use for OnClickEvent.
            checkBtn = mTransform.Find("Container/Info_Grp/Title_Grp/checkBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            tQTxt = mTransform.Find("Container/Info_Grp/Title_Grp/TQTxt").GetComponent<UnityEngine.UI.Text>();
            vipLvList = mTransform.Find("Container/Info_Grp/Level_Grp/Level/vipLvList").GetComponent<UnityEngine.UI.Image>();
            rewardList = mTransform.Find("Container/Info_Grp/Reward_Grp/Goods_Grp/RewardList").GetComponent<UnityEngine.UI.Image>();

        }
    }
}
