/*
 * Binds the guild practice screen's buttons, images, texts and container GameObjects under
 * MainArea to public fields by resolving fixed child paths under the inherited mTransform once, in
 * the constructor.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    		public class GuildPracticeComponent : ComponentBase
		{
			/// <summary>
			/// The eight buttons come from top_container, buttons and record_container, plus
			/// challenge_btn and quit_btn directly under MainArea.
			/// </summary>
			[HideInInspector] public S3Button help_btn;
			[HideInInspector] public S3Button challenge_btn;
			[HideInInspector] public S3Button personal_reward_btn;
			[HideInInspector] public S3Button guild_rank_btn;
			[HideInInspector] public S3Button prize1;
			[HideInInspector] public S3Button quit_btn;
			[HideInInspector] public S3Button guild_record_btn;
			[HideInInspector] public S3Button infoBtn;
			/// <summary>
			/// hd and challenge_btnHdI bind two different children that are both named hd, one
			/// under record_container and one under challenge_btn. Only the field names tell them
			/// apart.
			/// </summary>
			[HideInInspector] public Image hd;
			[HideInInspector] public Image rank_group;
			[HideInInspector] public Image limit_bg_img;
			[HideInInspector] public Image challenge_btnHdI;
			/// <summary>
			/// personal_reward_txt, guild_ran_txt and guild_record_txt are siblings of their
			/// buttons under MainArea/buttons, not children. Deactivating a button's GameObject
			/// leaves its text visible.
			/// </summary>
			[HideInInspector] public Text personal_reward_txt;
			[HideInInspector] public Text guild_ran_txt;
			[HideInInspector] public Text guild_record_txt;
			[HideInInspector] public Text challenge_txt;
			[HideInInspector] public Text free_count_txt;
			[HideInInspector] public Text prizeTxt;
			[HideInInspector] public Text prize_empty_txt;
			[HideInInspector] public Text limit_txt;
			[HideInInspector] public Text hurt_num_txt;
			[HideInInspector] public Text stage_txt;
			[HideInInspector] public Text stage_level_txt;
			[HideInInspector] public Text max_txt;
			[HideInInspector] public Text time_txt;
			[HideInInspector] public Text name_txt;
			/// <summary>
			/// record_containerHurt_txtT is bound to the hurt_txt child of record_container.
			/// </summary>
			[HideInInspector] public Text record_containerHurt_txtT;
			[HideInInspector] public GameObject prize_group;
			[HideInInspector] public GameObject rank_scroll;
			/// <summary>
			/// guilPracticeRankItem sits beside rank_scroll under rank_group, not inside the
			/// scroll.
			/// </summary>
			[HideInInspector] public GameObject guilPracticeRankItem;
			/// <summary>
			/// free_count is the parent of free_count_txt. Both sit under cost_group, which has no
			/// field of its own.
			/// </summary>
			[HideInInspector] public GameObject free_count;
			/// <summary>
			/// model_parent is kept only as a GameObject, with no component fetched from it.
			/// </summary>
			[HideInInspector] public GameObject model_parent;
			/// <summary>
			/// Each lookup depends on the prefab keeping its path and component type. A missing
			/// path throws at the chained call, so fields after it stay unassigned. A missing
			/// component yields null for that field only.
			/// </summary>
			public GuildPracticeComponent(Transform transform):base(transform)
			{
				help_btn = mTransform.Find("MainArea/top_container/help_btn").GetComponent<S3Button>();
				challenge_btn = mTransform.Find("MainArea/challenge_btn").GetComponent<S3Button>();
				personal_reward_btn = mTransform.Find("MainArea/buttons/personal_reward_btn").GetComponent<S3Button>();
				guild_rank_btn = mTransform.Find("MainArea/buttons/guild_rank_btn").GetComponent<S3Button>();
				prize1 = mTransform.Find("MainArea/record_container/prize_group/prize1").GetComponent<S3Button>();
				quit_btn = mTransform.Find("MainArea/quit_btn").GetComponent<S3Button>();
				guild_record_btn = mTransform.Find("MainArea/buttons/guild_record_btn").GetComponent<S3Button>();
				infoBtn = mTransform.Find("MainArea/record_container/InfoBtn").GetComponent<S3Button>();
				hd = mTransform.Find("MainArea/record_container/hd").GetComponent<Image>();
				rank_group = mTransform.Find("MainArea/rank_group").GetComponent<Image>();
				limit_bg_img = mTransform.Find("MainArea/limit_bg_img").GetComponent<Image>();
				challenge_btnHdI = mTransform.Find("MainArea/challenge_btn/hd").GetComponent<Image>();
				personal_reward_txt = mTransform.Find("MainArea/buttons/personal_reward_txt").GetComponent<Text>();
				guild_ran_txt = mTransform.Find("MainArea/buttons/guild_ran_txt").GetComponent<Text>();
				guild_record_txt = mTransform.Find("MainArea/buttons/guild_record_txt").GetComponent<Text>();
				challenge_txt = mTransform.Find("MainArea/challenge_btn/challenge_txt").GetComponent<Text>();
				free_count_txt = mTransform.Find("MainArea/cost_group/free_count/free_count_txt").GetComponent<Text>();
				prizeTxt = mTransform.Find("MainArea/record_container/PrizeTxt").GetComponent<Text>();
				prize_empty_txt = mTransform.Find("MainArea/record_container/prize_empty_txt").GetComponent<Text>();
				limit_txt = mTransform.Find("MainArea/limit_txt").GetComponent<Text>();
				hurt_num_txt = mTransform.Find("MainArea/record_container/hurt_num_txt").GetComponent<Text>();
				stage_txt = mTransform.Find("MainArea/record_container/stage_txt").GetComponent<Text>();
				stage_level_txt = mTransform.Find("MainArea/record_container/stage_level_txt").GetComponent<Text>();
				max_txt = mTransform.Find("MainArea/record_container/max_txt").GetComponent<Text>();
				time_txt = mTransform.Find("MainArea/top_container/time_txt").GetComponent<Text>();
				name_txt = mTransform.Find("MainArea/top_container/name_txt").GetComponent<Text>();
				record_containerHurt_txtT = mTransform.Find("MainArea/record_container/hurt_txt").GetComponent<Text>();
				prize_group = mTransform.Find("MainArea/record_container/prize_group").gameObject;
				rank_scroll = mTransform.Find("MainArea/rank_group/rank_scroll").gameObject;
				guilPracticeRankItem = mTransform.Find("MainArea/rank_group/GuilPracticeRankItem").gameObject;
				free_count = mTransform.Find("MainArea/cost_group/free_count").gameObject;
				model_parent = mTransform.Find("MainArea/model_parent").gameObject;
			}
		}
}
