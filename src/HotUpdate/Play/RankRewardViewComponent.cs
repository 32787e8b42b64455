/*
 * Holds two pieces of the ranking UI. RankRewardViewComponent looks up each child of a reward view
 * by fixed hierarchy path once in its constructor and keeps the widgets as public fields.
 * RankCommonItem is a looping scroll cell for one ranking entry: SetData fills name, rank, head,
 * frame, VIP, title and a type-specific block from a RankingBaseInfo, or shows an empty
 * placeholder for null. Clicking a filled entry subscribes to the role-info event and requests the
 * other player's brief info, and the event handler then opens the player pop.
 */
using UnityEngine;
using HotUpdate.UIExtern;
using UnityEngine.UI;
using AOT;
using HotUpdate.Event;
namespace HotUpdate.Play
{
    public class RankRewardViewComponent:ComponentBase
    {
        /// <summary>
        /// HideInInspector keeps these public fields out of the Unity inspector; they are assigned
        /// in the constructor below.
        /// </summary>
        [HideInInspector]
        public S3Button prizeItem;
        [HideInInspector]
        public S3Button get_btn;
        [HideInInspector]
        public Image get;
        [HideInInspector]
        public Image top_bg_img;
        [HideInInspector]
        public Image curPlanBgImg;
        [HideInInspector]
        public Image hd;
        [HideInInspector]
        public Image prizeIcon;
        [HideInInspector]
        public Image curPlanIcon;
        [HideInInspector]
        public Image mask;
        [HideInInspector]
        public Text qua2Txt;
        [HideInInspector]
        public Text qua1Txt;
        [HideInInspector]
        public Text numTxt;
        [HideInInspector]
        public Text rewardTipTxt;
        [HideInInspector]
        public Text getBtnTxt;
        [HideInInspector]
        public Text lastPlanTitleTxt;
        [HideInInspector]
        public Text curPlanTitleTxt;
        [HideInInspector]
        public Text lastPlanTxt;
        [HideInInspector]
        public GameObject botGroup;
        [HideInInspector]
        public GameObject modelParent;
        [HideInInspector]
        public GameObject content;
        [HideInInspector]
        public GameObject viewport;
        [HideInInspector]
        public GameObject levelGroup;
        [HideInInspector]
        public GameObject mainArea;
        /// <summary>
        /// Each path must exist under the given transform; Find returns null for a missing path,
        /// and the GetComponent or gameObject access after it then throws NullReferenceException.
        /// </summary>
        public RankRewardViewComponent(Transform transform) : base(transform)
        {
			prizeItem = mTransform.Find("MainArea/botGroup/prizeItem").GetComponent<S3Button>();
			get_btn = mTransform.Find("MainArea/botGroup/get_btn").GetComponent<S3Button>();
			get = mTransform.Find("MainArea/botGroup/prizeItem/get").GetComponent<Image>();
			top_bg_img = mTransform.Find("MainArea/top_bg_img").GetComponent<Image>();
			curPlanBgImg = mTransform.Find("MainArea/curPlanBgImg").GetComponent<Image>();
			hd = mTransform.Find("MainArea/botGroup/prizeItem/hd").GetComponent<Image>();
			prizeIcon = mTransform.Find("MainArea/botGroup/prizeItem/prizeIcon").GetComponent<Image>();
			curPlanIcon = mTransform.Find("MainArea/botGroup/curPlanIcon").GetComponent<Image>();
			mask = mTransform.Find("MainArea/botGroup/prizeItem/mask").GetComponent<Image>();
			qua2Txt = mTransform.Find("MainArea/botGroup/prizeItem/qua2Txt").GetComponent<Text>();
			qua1Txt = mTransform.Find("MainArea/botGroup/prizeItem/qua1Txt").GetComponent<Text>();
			numTxt = mTransform.Find("MainArea/botGroup/prizeItem/numTxt").GetComponent<Text>();
			rewardTipTxt = mTransform.Find("MainArea/botGroup/rewardTipTxt").GetComponent<Text>();
			getBtnTxt = mTransform.Find("MainArea/botGroup/get_btn/getBtnTxt").GetComponent<Text>();
			lastPlanTitleTxt = mTransform.Find("MainArea/botGroup/lastPlanTitleTxt").GetComponent<Text>();
			curPlanTitleTxt = mTransform.Find("MainArea/curPlanTitleTxt").GetComponent<Text>();
			lastPlanTxt = mTransform.Find("MainArea/botGroup/lastPlanTxt").GetComponent<Text>();
			botGroup = mTransform.Find("MainArea/botGroup").gameObject;
			modelParent = mTransform.Find("MainArea/modelParent").gameObject;
			// content, viewport and levelGroup are nested levels of the same scroll area, each
			// looked up separately by its full path.
			content = mTransform.Find("MainArea/levelGroup/Viewport/Content").gameObject;
			viewport = mTransform.Find("MainArea/levelGroup/Viewport").gameObject;
			levelGroup = mTransform.Find("MainArea/levelGroup").gameObject;
			mainArea = mTransform.Find("MainArea").gameObject;
        }
    }
    public class RankCommonItem : LoopScrollCellItemDelegate
    {
        private RankCommonItemComponent component;
        /// <summary>
        /// Fetched from WindowManager at Initialize; every texture load and the head frame go
        /// through it.
        /// </summary>
        private RankingWindow win;
        /// <summary>
        /// Stays null for a placeholder cell; OnClickItem uses that to ignore clicks.
        /// </summary>
        private RankingBaseInfo info;
        public override void Initialize(LoopScrollCellItem item, Transform trans)
        {
            base.Initialize(item, trans);
            component = new RankCommonItemComponent(trans);
            win = WindowManager.Ins.Get<RankingWindow>();
            // The cell root must carry an S3Button; its click runs OnClickItem.
            trans.GetComponent<S3Button>().OnClickEvent = OnClickItem;
        }
        public override void SetData(object data)
        {
            // null data renders the empty placeholder in the else branch.
            if(data != null)
            {
                // data should be a RankingBaseInfo; any other type gives null here.
                info = data as RankingBaseInfo;
                // Ranks 1 to 3 hide the whole cell and stop, so this cell only renders rank 4 and
                // below.
                if (info.Rank <= 3)
                {
                    GameObjectUtil.SetActive(component.mTransform, false);
                    return;
                }
                GameObjectUtil.SetActive(component.mTransform, true);
                GameObjectUtil.SetActive(component.headBg, true);
                GameObjectUtil.SetActive(component.colorBg, info.Rank <= 3);
                if (info.Rank <= 3)
                {
                    win.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingColorBg(info.Rank), component.colorBg);
                }
                win.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(info.Rank), component.rankIcon);
                // The awaken title name is prefixed directly to the player name, with no
                // separator.
                string heroTitle = UIConfigure.GetAwakenTitleName(info.TitleId);
                component.name_Txt.text = heroTitle + info.Name;
                // The rank number is wrapped in a rich-text color tag chosen for that rank, and
                // its outline color is set to match.
                component.rankNum.text = string.Format("<color={0}>{1}</color>", UIConfigure.GetRankingColor(info.Rank), info.Rank);
                component.rankNum.transform.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(UIConfigure.GetRankingOutLineColor(info.Rank)));
                GameObjectUtil.SetActive(component.headPhoto, true);
                win.LoadTex2d(UIConfigure.GetHeadIcon(info.HeadId), component.headPhoto);
                UIConfigure.SetHeadFrameIcon(info.FrameId, win, component.kuang);
                // The VIP icon shows for any level 0 or above; the icon texture and level text are
                // set either way.
                GameObjectUtil.SetActive(component.vIP_Icon, info.VipLv >= 0);
                win.LoadTex2d(ManagedSingleton<VipData>.Ins.GetVipIcon(info.VipLv, true), component.vIP_Icon);
                component.VIP_IconStar_TmT.text = info.VipLv.ToString();
                // A WearTitle of 0 hides the title icon; otherwise the TitleDB record supplies the
                // icon, localized name and outline color.
                if (info.WearTitle != 0)
                {
                    GameObjectUtil.SetActive(component.titleIcon, true);
                    var title = DB.Get<TitleDB>(info.WearTitle);
                    win.LoadTex2d(UIAssetDefine.AtLoadTitle + title.icon, component.titleIcon);
                    component.title_Txt.text = Lang.Ins.DBGet(title.colorname);
                    component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(title.OutLineColor));
                }
                else
                {
                    GameObjectUtil.SetActive(component.titleIcon, false);
                }
                // All three type blocks are hidden first, so only the one matching info.Type is
                // shown, and other types show none.
                GameObjectUtil.SetActive(component.dungeonItem, false);
                GameObjectUtil.SetActive(component.roleItem, false);
                GameObjectUtil.SetActive(component.petItem, false);
                switch (info.Type)
                {
                    case RankingType.Dungeon:
                        GameObjectUtil.SetActive(component.dungeonItem, true);
                        // The downcast relies on info being the subclass matching its Type; Layer
                        // 12 with Wave 3 shows "12-3".
                        RankingDungeonInfo dungeonInfo = info as RankingDungeonInfo;
                        component.dungeon_Txt.text = string.Format("{0}-{1}", dungeonInfo.Layer, dungeonInfo.Wave);
                        break;
                    case RankingType.Actor:
                        GameObjectUtil.SetActive(component.roleItem, true);
                        RankingActorInfo actorInfo = info as RankingActorInfo;
                        // Level, head, quality label and star count come from the actor entry and
                        // its ActorDB record.
                        ActorDB actorDB = DB.Get<ActorDB>(actorInfo.ActorId);
                        component.roleItemLv_Txt.text = actorInfo.ActorLevel.ToString();
                        win.LoadTex2d(UIAssetDefine.AtLoadHead + actorDB.head, component.role_Ima);
                        component.qua_Txt.text = UIConfigure.GetSpriteByQua(actorDB.quality);
                        win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(actorDB.quality), component.roleItem);
                        component.star_Tm.text = actorInfo.ActorStar.ToString();
                        break;
                    case RankingType.Pet:
                        GameObjectUtil.SetActive(component.petItem, true);
                        RankingPetInfo petInfo = info as RankingPetInfo;
                        component.pet_Lv_Txt.text = petInfo.PetLevel.ToString();
                        PetDB PetDBBaes = DB.Get<PetDB>(petInfo.PetId);
                        win.LoadTex2d(UIAssetDefine.AtLoadPet + PetDBBaes.icon, component.petIcon_Ima);
                        win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(PetDBBaes.quality), component.petItem);
                        break;
                }
            }
            else
            {
                // Clearing info makes later clicks on this placeholder do nothing.
                info = null;
                GameObjectUtil.SetActive(component.headPhoto, false);
                GameObjectUtil.SetActive(component.dungeonItem, false);
                GameObjectUtil.SetActive(component.roleItem, false);
                GameObjectUtil.SetActive(component.petItem, false);
                GameObjectUtil.SetActive(component.vIP_Icon, false);
                component.name_Txt.text = "虚位以待";
            }

        }
        /// <summary>
        /// Handler for the RoleBaseInfo event: it uses the event payload when that is a
        /// RankingBaseInfo and otherwise falls back to this cell's info.
        /// </summary>
        private void OpenPopRoleInfoWindow(object data)
        {
            RankingBaseInfo tempInfo = data as RankingBaseInfo;
            if (tempInfo != null)
            {
                TipsUtils.OpenPalyerPop(tempInfo);
            }
            else
            {
                TipsUtils.OpenPalyerPop(info);
            }
        }
        private void OnClickItem()
        {
            if (info == null)
            {
                return;
            }
            // Subscribes before sending the request, so OpenPopRoleInfoWindow is in place for the
            // RoleBaseInfo event.
            Singleton<EventModule>.Ins.WatchEvent(EventId.RoleBaseInfo, OpenPopRoleInfoWindow, 1);
            // Requests brief info by the entry's HeroId; the pop is opened from the event handler,
            // not here.
            BaseRequester<MiscRequester>.Ins.GetOtherBriefInfo(info.HeroId);
        }
    }
}
