/*
 * Wraps several UI prefab hierarchies in component classes that look up their child widgets once,
 * by fixed paths, when constructed. It also defines a popup window that lists players to invite
 * under three tabs: friends, guild members and recommended players. On init the window builds its
 * component, gives the scroll list an item factory, binds its buttons and tags each tab toggle
 * with an int id. Selecting a tab stores that id in curTypeId, resizes the list and sends a data
 * request. Every reply event lands in OnGetRefresh, which reloads only the cache for the current
 * curTypeId and pushes it to the list through RefashView.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;
using Vector3 = UnityEngine.Vector3;
using Vector2 = UnityEngine.Vector2;
using Button = UnityEngine.UI.Button;

namespace HotUpdate.Play
{
    /// <summary>
    /// Holds a reward row's widgets, each resolved in the constructor by a path relative to the
    /// row's transform.
    /// </summary>
    public class HighArenaRewardItemComponent : ComponentBase
    {
        #region
        //--------------------------------UI------------------------------------
        [HideInInspector]
        public S3Button btn;
        [HideInInspector]
        public Image bg;
        [HideInInspector]
        public Image icon;
        [HideInInspector]
        public Image cellGroup;
        [HideInInspector]
        public Text ranktxt;
        [HideInInspector]
        public Text txt;
        [HideInInspector]
        public Text tips;
        [HideInInspector]
        public GameObject rankicon;
        [HideInInspector]
        public GameObject viewport;
        [HideInInspector]
        public GameObject content;


        /// <summary>
        /// Each path is relative to mTransform; if the prefab renames or moves a child, Find
        /// returns null and the GetComponent call on it throws, so these strings must track the
        /// prefab hierarchy.
        /// </summary>
        public HighArenaRewardItemComponent(Transform transform) : base(transform)
        {
            btn = mTransform.Find("btn").GetComponent<S3Button>();
            bg = mTransform.Find("bg").GetComponent<Image>();
            icon = mTransform.Find("rankicon/icon").GetComponent<Image>();
            cellGroup = mTransform.Find("CellGroup").GetComponent<Image>();
            ranktxt = mTransform.Find("rankicon/ranktxt").GetComponent<Text>();
            txt = mTransform.Find("btn/txt").GetComponent<Text>();
            tips = mTransform.Find("tips").GetComponent<Text>();
            rankicon = mTransform.Find("rankicon").gameObject;
            viewport = mTransform.Find("CellGroup/Viewport").gameObject;
            // Here content is the scroll content under CellGroup's viewport, not a top-level
            // child.
            content = mTransform.Find("CellGroup/Viewport/Content").gameObject;
        }
        #endregion
    }
    /// <summary>
    /// Holds a candidate row's widgets; the same path-matching rule as the reward row applies.
    /// </summary>
    public class HightArenaFIghtItemComponent : ComponentBase
    {
        #region
        //--------------------------------UI------------------------------------
        [HideInInspector]
        public S3Button headBg;
        [HideInInspector]
        public S3Button go;
        [HideInInspector]
        public Image di;
        [HideInInspector]
        public Image headPhoto;
        [HideInInspector]
        public Image kuang;
        [HideInInspector]
        public Image titleIcon;
        [HideInInspector]
        public Image hot;
        [HideInInspector]
        public Image hotIcon;
        [HideInInspector]
        public Image icon;
        [HideInInspector]
        public Text title_Txt;
        [HideInInspector]
        public Text name_Txt;
        [HideInInspector]
        public Text hotTxt;
        [HideInInspector]
        public Text goTxt;
        [HideInInspector]
        public Text ranktxt;
        [HideInInspector]
        public GameObject rankicon;


        public HightArenaFIghtItemComponent(Transform transform) : base(transform)
        {
            headBg = mTransform.Find("HeadBg").GetComponent<S3Button>();
            go = mTransform.Find("Go").GetComponent<S3Button>();
            di = mTransform.Find("Di").GetComponent<Image>();
            // The head photo and its frame are nested under HeadBg, so moving HeadBg in the prefab
            // moves both paths.
            headPhoto = mTransform.Find("HeadBg/HeadPhoto").GetComponent<Image>();
            kuang = mTransform.Find("HeadBg/HeadPhoto/Kuang").GetComponent<Image>();
            titleIcon = mTransform.Find("HeadBg/TitleIcon").GetComponent<Image>();
            hot = mTransform.Find("Hot").GetComponent<Image>();
            hotIcon = mTransform.Find("Hot/HotIcon").GetComponent<Image>();
            icon = mTransform.Find("rankicon/icon").GetComponent<Image>();
            title_Txt = mTransform.Find("HeadBg/TitleIcon/Title_Txt").GetComponent<Text>();
            name_Txt = mTransform.Find("Name_Txt").GetComponent<Text>();
            hotTxt = mTransform.Find("Hot/HotTxt").GetComponent<Text>();
            goTxt = mTransform.Find("Go/GoTxt").GetComponent<Text>();
            ranktxt = mTransform.Find("rankicon/ranktxt").GetComponent<Text>();
            rankicon = mTransform.Find("rankicon").gameObject;
        }
        #endregion
    }
    /// <summary>
    /// Holds a ranking row's widgets, including rank number, VIP star text and hot/fire indicators,
    /// all resolved by relative paths.
    /// </summary>
    public class HightArenaRankCommonItemComponent : ComponentBase
    {
        #region
        //--------------------------------UI------------------------------------
        [HideInInspector]
        public Image colorBg;
        [HideInInspector]
        public Image di;
        [HideInInspector]
        public Image diwen;
        [HideInInspector]
        public Image rankIcon;
        [HideInInspector]
        public Image headBg;
        [HideInInspector]
        public Image headPhoto;
        [HideInInspector]
        public Image kuang;
        [HideInInspector]
        public Image titleIcon;
        [HideInInspector]
        public Image icon;
        [HideInInspector]
        public Image fire;
        [HideInInspector]
        public Image vIP_Icon;
        [HideInInspector]
        public Image hot;
        [HideInInspector]
        public Text hottxt;
        [HideInInspector]
        public Text title_Txt;
        [HideInInspector]
        public Text name_Txt;
        [HideInInspector]
        public Text rankNum;
        [HideInInspector]
        public Text star_Tm;
        [HideInInspector]
        public Text ranktxt;
        [HideInInspector]
        public GameObject rankicon;


        public HightArenaRankCommonItemComponent(Transform transform) : base(transform)
        {
            colorBg = mTransform.Find("ColorBg").GetComponent<Image>();
            di = mTransform.Find("Di").GetComponent<Image>();
            diwen = mTransform.Find("Diwen").GetComponent<Image>();
            rankIcon = mTransform.Find("RankIcon").GetComponent<Image>();
            headBg = mTransform.Find("HeadBg").GetComponent<Image>();
            headPhoto = mTransform.Find("HeadBg/HeadPhoto").GetComponent<Image>();
            kuang = mTransform.Find("HeadBg/HeadPhoto/Kuang").GetComponent<Image>();
            titleIcon = mTransform.Find("HeadBg/TitleIcon").GetComponent<Image>();
            icon = mTransform.Find("rankicon/icon").GetComponent<Image>();
            // fire lives under the lowercase "hot" node; Find is case-sensitive, so "hot" and
            // "Hot" are different paths.
            fire = mTransform.Find("hot/fire").GetComponent<Image>();
            vIP_Icon = mTransform.Find("VIP_Icon").GetComponent<Image>();
            hot = mTransform.Find("hot").GetComponent<Image>();
            hottxt = mTransform.Find("hot/hottxt").GetComponent<Text>();
            title_Txt = mTransform.Find("HeadBg/TitleIcon/Title_Txt").GetComponent<Text>();
            name_Txt = mTransform.Find("Name_Txt").GetComponent<Text>();
            rankNum = mTransform.Find("RankIcon/RankNum").GetComponent<Text>();
            star_Tm = mTransform.Find("VIP_Icon/Star_Tm").GetComponent<Text>();
            ranktxt = mTransform.Find("rankicon/ranktxt").GetComponent<Text>();
            rankicon = mTransform.Find("rankicon").gameObject;
        }
        #endregion
    }
    /// <summary>
    /// Holds the record popup's widgets; almost all of them live under PopArea, and mask_btn sits
    /// beside it at the root.
    /// </summary>
    public class HightArenaRecordComponent : ComponentBase
    {
        #region
        //--------------------------------UI------------------------------------
        [HideInInspector]
        public S3Button mask_btn;
        [HideInInspector]
        public S3Button close;
        [HideInInspector]
        public Image progress;
        [HideInInspector]
        public Image level;
        [HideInInspector]
        public Image levelbg;
        [HideInInspector]
        public Image icon;
        [HideInInspector]
        public Image value;
        [HideInInspector]
        public Image line;
        [HideInInspector]
        public Image bg;
        [HideInInspector]
        public Image popArea;
        [HideInInspector]
        public Text title_txt;
        [HideInInspector]
        public Text count;
        [HideInInspector]
        public Text vic;
        [HideInInspector]
        public Text counttxt;
        [HideInInspector]
        public Text victxt;
        [HideInInspector]
        public Text ponit;
        [HideInInspector]
        public Text tip;
        [HideInInspector]
        public GameObject stars;
        [HideInInspector]
        public GameObject rate;
        [HideInInspector]
        public GameObject record;
        [HideInInspector]
        public GameObject viewport;
        [HideInInspector]
        public GameObject content;
        [HideInInspector]
        public GameObject ViewportContent;


        /// <summary>
        /// Missing any of these children makes construction throw, so the record prefab must
        /// contain every path listed.
        /// </summary>
        public HightArenaRecordComponent(Transform transform) : base(transform)
        {
            mask_btn = mTransform.Find("mask_btn").GetComponent<S3Button>();
            close = mTransform.Find("PopArea/close").GetComponent<S3Button>();
            progress = mTransform.Find("PopArea/content/progress").GetComponent<Image>();
            level = mTransform.Find("PopArea/content/icon/levelbg/level").GetComponent<Image>();
            levelbg = mTransform.Find("PopArea/content/icon/levelbg").GetComponent<Image>();
            icon = mTransform.Find("PopArea/content/icon").GetComponent<Image>();
            value = mTransform.Find("PopArea/content/progress/value").GetComponent<Image>();
            line = mTransform.Find("PopArea/title_txt/line").GetComponent<Image>();
            bg = mTransform.Find("PopArea/bg").GetComponent<Image>();
            popArea = mTransform.Find("PopArea").GetComponent<Image>();
            title_txt = mTransform.Find("PopArea/title_txt").GetComponent<Text>();
            count = mTransform.Find("PopArea/content/Rate/count").GetComponent<Text>();
            vic = mTransform.Find("PopArea/content/Rate/vic").GetComponent<Text>();
            counttxt = mTransform.Find("PopArea/content/Rate/counttxt").GetComponent<Text>();
            victxt = mTransform.Find("PopArea/content/Rate/victxt").GetComponent<Text>();
            ponit = mTransform.Find("PopArea/content/ponit").GetComponent<Text>();
            tip = mTransform.Find("PopArea/tip").GetComponent<Text>();
            stars = mTransform.Find("PopArea/content/Stars").gameObject;
            rate = mTransform.Find("PopArea/content/Rate").gameObject;
            record = mTransform.Find("PopArea/Record").gameObject;
            viewport = mTransform.Find("PopArea/Record/Viewport").gameObject;
            // content is the stats block at PopArea/content, while ViewportContent below is the
            // record scroll's content; the two share a name fragment but are different nodes.
            content = mTransform.Find("PopArea/content").gameObject;
            ViewportContent = mTransform.Find("PopArea/Record/Viewport/Content").gameObject;
        }
        #endregion
    }
    /// <summary>
    /// Holds the time popup's widgets; unlike the record popup, popArea is kept as a GameObject
    /// rather than an Image.
    /// </summary>
    public class HightArenaTimeComponent : ComponentBase
    {
        #region
        //--------------------------------UI------------------------------------
        [HideInInspector]
        public S3Button mask_btn;
        [HideInInspector]
        public UnityEngine.UI.Image icon;
        [HideInInspector]
        public UnityEngine.UI.Text title_txt;
        [HideInInspector]
        public UnityEngine.UI.Text time;
        [HideInInspector]
        public UnityEngine.UI.Text kill;
        [HideInInspector]
        public UnityEngine.UI.Text count;
        [HideInInspector]
        public UnityEngine.GameObject popArea;


        public HightArenaTimeComponent(Transform transform) : base(transform)
        {
            mask_btn = mTransform.Find("mask_btn").GetComponent<S3Button>();
            icon = mTransform.Find("PopArea/icon").GetComponent<UnityEngine.UI.Image>();
            title_txt = mTransform.Find("PopArea/title_txt").GetComponent<UnityEngine.UI.Text>();
            time = mTransform.Find("PopArea/time").GetComponent<UnityEngine.UI.Text>();
            kill = mTransform.Find("PopArea/kill").GetComponent<UnityEngine.UI.Text>();
            count = mTransform.Find("PopArea/count").GetComponent<UnityEngine.UI.Text>();
            popArea = mTransform.Find("PopArea").gameObject;
        }

        
        #endregion
    }
    
    /// <summary>
    /// Popup for picking a player to invite, with friend, guild and recommended tabs that share one
    /// scroll list.
    /// </summary>
    public class HighArenaChooseTeamr : DoWindow
    {
        /// <summary>
        /// Null until OnInited constructs it; every method that reads a widget relies on that
        /// having run.
        /// </summary>
        private HighArenaFightComponent component;
        private SliderToggleGroupEX labelToggleGroup;
        public int CurTypeId { get => curTypeId; }
        /// <summary>
        /// -1 after DoClose, 0 after InitView (no switch below handles 0), and 1–3 while a tab is
        /// selected; the property exposes the same value read-only.
        /// </summary>
        public int curTypeId = -1;
        /// <summary>
        /// 页签的值：好友、门派成员、推荐
        /// </summary>
        public const int FriendType = 1;
        public const int GuildType = 2;
        public const int ConTentType = 3;
        private int costnum;
        /// <summary>
        /// The recommended list starts empty in OnInited; FriendList and GuildmemList stay null
        /// until OnGetRefresh fills them for their own tab, just before RefashView reads them.
        /// </summary>
        List<HighRecommend> memList;
        List<GuildMemberInfo> GuildmemList;
        List<FriendInfo> FriendList;
        /// <summary>
        /// Def (650×639) is used only by the recommended tab; Hight (650×731) is 92 units taller
        /// and is used by the friend and guild tabs and by InitView.
        /// </summary>
        private Vector2 Def = new Vector2(650, 639);
        private Vector2 Hight = new Vector2(650, 731);
        /// <summary>
        /// Scroll list whose cells get their logic from the delegate set in OnInited.
        /// </summary>
        private LoopScrollCellList rankGroup;
        private BaseView currentChildView;

        public HighArenaChooseTeamr()
        {
            LoadViewPrefab("HighArena/HighArenaFight.prefab");
        }

        /// <summary>
        /// Registers the popup's rect as the PopArea region.
        /// </summary>
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.popArea.GetComponent<RectTransform>());
        }
        /// <summary>
        /// Turns the first toggle on, which is the friend tab (data 1), as the default whenever
        /// this view is switched to.
        /// </summary>
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            labelToggleGroup.childs[0].isOn = true;
        }
        /// <summary>
        /// Order matters: component must exist before rankGroup is read from it and before
        /// InitToggle reads the toggle group.
        /// </summary>
        protected override void OnInited()
        {
            base.OnInited();

            component = new HighArenaFightComponent(Transform);
            memList = new List<HighRecommend>();
            rankGroup = component.rankingView.GetComponent<LoopScrollCellList>();
            // Each cell's logic is a new HighArenaChooseItem that receives this window.
            rankGroup.SetItemLogicDelegate(() =>
            {
                return new HighArenaChooseItem(this);
            });

            // The background mask and the close button share one handler.
            component.mask_btn.OnClickEvent = OnClickClose;
            component.close.OnClickEvent = OnClickClose;
            component.refreshBtn.OnClickEvent = OnClickBtn;
            component.toBtn.OnClickEvent = OnClickTo;

            InitToggle();
        }

        /// <summary>
        /// Runs InitView on every show, so curTypeId returns to 0 until a tab is chosen again.
        /// </summary>
        protected override void OnShow()
        {
            base.OnShow();
            InitView();
        }


        /// <summary>
        /// Turning all toggles off and setting curTypeId to -1 leaves no tab selected, so the
        /// same-tab check in OnChildSwitch cannot swallow the next selection.
        /// </summary>
        protected override void DoClose()
        {
            if (currentChildView != null)
            {
                UIController.Ins.CloseView(currentChildView);
            }

            ToggleGroupExtend.SetAllToggleExOff(labelToggleGroup);
            currentChildView = null;
            curTypeId = -1;
            base.DoClose();
        }

        /// <summary>
        /// Passes an empty list rather than null, so the scroll list is emptied and old rows are
        /// not shown the next time the popup opens.
        /// </summary>
        protected override void OnHide()
        {
            List<ConquerInfo> conl = new List<ConquerInfo>();
            rankGroup.SetDataList(conl);
            base.OnHide();
        }


        /// <summary>
        /// All four events go to OnGetRefresh, which reloads only the current tab. For example, a
        /// Guild_Get_Ok that arrives while curTypeId is 1 reloads and redraws the friend list, not
        /// the guild list.
        /// </summary>
        protected override void OnRegister()
        {
            base.OnRegister();
            Event.EventModule.Ins.WatchEvent(EventId.Conquer_Refresh_Recommend, OnGetRefresh);
            Event.EventModule.Ins.WatchEvent(EventId.Friend_Get, OnGetRefresh);
            Event.EventModule.Ins.WatchEvent(EventId.Guild_Get_Ok, OnGetRefresh);
            Event.EventModule.Ins.WatchEvent(EventId.HighArena_GetRecommeds, OnGetRefresh);
        }

        /// <summary>
        /// Removes exactly the handler pairs added in OnRegister, so no refresh runs while
        /// unregistered.
        /// </summary>
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Event.EventModule.Ins.RemoveEvent(EventId.Conquer_Refresh_Recommend, OnGetRefresh);
            Event.EventModule.Ins.RemoveEvent(EventId.Friend_Get, OnGetRefresh);
            Event.EventModule.Ins.RemoveEvent(EventId.Guild_Get_Ok, OnGetRefresh);
            Event.EventModule.Ins.RemoveEvent(EventId.HighArena_GetRecommeds, OnGetRefresh);
        }
        /// <summary>
        /// Toggle labels are set by index (0 friends, 1 guild, 2 recommended); this order must
        /// match the data ids in InitToggle.
        /// </summary>
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_txt.text = Lang.Ins.Get("推荐列表");
            component.refresh_txt.text = Lang.Ins.Get("换一批");
            component.impeachTxt.text = "";
            labelToggleGroup.childs[2].transform.Find("Txt").GetComponent<UnityEngine.UI.Text>().text = Lang.Ins.Get("推荐");
            labelToggleGroup.childs[0].transform.Find("Txt").GetComponent<UnityEngine.UI.Text>().text = Lang.Ins.Get("好友");
            labelToggleGroup.childs[1].transform.Find("Txt").GetComponent<UnityEngine.UI.Text>().text = Lang.Ins.Get("门派成员");
        }

        /// <summary>
        /// The ids 1, 2 and 3 are stored as boxed ints because OnChildSwitch casts data straight to
        /// int; a different type there would throw.
        /// </summary>
        private void InitToggle()
        {
            labelToggleGroup = component.labelBtn_ToggleGroup.GetComponent<SliderToggleGroupEX>();
            labelToggleGroup.onChildSwitch = OnChildSwitch;
            labelToggleGroup.childs[0].data = 1;
            labelToggleGroup.childs[1].data = 2;
            labelToggleGroup.childs[2].data = 3;
            // Runs before OnShow does the same, so the list already has the taller size and the
            // refresh button is hidden right after init.
            InitView();
        }


        /// <summary>
        /// Sets curTypeId to 0, which none of the switch statements handle, so refresh events
        /// change nothing until a tab is selected.
        /// </summary>
        private void InitView()
        {
            curTypeId = 0;
            GameObjectUtil.SetActive(component.refreshBtn.gameObject, false);
            component.rankingView.GetComponent<RectTransform>().sizeDelta = Hight;
        }
        /// <summary>
        /// Ignores toggles without data, and ignores turning the already-active tab on again. An
        /// off event leaves curTypeId unchanged and re-runs the request for the still-current tab.
        /// For example, with curTypeId 1, an off event for the guild toggle (data 2) keeps
        /// curTypeId 1 and calls FriendRequester again.
        /// </summary>
        private void OnChildSwitch(int index, bool isOn, object d)
        {
            if (d == null)
                return;
            int type = (int)d;
            if (type == curTypeId && isOn)
                return;
            if (isOn)
                curTypeId = type;
            switch (curTypeId)
            {
                // Recommended tab: it uses the shorter Def size, and its reply arrives through one
                // of the events watched in OnRegister.
                case 3:
                    component.title_txt.text = Lang.Ins.Get("邀请玩家"); ;
                    GameObjectUtil.SetActive(component.refreshBtn.gameObject, false);
                    component.rankingView.GetComponent<RectTransform>().sizeDelta = Def;
                    Arena3V3Requester.Ins.ReqListToFight();
                    break;
                // Friend tab: it uses the taller size, and the Friend_Get reply later fills
                // FriendList.
                case 1:
                    component.title_txt.text = Lang.Ins.Get("邀请玩家");
                    GameObjectUtil.SetActive(component.refreshBtn.gameObject, false);
                    component.rankingView.GetComponent<RectTransform>().sizeDelta = Hight;
                    FriendRequester.Ins.Get();
                    break;
                // Guild tab: it fetches guild info, and Guild_Get_Ok later fills GuildmemList.
                case 2:
                    component.title_txt.text = Lang.Ins.Get("邀请玩家");
                    GameObjectUtil.SetActive(component.refreshBtn.gameObject, false);
                    component.rankingView.GetComponent<RectTransform>().sizeDelta = Hight;
                    GuildRequester.Ins.OnGuildGet();
                    break;
            }

        }

        /// <summary>
        /// Binds the cached list matching curTypeId; for 0 or -1 the list stays as it is, and
        /// SetImpeach also does nothing.
        /// </summary>
        private void RefashView()
        {
            switch (curTypeId)
            {
                case 1:
                    rankGroup.SetDataList(FriendList);
                    break;
                case 2:
                    rankGroup.SetDataList(GuildmemList);
                    break;
                case 3:
                    rankGroup.SetDataList(memList);
                    break;
            }
            SetImpeach();
        }

        /// <summary>
        /// Compares costnum against the player's count of the configured refresh item. When the
        /// count is short, it shows a tip naming that item and stops. Otherwise it asks
        /// ConquerRequester for a new list with argument 2.
        /// </summary>
        private void OnClickBtn()
        {
            if (costnum > BagData.Ins.GetValues(ConquerData.Ins.db.refreshCountValueType))
            {
                TipsUtils.OpenTips(string.Format(Lang.Ins.Get("当前{0}不足，无法刷新"), Lang.Ins.DBGet(BagData.Ins.GetItemBaseDB(ConquerData.Ins.db.refreshCountValueType).name)));
                return;
            }
            ConquerRequester.Ins.GetRefreshList(2);
        }
        /// <summary>
        /// Shows the empty-list hint only when the friend or guild list has no entries, and labels
        /// its button with the matching destination. The recommended tab always hides the hint.
        /// </summary>
        private void SetImpeach()
        {
            switch (curTypeId)
            {
                case 3:
                    GameObjectUtil.SetActive(component.impeachTips, false);
                    break;
                case 1:
                    // FriendList is non-null here because OnGetRefresh assigns it for tab 1 just
                    // before calling RefashView.
                    GameObjectUtil.SetActive(component.impeachTips, FriendList.Count == 0);
                    component.btn_Txt.text = Lang.Ins.Get("前往添加好友");
                    break;
                case 2:
                    GameObjectUtil.SetActive(component.impeachTips, GuildmemList.Count == 0);
                    component.btn_Txt.text = Lang.Ins.Get("前往加入门派");
                    break;
            }
        }


        /// <summary>
        /// Follows the hint button: tab 1 opens the friend system, tab 2 opens guild creation, and
        /// any other tab does nothing.
        /// </summary>
        private void OnClickTo()
        {
            switch (curTypeId)
            {
                case 1:
                    //前往好友
                    SystemId.Open(SystemId.FRIEND);
                    break;
                case 2:
                    //门派页面
                    SystemId.Open(SystemId.GUILD_CREATE);
                    break;
            }

        }

        /// <summary>
        /// Stores a new copy of the recommended data, while the friend and guild lists are stored
        /// exactly as the data classes return them. It then redraws the list.
        /// </summary>
        private void OnGetRefresh()
        {
            switch (curTypeId)
            {
                case 3:
                    memList = new List<HighRecommend>(Arena3V3Data.Ins.GetRecommednData());
                    break;
                case 1:
                    FriendList = FriendData.Ins.GetFriends();
                    break;
                case 2:
                    GuildmemList = GuildInfoData.Ins.GuildMemberList;
                    break;

            }
            RefashView();
        }
        /// <summary>
        /// Both the mask and the close button end up here; DoClose then performs the state reset.
        /// </summary>
        private void OnClickClose()
        {
            Close();
        }
    }
}
