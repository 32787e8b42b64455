/*
 * Caches the elements of one entry: a HeadBg S3Button with a nested head icon and frame icon,
 * background and title images, name and guild name texts, and a rank image with its number text.
 * The constructor resolves all of them once by path under mTransform.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    public class StrongholdPersonItemComponent : ComponentBase
    {
        [HideInInspector]
        public S3Button headBg;
        [HideInInspector]
        public Image bg;
        [HideInInspector]
        public Image headIcon;
        [HideInInspector]
        public Image kuangIcon;
        [HideInInspector]
        public Image rank_icon_img;
        [HideInInspector]
        public Image titleIcon;
        [HideInInspector]
        public Text name;
        [HideInInspector]
        public Text guildName;
        [HideInInspector]
        public Text rankTxt;
        [HideInInspector]
        public Text title_Txt;
        public StrongholdPersonItemComponent(Transform transform) : base(transform)
        {
            headBg = mTransform.Find("HeadBg").GetComponent<S3Button>();
            bg = mTransform.Find("Bg").GetComponent<Image>();
            headIcon = mTransform.Find("HeadBg/HeadIcon").GetComponent<Image>();
            // KuangIcon sits under HeadIcon. In StrongholdDetailFightItemComponent, by contrast,
            // the frame image is a sibling of the head icon under HeadBg.
            kuangIcon = mTransform.Find("HeadBg/HeadIcon/KuangIcon").GetComponent<Image>();
            rank_icon_img = mTransform.Find("rank_icon_img").GetComponent<Image>();
            titleIcon = mTransform.Find("TitleIcon").GetComponent<Image>();
            name = mTransform.Find("Name").GetComponent<Text>();
            guildName = mTransform.Find("GuildName").GetComponent<Text>();
            // RankTxt is a child of rank_icon_img and Title_Txt a child of TitleIcon, so each text
            // follows its image's position and active state.
            rankTxt = mTransform.Find("rank_icon_img/RankTxt").GetComponent<Text>();
            title_Txt = mTransform.Find("TitleIcon/Title_Txt").GetComponent<Text>();
        }
    }
}
