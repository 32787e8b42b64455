namespace HotUpdate.Play
{
	using UnityEngine;
	using UnityEngine.UI;
	using UnityEngine.U2D;

	public class ArenaMatchComponent : ComponentBase
	{
        [UnityEngine.HideInInspector]
        public Image middle_image;
        [UnityEngine.HideInInspector]
        public Image enemy_hurt_icon_img;
        [UnityEngine.HideInInspector]
        public Image enemy_score_icon_img;
        [UnityEngine.HideInInspector]
        public Image enemy_title_icon_img;
        [UnityEngine.HideInInspector]
        public Image enemy_kuang_img;
        [UnityEngine.HideInInspector]
        public Image enemy_head_icon_img;
        [UnityEngine.HideInInspector]
        public Image enemy_head_bg_img;
        [UnityEngine.HideInInspector]
        public Image bottom_group;
        [UnityEngine.HideInInspector]
        public Image temp_head_icon_img2;
        [UnityEngine.HideInInspector]
        public Image temp_head_icon_img1;
        [UnityEngine.HideInInspector]
        public Image temp_head_bg_img;
        [UnityEngine.HideInInspector]
        public Image my_head_icon_img;
        [UnityEngine.HideInInspector]
        public Image top_bg;
        [UnityEngine.HideInInspector]
        public Image my_score_icon_img;
        [UnityEngine.HideInInspector]
        public Image bottom_bg;
        [UnityEngine.HideInInspector]
        public Image my_title_icon_img;
        [UnityEngine.HideInInspector]
        public Image my_kuang_img;
        [UnityEngine.HideInInspector]
        public Image mid_bg;
        [UnityEngine.HideInInspector]
        public Image top_group;
        [UnityEngine.HideInInspector]
        public Text enemy_score_txt;
        [UnityEngine.HideInInspector]
        public Text enemy_name_txt;
        [UnityEngine.HideInInspector]
        public Text enemy_title_txt;
        [UnityEngine.HideInInspector]
        public Text my_hurt_txt;
        [UnityEngine.HideInInspector]
        public Text matched_txt;
        [UnityEngine.HideInInspector]
        public Text my_title_txt;
        [UnityEngine.HideInInspector]
        public Text matching_txt;
        [UnityEngine.HideInInspector]
        public Text enemy_hurt_txt;
        [UnityEngine.HideInInspector]
        public Text my_name_txt;
        [UnityEngine.HideInInspector]
        public Text my_score_txt;
        [UnityEngine.HideInInspector]
        public Text time_txt;
        [UnityEngine.HideInInspector]
        public GameObject bg;
        [UnityEngine.HideInInspector]
        public GameObject middle_group;
        [UnityEngine.HideInInspector]
        public GameObject effectParent;

        public ArenaMatchComponent(Transform transform) : base(transform)

        {
            this.middle_image = mTransform.Find("middle_group/middle_image").GetComponent<Image>();
            this.enemy_hurt_icon_img = mTransform.Find("bottom_group/enemy_head_bg_img/enemy_hurt_img/enemy_hurt_icon_img").GetComponent<Image>();
            this.enemy_score_icon_img = mTransform.Find("bottom_group/enemy_head_bg_img/enemy_score_img/enemy_score_icon_img").GetComponent<Image>();
            this.enemy_title_icon_img = mTransform.Find("bottom_group/enemy_head_bg_img/enemy_title_icon_img").GetComponent<Image>();
            this.enemy_kuang_img = mTransform.Find("bottom_group/enemy_head_bg_img/enemy_head_icon_img/enemy_kuang_img").GetComponent<Image>();
            this.enemy_head_icon_img = mTransform.Find("bottom_group/enemy_head_bg_img/enemy_head_icon_img").GetComponent<Image>();
            this.enemy_head_bg_img = mTransform.Find("bottom_group/enemy_head_bg_img").GetComponent<Image>();
            this.bottom_group = mTransform.Find("bottom_group").GetComponent<Image>();
            this.temp_head_icon_img2 = mTransform.Find("bottom_group/temp_head_bg_img/temp_head_icon_img2").GetComponent<Image>();
            this.temp_head_icon_img1 = mTransform.Find("bottom_group/temp_head_bg_img/temp_head_icon_img1").GetComponent<Image>();
            this.temp_head_bg_img = mTransform.Find("bottom_group/temp_head_bg_img").GetComponent<Image>();
            this.my_head_icon_img = mTransform.Find("top_group/my_head_bg_img/my_head_icon_img").GetComponent<Image>();
            this.top_bg = mTransform.Find("bg/top_bg").GetComponent<Image>();
            this.my_score_icon_img = mTransform.Find("top_group/my_score_img/my_score_icon_img").GetComponent<Image>();
            this.bottom_bg = mTransform.Find("bg/bottom_bg").GetComponent<Image>();
            this.my_title_icon_img = mTransform.Find("top_group/my_head_bg_img/my_title_icon_img").GetComponent<Image>();
            this.my_kuang_img = mTransform.Find("top_group/my_head_bg_img/my_head_icon_img/my_kuang_img").GetComponent<Image>();
            this.mid_bg = mTransform.Find("bg/mid_bg").GetComponent<Image>();
            this.top_group = mTransform.Find("top_group").GetComponent<Image>();
            this.enemy_score_txt = mTransform.Find("bottom_group/enemy_head_bg_img/enemy_score_img/enemy_score_txt").GetComponent<Text>();
            this.enemy_name_txt = mTransform.Find("bottom_group/enemy_head_bg_img/enemy_name_txt").GetComponent<Text>();
            this.enemy_title_txt = mTransform.Find("bottom_group/enemy_head_bg_img/enemy_title_icon_img/enemy_title_txt").GetComponent<Text>();
            this.my_hurt_txt = mTransform.Find("top_group/my_hurt_img/my_hurt_txt").GetComponent<Text>();
            this.matched_txt = mTransform.Find("middle_group/matched_txt").GetComponent<Text>();
            this.my_title_txt = mTransform.Find("top_group/my_head_bg_img/my_title_icon_img/my_title_txt").GetComponent<Text>();
            this.matching_txt = mTransform.Find("middle_group/matching_txt").GetComponent<Text>();
            this.enemy_hurt_txt = mTransform.Find("bottom_group/enemy_head_bg_img/enemy_hurt_img/enemy_hurt_txt").GetComponent<Text>();
            this.my_name_txt = mTransform.Find("top_group/my_name_txt").GetComponent<Text>();
            this.my_score_txt = mTransform.Find("top_group/my_score_img/my_score_txt").GetComponent<Text>();
            this.time_txt = mTransform.Find("middle_group/time_txt").GetComponent<Text>();
            this.bg = mTransform.Find("bg").gameObject;
            this.middle_group = mTransform.Find("middle_group").gameObject;
            this.effectParent = mTransform.Find("bottom_group/effectParent").gameObject;
        }

	}
}
