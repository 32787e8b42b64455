/*
 * Resolves the controls of a record popup once, at construction, and stores them in public fields
 * for other code to fill in. The controls are a mask button, a close button, a title, a tab strip
 * with a toggle group and a slider, and a ranking scroll view. Every path is relative to
 * mTransform from ComponentBase, so the prefab hierarchy must match these strings exactly. A
 * missing node makes Transform.Find return null, and the chained GetComponent or gameObject access
 * then throws during construction.
 */
using AOT;
using HotUpdate;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
public class CultivateRecordComponent : ComponentBase
{
    /// <summary>
    /// HideInInspector keeps these public fields out of the Unity inspector; they are assigned in
    /// code only, by the constructor below.
    /// </summary>
    [HideInInspector]
    public S3Button mask_btn;
    [HideInInspector]
    public S3Button close;
    [HideInInspector]
    public Image viewport;
    [HideInInspector]
    public Image bg_Ima;
    [HideInInspector]
    public Image bg_Di_Ima;
    [HideInInspector]
    public Image slider_Ima;
    [HideInInspector]
    public Image popArea;
    [HideInInspector]
    public Text title_txt;
    [HideInInspector]
    public Text txt;
    [HideInInspector]
    public Text ToggleTxtT;
    [HideInInspector]
    public Text ToggleTxtT1;
    [HideInInspector]
    public Text ToggleTxtT2;
    [HideInInspector]
    public Text ToggleTxtT3;
    [HideInInspector]
    public GameObject toggle;
    [HideInInspector]
    public GameObject tab;
    [HideInInspector]
    public GameObject content;
    [HideInInspector]
    public GameObject rankingView;
    [HideInInspector]
    public GameObject slider;
    [HideInInspector]
    public GameObject LabelBtn_ToggleGroupToggle;
    [HideInInspector]
    public GameObject LabelBtn_ToggleGroupToggle1;
    [HideInInspector]
    public GameObject LabelBtn_ToggleGroupToggle2;
    [HideInInspector]
    public GameObject LabelBtn_ToggleGroupToggle3;
    [HideInInspector]
    public ToggleGroupEX labelBtn_ToggleGroup;
    /// <summary>
    /// Each lookup is independent, so the order of assignments does not matter; a parent such as
    /// PopArea can be fetched after its children.
    /// </summary>
    public CultivateRecordComponent(Transform transform) : base(transform)
    {
        // mask_btn sits at the root, beside PopArea rather than inside it, so it can cover the
        // area outside the pop panel.
        mask_btn = mTransform.Find("mask_btn")
            .GetComponent<S3Button>();
        close = mTransform.Find("PopArea/close")
            .GetComponent<S3Button>();
        viewport = mTransform.Find("PopArea/RankingView/Viewport")
            .GetComponent<Image>();
        bg_Ima = mTransform.Find("PopArea/Tab/Bg_Ima")
            .GetComponent<Image>();
        bg_Di_Ima = mTransform.Find("PopArea/Tab/Bg_Ima/Bg_Di_Ima")
            .GetComponent<Image>();
        slider_Ima = mTransform.Find("PopArea/Tab/Slider/Slider_Ima")
            .GetComponent<Image>();
        // popArea is taken as an Image, so the PopArea node itself must carry an Image component,
        // not only a RectTransform.
        popArea = mTransform.Find("PopArea")
            .GetComponent<Image>();
        title_txt = mTransform.Find("PopArea/title_txt")
            .GetComponent<Text>();
        txt = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle/Txt")
            .GetComponent<Text>();
        ToggleTxtT = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle/Txt")
            .GetComponent<Text>();
        ToggleTxtT1 = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle/Txt")
            .GetComponent<Text>();
        ToggleTxtT2 = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle/Txt")
            .GetComponent<Text>();
        ToggleTxtT3 = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle/Txt")
            .GetComponent<Text>();
        toggle = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle")
            .gameObject;
        tab = mTransform.Find("PopArea/Tab")
            .gameObject;
        // content is the Content node under RankingView/Viewport; entries shown in the ranking
        // scroll view belong under this object.
        content = mTransform.Find("PopArea/RankingView/Viewport/Content")
            .gameObject;
        rankingView = mTransform.Find("PopArea/RankingView")
            .gameObject;
        slider = mTransform.Find("PopArea/Tab/Slider")
            .gameObject;
        LabelBtn_ToggleGroupToggle = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle")
            .gameObject;
        LabelBtn_ToggleGroupToggle1 = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle")
            .gameObject;
        LabelBtn_ToggleGroupToggle2 = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle")
            .gameObject;
        LabelBtn_ToggleGroupToggle3 = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle")
            .gameObject;
        // The ToggleGroupEX is read from the LabelBtn_ToggleGroup node, which is the parent of the
        // Toggle node bound above.
        labelBtn_ToggleGroup = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup")
            .GetComponent<ToggleGroupEX>();
    }
}
}
