/*
 * Binds the display nodes of one record entry when constructed. These are the two top-line
 * variants, the head photo with its Kuang frame, the title icon and its text, the name text, the
 * checkpoint background and text, and the cost background with its icon and number. Every path is
 * relative to mTransform, so the entry prefab must keep these names and nesting. Any missing node
 * makes the chained GetComponent throw during construction.
 */
using AOT;
using HotUpdate;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
public class cultivateRecorditemComponent : ComponentBase
{
    [HideInInspector]
    public Image topline;
    [HideInInspector]
    public Image toplineNull;
    [HideInInspector]
    public Image headPhoto;
    [HideInInspector]
    public Image kuang;
    [HideInInspector]
    public Image titleIcon;
    [HideInInspector]
    public Image checkpoint_bg;
    [HideInInspector]
    public Image cost_bg;
    [HideInInspector]
    public Image costicon_img;
    [HideInInspector]
    public Text title_Txt;
    [HideInInspector]
    public Text name_Txt;
    [HideInInspector]
    public Text checkpoint_txt;
    [HideInInspector]
    public Text cost_num_txt;
    /// <summary>
    /// topline and toplineNull are separate Images at the entry's root; this constructor only binds
    /// them and leaves both states as the prefab defines them.
    /// </summary>
    public cultivateRecorditemComponent(Transform transform) : base(transform)
    {
        topline = mTransform.Find("topline")
            .GetComponent<Image>();
        toplineNull = mTransform.Find("toplineNull")
            .GetComponent<Image>();
        headPhoto = mTransform.Find("HeadBg/HeadPhoto")
            .GetComponent<Image>();
        kuang = mTransform.Find("HeadBg/HeadPhoto/Kuang")
            .GetComponent<Image>();
        titleIcon = mTransform.Find("HeadBg/TitleIcon")
            .GetComponent<Image>();
        checkpoint_bg = mTransform.Find("checkpoint_bg")
            .GetComponent<Image>();
        cost_bg = mTransform.Find("cost_bg")
            .GetComponent<Image>();
        costicon_img = mTransform.Find("cost_bg/costicon_img")
            .GetComponent<Image>();
        title_Txt = mTransform.Find("HeadBg/TitleIcon/Title_Txt")
            .GetComponent<Text>();
        name_Txt = mTransform.Find("Name_Txt")
            .GetComponent<Text>();
        checkpoint_txt = mTransform.Find("checkpoint_bg/checkpoint_txt")
            .GetComponent<Text>();
        cost_num_txt = mTransform.Find("cost_bg/cost_num_txt")
            .GetComponent<Text>();
    }
}
}
