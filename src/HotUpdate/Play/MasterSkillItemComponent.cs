/*
 * Caches the widgets of one master-skill node. The constructor resolves each named child of the
 * item's Transform once and stores it in a public field, and all later state changes are left to
 * the code that owns the item. Every path is a single name, so each widget must be a direct child
 * of the item root. If a child is missing, Find returns null and the following GetComponent or
 * gameObject access throws.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    //界面UI细节
    public class MasterSkillItemComponent : ComponentBase
    {
        [HideInInspector]
        public Image row;
        [HideInInspector]
        public Image rowOn;
        [HideInInspector]
        public Image rowLeft;
        [HideInInspector]
        public Image rowLeftOn;
        [HideInInspector]
        public Image rowRight;
        [HideInInspector]
        public Image rowRightOn;
        [HideInInspector]
        public Image di;
        [HideInInspector]
        public Image bigBg;
        [HideInInspector]
        public Image bigBgOn;
        [HideInInspector]
        public Image icon;
        [HideInInspector]
        public Image zhuPitchOn;
        [HideInInspector]
        public Image zhuJiHuo;
        [HideInInspector]
        public Image lockIma;
        [HideInInspector]
        public Image levelBg;
        [HideInInspector]
        public Text levelTxt;
        [HideInInspector]
        public GameObject line;
        public MasterSkillItemComponent(Transform transform) : base(transform)
        {
            // Each of Row, RowLeft and RowRight is paired with a separately found On variant,
            // giving two Images per direction that are held side by side.
            this.row = this.mTransform.Find(@"Row").GetComponent<Image>();
            this.rowOn = this.mTransform.Find(@"RowOn").GetComponent<Image>();
            this.rowLeft = this.mTransform.Find(@"RowLeft").GetComponent<Image>();
            this.rowLeftOn = this.mTransform.Find(@"RowLeftOn").GetComponent<Image>();
            this.rowRight = this.mTransform.Find(@"RowRight").GetComponent<Image>();
            this.rowRightOn = this.mTransform.Find(@"RowRightOn").GetComponent<Image>();
            this.di = this.mTransform.Find(@"Di").GetComponent<Image>();
            this.bigBg = this.mTransform.Find(@"BigBg").GetComponent<Image>();
            this.bigBgOn = this.mTransform.Find(@"BigBgOn").GetComponent<Image>();
            this.icon = this.mTransform.Find(@"Icon").GetComponent<Image>();
            this.zhuPitchOn = this.mTransform.Find(@"ZhuPitchOn").GetComponent<Image>();
            this.zhuJiHuo = this.mTransform.Find(@"ZhuJiHuo").GetComponent<Image>();
            this.lockIma = this.mTransform.Find(@"LockIma").GetComponent<Image>();
            this.levelBg = this.mTransform.Find(@"LevelBg").GetComponent<Image>();
            this.levelTxt = this.mTransform.Find(@"LevelTxt").GetComponent<Text>();
            // line is kept as a GameObject, not an Image, so it can be switched on or off whatever
            // components it carries.
            this.line = this.mTransform.Find(@"Line").gameObject;
        }
    }

    
}
