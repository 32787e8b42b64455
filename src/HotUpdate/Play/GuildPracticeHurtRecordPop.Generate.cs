/*
 * Caches the controls of a hurt-record popup from its root Transform in one constructor pass.
 * Everything except the mask lives under MainArea/container, which is split into top, middle and
 * bottom sub-containers. The scroll area is kept as a bare GameObject rather than as a component.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate;
using Cysharp.Threading.Tasks;
namespace HotUpdate.Play
{
    public class GuildPracticeHurtRecordPopComponent : ComponentBase
    {
        [HideInInspector]
        public S3Button mask;
        [HideInInspector]
        public S3Button close_btn;
        [HideInInspector]
        public Text day_txt;
        [HideInInspector]
        public Text max_txt;
        [HideInInspector]
        public Text state_txt;
        [HideInInspector]
        public Text title_txt;
        [HideInInspector]
        public GameObject container;
        [HideInInspector]
        public GameObject record_scroll;

        public GuildPracticeHurtRecordPopComponent(Transform transform) : base(transform)
        {
            this.mask = this.mTransform.Find("mask").GetComponent<S3Button>();
            this.close_btn = this.mTransform.Find("MainArea/container/bottom_container/close_btn").GetComponent<S3Button>();
            // day_txt, max_txt and state_txt share the middle_container/Title parent. title_txt
            // comes from top_container, so the two title-like labels are different nodes.
            this.day_txt = this.mTransform.Find("MainArea/container/middle_container/Title/day_txt").GetComponent<Text>();
            this.max_txt = this.mTransform.Find("MainArea/container/middle_container/Title/max_txt").GetComponent<Text>();
            this.state_txt = this.mTransform.Find("MainArea/container/middle_container/Title/state_txt").GetComponent<Text>();
            this.title_txt = this.mTransform.Find("MainArea/container/top_container/title_txt").GetComponent<Text>();
            // Taking .gameObject needs no particular component on the node, only that the path
            // exists.
            this.container = this.mTransform.Find("MainArea/container").gameObject;
            this.record_scroll = this.mTransform.Find("MainArea/container/middle_container/record_scroll").gameObject;

        }
    }
}
