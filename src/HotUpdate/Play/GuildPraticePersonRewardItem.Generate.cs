/*
 * Resolves a personal-reward row's four parts from the row's own Transform. Every path is a direct
 * child of the row, so each instance binds its own bg_current_img, texts and num_group.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate;
using Cysharp.Threading.Tasks;
namespace HotUpdate.Play
{
    public class GuildPraticePersonRewardItemComponent : ComponentBase
    {
        [HideInInspector]
        public Image bg_current_img;
        [HideInInspector]
        public Text hurt_txt;
        [HideInInspector]
        public Text num_txt;
        [HideInInspector]
        public GameObject num_group;

        public GuildPraticePersonRewardItemComponent(Transform transform) : base(transform)
        {
            this.bg_current_img = this.mTransform.Find("bg_current_img").GetComponent<Image>();
            this.hurt_txt = this.mTransform.Find("hurt_txt").GetComponent<Text>();
            this.num_txt = this.mTransform.Find("num_txt").GetComponent<Text>();
            // num_group is kept as a GameObject, not as a component.
            this.num_group = this.mTransform.Find("num_group").gameObject;

        }
    }
}
