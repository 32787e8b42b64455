/*
 * Resolves the personal-reward popup's widgets once from its root Transform into public fields.
 * The header pieces sit under container/top, while reward_scroll is a direct child of container,
 * outside that header.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate;
using Cysharp.Threading.Tasks;
namespace HotUpdate.Play
{
    public class GuildPracticePersonRewardPopComponent : ComponentBase
    {
        [HideInInspector]
        public S3Button mask;
        [HideInInspector]
        public S3Button prize_icon_img;
        [HideInInspector]
        public S3Button close_btn;
        [HideInInspector]
        public Image container;
        [HideInInspector]
        public Text title_txt;
        [HideInInspector]
        public Text person_hurt_txt;
        [HideInInspector]
        public GameObject prize_group;
        [HideInInspector]
        public GameObject reward_scroll;

        public GuildPracticePersonRewardPopComponent(Transform transform) : base(transform)
        {
            this.mask = this.mTransform.Find("mask").GetComponent<S3Button>();
            // prize_icon_img is fetched as an S3Button, not an Image, so if that component is not
            // on the node, this field is null.
            this.prize_icon_img = this.mTransform.Find("container/top/prize_icon_img").GetComponent<S3Button>();
            this.close_btn = this.mTransform.Find("container/top/close_btn").GetComponent<S3Button>();
            this.container = this.mTransform.Find("container").GetComponent<Image>();
            this.title_txt = this.mTransform.Find("container/top/title_txt").GetComponent<Text>();
            this.person_hurt_txt = this.mTransform.Find("container/top/person_hurt_txt").GetComponent<Text>();
            // prize_group and reward_scroll are kept as GameObjects, so any children under them
            // are reached from the object rather than from a typed component bound here.
            this.prize_group = this.mTransform.Find("container/top/prize_group").gameObject;
            this.reward_scroll = this.mTransform.Find("container/reward_scroll").gameObject;

        }
    }
}
