/*
 * Looks up and holds the widgets of the grow-up main prefab so the window can drive them: the top
 * bar, the bottom tab strip with five toggles, and the area that hosts sub-views. Every reference
 * is resolved once in the constructor by path from the root transform, so each field matches a
 * node in the prefab hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class GrowUpMainComponent : ComponentBase
    {
        /// <summary>
        /// Full-screen mask. The window makes a click on it raise MainBot_Change with -1, which
        /// closes the window.
        /// </summary>
        [HideInInspector]
        public S3Button mask;
        /// <summary>
        /// Opens the rule pop-up for whichever tab is current.
        /// </summary>
        [HideInInspector]
        public S3Button help_Btn;
        /// <summary>
        /// Toggle1's HD, Lock_Ima and Txt nodes use the plain names hD, lock_Ima and txt. Toggles 2
        /// to 5 use the Toggle{n} prefixed fields instead.
        /// </summary>
        [HideInInspector]
        public Image hD;
        [HideInInspector]
        public Image lock_Ima;
        [HideInInspector]
        public Image zhuanshi_Ima;
        [HideInInspector]
        public Image bg_Di_Ima;
        [HideInInspector]
        public Image bg_Ima;
        /// <summary>
        /// Bottom background that the window hides while the skill or pet tab is open.
        /// </summary>
        [HideInInspector]
        public Image bg;
        [HideInInspector]
        public Image slider_Ima;
        [HideInInspector]
        public Image line;
        [HideInInspector]
        public Image top_Bg;
        /// <summary>
        /// Backdrop that the window hides, together with topContainer, while the train tab is open.
        /// </summary>
        [HideInInspector]
        public Image di;
        [HideInInspector]
        public Image Toggle4Lock_ImaI;
        [HideInInspector]
        public Image Toggle3HDI;
        [HideInInspector]
        public Image Toggle3Lock_ImaI;
        [HideInInspector]
        public Image Toggle2HDI;
        [HideInInspector]
        public Image Toggle2Lock_ImaI;
        [HideInInspector]
        public Image Toggle5Lock_ImaI;
        /// <summary>
        /// These three fields and zhuanshi_Ima all resolve the same path, so they refer to the same
        /// Image.
        /// </summary>
        [HideInInspector]
        public Image zhuanshiZhuanshi_ImaI;
        [HideInInspector]
        public Image zhuanshiZhuanshi_ImaI1;
        [HideInInspector]
        public Image zhuanshiZhuanshi_ImaI2;
        /// <summary>
        /// Toggle1's label. The window writes tab labels through labelToggleGroup's children, not
        /// through these Text fields.
        /// </summary>
        [HideInInspector]
        public Text txt;
        /// <summary>
        /// Title text in the top bar, set to the open tab's name.
        /// </summary>
        [HideInInspector]
        public Text group_Txt;
        [HideInInspector]
        public Text Toggle5TxtT;
        [HideInInspector]
        public Text Toggle4TxtT;
        [HideInInspector]
        public Text Toggle2TxtT;
        [HideInInspector]
        public Text Toggle3TxtT;
        [HideInInspector]
        public GameObject slider;
        [HideInInspector]
        public GameObject toggle5;
        [HideInInspector]
        public GameObject tab;
        [HideInInspector]
        public GameObject toggle4;
        [HideInInspector]
        public GameObject topContainer;
        [HideInInspector]
        public GameObject toggle3;
        [HideInInspector]
        public GameObject toggle2;
        [HideInInspector]
        public GameObject botContainer;
        [HideInInspector]
        public GameObject toggle1;
        [HideInInspector]
        public GameObject zhuanshi;
        /// <summary>
        /// Parent transform under which the tab's sub-view is opened.
        /// </summary>
        [HideInInspector]
        public GameObject tabInfo;
        /// <summary>
        /// The window reads a SliderToggleGroupEX from this object and uses its children as the
        /// five tabs, indexed 0 to 4.
        /// </summary>
        [HideInInspector]
        public ToggleGroupEX labelBtn_ToggleGroup;
        /// <summary>
        /// Each path is taken relative to mTransform, inherited from ComponentBase. If a node is
        /// renamed or moved in the prefab, Find fails and the GetComponent or gameObject access
        /// throws, which stops the window from being built.
        /// </summary>
        public GrowUpMainComponent(Transform transform) : base(transform)
        {
            mask = mTransform.Find("Mask").GetComponent<S3Button>();
            help_Btn = mTransform.Find("TopContainer/Help_Btn").GetComponent<S3Button>();
            hD = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle1/HD").GetComponent<Image>();
            lock_Ima = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle1/Lock_Ima").GetComponent<Image>();
            zhuanshi_Ima = mTransform.Find("BotContainer/Tab/zhuanshi/Zhuanshi_Ima").GetComponent<Image>();
            bg_Di_Ima = mTransform.Find("BotContainer/Tab/Bg_Ima/Bg_Di_Ima").GetComponent<Image>();
            bg_Ima = mTransform.Find("BotContainer/Tab/Bg_Ima").GetComponent<Image>();
            bg = mTransform.Find("BotContainer/Bg").GetComponent<Image>();
            slider_Ima = mTransform.Find("BotContainer/Tab/Slider/Slider_Ima").GetComponent<Image>();
            line = mTransform.Find("TopContainer/Line").GetComponent<Image>();
            top_Bg = mTransform.Find("TopContainer/Top_Bg").GetComponent<Image>();
            di = mTransform.Find("Di").GetComponent<Image>();
            Toggle4Lock_ImaI = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle4/Lock_Ima").GetComponent<Image>();
            Toggle3HDI = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle3/HD").GetComponent<Image>();
            Toggle3Lock_ImaI = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle3/Lock_Ima").GetComponent<Image>();
            Toggle2HDI = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle2/HD").GetComponent<Image>();
            Toggle2Lock_ImaI = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle2/Lock_Ima").GetComponent<Image>();
            Toggle5Lock_ImaI = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle5/Lock_Ima").GetComponent<Image>();
            zhuanshiZhuanshi_ImaI = mTransform.Find("BotContainer/Tab/zhuanshi/Zhuanshi_Ima").GetComponent<Image>();
            zhuanshiZhuanshi_ImaI1 = mTransform.Find("BotContainer/Tab/zhuanshi/Zhuanshi_Ima").GetComponent<Image>();
            zhuanshiZhuanshi_ImaI2 = mTransform.Find("BotContainer/Tab/zhuanshi/Zhuanshi_Ima").GetComponent<Image>();
            txt = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle1/Txt").GetComponent<Text>();
            group_Txt = mTransform.Find("TopContainer/Group_Txt").GetComponent<Text>();
            Toggle5TxtT = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle5/Txt").GetComponent<Text>();
            Toggle4TxtT = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle4/Txt").GetComponent<Text>();
            Toggle2TxtT = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle2/Txt").GetComponent<Text>();
            Toggle3TxtT = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle3/Txt").GetComponent<Text>();
            slider = mTransform.Find("BotContainer/Tab/Slider").gameObject;
            toggle5 = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle5").gameObject;
            tab = mTransform.Find("BotContainer/Tab").gameObject;
            toggle4 = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle4").gameObject;
            // Top bar holding the help button, title and line; hidden for the train tab.
            topContainer = mTransform.Find("TopContainer").gameObject;
            toggle3 = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle3").gameObject;
            toggle2 = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle2").gameObject;
            botContainer = mTransform.Find("BotContainer").gameObject;
            toggle1 = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup/Toggle1").gameObject;
            zhuanshi = mTransform.Find("BotContainer/Tab/zhuanshi").gameObject;
            tabInfo = mTransform.Find("TabInfo").gameObject;
            // The same toggle group object whose children the HD, Lock_Ima and Txt lookups above
            // point into.
            labelBtn_ToggleGroup = mTransform.Find("BotContainer/Tab/LabelBtn_ToggleGroup").GetComponent<ToggleGroupEX>();
        }
    }
}
