/*
 * Looks up the savage-land screen's widgets once, in the constructor, by fixed child paths under
 * the transform it is given, and stores them in public fields. The paths mirror the hierarchy.
 * boss_bar holds the boss head, name background, element image and health bar, and chest_tips
 * holds the chest hint and its guide. task_info holds the task button with its prize, while
 * quit_btn, map_btn, bot_ima and actor_group sit directly under the root. Some nodes are kept as
 * S3Button, Image or Text components and others as bare GameObjects. Only references are stored
 * here; no values are set.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate;
using DG.Tweening;
using UnityEngine.EventSystems;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class MainSavageLandComponent : ComponentBase
    {
        //---------UI组件------------

        [HideInInspector]
		public S3Button task_btn;

		[HideInInspector]
		public S3Button quit_btn;

		[HideInInspector]
		public S3Button map_btn;

		[HideInInspector]
		public Image bot_ima;

		[HideInInspector]
		public Image boss_head;

		[HideInInspector]
		public Image white_bar;

		[HideInInspector]
		public Image now_bar;

		[HideInInspector]
		public Image trans_bar;

		[HideInInspector]
		public Image next_bar;

		[HideInInspector]
		public Image boss_hp_bar;

		[HideInInspector]
		public Image bame_bg;

		[HideInInspector]
		public Image chest_guide_ima;

		[HideInInspector]
		public Image chest_guide_bg_ima;

		[HideInInspector]
		public Image head_icon;

		[HideInInspector]
		public Image chest_bg;

		[HideInInspector]
		public Image chest_ima;

		[HideInInspector]
		public Image wuxing_img;

		[HideInInspector]
		public Image task_bg;

		[HideInInspector]
		public Image task_prize;

		[HideInInspector]
		public Image task_icon;

		[HideInInspector]
		public Image task_index;

		[HideInInspector]
		public Text hp_bar_txt;

		[HideInInspector]
		public Text hp_txt;

		[HideInInspector]
		public Text map_btn_txt;

		[HideInInspector]
		public Text task_reward;

		[HideInInspector]
		public Text name_txt;

		[HideInInspector]
		public Text index_txt;

		[HideInInspector]
		public Text chest_txt;

		[HideInInspector]
		public Text task_title;

		[HideInInspector]
		public Text quit_btn_txt;

		[HideInInspector]
		public GameObject chest_guide_bg;

		[HideInInspector]
		public GameObject chest_guide;

		[HideInInspector]
		public GameObject effect_point;

		[HideInInspector]
		public GameObject task_info;

		[HideInInspector]
		public GameObject actor_group;

		[HideInInspector]
		public GameObject boss_bar;

		[HideInInspector]
		public GameObject chest_tips;



        //---------UI组件------------


        public MainSavageLandComponent(Transform transform) : base(transform)
        {
            // task_btn sits inside task_info, while quit_btn and map_btn are direct children of
            // the root. Each Find starts from mTransform, so the lookups do not depend on one
            // another and can be reordered freely.
            task_btn = mTransform.Find("task_info/task_btn").GetComponent<S3Button>();

            quit_btn = mTransform.Find("quit_btn").GetComponent<S3Button>();

            map_btn = mTransform.Find("map_btn").GetComponent<S3Button>();

            bot_ima = mTransform.Find("bot_ima").GetComponent<Image>();

            boss_head = mTransform.Find("boss_bar/boss_head").GetComponent<Image>();

            // The four bars and the two texts below are all children of boss_hp_bar, which is
            // itself fetched as an Image a few lines later. Moving them out of boss_hp_bar in the
            // prefab breaks each of these paths.
            white_bar = mTransform.Find("boss_bar/boss_hp_bar/white_bar").GetComponent<Image>();

            now_bar = mTransform.Find("boss_bar/boss_hp_bar/now_bar").GetComponent<Image>();

            trans_bar = mTransform.Find("boss_bar/boss_hp_bar/trans_bar").GetComponent<Image>();

            next_bar = mTransform.Find("boss_bar/boss_hp_bar/next_bar").GetComponent<Image>();

            boss_hp_bar = mTransform.Find("boss_bar/boss_hp_bar").GetComponent<Image>();

            // name_txt is found under bame_bg, so the node must keep exactly that spelling for
            // both lookups to succeed.
            bame_bg = mTransform.Find("boss_bar/bame_bg").GetComponent<Image>();

            chest_guide_ima = mTransform.Find("chest_tips/chest_guide/chest_guide_ima").GetComponent<Image>();

            // This is the deepest path in the file: chest_guide_bg_ima lies under chest_guide_bg,
            // which lies under chest_guide inside chest_tips. Renaming any of those nodes breaks
            // it.
            chest_guide_bg_ima = mTransform.Find("chest_tips/chest_guide/chest_guide_bg/chest_guide_bg_ima").GetComponent<Image>();

            head_icon = mTransform.Find("boss_bar/boss_head/head_icon").GetComponent<Image>();

            chest_bg = mTransform.Find("chest_tips/chest_bg").GetComponent<Image>();

            chest_ima = mTransform.Find("chest_tips/chest_bg/chest_ima").GetComponent<Image>();

            wuxing_img = mTransform.Find("boss_bar/wuxing_img").GetComponent<Image>();

            task_bg = mTransform.Find("task_info/task_bg").GetComponent<Image>();

            task_prize = mTransform.Find("task_info/task_btn/task_prize").GetComponent<Image>();

            // task_icon, task_index and task_reward are children of task_prize, and index_txt sits
            // one level further down, under task_index.
            task_icon = mTransform.Find("task_info/task_btn/task_prize/task_icon").GetComponent<Image>();

            task_index = mTransform.Find("task_info/task_btn/task_prize/task_index").GetComponent<Image>();

            // Both texts live inside boss_hp_bar beside the bar images, not under bame_bg like
            // name_txt.
            hp_bar_txt = mTransform.Find("boss_bar/boss_hp_bar/hp_bar_txt").GetComponent<Text>();

            hp_txt = mTransform.Find("boss_bar/boss_hp_bar/hp_txt").GetComponent<Text>();

            map_btn_txt = mTransform.Find("map_btn/map_btn_txt").GetComponent<Text>();

            task_reward = mTransform.Find("task_info/task_btn/task_prize/task_reward").GetComponent<Text>();

            name_txt = mTransform.Find("boss_bar/bame_bg/name_txt").GetComponent<Text>();

            index_txt = mTransform.Find("task_info/task_btn/task_prize/task_index/index_txt").GetComponent<Text>();

            chest_txt = mTransform.Find("chest_tips/chest_bg/chest_txt").GetComponent<Text>();

            task_title = mTransform.Find("task_info/task_btn/task_title").GetComponent<Text>();

            quit_btn_txt = mTransform.Find("quit_btn/quit_btn_txt").GetComponent<Text>();

            // These nodes are stored as GameObject rather than as a component, so no GetComponent
            // call is involved and the line throws only if the path itself is missing.
            chest_guide_bg = mTransform.Find("chest_tips/chest_guide/chest_guide_bg").gameObject;

            chest_guide = mTransform.Find("chest_tips/chest_guide").gameObject;

            effect_point = mTransform.Find("task_info/effect_point").gameObject;

            // task_info, boss_bar and chest_tips are the group roots whose descendants were
            // resolved above. Fetching a parent after its children works because every path starts
            // from mTransform.
            task_info = mTransform.Find("task_info").gameObject;

            actor_group = mTransform.Find("actor_group").gameObject;

            boss_bar = mTransform.Find("boss_bar").gameObject;

            chest_tips = mTransform.Find("chest_tips").gameObject;
        }
    }
}
