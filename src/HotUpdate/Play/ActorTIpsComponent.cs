//自动生成请勿修改
using UnityEngine;
using HotUpdate.UIExtern;
using UnityEngine.UI;
namespace HotUpdate.Play
{
    /// <summary>
    /// Holds references to the widgets of one prefab instance. Each is looked up once in the
    /// constructor by a fixed path below the root transform and kept in a public field.
    /// </summary>
    public class ActorTIpsComponent : ComponentBase
    {
        /// <summary>
        /// HideInInspector keeps these public fields out of the Unity Inspector, so they are filled
        /// by the constructor rather than assigned in the editor. The five buttons are the Roleinfo
        /// portrait and the four slots under Top/Skill.
        /// </summary>
        [HideInInspector]
        public S3Button roleinfo;
        [HideInInspector]
        public S3Button skill_Item2;
        [HideInInspector]
        public S3Button skill_Item1;
        [HideInInspector]
        public S3Button skill_Item4;
        [HideInInspector]
        public S3Button skill_Item3;
        /// <summary>
        /// Images come from two areas. Most are under Top: the role portrait, element, quality,
        /// level, star group and the add block. The title icons and divider line are under
        /// Botton/AttrInfo, and getUp sits directly under the root.
        /// </summary>
        [HideInInspector]
        public Image role_Ima;
        /// <summary>
        /// Slot 1's children (Skill_Item1/SkillIcon_Ima and Skill_Item1/Di) go into skillIcon_Ima
        /// and di, which have no slot prefix. Slots 2 to 4 use the prefixed fields further down.
        /// </summary>
        [HideInInspector]
        public Image skillIcon_Ima;
        [HideInInspector]
        public Image di;
        [HideInInspector]
        public Image star_Grp;
        [HideInInspector]
        public Image skill;
        [HideInInspector]
        public Image upIcon;
        [HideInInspector]
        public Image addicon;
        [HideInInspector]
        public Image line;
        [HideInInspector]
        public Image ele_Ima;
        [HideInInspector]
        public Image getUp;
        [HideInInspector]
        public Image attrInfo;
        [HideInInspector]
        public Image fight;
        [HideInInspector]
        public Image qua_Bg_Img;
        [HideInInspector]
        public Image growth;
        [HideInInspector]
        public Image roleItemLv_Grp;
        [HideInInspector]
        public Image value_Bg;
        /// <summary>
        /// Slots 4, 3 and 2 each have a Di image and a SkillIcon_Ima image, and the slot number is
        /// part of the field name. For example, Skill_Item3DiI is Top/Skill/Skill_Item3/Di.
        /// </summary>
        [HideInInspector]
        public Image Skill_Item4DiI;
        [HideInInspector]
        public Image Skill_Item4SkillIcon_ImaI;
        [HideInInspector]
        public Image Skill_Item3DiI;
        [HideInInspector]
        public Image Skill_Item3SkillIcon_ImaI;
        [HideInInspector]
        public Image Skill_Item2DiI;
        [HideInInspector]
        public Image Skill_Item2SkillIcon_ImaI;
        /// <summary>
        /// The attribute row texts attrName, attrValue and addValue all come from the single
        /// AttrItem node. fightTxt and growthTxt sit inside the Fight and Growth title images.
        /// </summary>
        [HideInInspector]
        public Text up_txt;
        [HideInInspector]
        public Text star_Tm;
        [HideInInspector]
        public Text addValue;
        [HideInInspector]
        public Text attrValue;
        [HideInInspector]
        public Text attrName;
        [HideInInspector]
        public Text growthTxt;
        [HideInInspector]
        public Text fightTxt;
        [HideInInspector]
        public Text roleItemLv_Txt;
        [HideInInspector]
        public Text name_txt;
        [HideInInspector]
        public Text type_txt;
        [HideInInspector]
        public Text addName_Txt;
        [HideInInspector]
        public Text value_Txt;
        [HideInInspector]
        public Text quaTxt;
        [HideInInspector]
        public Text getUp_txt;
        /// <summary>
        /// Container nodes are stored as their GameObject, so no particular component is required
        /// on them. Botton is the parent of the whole attribute area, and Top/Add holds the
        /// upgrade-value block.
        /// </summary>
        [HideInInspector]
        public GameObject attrTitle;
        [HideInInspector]
        public GameObject botton;
        [HideInInspector]
        public GameObject fightAttr;
        [HideInInspector]
        public GameObject growthAttr;
        [HideInInspector]
        public GameObject attrItem;
        [HideInInspector]
        public GameObject add;
        /// <summary>
        /// mTransform is inherited from ComponentBase, and every path is resolved relative to it.
        /// If a node is renamed or moved, Transform.Find returns null and the chained GetComponent
        /// or gameObject call throws, so construction fails. If a node exists but lacks the
        /// component, the field is left null instead.
        /// </summary>
        public ActorTIpsComponent(Transform transform) : base(transform)
        {
            // A slash-separated path walks the hierarchy one child at a time, so each intermediate
            // node such as Top/Info must exist. Each lookup starts again from the root, so the
            // order of these lines does not matter.
            roleinfo = mTransform.Find("Top/Info/Roleinfo").GetComponent<S3Button>();;
            skill_Item2 = mTransform.Find("Top/Skill/Skill_Item2").GetComponent<S3Button>();;
            skill_Item1 = mTransform.Find("Top/Skill/Skill_Item1").GetComponent<S3Button>();;
            skill_Item4 = mTransform.Find("Top/Skill/Skill_Item4").GetComponent<S3Button>();;
            skill_Item3 = mTransform.Find("Top/Skill/Skill_Item3").GetComponent<S3Button>();;
            // Children of Roleinfo such as Role_Ima, Star_Grp and Qua_Bg_Img are found by their
            // full path from the root, not from the roleinfo button found above.
            role_Ima = mTransform.Find("Top/Info/Roleinfo/Role_Ima").GetComponent<Image>();;
            // Slot 1's icon and background go into the unprefixed skillIcon_Ima and di fields.
            skillIcon_Ima = mTransform.Find("Top/Skill/Skill_Item1/SkillIcon_Ima").GetComponent<Image>();;
            di = mTransform.Find("Top/Skill/Skill_Item1/Di").GetComponent<Image>();;
            star_Grp = mTransform.Find("Top/Info/Roleinfo/Star_Grp").GetComponent<Image>();;
            skill = mTransform.Find("Top/Skill").GetComponent<Image>();;
            upIcon = mTransform.Find("Top/Add/UpIcon").GetComponent<Image>();;
            addicon = mTransform.Find("Top/Add/Value_Bg/Addicon").GetComponent<Image>();;
            line = mTransform.Find("Botton/AttrInfo/Line").GetComponent<Image>();;
            ele_Ima = mTransform.Find("Top/Info/Roleinfo/Ele_Ima").GetComponent<Image>();;
            getUp = mTransform.Find("GetUp").GetComponent<Image>();;
            attrInfo = mTransform.Find("Botton/AttrInfo").GetComponent<Image>();;
            fight = mTransform.Find("Botton/AttrInfo/AttrTitle/Fight").GetComponent<Image>();;
            qua_Bg_Img = mTransform.Find("Top/Info/Roleinfo/Qua_Bg_Img").GetComponent<Image>();;
            growth = mTransform.Find("Botton/AttrInfo/AttrTitle/Growth").GetComponent<Image>();;
            roleItemLv_Grp = mTransform.Find("Top/Info/Roleinfo/RoleItemLv_Grp").GetComponent<Image>();;
            value_Bg = mTransform.Find("Top/Add/Value_Bg").GetComponent<Image>();;
            // Slots 4, 3 and 2 resolve their Di and SkillIcon_Ima children into the slot-prefixed
            // fields.
            Skill_Item4DiI = mTransform.Find("Top/Skill/Skill_Item4/Di").GetComponent<Image>();;
            Skill_Item4SkillIcon_ImaI = mTransform.Find("Top/Skill/Skill_Item4/SkillIcon_Ima").GetComponent<Image>();;
            Skill_Item3DiI = mTransform.Find("Top/Skill/Skill_Item3/Di").GetComponent<Image>();;
            Skill_Item3SkillIcon_ImaI = mTransform.Find("Top/Skill/Skill_Item3/SkillIcon_Ima").GetComponent<Image>();;
            Skill_Item2DiI = mTransform.Find("Top/Skill/Skill_Item2/Di").GetComponent<Image>();;
            Skill_Item2SkillIcon_ImaI = mTransform.Find("Top/Skill/Skill_Item2/SkillIcon_Ima").GetComponent<Image>();;
            // Text lookups sit one level under an image, for example up_txt under Top/Add/UpIcon
            // and star_Tm under Star_Grp. Renaming the parent image node therefore breaks both the
            // image lookup and the text lookup.
            up_txt = mTransform.Find("Top/Add/UpIcon/up_txt").GetComponent<Text>();;
            star_Tm = mTransform.Find("Top/Info/Roleinfo/Star_Grp/Star_Tm").GetComponent<Text>();;
            addValue = mTransform.Find("Botton/AttrInfo/AttrItem/AddValue").GetComponent<Text>();;
            attrValue = mTransform.Find("Botton/AttrInfo/AttrItem/AttrValue").GetComponent<Text>();;
            attrName = mTransform.Find("Botton/AttrInfo/AttrItem/AttrName").GetComponent<Text>();;
            growthTxt = mTransform.Find("Botton/AttrInfo/AttrTitle/Growth/GrowthTxt").GetComponent<Text>();;
            fightTxt = mTransform.Find("Botton/AttrInfo/AttrTitle/Fight/FightTxt").GetComponent<Text>();;
            roleItemLv_Txt = mTransform.Find("Top/Info/Roleinfo/RoleItemLv_Grp/RoleItemLv_Txt").GetComponent<Text>();;
            name_txt = mTransform.Find("Top/name_txt").GetComponent<Text>();;
            type_txt = mTransform.Find("Top/type_txt").GetComponent<Text>();;
            addName_Txt = mTransform.Find("Top/Add/AddName_Txt").GetComponent<Text>();;
            value_Txt = mTransform.Find("Top/Add/Value_Bg/Value_Txt").GetComponent<Text>();;
            quaTxt = mTransform.Find("Top/Info/Roleinfo/Qua_Bg_Img/QuaTxt").GetComponent<Text>();;
            getUp_txt = mTransform.Find("GetUp/GetUp_txt").GetComponent<Text>();;
            // attrTitle, fightAttr, growthAttr and attrItem all sit under Botton/AttrInfo, next to
            // the Line image.
            attrTitle = mTransform.Find("Botton/AttrInfo/AttrTitle").gameObject;
            botton = mTransform.Find("Botton").gameObject;
            fightAttr = mTransform.Find("Botton/AttrInfo/FightAttr").gameObject;
            growthAttr = mTransform.Find("Botton/AttrInfo/GrowthAttr").gameObject;
            attrItem = mTransform.Find("Botton/AttrInfo/AttrItem").gameObject;
            add = mTransform.Find("Top/Add").gameObject;
        }
    }
}
