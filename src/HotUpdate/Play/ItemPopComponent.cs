/*
 * Holds references to the controls of an item popup prefab, found by fixed hierarchy paths under
 * mTransform when the component is constructed. The fields cover the Mark and CloseBtn buttons,
 * the title and toggle label texts, several background and scroll images, the zhuanshi group, the
 * Content object under Item_Grp, and the ToggleGroupEX under BotContainer. It adds no behavior of
 * its own: callers read the public fields to attach handlers or fill in data.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ItemPopComponent : ComponentBase
    {
        /// <summary>
        /// HideInInspector keeps these public fields out of Unity's Inspector. They are filled in
        /// the constructor, not assigned in the editor.
        /// </summary>
        [HideInInspector]
        public S3Button mark;
        [HideInInspector]
        public S3Button closeBtn;
        [HideInInspector]
        public Image slider;
        [HideInInspector]
        public Image zhuanshi_Ima;
        [HideInInspector]
        public Image bg_di_Ima;
        [HideInInspector]
        public Image viewport;
        [HideInInspector]
        public Image bg_Ima;
        [HideInInspector]
        public Image line;
        [HideInInspector]
        public Image container;
        [HideInInspector]
        public Image contentPanel;
        /// <summary>
        /// Found at the same path as zhuanshi_Ima, so both fields refer to one Image.
        /// </summary>
        [HideInInspector]
        public Image zhuanshiZhuanshi_ImaI;
        [HideInInspector]
        public Text txt;
        [HideInInspector]
        public Text titleTxt;
        /// <summary>
        /// ToggleExTxtT and ToggleExTxtT1 are looked up at the same path as txt, so all three
        /// reference the same Text.
        /// </summary>
        [HideInInspector]
        public Text ToggleExTxtT;
        [HideInInspector]
        public Text ToggleExTxtT1;
        [HideInInspector]
        public GameObject zhuanshi;
        [HideInInspector]
        public GameObject toggleEx;
        [HideInInspector]
        public GameObject botContainer;
        [HideInInspector]
        public GameObject content;
        [HideInInspector]
        public GameObject topContainer;
        [HideInInspector]
        public GameObject item_Grp;
        /// <summary>
        /// Both LabelBtn_ToggleGroupToggleEx fields use the same path as toggleEx, so they point at
        /// that same GameObject.
        /// </summary>
        [HideInInspector]
        public GameObject LabelBtn_ToggleGroupToggleEx;
        [HideInInspector]
        public GameObject LabelBtn_ToggleGroupToggleEx1;
        [HideInInspector]
        public ToggleGroupEX labelBtn_ToggleGroup;
        /// <summary>
        /// Every lookup depends on the prefab's exact node names. Transform.Find returns null for a
        /// missing path, and the chained GetComponent or gameObject access then throws, so renaming
        /// a node in the prefab breaks construction.
        /// </summary>
        public ItemPopComponent(Transform transform) : base(transform)
        {
            // Mark sits directly under the root, outside Container, unlike every other control
            // here.
            mark = mTransform.Find("Mark").GetComponent<S3Button>();
            closeBtn = mTransform.Find("Container/TopContainer/CloseBtn").GetComponent<S3Button>();
            slider = mTransform.Find("Container/BotContainer/Slider").GetComponent<Image>();
            zhuanshi_Ima = mTransform.Find("Container/BotContainer/zhuanshi/Zhuanshi_Ima").GetComponent<Image>();
            bg_di_Ima = mTransform.Find("Container/BotContainer/Bg_Ima/Bg_di_Ima").GetComponent<Image>();
            viewport = mTransform.Find("Container/ContentPanel/Item_Grp/Viewport").GetComponent<Image>();
            bg_Ima = mTransform.Find("Container/BotContainer/Bg_Ima").GetComponent<Image>();
            line = mTransform.Find("Container/TopContainer/Line").GetComponent<Image>();
            container = mTransform.Find("Container").GetComponent<Image>();
            contentPanel = mTransform.Find("Container/ContentPanel").GetComponent<Image>();
            zhuanshiZhuanshi_ImaI = mTransform.Find("Container/BotContainer/zhuanshi/Zhuanshi_Ima").GetComponent<Image>();
            txt = mTransform.Find("Container/BotContainer/LabelBtn_ToggleGroup/ToggleEx/Txt").GetComponent<Text>();
            titleTxt = mTransform.Find("Container/TopContainer/TitleTxt").GetComponent<Text>();
            ToggleExTxtT = mTransform.Find("Container/BotContainer/LabelBtn_ToggleGroup/ToggleEx/Txt").GetComponent<Text>();
            ToggleExTxtT1 = mTransform.Find("Container/BotContainer/LabelBtn_ToggleGroup/ToggleEx/Txt").GetComponent<Text>();
            zhuanshi = mTransform.Find("Container/BotContainer/zhuanshi").gameObject;
            toggleEx = mTransform.Find("Container/BotContainer/LabelBtn_ToggleGroup/ToggleEx").gameObject;
            botContainer = mTransform.Find("Container/BotContainer").gameObject;
            content = mTransform.Find("Container/ContentPanel/Item_Grp/Viewport/Content").gameObject;
            topContainer = mTransform.Find("Container/TopContainer").gameObject;
            item_Grp = mTransform.Find("Container/ContentPanel/Item_Grp").gameObject;
            LabelBtn_ToggleGroupToggleEx = mTransform.Find("Container/BotContainer/LabelBtn_ToggleGroup/ToggleEx").gameObject;
            LabelBtn_ToggleGroupToggleEx1 = mTransform.Find("Container/BotContainer/LabelBtn_ToggleGroup/ToggleEx").gameObject;
            // The ToggleGroupEX is taken from the parent of the ToggleEx node referenced above.
            labelBtn_ToggleGroup = mTransform.Find("Container/BotContainer/LabelBtn_ToggleGroup").GetComponent<ToggleGroupEX>();
        }
    }
}
