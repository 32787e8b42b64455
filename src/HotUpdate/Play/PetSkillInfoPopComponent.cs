/*
 * Collects, in its constructor, the buttons, images and texts of one view by fixed child paths and
 * keeps them in public fields. Apart from mark, every path runs through ContentPanel, so moving
 * that object breaks all other lookups at once. A missing child makes Transform.Find return null,
 * and the chained call then throws.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play {
    public class PetSkillInfoPopComponent : ComponentBase {
        /// <summary>
        /// The attribute only hides these public fields in Unity's Inspector. The constructor
        /// assigns them.
        /// </summary>
        [HideInInspector]
        public S3Button mark;
        [HideInInspector]
        public S3Button closeBtn;
        [HideInInspector]
        public Image nextSkill;
        [HideInInspector]
        public Image arrow;
        [HideInInspector]
        public Image level_Ima;
        [HideInInspector]
        public Image di;
        [HideInInspector]
        public Image icon;
        [HideInInspector]
        public Image icon_Ima;
        [HideInInspector]
        public Image line;
        [HideInInspector]
        public Image contentPanel;
        [HideInInspector]
        public Image curSkill;
        [HideInInspector]
        public Text fullLevelTxt;
        [HideInInspector]
        public Text nameTxt;
        [HideInInspector]
        public Text level_Txt;
        [HideInInspector]
        public Text curDesTxt;
        [HideInInspector]
        public Text levelTxt;
        [HideInInspector]
        public Text nextDesTxt;
        [HideInInspector]
        public Text conditionTxt;
        [HideInInspector]
        public GameObject title;

        public PetSkillInfoPopComponent(Transform transform) : base(transform) {
            // mark is the only control looked up outside ContentPanel, directly under the root.
            mark = mTransform.Find("Mark").GetComponent<S3Button>();
            closeBtn = mTransform.Find("ContentPanel/Title/CloseBtn").GetComponent<S3Button>();
            nextSkill = mTransform.Find("ContentPanel/NextSkill").GetComponent<Image>();
            arrow = mTransform.Find("ContentPanel/Arrow").GetComponent<Image>();
            // The current-skill badge parts nest under CurSkill/Icon. level_Txt is one level
            // deeper, inside Level_Ima.
            level_Ima = mTransform.Find("ContentPanel/CurSkill/Icon/Level_Ima").GetComponent<Image>();
            di = mTransform.Find("ContentPanel/CurSkill/Icon/di").GetComponent<Image>();
            icon = mTransform.Find("ContentPanel/CurSkill/Icon").GetComponent<Image>();
            icon_Ima = mTransform.Find("ContentPanel/CurSkill/Icon/Icon_Ima").GetComponent<Image>();
            line = mTransform.Find("ContentPanel/Title/Line").GetComponent<Image>();
            contentPanel = mTransform.Find("ContentPanel").GetComponent<Image>();
            curSkill = mTransform.Find("ContentPanel/CurSkill").GetComponent<Image>();
            // fullLevelTxt and conditionTxt are direct children of ContentPanel, outside both
            // skill blocks.
            fullLevelTxt = mTransform.Find("ContentPanel/FullLevelTxt").GetComponent<Text>();
            nameTxt = mTransform.Find("ContentPanel/Title/NameTxt").GetComponent<Text>();
            level_Txt = mTransform.Find("ContentPanel/CurSkill/Icon/Level_Ima/Level_Txt").GetComponent<Text>();
            curDesTxt = mTransform.Find("ContentPanel/CurSkill/CurDesTxt").GetComponent<Text>();
            // levelTxt and nextDesTxt belong to NextSkill, separate from the CurSkill texts.
            // levelTxt differs from level_Txt only by the underscore.
            levelTxt = mTransform.Find("ContentPanel/NextSkill/LevelTxt").GetComponent<Text>();
            nextDesTxt = mTransform.Find("ContentPanel/NextSkill/NextDesTxt").GetComponent<Text>();
            conditionTxt = mTransform.Find("ContentPanel/ConditionTxt").GetComponent<Text>();
            // title is kept as a GameObject, and closeBtn, line and nameTxt are its children.
            title = mTransform.Find("ContentPanel/Title").gameObject;
        }
    }
}
