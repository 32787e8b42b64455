/*
 * Looks up one faction entry's child widgets under the given transform once, by fixed hierarchy
 * paths, and stores them in public fields so callers can fill texts and icons and hook up buttons.
 */
using UnityEngine.UI;
using UnityEngine;
using HotUpdate.UIExtern;
namespace HotUpdate.Play;

public class StrongholdDetailFactionItemComponent : ComponentBase
{
    /// <summary>
    /// HideInInspector hides these references from the Unity Inspector, and only the constructor
    /// assigns them.
    /// </summary>
    [HideInInspector] public S3Button headBg;
    [HideInInspector] public S3Button attackBtn;
    [HideInInspector] public Image bg;
    [HideInInspector] public Image headIcon;
    [HideInInspector] public Image kuang;
    [HideInInspector] public Image titleIcon;
    [HideInInspector] public Image hot;
    [HideInInspector] public Image hotIcon;
    [HideInInspector] public Text title_Txt;
    [HideInInspector] public Text name;
    [HideInInspector] public Text guildName;
    [HideInInspector] public Text hotNum;
    [HideInInspector] public Text attackTxt;
    /// <summary>
    /// Every path must exist in the prefab; if one is missing, the chained GetComponent call
    /// throws, so renaming a node means updating its string here.
    /// </summary>
    public StrongholdDetailFactionItemComponent(Transform transform) : base(transform) 
    {
        headBg = mTransform.Find("HeadBg").GetComponent<S3Button>();
        attackBtn = mTransform.Find("AttackBtn").GetComponent<S3Button>();
        bg = mTransform.Find("Bg").GetComponent<Image>();
        // Paths with slashes find nested children; HeadIcon must stay under HeadBg for this lookup
        // to work.
        headIcon = mTransform.Find("HeadBg/HeadIcon").GetComponent<Image>();
        kuang = mTransform.Find("HeadBg/Kuang").GetComponent<Image>();
        titleIcon = mTransform.Find("HeadBg/TitleIcon").GetComponent<Image>();
        hot = mTransform.Find("Hot").GetComponent<Image>();
        hotIcon = mTransform.Find("Hot/HotIcon").GetComponent<Image>();
        title_Txt = mTransform.Find("HeadBg/TitleIcon/Title_Txt").GetComponent<Text>();
        name = mTransform.Find("Name").GetComponent<Text>();
        guildName = mTransform.Find("GuildName").GetComponent<Text>();
        hotNum = mTransform.Find("Hot/HotNum").GetComponent<Text>();
        attackTxt = mTransform.Find("AttackBtn/AttackTxt").GetComponent<Text>();
    }
}
