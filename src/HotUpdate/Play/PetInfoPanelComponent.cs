/*
 * Resolves, in its constructor, the controls of a panel whose children all sit under MainArea, and
 * stores each button, image, text or game object in a public field for the code that fills the
 * panel. Every lookup uses a fixed path with Transform.Find. A renamed or moved child makes Find
 * return null, and the next chained call throws NullReferenceException. Several fields reach into
 * nested groups, such as the skill icon chain and the two effect groups, whose own children are
 * looked up as well.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play {
    public class PetInfoPanelComponent : ComponentBase {
        /// <summary>
        /// The constructor below assigns these fields. HideInInspector only keeps them out of the
        /// Unity Inspector.
        /// </summary>
        [HideInInspector]
        public S3Button nextSkillBtn;
        [HideInInspector]
        public S3Button closeInfo_Btn;
        [HideInInspector]
        public S3Button left_Btn;
        [HideInInspector]
        public S3Button right_Btn;
        [HideInInspector]
        public Image lvGrp;
        [HideInInspector]
        public Image upgrade_Pro;
        [HideInInspector]
        public Image upgradeProGroup;
        [HideInInspector]
        public Image holdEffectGroup;
        [HideInInspector]
        public Image upEffectGroup;
        [HideInInspector]
        public Image wuXingBg;
        [HideInInspector]
        public Image skillLvBg;
        [HideInInspector]
        public Image skillIcon_Img;
        [HideInInspector]
        public Image skillIconBg;
        [HideInInspector]
        public Image wuXing_Img;
        [HideInInspector]
        public Image middle_Img;
        [HideInInspector]
        public Image image;
        [HideInInspector]
        public Image petIcon;
        [HideInInspector]
        public Image skillInfo;
        [HideInInspector]
        public Image HoldEffectGroupImageI;
        [HideInInspector]
        public Image UpEffectGroupImageI;
        [HideInInspector]
        public Image MainAreaImageI;
        [HideInInspector]
        public Image MainAreaImageI1;
        [HideInInspector]
        public Text name_Txt;
        [HideInInspector]
        public Text lv_Txt;
        [HideInInspector]
        public Text upgradePro_Txt;
        [HideInInspector]
        public Text holdEffectDes_Txt;
        [HideInInspector]
        public Text middle_Txt;
        [HideInInspector]
        public Text add_Txt;
        [HideInInspector]
        public Text upEffectDes_Txt;
        [HideInInspector]
        public Text upEffect_Txt;
        [HideInInspector]
        public Text left_Btn_Txt;
        [HideInInspector]
        public Text right_Btn_Txt;
        [HideInInspector]
        public Text skillDes_Txt;
        [HideInInspector]
        public Text skillLvTxt;
        [HideInInspector]
        public Text holdEffect_Txt;
        [HideInInspector]
        public Text HoldEffectDes_TxtAdd_TxtT;
        [HideInInspector]
        public GameObject mainArea;

        public PetInfoPanelComponent(Transform transform) : base(transform) {
            // nextSkillBtn sits inside SkillInfo, so it moves with that group if the skill block
            // is relocated.
            nextSkillBtn = mTransform.Find("MainArea/SkillInfo/NextSkillBtn").GetComponent<S3Button>();
            closeInfo_Btn = mTransform.Find("MainArea/CloseInfo_Btn").GetComponent<S3Button>();
            left_Btn = mTransform.Find("MainArea/Left_Btn").GetComponent<S3Button>();
            right_Btn = mTransform.Find("MainArea/Right_Btn").GetComponent<S3Button>();
            lvGrp = mTransform.Find("MainArea/LvGrp").GetComponent<Image>();
            // upgrade_Pro is the child Image of the UpgradeProGroup object held in
            // upgradeProGroup.
            upgrade_Pro = mTransform.Find("MainArea/UpgradeProGroup/Upgrade_Pro").GetComponent<Image>();
            upgradeProGroup = mTransform.Find("MainArea/UpgradeProGroup").GetComponent<Image>();
            holdEffectGroup = mTransform.Find("MainArea/HoldEffectGroup").GetComponent<Image>();
            upEffectGroup = mTransform.Find("MainArea/UpEffectGroup").GetComponent<Image>();
            wuXingBg = mTransform.Find("MainArea/WuXingBg").GetComponent<Image>();
            // The skill level badge is three levels deep: SkillInfo, then SkillIconBg, then
            // SkillLvBg. skillLvTxt goes one level further.
            skillLvBg = mTransform.Find("MainArea/SkillInfo/SkillIconBg/SkillLvBg").GetComponent<Image>();
            skillIcon_Img = mTransform.Find("MainArea/SkillInfo/SkillIconBg/SkillIcon_Img").GetComponent<Image>();
            skillIconBg = mTransform.Find("MainArea/SkillInfo/SkillIconBg").GetComponent<Image>();
            wuXing_Img = mTransform.Find("MainArea/WuXingBg/WuXing_Img").GetComponent<Image>();
            middle_Img = mTransform.Find("MainArea/Middle_Img").GetComponent<Image>();
            image = mTransform.Find("MainArea/Image").GetComponent<Image>();
            petIcon = mTransform.Find("MainArea/PetIcon").GetComponent<Image>();
            skillInfo = mTransform.Find("MainArea/SkillInfo").GetComponent<Image>();
            // HoldEffectGroup and UpEffectGroup each have a child named Image. Only the paths, not
            // the child names, tell these two fields apart.
            HoldEffectGroupImageI = mTransform.Find("MainArea/HoldEffectGroup/Image").GetComponent<Image>();
            UpEffectGroupImageI = mTransform.Find("MainArea/UpEffectGroup/Image").GetComponent<Image>();
            MainAreaImageI = mTransform.Find("MainArea/Image").GetComponent<Image>();
            MainAreaImageI1 = mTransform.Find("MainArea/Image").GetComponent<Image>();
            // A child that exists but lacks a Text component leaves the field null, so the error
            // appears only when that text is set.
            name_Txt = mTransform.Find("MainArea/Name_Txt").GetComponent<Text>();
            lv_Txt = mTransform.Find("MainArea/LvGrp/Lv_Txt").GetComponent<Text>();
            upgradePro_Txt = mTransform.Find("MainArea/UpgradeProGroup/UpgradePro_Txt").GetComponent<Text>();
            holdEffectDes_Txt = mTransform.Find("MainArea/HoldEffectGroup/HoldEffectDes_Txt").GetComponent<Text>();
            // middle_Txt is nested in the Middle_Img object, which middle_Img holds from a
            // separate lookup of the same parent path.
            middle_Txt = mTransform.Find("MainArea/Middle_Img/Middle_Txt").GetComponent<Text>();
            // add_Txt and HoldEffectDes_TxtAdd_TxtT share the child name Add_Txt but hang under
            // different description texts, one in each effect group.
            add_Txt = mTransform.Find("MainArea/UpEffectGroup/UpEffectDes_Txt/Add_Txt").GetComponent<Text>();
            upEffectDes_Txt = mTransform.Find("MainArea/UpEffectGroup/UpEffectDes_Txt").GetComponent<Text>();
            // upEffect_Txt and holdEffect_Txt sit on each group's Image child. The Des texts are
            // direct children of the groups.
            upEffect_Txt = mTransform.Find("MainArea/UpEffectGroup/Image/UpEffect_Txt").GetComponent<Text>();
            // Each side button's label is its own child, so left_Btn_Txt and right_Btn_Txt move
            // with their buttons.
            left_Btn_Txt = mTransform.Find("MainArea/Left_Btn/Left_Btn_Txt").GetComponent<Text>();
            right_Btn_Txt = mTransform.Find("MainArea/Right_Btn/Right_Btn_Txt").GetComponent<Text>();
            skillDes_Txt = mTransform.Find("MainArea/SkillInfo/SkillDes_Txt").GetComponent<Text>();
            skillLvTxt = mTransform.Find("MainArea/SkillInfo/SkillIconBg/SkillLvBg/SkillLvTxt").GetComponent<Text>();
            holdEffect_Txt = mTransform.Find("MainArea/HoldEffectGroup/Image/HoldEffect_Txt").GetComponent<Text>();
            HoldEffectDes_TxtAdd_TxtT = mTransform.Find("MainArea/HoldEffectGroup/HoldEffectDes_Txt/Add_Txt").GetComponent<Text>();
            // mainArea is the GameObject of the MainArea root from which every other path starts.
            mainArea = mTransform.Find("MainArea").gameObject;
        }
    }
}
