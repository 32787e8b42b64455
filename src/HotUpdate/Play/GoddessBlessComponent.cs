/*
 * Looks up the goddess-bless view's buttons, texts, model anchor and buff container by fixed paths
 * under the window root.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class GoddessBlessComponent : ComponentBase
    {
        [HideInInspector]
        public S3Button rule_btn;
        [HideInInspector]
        public S3Button auto_btn;
        [HideInInspector]
        public S3Button quit_btn;
        [HideInInspector]
        public Image normal_img;
        [HideInInspector]
        public Text title_txt;
        [HideInInspector]
        public Text auto_txt;
        [HideInInspector]
        public GameObject model_parent;
        [HideInInspector]
        public GameObject buff_group;

        /// <summary>
        /// Each lookup is dereferenced right away, so a renamed or moved prefab node fails here at
        /// construction. auto_txt sits inside auto_btn's own hierarchy.
        /// </summary>
        public GoddessBlessComponent(Transform transform) : base(transform)
        {
            rule_btn = mTransform.Find("MainArea/rule_btn").GetComponent<S3Button>();
            auto_btn = mTransform.Find("MainArea/auto_btn").GetComponent<S3Button>();
            quit_btn = mTransform.Find("MainArea/quit_btn").GetComponent<S3Button>();
            normal_img = mTransform.Find("MainArea/normal_img").GetComponent<Image>();
            title_txt = mTransform.Find("MainArea/title_img/title_txt").GetComponent<Text>();
            auto_txt = mTransform.Find("MainArea/auto_btn/auto_txt").GetComponent<Text>();
            model_parent = mTransform.Find("MainArea/model_parent").gameObject;
            buff_group = mTransform.Find("MainArea/buff_group").gameObject;
        }
    }
}
