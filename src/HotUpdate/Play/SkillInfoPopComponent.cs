/*
 * Resolves the skill info popup's widgets once, at construction: each public field is found by a
 * fixed path under mTransform and cached as an S3Button, Image or Text. The paths split
 * ContentPanel into a Title bar, a CurSkill section and a NextSkill section, plus standalone
 * FullLevelTxt and ConditionTxt. The fields are hidden from the Inspector and are filled only by
 * this constructor.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    public class SkillInfoPopComponent: ComponentBase
    {
        [HideInInspector] public S3Button mark;
        [HideInInspector] public S3Button closeBtn;
        [HideInInspector] public Image nextSkill;
        [HideInInspector] public Image arrow;
        [HideInInspector] public Image level_Ima;
        [HideInInspector] public Image di;
        /// <summary>
        /// icon is the Icon node itself, while icon_Ima, di and level_Ima are its children;
        /// level_Txt sits one level deeper, under level_Ima.
        /// </summary>
        [HideInInspector] public Image icon;
        [HideInInspector] public Image icon_Ima;
        [HideInInspector] public Image line;
        [HideInInspector] public Image title;
        [HideInInspector] public Image contentPanel;
        [HideInInspector] public Image curSkill;
        [HideInInspector] public Text fullLevelTxt;
        [HideInInspector] public Text nameTxt;
        [HideInInspector] public Text level_Txt;
        [HideInInspector] public Text curDesTxt;
        [HideInInspector] public Text levelTxt;
        [HideInInspector] public Text nextDesTxt;
        [HideInInspector] public Text conditionTxt;

        /// <summary>
        /// Each path must match the prefab exactly. Transform.Find returns null for a path it
        /// cannot resolve and the chained GetComponent then throws, so renaming a node means
        /// updating its path here.
        /// </summary>
        public SkillInfoPopComponent(Transform transform): base(transform)
        {
            mark = mTransform.Find("Mark").GetComponent<S3Button>();
            closeBtn = mTransform.Find("ContentPanel/Title/CloseBtn").GetComponent<S3Button>();
            // nextSkill and arrow sit directly under ContentPanel, beside CurSkill rather than
            // inside it.
            nextSkill = mTransform.Find("ContentPanel/NextSkill").GetComponent<Image>();
            arrow = mTransform.Find("ContentPanel/Arrow").GetComponent<Image>();
            level_Ima = mTransform.Find("ContentPanel/CurSkill/Icon/Level_Ima").GetComponent<Image>();
            di = mTransform.Find("ContentPanel/CurSkill/Icon/di").GetComponent<Image>();
            icon = mTransform.Find("ContentPanel/CurSkill/Icon").GetComponent<Image>();
            icon_Ima = mTransform.Find("ContentPanel/CurSkill/Icon/Icon_Ima").GetComponent<Image>();
            line = mTransform.Find("ContentPanel/Title/Line").GetComponent<Image>();
            title = mTransform.Find("ContentPanel/Title").GetComponent<Image>();
            contentPanel = mTransform.Find("ContentPanel").GetComponent<Image>();
            curSkill = mTransform.Find("ContentPanel/CurSkill").GetComponent<Image>();
            fullLevelTxt = mTransform.Find("ContentPanel/FullLevelTxt").GetComponent<Text>();
            nameTxt = mTransform.Find("ContentPanel/Title/NameTxt").GetComponent<Text>();
            level_Txt = mTransform.Find("ContentPanel/CurSkill/Icon/Level_Ima/Level_Txt").GetComponent<Text>();
            curDesTxt = mTransform.Find("ContentPanel/CurSkill/CurDesTxt").GetComponent<Text>();
            levelTxt = mTransform.Find("ContentPanel/NextSkill/LevelTxt").GetComponent<Text>();
            nextDesTxt = mTransform.Find("ContentPanel/NextSkill/NextDesTxt").GetComponent<Text>();
            conditionTxt = mTransform.Find("ContentPanel/ConditionTxt").GetComponent<Text>();;
        }
    }
}
