/*
 * Resolves the widgets of one rune list entry into fields, giving each entry its own set of
 * references. All lookups run once in the constructor, relative to mTransform. Nearly every path
 * lies under the Info node; only Effect sits beside it. A renamed or moved child makes Find return
 * null, and the chained call then throws.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// One instance corresponds to one entry Transform, built on that entry's own root.
    /// </summary>
    public class RuneItemComponent : ComponentBase
    {
        [HideInInspector] public S3Button activeBtn;

        [HideInInspector] public Image ActiveBtnHDI;

        [HideInInspector] public Text activeTxt;

        [HideInInspector] public Image info;

        [HideInInspector] public Text probabilityTxt;

        [HideInInspector] public Image iconBg;

        [HideInInspector] public Image itemIcon;

        [HideInInspector] public Image lv;

        [HideInInspector] public Text lvTxt;

        [HideInInspector] public Image mask;

        [HideInInspector] public Image line;

        [HideInInspector] public Image hD;

        [HideInInspector] public Image fullIma;

        [HideInInspector] public Text txt;

        [HideInInspector] public Image cost;

        [HideInInspector] public Text costTxt;

        [HideInInspector] public Text upgradeTxt;

        [HideInInspector] public S3Button upgradeBtn;

        [HideInInspector] public Text attrTxt;

        [HideInInspector] public Text name;

        [HideInInspector] public GameObject icon;

        [HideInInspector] public GameObject effect;

        public RuneItemComponent(Transform transform) : base(transform)
        {
            // ActiveBtn, its HD image and ActiveTxt all live under Info/Mask, so moving the button
            // out of Mask breaks these three paths.
            activeBtn = mTransform.Find("Info/Mask/ActiveBtn").GetComponent<S3Button>();
            upgradeBtn = mTransform.Find("Info/UpgradeBtn").GetComponent<S3Button>();
            info = mTransform.Find("Info").GetComponent<Image>();
            iconBg = mTransform.Find("Info/Icon/IconBg").GetComponent<Image>();
            itemIcon = mTransform.Find("Info/Icon/ItemIcon").GetComponent<Image>();
            lv = mTransform.Find("Info/Icon/Lv").GetComponent<Image>();
            mask = mTransform.Find("Info/Mask").GetComponent<Image>();
            line = mTransform.Find("Info/Line").GetComponent<Image>();
            hD = mTransform.Find("Info/UpgradeBtn/HD").GetComponent<Image>();
            // fullIma comes from Info/FullIma, and the txt field is the Text beneath it, separate
            // from the cost and upgrade labels.
            fullIma = mTransform.Find("Info/FullIma").GetComponent<Image>();
            cost = mTransform.Find("Info/Cost").GetComponent<Image>();
            ActiveBtnHDI = mTransform.Find("Info/Mask/ActiveBtn/HD").GetComponent<Image>();
            activeTxt = mTransform.Find("Info/Mask/ActiveBtn/ActiveTxt").GetComponent<Text>();
            probabilityTxt = mTransform.Find("Info/ProbabilityTxt").GetComponent<Text>();
            costTxt = mTransform.Find("Info/Cost/CostTxt").GetComponent<Text>();
            upgradeTxt = mTransform.Find("Info/UpgradeBtn/UpgradeTxt").GetComponent<Text>();
            attrTxt = mTransform.Find("Info/AttrTxt").GetComponent<Text>();
            name = mTransform.Find("Info/Name").GetComponent<Text>();
            lvTxt = mTransform.Find("Info/Icon/Lv/LvTxt").GetComponent<Text>();
            txt = mTransform.Find("Info/FullIma/Txt").GetComponent<Text>();
            // icon is the Info/Icon node itself, the parent of iconBg, itemIcon and lv, and it is
            // kept as a bare GameObject rather than an Image.
            icon = mTransform.Find("Info/Icon").gameObject;
            // Effect is looked up on the entry root, outside Info.
            effect = mTransform.Find("Effect").gameObject;
        }
    }
}
