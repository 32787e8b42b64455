/*
 * Resolves the widgets of a multiplayer room panel once, in the constructor, into public fields.
 * These are seven S3Button buttons, the title and tips, one team member slot with head, frame,
 * title and hot indicators, the prize group with team and drop prizes and layer and pass labels,
 * and the Team, DropPrize and Tower objects. All lookups are child paths under mTransform from
 * ComponentBase, so renaming or moving any node breaks the constructor. Several fields resolve
 * identical paths and therefore share one component.
 */
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
	public class MultipleRoomComponent : ComponentBase
	{
		[UnityEngine.HideInInspector]
		public S3Button prizeInfoBtn;
		[UnityEngine.HideInInspector]
		public S3Button chatBtn;
		[UnityEngine.HideInInspector]
		public S3Button callBtn;
		[UnityEngine.HideInInspector]
		public S3Button challengeBtn;
		[UnityEngine.HideInInspector]
		public S3Button jionRoomBtn;
		[UnityEngine.HideInInspector]
		public S3Button infoBtn;
		[UnityEngine.HideInInspector]
		public S3Button quitBtn;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image titleIcon;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image kuang;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image headIcon;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image hotIcon;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image teamPrize;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image prize;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image line;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image passIma;
		/// <summary>
		/// HeadBgHeadIconI1 and the three fields after it repeat the paths of headIcon, hotIcon,
		/// titleIcon and kuang, so each pair points at the same Image and a change made through
		/// either field shows through the other.
		/// </summary>
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image HeadBgHeadIconI1;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image HotHotIconI1;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image HeadBgTitleIconI1;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image HeadBgKuangI1;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text challengeBtnTxt;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text callBtnTxt;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text jionRoomBtnTxt;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text title_Txt;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text tips;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text hotNum;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text passTxt;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text teamPrizeTxt;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text dropPrizeTxt;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text layerTxt;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text title;
		/// <summary>
		/// TitleIconTitle_TxtT and TitleIconTitle_TxtT1 both resolve the same path as title_Txt,
		/// and HotHotNumT1 resolves the same path as hotNum, so each of these groups shares one
		/// Text component.
		/// </summary>
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text TitleIconTitle_TxtT;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text TitleIconTitle_TxtT1;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text HotHotNumT1;
		/// <summary>
		/// team, dropPrize and tower are kept as whole GameObjects rather than a component, so no
		/// component type is required on those nodes.
		/// </summary>
		[UnityEngine.HideInInspector]
		public UnityEngine.GameObject team;
		[UnityEngine.HideInInspector]
		public UnityEngine.GameObject dropPrize;
		[UnityEngine.HideInInspector]
		public UnityEngine.GameObject tower;
	
		/// <summary>
		/// Find returns null for a missing path, and the chained GetComponent or gameObject access
		/// then throws, so the constructor fails on the first absent node. A node that is present
		/// but lacks the requested component yields a null field without failing here.
		/// </summary>
		public MultipleRoomComponent(UnityEngine.Transform transform) : base(transform)
		{
			prizeInfoBtn = mTransform.Find("Container/PrizeGroup/PrizeInfoBtn").GetComponent<S3Button>();
			chatBtn = mTransform.Find("Container/ChatBtn").GetComponent<S3Button>();
			callBtn = mTransform.Find("Container/CallBtn").GetComponent<S3Button>();
			challengeBtn = mTransform.Find("Container/ChallengeBtn").GetComponent<S3Button>();
			jionRoomBtn = mTransform.Find("Container/JionRoomBtn").GetComponent<S3Button>();
			infoBtn = mTransform.Find("Container/InfoBtn").GetComponent<S3Button>();
			quitBtn = mTransform.Find("Container/QuitBtn").GetComponent<S3Button>();
			// The team slot paths go through Container/Team/TeamItem, which reaches only the first
			// child with that name, so only that one slot is bound here.
			titleIcon = mTransform.Find("Container/Team/TeamItem/PlayerGroup/HeadBg/TitleIcon").GetComponent<UnityEngine.UI.Image>();
			kuang = mTransform.Find("Container/Team/TeamItem/PlayerGroup/HeadBg/Kuang").GetComponent<UnityEngine.UI.Image>();
			headIcon = mTransform.Find("Container/Team/TeamItem/PlayerGroup/HeadBg/HeadIcon").GetComponent<UnityEngine.UI.Image>();
			hotIcon = mTransform.Find("Container/Team/TeamItem/PlayerGroup/Hot/HotIcon").GetComponent<UnityEngine.UI.Image>();
			teamPrize = mTransform.Find("Container/PrizeGroup/TeamPrize").GetComponent<UnityEngine.UI.Image>();
			// prize sits under DropPrize, so deactivating the dropPrize object also hides this
			// image.
			prize = mTransform.Find("Container/PrizeGroup/DropPrize/Prize").GetComponent<UnityEngine.UI.Image>();
			line = mTransform.Find("Container/Line").GetComponent<UnityEngine.UI.Image>();
			passIma = mTransform.Find("Container/PrizeGroup/PassIma").GetComponent<UnityEngine.UI.Image>();
			HeadBgHeadIconI1 = mTransform.Find("Container/Team/TeamItem/PlayerGroup/HeadBg/HeadIcon").GetComponent<UnityEngine.UI.Image>();
			HotHotIconI1 = mTransform.Find("Container/Team/TeamItem/PlayerGroup/Hot/HotIcon").GetComponent<UnityEngine.UI.Image>();
			HeadBgTitleIconI1 = mTransform.Find("Container/Team/TeamItem/PlayerGroup/HeadBg/TitleIcon").GetComponent<UnityEngine.UI.Image>();
			HeadBgKuangI1 = mTransform.Find("Container/Team/TeamItem/PlayerGroup/HeadBg/Kuang").GetComponent<UnityEngine.UI.Image>();
			challengeBtnTxt = mTransform.Find("Container/ChallengeBtn/ChallengeBtnTxt").GetComponent<UnityEngine.UI.Text>();
			callBtnTxt = mTransform.Find("Container/CallBtn/CallBtnTxt").GetComponent<UnityEngine.UI.Text>();
			jionRoomBtnTxt = mTransform.Find("Container/JionRoomBtn/JionRoomBtnTxt").GetComponent<UnityEngine.UI.Text>();
			title_Txt = mTransform.Find("Container/Team/TeamItem/PlayerGroup/HeadBg/TitleIcon/Title_Txt").GetComponent<UnityEngine.UI.Text>();
			tips = mTransform.Find("Container/Tips").GetComponent<UnityEngine.UI.Text>();
			hotNum = mTransform.Find("Container/Team/TeamItem/PlayerGroup/Hot/HotNum").GetComponent<UnityEngine.UI.Text>();
			passTxt = mTransform.Find("Container/PrizeGroup/PassIma/PassTxt").GetComponent<UnityEngine.UI.Text>();
			teamPrizeTxt = mTransform.Find("Container/PrizeGroup/TeamPrizeTxt").GetComponent<UnityEngine.UI.Text>();
			dropPrizeTxt = mTransform.Find("Container/PrizeGroup/DropPrizeTxt").GetComponent<UnityEngine.UI.Text>();
			layerTxt = mTransform.Find("Container/PrizeGroup/LayerBg/LayerTxt").GetComponent<UnityEngine.UI.Text>();
			title = mTransform.Find("Container/Title").GetComponent<UnityEngine.UI.Text>();
			TitleIconTitle_TxtT = mTransform.Find("Container/Team/TeamItem/PlayerGroup/HeadBg/TitleIcon/Title_Txt").GetComponent<UnityEngine.UI.Text>();
			TitleIconTitle_TxtT1 = mTransform.Find("Container/Team/TeamItem/PlayerGroup/HeadBg/TitleIcon/Title_Txt").GetComponent<UnityEngine.UI.Text>();
			HotHotNumT1 = mTransform.Find("Container/Team/TeamItem/PlayerGroup/Hot/HotNum").GetComponent<UnityEngine.UI.Text>();
			// Container/Team is the ancestor of every HeadBg and Hot widget above, so deactivating
			// team hides all of them at once.
			team = mTransform.Find("Container/Team").gameObject;
			dropPrize = mTransform.Find("Container/PrizeGroup/DropPrize").gameObject;
			tower = mTransform.Find("Container/Tower").gameObject;
		}
	}
}
