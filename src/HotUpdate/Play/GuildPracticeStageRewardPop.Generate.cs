/*
 * Binds a stage-reward popup's ten widgets from its root Transform during construction. Apart from
 * mask, every path starts at a lowercase container node with top, middle and bottom
 * sub-containers, but no field holds container itself. Each lookup assumes its node exists. If
 * Find returns null, the chained GetComponent throws and construction ends early.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate;
using Cysharp.Threading.Tasks;
namespace HotUpdate.Play
{
    public class GuildPracticeStageRewardPopComponent : ComponentBase
    {
        [HideInInspector]
        public S3Button mask;
        [HideInInspector]
        public S3Button total_reward_btn;
        [HideInInspector]
        public S3Button close_btn;
        [HideInInspector]
        public Text state_txt;
        [HideInInspector]
        public Text hurt_txt;
        [HideInInspector]
        public Text reward_txt;
        [HideInInspector]
        public Text title_txt;
        [HideInInspector]
        public Text total_txt;
        [HideInInspector]
        public Text award_condition_txt;
        [HideInInspector]
        public GameObject record_scroll;

        public GuildPracticeStageRewardPopComponent(Transform transform) : base(transform)
        {
            this.mask = this.mTransform.Find("mask").GetComponent<S3Button>();
            // total_reward_btn and close_btn share bottom_container with total_txt and
            // award_condition_txt, which are bound further down.
            this.total_reward_btn = this.mTransform.Find("container/bottom_container/total_reward_btn").GetComponent<S3Button>();
            this.close_btn = this.mTransform.Find("container/bottom_container/close_btn").GetComponent<S3Button>();
            // state_txt, hurt_txt and reward_txt are siblings in middle_container, alongside the
            // record_scroll object bound last.
            this.state_txt = this.mTransform.Find("container/middle_container/state_txt").GetComponent<Text>();
            this.hurt_txt = this.mTransform.Find("container/middle_container/hurt_txt").GetComponent<Text>();
            this.reward_txt = this.mTransform.Find("container/middle_container/reward_txt").GetComponent<Text>();
            this.title_txt = this.mTransform.Find("container/top_container/title_txt").GetComponent<Text>();
            this.total_txt = this.mTransform.Find("container/bottom_container/total_txt").GetComponent<Text>();
            this.award_condition_txt = this.mTransform.Find("container/bottom_container/award_condition_txt").GetComponent<Text>();
            // record_scroll is stored as a GameObject, so this lookup does not require any
            // component on that node.
            this.record_scroll = this.mTransform.Find("container/middle_container/record_scroll").gameObject;

        }
    }
}
