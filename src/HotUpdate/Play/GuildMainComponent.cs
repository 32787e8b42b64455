/*
 * Binds the guild main screen prefab to typed fields. Everything lives under MainArea: seven
 * feature buttons (shop, guardian, daily, lottery, info, practice, wine) and a quit button. Most
 * feature buttons carry a child Text label, and four of them also have an HD image child. The
 * constructor walks fixed child paths once and stores the results. Callers then read these fields
 * to wire clicks, set labels and show or hide the HD images, with no further lookups.
 */
using HotUpdate;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play 
{
	public class GuildMainComponent:ComponentBase
	{
		#region public
		[HideInInspector]public S3Button guildShopBtn; 
		[HideInInspector]public S3Button guildGuardianBtn; 
		[HideInInspector]public S3Button guildDailyBtn; 
		[HideInInspector]public S3Button guildLotteryBtn; 
		[HideInInspector]public S3Button guildInfoBtn; 
		[HideInInspector]public S3Button guildPracticeBtn; 
		[HideInInspector]public S3Button guildWineBtn; 
		[HideInInspector]public S3Button quit; 
		[HideInInspector]public Image hD; 
		/// <summary>
		/// Field names here are uneven. The daily button's HD image is stored in hD, while the
		/// guardian, practice, lottery and wine ones use Btn-HDI names. The info and shop buttons
		/// have no HD field at all.
		/// </summary>
		[HideInInspector]public Image GuildGuardianBtnHDI; 
		[HideInInspector]public Image GuildPracticeBtnHDI; 
		[HideInInspector]public Image GuildLotteryBtnHDI; 
		[HideInInspector]public Image GuildWineBtnHDI; 
		[HideInInspector]public Text guildPracticeTxt; 
		[HideInInspector]public Text guildInfoTxt; 
		[HideInInspector]public Text guildGuardianTxt; 
		[HideInInspector]public Text guildLotteryTxt; 
		[HideInInspector]public Text guildDailyTxt; 
		[HideInInspector]public Text guildShopTxt; 
		[HideInInspector]public Text guildWineTxt; 
		[HideInInspector]public GameObject mainArea; 
		#endregion

		/// <summary>
		/// The lookups run in field order, and each depends on its exact hierarchy path. A rename
		/// under MainArea makes Find return null, so the chained call throws. A node that exists
		/// but lacks the requested component leaves its field null instead.
		/// </summary>
		public GuildMainComponent(Transform transform) : base(transform)
		{
			this.guildShopBtn = this.mTransform.Find("MainArea/GuildShopBtn").GetComponent<S3Button>();
			this.guildGuardianBtn = this.mTransform.Find("MainArea/GuildGuardianBtn").GetComponent<S3Button>();
			this.guildDailyBtn = this.mTransform.Find("MainArea/GuildDailyBtn").GetComponent<S3Button>();
			this.guildLotteryBtn = this.mTransform.Find("MainArea/GuildLotteryBtn").GetComponent<S3Button>();
			this.guildInfoBtn = this.mTransform.Find("MainArea/GuildInfoBtn").GetComponent<S3Button>();
			this.guildPracticeBtn = this.mTransform.Find("MainArea/GuildPracticeBtn").GetComponent<S3Button>();
			this.guildWineBtn = this.mTransform.Find("MainArea/GuildWineBtn").GetComponent<S3Button>();
			this.quit = this.mTransform.Find("MainArea/Quit").GetComponent<S3Button>();
			// This is the HD child of GuildDailyBtn, the same relative path as the four Btn-HDI
			// fields below. Quit gets neither an HD image nor a label.
			this.hD = this.mTransform.Find("MainArea/GuildDailyBtn/HD").GetComponent<Image>();
			this.GuildGuardianBtnHDI = this.mTransform.Find("MainArea/GuildGuardianBtn/HD").GetComponent<Image>();
			this.GuildPracticeBtnHDI = this.mTransform.Find("MainArea/GuildPracticeBtn/HD").GetComponent<Image>();
			this.GuildLotteryBtnHDI = this.mTransform.Find("MainArea/GuildLotteryBtn/HD").GetComponent<Image>();
			this.GuildWineBtnHDI = this.mTransform.Find("MainArea/GuildWineBtn/HD").GetComponent<Image>();
			// The label paths repeat each button's name as the child name, for example
			// GuildPracticeBtn/GuildPracticeTxt.
			this.guildPracticeTxt = this.mTransform.Find("MainArea/GuildPracticeBtn/GuildPracticeTxt").GetComponent<Text>();
			this.guildInfoTxt = this.mTransform.Find("MainArea/GuildInfoBtn/GuildInfoTxt").GetComponent<Text>();
			this.guildGuardianTxt = this.mTransform.Find("MainArea/GuildGuardianBtn/GuildGuardianTxt").GetComponent<Text>();
			this.guildLotteryTxt = this.mTransform.Find("MainArea/GuildLotteryBtn/GuildLotteryTxt").GetComponent<Text>();
			this.guildDailyTxt = this.mTransform.Find("MainArea/GuildDailyBtn/GuildDailyTxt").GetComponent<Text>();
			this.guildShopTxt = this.mTransform.Find("MainArea/GuildShopBtn/GuildShopTxt").GetComponent<Text>();
			this.guildWineTxt = this.mTransform.Find("MainArea/GuildWineBtn/GuildWineTxt").GetComponent<Text>();
			// MainArea is fetched as a GameObject rather than a component, which lets callers
			// toggle the whole screen's content at once.
			this.mainArea = this.mTransform.Find("MainArea").gameObject;
		}
	}
}
