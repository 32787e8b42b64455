/*
 * Binds a popup split into top, middle and bottom containers whose nodes use lower-case snake_case
 * names. Each child path is resolved once in the constructor. Transform.Find matches names
 * case-sensitively, so these strings must keep that exact spelling rather than the capitalised
 * style of the other panels.
 */
using UnityEngine;
using HotUpdate.Play;
using HotUpdate.UI;
using UnityEngine.UI;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    public class DungeonWuxingStagePrizePopComponent : ComponentBase
    {
        [HideInInspector]public S3Button mask;
        [HideInInspector]public S3Button total_reward_btn;
        [HideInInspector]public S3Button close_btn;
        [HideInInspector]public Text state_txt;
        [HideInInspector]public Text hurt_txt;
        [HideInInspector]public Text reward_txt;
        [HideInInspector]public Text title_txt;
        [HideInInspector]public Text total_txt;
        [HideInInspector]public Text award_condition_txt;
        [HideInInspector]public GameObject container;
        [HideInInspector]public GameObject record_scroll;
        public DungeonWuxingStagePrizePopComponent(Transform transform) : base(transform) { 
            // mask sits directly under the root, outside container, and must carry an S3Button.
            mask = mTransform.Find("mask").GetComponent<S3Button>();
            total_reward_btn = mTransform.Find("container/bottom_container/total_reward_btn").GetComponent<S3Button>();
            close_btn = mTransform.Find("container/bottom_container/close_btn").GetComponent<S3Button>();
            state_txt = mTransform.Find("container/middle_container/state_txt").GetComponent<Text>();
            hurt_txt = mTransform.Find("container/middle_container/hurt_txt").GetComponent<Text>();
            reward_txt = mTransform.Find("container/middle_container/reward_txt").GetComponent<Text>();
            title_txt = mTransform.Find("container/top_container/title_txt").GetComponent<Text>();
            // total_txt is the label inside total_reward_btn, so it shares that button's active
            // state.
            total_txt = mTransform.Find("container/bottom_container/total_reward_btn/total_txt").GetComponent<Text>();
            award_condition_txt = mTransform.Find("container/bottom_container/award_condition_txt").GetComponent<Text>();
            container = mTransform.Find("container").gameObject;
            // record_scroll is bound only as a GameObject; no scroll or other component is fetched
            // from it.
            record_scroll = mTransform.Find("container/middle_container/record_scroll").gameObject;
        } 
    }
}
