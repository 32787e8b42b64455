/*
 * Binds view scripts to named children of a prefab. Each class's constructor calls Find on
 * mTransform, which comes from ComponentBase, and caches the resulting Image, Text, S3Button or
 * GameObject in public fields. Paths are relative and slash-separated, so nesting in the hierarchy
 * is part of the contract. Transform.Find returns null for a missing child, so renaming or moving
 * any listed child makes that constructor throw. The fields are set only in the constructors.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	/// <summary>
	/// Skill slot binding: icon, cooldown bar, lock image and a timer text.
	/// </summary>
	public class MainSkillItemComponent : ComponentBase
	{
		[HideInInspector]
		public UnityEngine.UI.Image skillIcon_Ima;

		[HideInInspector]
		public Image skillBar;

		[HideInInspector]
		public Image lock_Ima;

		[HideInInspector]
		public Text time_Txt;

		public MainSkillItemComponent(Transform transform)
			: base(transform)
		{
			skillIcon_Ima = mTransform.Find("SkillIcon_Ima").GetComponent<UnityEngine.UI.Image>();
			skillBar = mTransform.Find("SkillBar").GetComponent<Image>();
			lock_Ima = mTransform.Find("Lock_Ima").GetComponent<Image>();
			// The timer text is a child of SkillBar, so it moves and hides with the bar.
			time_Txt = mTransform.Find("SkillBar/Time_Txt").GetComponent<Text>();
		}
	}

	/// <summary>
	/// Task panel binding. Every child is under MainArea, and Task_Btn holds the icon, title and
	/// description.
	/// </summary>
	public class MainTaskComponent : ComponentBase
	{
		[HideInInspector]
		public S3Button task_Btn;

		[HideInInspector]
		public Image bg;

		[HideInInspector]
		public Image icon;

		[HideInInspector]
		public Image task_icon;

		[HideInInspector]
		public Image task_index;

		[HideInInspector]
		public Text task_reward;

		[HideInInspector]
		public Text index_txt;

		[HideInInspector]
		public Text task_title;

		[HideInInspector]
		public Text task_desc;

		/// <summary>
		/// Cached as a GameObject rather than as a component, as is effect_point.
		/// </summary>
		[HideInInspector]
		public GameObject mainArea;

		[HideInInspector]
		public GameObject effect_point;

		public MainTaskComponent(Transform transform)
			: base(transform)
		{
			task_Btn = mTransform.Find("MainArea/Task_Btn").GetComponent<S3Button>();
			bg = mTransform.Find("MainArea/Bg").GetComponent<Image>();
			icon = mTransform.Find("MainArea/Task_Btn/Icon").GetComponent<Image>();
			// The icon, index and reward children are nested under Task_Btn/Icon, and index_txt is
			// one level deeper under task_index.
			task_icon = mTransform.Find("MainArea/Task_Btn/Icon/task_icon").GetComponent<Image>();
			task_index = mTransform.Find("MainArea/Task_Btn/Icon/task_index").GetComponent<Image>();
			task_reward = mTransform.Find("MainArea/Task_Btn/Icon/task_reward").GetComponent<Text>();
			index_txt = mTransform.Find("MainArea/Task_Btn/Icon/task_index/index_txt").GetComponent<Text>();
			task_title = mTransform.Find("MainArea/Task_Btn/task_title").GetComponent<Text>();
			task_desc = mTransform.Find("MainArea/Task_Btn/task_desc").GetComponent<Text>();
			mainArea = mTransform.Find("MainArea").gameObject;
			effect_point = mTransform.Find("MainArea/effect_point").gameObject;
		}
	}

	/// <summary>
	/// Team button binding with a highlight image and two texts, all under Team_Group.
	/// </summary>
	public class MainTeamComponent : ComponentBase
	{
		[HideInInspector]
		public S3Button team_Group;

		[HideInInspector]
		public Image light;

		[HideInInspector]
		public Text teamName_Txt;

		[HideInInspector]
		public Text team_Txt;

		public MainTeamComponent(Transform transform)
			: base(transform)
		{
			team_Group = mTransform.Find("Team_Group").GetComponent<S3Button>();
			light = mTransform.Find("Team_Group/Light").GetComponent<Image>();
			teamName_Txt = mTransform.Find("Team_Group/TeamName_Txt").GetComponent<Text>();
			team_Txt = mTransform.Find("Team_Group/Team_Txt").GetComponent<Text>();
		}
	}

	/// <summary>
	/// Team member entry binding: a head group (icon, mask, frame, title), an hp bar with its light
	/// and text, and a name.
	/// </summary>
	public class MainTeamPlayerItemComponent : ComponentBase
	{
		[HideInInspector]
		public Image headBg;

		[HideInInspector]
		public Image headIcon;

		[HideInInspector]
		public Image mask;

		[HideInInspector]
		public Image kuang;

		[HideInInspector]
		public Image titleIcon;

		[HideInInspector]
		public Image hpBar;

		[HideInInspector]
		public Image hpBarLight;

		[HideInInspector]
		public Text txt;

		[HideInInspector]
		public Text title_Txt;

		[HideInInspector]
		public Text hpBarTxt;

		[HideInInspector]
		public Text name;

		public MainTeamPlayerItemComponent(Transform transform)
			: base(transform)
		{
			headBg = mTransform.Find("HeadBg").GetComponent<Image>();
			headIcon = mTransform.Find("HeadBg/HeadIcon").GetComponent<Image>();
			mask = mTransform.Find("HeadBg/Mask").GetComponent<Image>();
			kuang = mTransform.Find("HeadBg/Kuang").GetComponent<Image>();
			titleIcon = mTransform.Find("HeadBg/TitleIcon").GetComponent<Image>();
			hpBar = mTransform.Find("HpBar").GetComponent<Image>();
			hpBarLight = mTransform.Find("HpBar/HpBarLight").GetComponent<Image>();
			// This text lives under Mask, and Title_Txt lives under TitleIcon.
			txt = mTransform.Find("HeadBg/Mask/Txt").GetComponent<Text>();
			title_Txt = mTransform.Find("HeadBg/TitleIcon/Title_Txt").GetComponent<Text>();
			hpBarTxt = mTransform.Find("HpBar/HpBarTxt").GetComponent<Text>();
			name = mTransform.Find("Name").GetComponent<Text>();
		}
	}

	/// <summary>
	/// Uses the same two child names as SilverDungeonComponent: SilverIcon and SilverTxt.
	/// </summary>
	public class MoneyMouseDungeonComponent : ComponentBase
	{
		[HideInInspector]
		public Image silverIcon;

		[HideInInspector]
		public Text silverTxt;

		public MoneyMouseDungeonComponent(Transform transform)
			: base(transform)
		{
			silverIcon = mTransform.Find("SilverIcon").GetComponent<Image>();
			silverTxt = mTransform.Find("SilverTxt").GetComponent<Text>();
		}
	}

	/// <summary>
	/// Monster info binding. All children are under Trans, and trans itself is cached as a
	/// GameObject.
	/// </summary>
	public class MonsterInfoGroupComponent : ComponentBase
	{
		[HideInInspector]
		public Image progressBar;

		[HideInInspector]
		public Image lightBar;

		[HideInInspector]
		public Image timeBar;

		[HideInInspector]
		public Image timerLightBar;

		[HideInInspector]
		public Image headBg;

		[HideInInspector]
		public Image headIcon;

		[HideInInspector]
		public Text progressTxt;

		[HideInInspector]
		public GameObject trans;

		public MonsterInfoGroupComponent(Transform transform)
			: base(transform)
		{
			// The progress bar and time bar each have a nested light bar, and ProgressTxt sits
			// inside ProgressBar.
			progressBar = mTransform.Find("Trans/ProgressBar").GetComponent<Image>();
			lightBar = mTransform.Find("Trans/ProgressBar/LightBar").GetComponent<Image>();
			timeBar = mTransform.Find("Trans/TimeBar").GetComponent<Image>();
			timerLightBar = mTransform.Find("Trans/TimeBar/TimerLightBar").GetComponent<Image>();
			headBg = mTransform.Find("Trans/HeadBg").GetComponent<Image>();
			headIcon = mTransform.Find("Trans/HeadBg/HeadIcon").GetComponent<Image>();
			progressTxt = mTransform.Find("Trans/ProgressBar/ProgressTxt").GetComponent<Text>();
			trans = mTransform.Find("Trans").gameObject;
		}
	}

	/// <summary>
	/// Binding for a background, a progress bar whose LightBar holds Ima and Handle, and a spine
	/// GameObject.
	/// </summary>
	public class NecklaceDungeonComponent : ComponentBase
	{
		[HideInInspector]
		public Image bg;

		[HideInInspector]
		public Image pregrossBar;

		[HideInInspector]
		public Image lightBar;

		[HideInInspector]
		public Image ima;

		[HideInInspector]
		public Image handle;

		[HideInInspector]
		public GameObject spine;

		public NecklaceDungeonComponent(Transform transform)
			: base(transform)
		{
			bg = mTransform.Find("Bg").GetComponent<Image>();
			// Find matches child names exactly, so these path strings must keep the hierarchy's
			// spelling.
			pregrossBar = mTransform.Find("PregrossBar").GetComponent<Image>();
			lightBar = mTransform.Find("PregrossBar/LightBar").GetComponent<Image>();
			ima = mTransform.Find("PregrossBar/LightBar/Ima").GetComponent<Image>();
			handle = mTransform.Find("PregrossBar/LightBar/Handle").GetComponent<Image>();
			// Looked up with a lowercase name, unlike its sibling paths.
			spine = mTransform.Find("spine").gameObject;
		}
	}

	/// <summary>
	/// Uses exactly the same child paths and field set as SpellDungeonComponent.
	/// </summary>
	public class PetDungeonComponent : ComponentBase
	{
		[HideInInspector]
		public Image hpBar;

		[HideInInspector]
		public Image lightBar;

		[HideInInspector]
		public Image headBg;

		[HideInInspector]
		public Image headIcon;

		[HideInInspector]
		public Image timerBar;

		[HideInInspector]
		public Image handle;

		[HideInInspector]
		public Image prizeIcon;

		[HideInInspector]
		public Image TimerBarLightBarI;

		[HideInInspector]
		public Text hpTxt;

		public PetDungeonComponent(Transform transform)
			: base(transform)
		{
			hpBar = mTransform.Find("HpBar").GetComponent<Image>();
			lightBar = mTransform.Find("HpBar/LightBar").GetComponent<Image>();
			headBg = mTransform.Find("HeadBg").GetComponent<Image>();
			headIcon = mTransform.Find("HeadBg/HeadIcon").GetComponent<Image>();
			timerBar = mTransform.Find("TimerBar").GetComponent<Image>();
			// Handle and PrizeIcon are children of TimerBar/LightBar, which is bound on its own as
			// TimerBarLightBarI.
			handle = mTransform.Find("TimerBar/LightBar/Handle").GetComponent<Image>();
			prizeIcon = mTransform.Find("TimerBar/LightBar/PrizeIcon").GetComponent<Image>();
			TimerBarLightBarI = mTransform.Find("TimerBar/LightBar").GetComponent<Image>();
			hpTxt = mTransform.Find("HpBar/HpTxt").GetComponent<Text>();
		}
	}

	/// <summary>
	/// Binding for a progress bar whose LightBar contains an image and a head group.
	/// </summary>
	public class RuneDungeonComponent : ComponentBase
	{
		[HideInInspector]
		public Image bg;

		[HideInInspector]
		public Image pregrossBar;

		[HideInInspector]
		public Image lightBar;

		[HideInInspector]
		public Image ima;

		[HideInInspector]
		public Image headBg;

		[HideInInspector]
		public Image headIma;

		public RuneDungeonComponent(Transform transform)
			: base(transform)
		{
			bg = mTransform.Find("Bg").GetComponent<Image>();
			pregrossBar = mTransform.Find("PregrossBar").GetComponent<Image>();
			lightBar = mTransform.Find("PregrossBar/LightBar").GetComponent<Image>();
			ima = mTransform.Find("PregrossBar/LightBar/Ima").GetComponent<Image>();
			// HeadBg is nested inside LightBar, so it is a child of the light bar rather than a
			// top-level element.
			headBg = mTransform.Find("PregrossBar/LightBar/HeadBg").GetComponent<Image>();
			headIma = mTransform.Find("PregrossBar/LightBar/HeadBg/HeadIma").GetComponent<Image>();
		}
	}

	/// <summary>
	/// Silver icon and count text at the top level of the transform.
	/// </summary>
	public class SilverDungeonComponent : ComponentBase
	{
		[HideInInspector]
		public Image silverIcon;

		[HideInInspector]
		public Text silverTxt;

		public SilverDungeonComponent(Transform transform)
			: base(transform)
		{
			silverIcon = mTransform.Find("SilverIcon").GetComponent<Image>();
			silverTxt = mTransform.Find("SilverTxt").GetComponent<Text>();
		}
	}

	/// <summary>
	/// HP bar, head group and timer bar binding, with paths identical to PetDungeonComponent.
	/// </summary>
	public class SpellDungeonComponent : ComponentBase
	{
		[HideInInspector]
		public Image hpBar;

		[HideInInspector]
		public Image lightBar;

		[HideInInspector]
		public Image headBg;

		[HideInInspector]
		public Image headIcon;

		[HideInInspector]
		public Image timerBar;

		[HideInInspector]
		public Image handle;

		[HideInInspector]
		public Image prizeIcon;

		[HideInInspector]
		public Image TimerBarLightBarI;

		[HideInInspector]
		public Text hpTxt;

		public SpellDungeonComponent(Transform transform)
			: base(transform)
		{
			hpBar = mTransform.Find("HpBar").GetComponent<Image>();
			lightBar = mTransform.Find("HpBar/LightBar").GetComponent<Image>();
			headBg = mTransform.Find("HeadBg").GetComponent<Image>();
			headIcon = mTransform.Find("HeadBg/HeadIcon").GetComponent<Image>();
			timerBar = mTransform.Find("TimerBar").GetComponent<Image>();
			handle = mTransform.Find("TimerBar/LightBar/Handle").GetComponent<Image>();
			prizeIcon = mTransform.Find("TimerBar/LightBar/PrizeIcon").GetComponent<Image>();
			// Bound separately from timerBar. It is the parent of handle and prizeIcon.
			TimerBarLightBarI = mTransform.Find("TimerBar/LightBar").GetComponent<Image>();
			hpTxt = mTransform.Find("HpBar/HpTxt").GetComponent<Text>();
		}
	}

	/// <summary>
	/// Binding for a Top image with an image and a text inside it, plus a TeamGroup image.
	/// </summary>
	public class TeamUpDungeonComponent : ComponentBase
	{
		[HideInInspector]
		public Image top;

		[HideInInspector]
		public Image ima;

		[HideInInspector]
		public Image teamGroup;

		[HideInInspector]
		public Text txt;

		public TeamUpDungeonComponent(Transform transform)
			: base(transform)
		{
			top = mTransform.Find("Top").GetComponent<Image>();
			ima = mTransform.Find("Top/Ima").GetComponent<Image>();
			teamGroup = mTransform.Find("TeamGroup").GetComponent<Image>();
			// Txt is under Top, next to Ima.
			txt = mTransform.Find("Top/Txt").GetComponent<Text>();
		}
	}

}
