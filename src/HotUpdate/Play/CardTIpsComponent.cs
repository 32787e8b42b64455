//自动生成请勿修改
using UnityEngine;
using HotUpdate.UIExtern;
using UnityEngine.UI;
namespace HotUpdate.Play
{
    /// <summary>
    /// Resolves and stores the widgets of one card tips prefab instance by fixed paths under its
    /// root: a button, images, container GameObjects and texts. Each is found once in the
    /// constructor.
    /// </summary>
    public class CardTIpsComponent : ComponentBase
    {
        /// <summary>
        /// The only button is the card background under Top/CardItem, and the card icon image is
        /// its child.
        /// </summary>
        [HideInInspector]
        public S3Button cardBg_Ima;
        [HideInInspector]
        public Image getUp;
        [HideInInspector]
        public Image addicon;
        [HideInInspector]
        public Image value_Bg;
        [HideInInspector]
        public Image skillInfo;
        [HideInInspector]
        public Image skillIconBg;
        [HideInInspector]
        public Image skillIcon_Img;
        [HideInInspector]
        public Image skillLvBg;
        [HideInInspector]
        public Image levBg;
        [HideInInspector]
        public Image rbIcon_Ima;
        [HideInInspector]
        public Image cardIcon_Ima;
        [HideInInspector]
        public Image head_bg;
        [HideInInspector]
        public Image cardItem;
        [HideInInspector]
        public Image upIcon;
        /// <summary>
        /// The wear description area has three rows: Tip1, Tip2 and Tip3. Tip1's head_bg goes into
        /// head_bg above, while Tip3's and Tip2's go into these two prefixed fields.
        /// </summary>
        [HideInInspector]
        public Image Tip3Head_bgI;
        [HideInInspector]
        public Image Tip2Head_bgI;
        /// <summary>
        /// These containers are kept as GameObjects. Bot holds the skill info, while Top holds the
        /// card item, the add block and the wear description rows.
        /// </summary>
        [HideInInspector]
        public GameObject bot;
        [HideInInspector]
        public GameObject add;
        [HideInInspector]
        public GameObject wearDesGroup;
        [HideInInspector]
        public GameObject top;
        [HideInInspector]
        public GameObject infoGroup;
        /// <summary>
        /// SkillLvTxt sits four levels deep, inside SkillLvBg, which is inside SkillIconBg under
        /// Bot/SkillInfo.
        /// </summary>
        [HideInInspector]
        public Text skillLvTxt;
        [HideInInspector]
        public Text getUp_txt;
        [HideInInspector]
        public Text value_Txt;
        [HideInInspector]
        public Text addName_Txt;
        [HideInInspector]
        public Text name_txt;
        [HideInInspector]
        public Text qua_Txt;
        [HideInInspector]
        public Text up_txt;
        [HideInInspector]
        public Text skillDes_Txt;
        [HideInInspector]
        public Text attarName_txt;
        [HideInInspector]
        public Text attrValue_txt;
        [HideInInspector]
        public Text lev_Txt;
        /// <summary>
        /// These two fields are the attrValue_txt texts of rows Tip3 and Tip2. Tip1's attrValue_txt
        /// text goes into attrValue_txt.
        /// </summary>
        [HideInInspector]
        public Text Tip3AttrValue_txtTM;
        [HideInInspector]
        public Text Tip2AttrValue_txtTM;
        /// <summary>
        /// The row name texts are not numbered in row order. head_bgAttarName_txtTM is Tip2's
        /// attarName_txt, head_bgAttarName_txtTM1 is Tip3's, and Tip1's is attarName_txt.
        /// </summary>
        [HideInInspector]
        public Text head_bgAttarName_txtTM;
        [HideInInspector]
        public Text head_bgAttarName_txtTM1;
        [HideInInspector]
        public Text type_txt;
        /// <summary>
        /// Every path is resolved from mTransform, which is inherited from ComponentBase. A missing
        /// node makes Find return null and the chained call throw, while a missing component leaves
        /// the field null.
        /// </summary>
        public CardTIpsComponent(Transform transform) : base(transform)
        {
            cardBg_Ima = mTransform.Find("Top/CardItem/CardBg_Ima").GetComponent<S3Button>();;
            getUp = mTransform.Find("GetUp").GetComponent<Image>();;
            addicon = mTransform.Find("Top/Add/Value_Bg/Addicon").GetComponent<Image>();;
            value_Bg = mTransform.Find("Top/Add/Value_Bg").GetComponent<Image>();;
            skillInfo = mTransform.Find("Bot/SkillInfo").GetComponent<Image>();;
            skillIconBg = mTransform.Find("Bot/SkillInfo/SkillIconBg").GetComponent<Image>();;
            skillIcon_Img = mTransform.Find("Bot/SkillInfo/SkillIconBg/SkillIcon_Img").GetComponent<Image>();;
            skillLvBg = mTransform.Find("Bot/SkillInfo/SkillIconBg/SkillLvBg").GetComponent<Image>();;
            levBg = mTransform.Find("Top/CardItem/InfoGroup/LevBg").GetComponent<Image>();;
            rbIcon_Ima = mTransform.Find("Top/CardItem/InfoGroup/RbIcon_Ima").GetComponent<Image>();;
            cardIcon_Ima = mTransform.Find("Top/CardItem/CardBg_Ima/CardIcon_Ima").GetComponent<Image>();;
            // Tip1's head_bg is stored under the plain name head_bg.
            head_bg = mTransform.Find("Top/WearDesGroup/Tip1/head_bg").GetComponent<Image>();;
            cardItem = mTransform.Find("Top/CardItem").GetComponent<Image>();;
            upIcon = mTransform.Find("Top/Add/UpIcon").GetComponent<Image>();;
            Tip3Head_bgI = mTransform.Find("Top/WearDesGroup/Tip3/head_bg").GetComponent<Image>();;
            Tip2Head_bgI = mTransform.Find("Top/WearDesGroup/Tip2/head_bg").GetComponent<Image>();;
            // Bot and Top are looked up after their own children. This works because each Find
            // starts again from the root.
            bot = mTransform.Find("Bot").gameObject;
            add = mTransform.Find("Top/Add").gameObject;
            wearDesGroup = mTransform.Find("Top/WearDesGroup").gameObject;
            top = mTransform.Find("Top").gameObject;
            infoGroup = mTransform.Find("Top/CardItem/InfoGroup").gameObject;
            skillLvTxt = mTransform.Find("Bot/SkillInfo/SkillIconBg/SkillLvBg/SkillLvTxt").GetComponent<Text>();;
            getUp_txt = mTransform.Find("GetUp/GetUp_txt").GetComponent<Text>();;
            value_Txt = mTransform.Find("Top/Add/Value_Bg/Value_Txt").GetComponent<Text>();;
            addName_Txt = mTransform.Find("Top/Add/AddName_Txt").GetComponent<Text>();;
            name_txt = mTransform.Find("Top/name_txt").GetComponent<Text>();;
            qua_Txt = mTransform.Find("Top/CardItem/InfoGroup/Qua_Txt").GetComponent<Text>();;
            up_txt = mTransform.Find("Top/Add/UpIcon/up_txt").GetComponent<Text>();;
            skillDes_Txt = mTransform.Find("Bot/SkillInfo/SkillDes_Txt").GetComponent<Text>();;
            attarName_txt = mTransform.Find("Top/WearDesGroup/Tip1/head_bg/attarName_txt").GetComponent<Text>();;
            attrValue_txt = mTransform.Find("Top/WearDesGroup/Tip1/attrValue_txt").GetComponent<Text>();;
            lev_Txt = mTransform.Find("Top/CardItem/InfoGroup/LevBg/Lev_Txt").GetComponent<Text>();;
            Tip3AttrValue_txtTM = mTransform.Find("Top/WearDesGroup/Tip3/attrValue_txt").GetComponent<Text>();;
            Tip2AttrValue_txtTM = mTransform.Find("Top/WearDesGroup/Tip2/attrValue_txt").GetComponent<Text>();;
            // Tip2's name text goes to the field without a suffix, and Tip3's goes to the one
            // ending in 1.
            head_bgAttarName_txtTM = mTransform.Find("Top/WearDesGroup/Tip2/head_bg/attarName_txt").GetComponent<Text>();;
            head_bgAttarName_txtTM1 = mTransform.Find("Top/WearDesGroup/Tip3/head_bg/attarName_txt").GetComponent<Text>();;
            type_txt = mTransform.Find("Top/type_txt").GetComponent<Text>();;
        }
    }
}
