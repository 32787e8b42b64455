/*
 * Binds the arena selection popup to its UI. The constructor resolves thirty child nodes under
 * mTransform by path: seven S3Buttons, twelve Images, seven Texts and four GameObjects. It stores
 * them in public fields. The nodes fall into a few subtrees under Container: currency counters, a
 * cost group holding a cost button and a free label, an attribute panel, an auto-wear button, a
 * challenge button, and actor and assist team groups. Fields whose nodes share a name across
 * subtrees are told apart only by their full path.
 */
using UnityEngine;
using System.Net.WebSockets;
using DG.Tweening;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class ArenaSelectPopComponent : ComponentBase
    {
		[UnityEngine.HideInInspector]
		public S3Button challengeBtn;
		
		[UnityEngine.HideInInspector]
		public S3Button cost;
		
		[UnityEngine.HideInInspector]
		public S3Button currency3AddBtn;
		
		[UnityEngine.HideInInspector]
		public S3Button currency2;
		
		[UnityEngine.HideInInspector]
		public S3Button currency1;
		
		[UnityEngine.HideInInspector]
		public S3Button quitBtn;
		
		[UnityEngine.HideInInspector]
		public S3Button autoWearBtn;
		
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image currency2Icon = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image currency1Icon = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image challengeHD = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image cost_icon_img = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image mask = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image container = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image attr1Arrow = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image bg = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image attrIcon = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image AutoWearBtnHDI = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image Add_BtnLockIconI = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image Add_BtnLockIconI1 = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text autoMerge_Txt = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text free_txt = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text currency2Num = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text currency1Num = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text describe = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text cost_num_txt = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text ChallengeBtnAutoMerge_TxtT = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.GameObject attrInfo = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.GameObject cost_group = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.GameObject actorTeam = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.GameObject assistTeam = null;



        /// <summary>
        /// Transform.Find returns null for an absent path, so a renamed or moved node throws a
        /// NullReferenceException at its line. Every path except Mask begins at Container.
        /// </summary>
        public ArenaSelectPopComponent(Transform transform)
            : base(transform)
        {
			challengeBtn = mTransform.Find("Container/ChallengeBtn").GetComponent<S3Button>();
			// cost is the S3Button inside cost_group. Its icon and number text are children,
			// cached below as cost_icon_img and cost_num_txt.
			cost = mTransform.Find("Container/cost_group/cost").GetComponent<S3Button>();
			currency3AddBtn = mTransform.Find("Container/Currency2/Currency3AddBtn").GetComponent<S3Button>();
			currency2 = mTransform.Find("Container/Currency2").GetComponent<S3Button>();
			currency1 = mTransform.Find("Container/Currency1").GetComponent<S3Button>();
			quitBtn = mTransform.Find("Container/QuitBtn").GetComponent<S3Button>();
			autoWearBtn = mTransform.Find("Container/AutoWearBtn").GetComponent<S3Button>();
			currency2Icon = mTransform.Find("Container/Currency2/Currency2Icon").GetComponent<UnityEngine.UI.Image>();
			currency1Icon = mTransform.Find("Container/Currency1/Currency1Icon").GetComponent<UnityEngine.UI.Image>();
			// ChallengeHD is a child image of the challenge button node.
			challengeHD = mTransform.Find("Container/ChallengeBtn/ChallengeHD").GetComponent<UnityEngine.UI.Image>();
			cost_icon_img = mTransform.Find("Container/cost_group/cost/cost_icon_img").GetComponent<UnityEngine.UI.Image>();
			// Unlike the other popups, Mask is read here as an Image, not an S3Button, so the Mask
			// node needs only an Image component.
			mask = mTransform.Find("Mask").GetComponent<UnityEngine.UI.Image>();
			container = mTransform.Find("Container").GetComponent<UnityEngine.UI.Image>();
			// Attr1Arrow sits inside AttrIcon, which itself sits inside AttrInfo, so hiding
			// attrInfo hides attrIcon, attr1Arrow, bg and describe together.
			attr1Arrow = mTransform.Find("Container/AttrInfo/AttrIcon/Attr1Arrow").GetComponent<UnityEngine.UI.Image>();
			bg = mTransform.Find("Container/AttrInfo/Bg").GetComponent<UnityEngine.UI.Image>();
			attrIcon = mTransform.Find("Container/AttrInfo/AttrIcon").GetComponent<UnityEngine.UI.Image>();
			// AutoWearBtnHDI reads the HD node under AutoWearBtn. It is a different node from
			// challengeHD, which sits under ChallengeBtn.
			AutoWearBtnHDI = mTransform.Find("Container/AutoWearBtn/HD").GetComponent<UnityEngine.UI.Image>();
			// Only Actor2 and Actor3 have their Add_Btn/LockIcon cached, in Add_BtnLockIconI and
			// Add_BtnLockIconI1 respectively. No lock icon is looked up for any other actor slot.
			Add_BtnLockIconI = mTransform.Find("Container/ActorTeam/Actor2/Add_Btn/LockIcon").GetComponent<UnityEngine.UI.Image>();
			Add_BtnLockIconI1 = mTransform.Find("Container/ActorTeam/Actor3/Add_Btn/LockIcon").GetComponent<UnityEngine.UI.Image>();
			// AutoMerge_Txt exists under both AutoWearBtn and ChallengeBtn. This field takes the
			// AutoWearBtn one, and ChallengeBtnAutoMerge_TxtT takes the ChallengeBtn one.
			autoMerge_Txt = mTransform.Find("Container/AutoWearBtn/AutoMerge_Txt").GetComponent<UnityEngine.UI.Text>();
			// free_txt is a sibling of the cost button inside cost_group, so both hide together
			// when cost_group is deactivated.
			free_txt = mTransform.Find("Container/cost_group/free_txt").GetComponent<UnityEngine.UI.Text>();
			currency2Num = mTransform.Find("Container/Currency2/Currency2Num").GetComponent<UnityEngine.UI.Text>();
			currency1Num = mTransform.Find("Container/Currency1/Currency1Num").GetComponent<UnityEngine.UI.Text>();
			describe = mTransform.Find("Container/AttrInfo/Describe").GetComponent<UnityEngine.UI.Text>();
			cost_num_txt = mTransform.Find("Container/cost_group/cost/cost_num_txt").GetComponent<UnityEngine.UI.Text>();
			ChallengeBtnAutoMerge_TxtT = mTransform.Find("Container/ChallengeBtn/AutoMerge_Txt").GetComponent<UnityEngine.UI.Text>();
			attrInfo = mTransform.Find("Container/AttrInfo").gameObject;
			cost_group = mTransform.Find("Container/cost_group").gameObject;
			// The two team groups are cached only as GameObjects. Apart from the two lock icons,
			// nothing inside them is resolved here.
			actorTeam = mTransform.Find("Container/ActorTeam").gameObject;
			assistTeam = mTransform.Find("Container/AssistTeam").gameObject;
        }
    }
}
