/*
 * Resolves the twelve child widgets of one hurt-record row from that row's own Transform, so each
 * row instance gets its own set of references. Lookups run in constructor order. If a path is
 * missing, Find returns null and the chained GetComponent call throws, which leaves every later
 * field unassigned.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate;
using Cysharp.Threading.Tasks;
namespace HotUpdate.Play
{
    public class GuildPracticeHurtRecordItemComponent : ComponentBase
    {
        [HideInInspector]
        public S3Button head_icon_img;
        [HideInInspector]
        public Image select_icon_img;
        [HideInInspector]
        public Image head_kuang_img;
        [HideInInspector]
        public Image titleIcon;
        [HideInInspector]
        public Image hurt_bg_img;
        [HideInInspector]
        public Image state_img;
        [HideInInspector]
        public Text title_Txt;
        [HideInInspector]
        public Text hurt_txt;
        [HideInInspector]
        public Text state_txt;
        [HideInInspector]
        public Text day_txt;
        [HideInInspector]
        public Text name_txt;
        [HideInInspector]
        public Text empty_text;

        public GuildPracticeHurtRecordItemComponent(Transform transform) : base(transform)
        {
            // Looked up as S3Button rather than Image, so the head_icon_img node must carry that
            // component or this field stays null.
            this.head_icon_img = this.mTransform.Find("head_icon_img").GetComponent<S3Button>();
            this.select_icon_img = this.mTransform.Find("select_icon_img").GetComponent<Image>();
            this.head_kuang_img = this.mTransform.Find("head_kuang_img").GetComponent<Image>();
            this.titleIcon = this.mTransform.Find("TitleIcon").GetComponent<Image>();
            this.hurt_bg_img = this.mTransform.Find("hurt_bg_img").GetComponent<Image>();
            this.state_img = this.mTransform.Find("state_img").GetComponent<Image>();
            // Title_Txt, hurt_txt and state_txt sit one level below TitleIcon, hurt_bg_img and
            // state_img, so moving a label out of its parent breaks these paths.
            this.title_Txt = this.mTransform.Find("TitleIcon/Title_Txt").GetComponent<Text>();
            this.hurt_txt = this.mTransform.Find("hurt_bg_img/hurt_txt").GetComponent<Text>();
            this.state_txt = this.mTransform.Find("state_img/state_txt").GetComponent<Text>();
            this.day_txt = this.mTransform.Find("day_txt").GetComponent<Text>();
            this.name_txt = this.mTransform.Find("name_txt").GetComponent<Text>();
            this.empty_text = this.mTransform.Find("empty_text").GetComponent<Text>();

        }
    }
}
