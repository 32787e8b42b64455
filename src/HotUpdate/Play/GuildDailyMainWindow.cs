/*
 * Renders a full-screen guild window with two tabs: daily sign-in at index 0 and daily donation at
 * any other index. OnShow requests guild data and selects the first tab. The Guild_Get_Ok event
 * then calls LoadPage, which rebuilds whichever tab curSubId names. Each tab refresh reads the
 * guild singletons, sorts the shared GuildMemberList in place, and hands it to the loop list. Each
 * list cell is a GuildDailyMemberItem that reads CurSubId back from the window to decide what it
 * shows. The sign-in and donate buttons send requests, and their success events re-render the
 * matching tab.
 */
using AOT;
using Google.Protobuf;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{
    public class GuildDailyMainWindow : DoWindow
    {
        GuildDailyMainComponent component;
        SliderToggleGroupEX labelToggleGroup;
        LoopScrollCellList memberLoopList;
        /// <summary>
        /// Pool of donation-tier toggles. It grows to the number of DonateCost entries and is
        /// reused on later visits to the donation tab.
        /// </summary>
        List<ToggleEX> toggles = new List<ToggleEX>();
        /// <summary>
        /// Pool of prize slots. OnInited seeds it with the prefab's own prize item, so slot 0 is
        /// the template and later slots are clones of it.
        /// </summary>
        List<GameObject> prizeItems = new List<GameObject>();
        /// <summary>
        /// Index of the active tab: 0 means sign-in and anything else means donation. Member cells
        /// read it through CurSubId, so it must be set before the member list is given new data.
        /// </summary>
        int curSubId;
        /// <summary>
        /// Donation tier last selected in SwitchToggle; OnBtnDonate sends this index, not the item
        /// id, to the server.
        /// </summary>
        int curContributeIdx;
        /// <summary>
        /// Text colour of the selected donation toggle label; unSelectColor is applied when the
        /// toggle turns off.
        /// </summary>
        Color selectColor = new Color(0.18f, 0.17f, 0.19f);
        Color unSelectColor = new Color(0.5f, 0.5f, 0.5f);

        public int CurSubId => curSubId;

        public GuildDailyMainWindow() : base()
        {
            LoadViewPrefab("Guild/GuildSignin/GuildDailyMain.prefab");
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }
        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            component = new GuildDailyMainComponent(Transform);
            labelToggleGroup = component.labelBtn_ToggleGroup.GetComponent<SliderToggleGroupEX>();
            labelToggleGroup.onChildSwitch = OnChildSwitch;
            memberLoopList = component.guilyDailyGroup.GetComponent<LoopScrollCellList>();
            // Each cell gets a back-reference to this window so it can read CurSubId and load
            // textures through it.
            memberLoopList.SetItemLogicDelegate(() => new GuildDailyMemberItem(this));
            // Registering the template as the first pooled slot means a one-prize list needs no
            // clones.
            prizeItems.Add(component.prizeItem.gameObject);
            // The toggle template stays hidden; LoadDonateToggle activates each clone it makes.
            GameObjectUtil.SetActive(component.donateToggle, false);
            InitButtonEvents();
        }

        protected override void OnShow()
        {
            base.OnShow();            
            // The request is sent before the tab is selected. curSubId starts at 0, so if
            // selecting child 0 reports index 0, OnChildSwitch returns early and the first render
            // comes from OnGetGuildOk instead.
            BaseRequester<GuildRequester>.Ins.OnGuildGet();
            labelToggleGroup.childs[0].isOn = true;
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Every event watched here is removed again in OnUnRegister with the same handler;
            // leaving the guild closes the window directly.
            Singleton<EventModule>.Ins.WatchEvent(EventId.Guild_Get_Ok, OnGetGuildOk);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Guild_SignIn_Ok, OnGuildSignInOk);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Guild_Contribute_Ok, OnContributeOk);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Guild_Leave_Ok, Close);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Guild_Get_Ok, OnGetGuildOk);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Guild_SignIn_Ok, OnGuildSignInOk);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Guild_Contribute_Ok, OnContributeOk);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Guild_Leave_Ok, Close);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.nameTxt.text = Singleton<Lang>.Ins.Get("门派等级：");
            component.expTxt.text = Singleton<Lang>.Ins.Get("门派经验");
            component.donateBtnTxt.text = Singleton<Lang>.Ins.Get("捐赠");
            component.donatedBtnTxt.text = Singleton<Lang>.Ins.Get("已捐赠");
            component.donateTxt.text = Singleton<Lang>.Ins.Get("捐赠总数量：");
            component.signInTxt.text = Singleton<Lang>.Ins.Get("今日签到人数：");
            component.addValueTxt.text = Singleton<Lang>.Ins.Get("奖励加成：");
            component.toggleEX1.transform.Find("Txt").GetComponent<Text>().text = Singleton<Lang>.Ins.Get("每日签到");
            component.toggleEX2.transform.Find("Txt").GetComponent<Text>().text = Singleton<Lang>.Ins.Get("每日捐赠");
        }

        void InitButtonEvents()
        {
            component.signInBtn.OnClickEvent = OnBtnSignIn;
            component.quiBtn.OnClickEvent = Close;
            component.moneyIcon.GetComponent<S3Button>().OnClickEvent = OnTipItem;
        }

        /// <summary>
        /// Ignores deselection callbacks and reselection of the active tab, so each real switch
        /// reloads the page exactly once.
        /// </summary>
        void OnChildSwitch(int index, bool isOn, object d)
        {
            if (index == curSubId && isOn)
            {
                return;
            }
            if (isOn)
            {
                curSubId = index;
                LoadPage();
            }
        }

        /// <summary>
        /// Dispatches on curSubId: 0 builds the sign-in page and any other value builds the
        /// donation page.
        /// </summary>
        void LoadPage()
        {
            if (curSubId == 0)
            {
                RefreshSignInPage();
            }
            else
            {
                RefreshDonatePage();
            }
        }

        void RefreshSignInPage()
        {
            RefreshGuildInfo();
            // Resets the prize container to offset zero; the donation page moves it to y = 88
            // while the donation toggles are visible.
            component.prizeContaiber.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            GameObjectUtil.SetActive(component.donateToggleGroup.gameObject, false);
            GameObjectUtil.SetActive(component.donateBtn.gameObject, false);
            GameObjectUtil.SetActive(component.signInBtn.gameObject, true);
            GameObjectUtil.SetActive(component.signInCount, true);
            GameObjectUtil.SetActive(component.donateCount, false);
            component.tipsTxt.text = Singleton<Lang>.Ins.Get("签到获得奖励");
            component.group_Txt.text = Singleton<Lang>.Ins.Get("每日签到");
            // Shows today's sign-ins coloured over the member count, for example 12 sign-ins in a
            // 30-member guild reads as 12/30.
            component.signInCountTxt.text = string.Format("<color=#4C991A>{0}</color>/{1}", ManagedSingleton<GuildSigninData>.Ins.TodaySignCount, ManagedSingleton<GuildInfoData>.Ins.MenberCount);
            // The money icon uses item 103, the same id that OnTipItem opens.
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(103).icon, component.moneyIcon.image, null, false);
            RefreshSignInPrize();
            component.help_Btn.OnClickEvent = () => { TipsUtils.OpenCommonRulePop(23); };
            // Sorts the singleton list in place, so the order persists for any other reader until
            // the donation page re-sorts it.
            ManagedSingleton<GuildInfoData>.Ins.GuildMemberList.Sort((a, b) =>
            {
                if (a.signInCount != b.signInCount)
                {
                    // Sorts by sign-in count, highest first: counts 5 and 3 give 3 - 5 = -2, so
                    // the member with 5 sorts first.
                    return b.signInCount - a.signInCount;
                }
                // Ties are broken by earlier joinTime first, using the difference cast to int.
                return (int)(a.joinTime - b.joinTime);
            });
            memberLoopList.SetDataList<GuildMemberInfo>(ManagedSingleton<GuildInfoData>.Ins.GuildMemberList);
        }

        /// <summary>
        /// Lays out sign-in prizes in pooled slots. All slots are hidden first, so slots left over
        /// from a longer earlier list stay hidden.
        /// </summary>
        void RefreshSignInPrize()
        {
            foreach (var item in prizeItems)
            {
                GameObjectUtil.SetActive(item, false);
            }
            // Uses the level recorded at sign-in once the member has signed in; otherwise it uses
            // the current guild level. For example, signInLv 0 with Level 5 reads row 5, while
            // signInLv 3 reads row 3.
            GuildlevelDB guildLevelDB = DB.Get<GuildlevelDB>(ManagedSingleton<GuildInfoData>.Ins.MGuildMemberInfo.signInLv == 0 ? ManagedSingleton<GuildInfoData>.Ins.Level : ManagedSingleton<GuildInfoData>.Ins.MGuildMemberInfo.signInLv);
            int itemIdx = 0;
            foreach (var info in guildLevelDB.SIGN_IN_PRIZE_CurrencyStruct1)
            {
                // Clones the template only when the pool is one short, so the pool never shrinks
                // and is reused on later refreshes.
                if (prizeItems.Count < itemIdx + 1)
                {                    
                    var scrollItem = UnityEngine.Object.Instantiate(component.prizeItem, component.prizeGroup.transform);
                    prizeItems.Add(scrollItem.gameObject);
                }
                GameObjectUtil.SetActive(prizeItems[itemIdx], true);
                // The mask overlay marks the prizes as already claimed whenever the member has
                // signed in today.
                GameObjectUtil.SetActive(prizeItems[itemIdx].transform.Find("Mask"), ManagedSingleton<GuildInfoData>.Ins.MGuildMemberInfo.signInLv != 0);
                // A foreach loop variable is fresh on each iteration, so each slot's click opens
                // its own prize item.
                prizeItems[itemIdx].GetComponent<S3Button>().OnClickEvent = () => { TipsUtils.OpenCommonItemPop(info.Key); };
                ItemBaseDB baseDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(info.Key);
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(baseDB.quality), prizeItems[itemIdx].gameObject.GetComponent<Image>(), null, false);
                LoadTex2d(UIAssetDefine.AtLoadItem + baseDB.icon, prizeItems[itemIdx].transform.Find("PrizeIcon").GetComponent<Image>(), null, false);
                prizeItems[itemIdx].transform.Find("PrizeNum").GetComponent<Text>().text = info.Value.ToString();
                itemIdx++;
            }
            //签到奖励已领取
            if (ManagedSingleton<GuildInfoData>.Ins.MGuildMemberInfo.signInLv != 0)
            {
                component.signInBtn.SetGray(false);       
                component.signInBtnTxt.text = Singleton<Lang>.Ins.Get("已签到");
            }
            else
            {
                component.signInBtn.SetDefault();
                component.signInBtnTxt.text = Singleton<Lang>.Ins.Get("签到");
            }

        }

        void RefreshDonatePage()
        {
            RefreshGuildInfo();
            // Raises the prize container by 88 units compared with the sign-in page, while the
            // donation toggles are shown.
            component.prizeContaiber.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 88);
            GameObjectUtil.SetActive(component.donateToggleGroup.gameObject, true);
            GameObjectUtil.SetActive(component.donateBtn.gameObject, true);
            GameObjectUtil.SetActive(component.signInBtn.gameObject, false);
            GameObjectUtil.SetActive(component.signInCount, false);
            GameObjectUtil.SetActive(component.donateCount, true);
            component.tipsTxt.text = Singleton<Lang>.Ins.Get("捐赠获得奖励");
            component.group_Txt.text = Singleton<Lang>.Ins.Get("每日捐赠");
            // A contributionIdx of -1 means no donation yet today. Any other value is the tier
            // that was donated, and its prizes are shown masked while the tier toggles are hidden.
            if (ManagedSingleton<GuildInfoData>.Ins.MGuildMemberInfo.contributionIdx != -1)
            {
                LoadDonatePrize(ManagedSingleton<GuildInfoData>.Ins.MGuildMemberInfo.contributionIdx);                
                GameObjectUtil.SetActive(component.donateToggleGroup.gameObject, false);
                GameObjectUtil.SetActive(component.donatedBtnTxt.gameObject, true);
                GameObjectUtil.SetActive(component.donateBtnTxt.gameObject, false);
                component.donateBtn.SetGray(false);
            }
            else
            {
                // Before a donation, the toggles are built and the first is selected. That
                // selection runs SwitchToggle, which loads the prizes and sets up the donate
                // button.
                LoadDonateToggle();
                GameObjectUtil.SetActive(component.donateToggleGroup.gameObject, true);
                GameObjectUtil.SetActive(component.donatedBtnTxt.gameObject, false);
                GameObjectUtil.SetActive(component.donateBtnTxt.gameObject, true);
            }
            component.help_Btn.OnClickEvent = () => { TipsUtils.OpenCommonRulePop(24); };
            ManagedSingleton<GuildInfoData>.Ins.GuildMemberList.Sort((a, b) =>
            {
                // Sorts by contributionCost, highest first, then by earlier joinTime, mirroring
                // the sign-in page's order.
                if (a.contributionCost != b.contributionCost)
                {
                    return (int)(b.contributionCost - a.contributionCost);
                }
                return (int)(a.joinTime - b.joinTime);
            });
            memberLoopList.SetDataList<GuildMemberInfo>(ManagedSingleton<GuildInfoData>.Ins.GuildMemberList);

        }

        /// <summary>
        /// Builds one toggle per DonateCost entry. Each entry is read as [cost item id, cost
        /// amount].
        /// </summary>
        void LoadDonateToggle()
        {
            for (int i = 0; i < ManagedSingleton<GuildSigninData>.Ins.DonateCost.Count; i++)
            {
                // New toggles join the shared toggle group and its childs list, so selecting one
                // deselects the others.
                if (toggles.Count < i + 1)
                {
                    var scrollItem = UnityEngine.Object.Instantiate(component.donateToggle, component.donateToggleGroup.transform);
                    GameObjectUtil.SetActive(scrollItem, true);
                    var toggle = scrollItem.GetComponent<ToggleEX>();
                    toggle.group = component.donateToggleGroup;
                    component.donateToggleGroup.childs.Add(toggle);
                    // Copies the loop counter because a lambda would otherwise capture the single
                    // shared i and see its final value.
                    var toggleIdx = i;
                    toggle.onValueChanged.AddListener((bool isOn) => { SwitchToggle(toggle, toggleIdx, isOn); });
                    toggles.Add(toggle);
                }
                // Clearing every toggle first makes the later selection of child 0 a state change,
                // so SwitchToggle runs for it on every visit.
                toggles[i].isOn = false;
                // The label shows the tier's cost amount.
                toggles[i].transform.Find("Txt").GetComponent<Text>().text = ManagedSingleton<GuildSigninData>.Ins.DonateCost[i][1].ToString();
            }
            component.donateToggleGroup.childs[0].isOn = true;

        }

        void LoadDonatePrize(int type)
        {
            foreach (var item in prizeItems)
            {
                GameObjectUtil.SetActive(item, false);
            }
            // Picks the level row like the sign-in prizes do: the stored contributionLv if it is
            // non-zero, else the current guild level.
            GuildlevelDB guildLevelDB = DB.Get<GuildlevelDB>(ManagedSingleton<GuildInfoData>.Ins.MGuildMemberInfo.contributionLv == 0 ? ManagedSingleton<GuildInfoData>.Ins.Level : ManagedSingleton<GuildInfoData>.Ins.MGuildMemberInfo.contributionLv);
            // The argument is the tier index, either the recorded contributionIdx or the toggle
            // index passed from SwitchToggle.
            Dictionary<int, int> prize = guildLevelDB.GetContributionPrize(type);
            int itemIdx = 0;
            foreach (var info in prize)
            {
                if (prizeItems.Count < itemIdx + 1)
                {
                    var scrollItem = UnityEngine.Object.Instantiate(component.prizeItem, component.prizeGroup.transform);
                    prizeItems.Add(scrollItem.gameObject);
                }
                GameObjectUtil.SetActive(prizeItems[itemIdx], true);
                // The mask marks the prizes as claimed only once a donation is recorded.
                GameObjectUtil.SetActive(prizeItems[itemIdx].transform.Find("Mask"), ManagedSingleton<GuildInfoData>.Ins.MGuildMemberInfo.contributionIdx == -1 ? false : true);
                prizeItems[itemIdx].GetComponent<S3Button>().OnClickEvent = () => { TipsUtils.OpenCommonItemPop(info.Key); };
                ItemBaseDB baseDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(info.Key);
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(baseDB.quality), prizeItems[itemIdx].gameObject.GetComponent<Image>(), null, false);
                LoadTex2d(UIAssetDefine.AtLoadItem + baseDB.icon, prizeItems[itemIdx].gameObject.transform.Find("PrizeIcon").GetComponent<Image>(), null, false);
                prizeItems[itemIdx].gameObject.transform.Find("PrizeNum").GetComponent<Text>().text = info.Value.ToString();
                itemIdx++;
            }

        }

        /// <summary>
        /// Handles a donation toggle turning on or off. Turning on selects that tier, turning off
        /// only greys its label.
        /// </summary>
        void SwitchToggle(ToggleEX t, int i, bool isOn)
        {
            if (isOn)
            {
                // Stored for OnBtnDonate, which sends the tier index rather than the item id.
                curContributeIdx = i;
                LoadDonatePrize(i);
                // The button is enabled only when the bag holds at least the cost. For example, a
                // cost of 500 with 300 in the bag leaves it grey.
                if (ManagedSingleton<BagData>.Ins.GetValues(ManagedSingleton<GuildSigninData>.Ins.DonateCost[i][0]) >= ManagedSingleton<GuildSigninData>.Ins.DonateCost[i][1])
                {
                    component.donateBtn.SetDefault();
                }
                else
                {
                    component.donateBtn.SetGray(false);
                }
                t.transform.Find("Txt").GetComponent<Text>().color = selectColor;
                LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(ManagedSingleton<GuildSigninData>.Ins.DonateCost[i][0]).icon, component.costIcon, null, false);
                component.costTxt.text = string.Format("{0}", ManagedSingleton<GuildSigninData>.Ins.DonateCost[i][1]);
                // Rebinds the donate click to this tier's cost item and amount, so the button
                // always matches the selected tier.
                component.donateBtn.OnClickEvent = () => { OnBtnDonate(ManagedSingleton<GuildSigninData>.Ins.DonateCost[i][0], ManagedSingleton<GuildSigninData>.Ins.DonateCost[i][1]); };
            }
            else
            {
                t.transform.Find("Txt").GetComponent<Text>().color = unSelectColor;                
            }            
        }

        /// <summary>
        /// Fills the shared header: the totem images, the level, the total donations and the
        /// experience bar for the current guild level.
        /// </summary>
        void RefreshGuildInfo()
        {
            var tempDB = DB.Get<GangtotemDB>(ManagedSingleton<GuildInfoData>.Ins.TotemID);
            LoadTex2d(UIAssetDefine.AtLoadGuild + tempDB.flag, component.totem, null, false);
            LoadTex2d(UIAssetDefine.AtLoadGuild + tempDB.icon, component.logo, null, false);
            component.lvTxt.text = string.Format("Lv.{0}", ManagedSingleton<GuildInfoData>.Ins.Level);
            component.donateCountTxt.text = string.Format("{0}", ManagedSingleton<GuildSigninData>.Ins.TotalDonateCount);
            var levelDB = DB.Get<GuildlevelDB>(ManagedSingleton<GuildInfoData>.Ins.Level);
            int maxVal = levelDB.levelUpGuildMoney;            
            component.expBarTxr.text = string.Format("{0}/{1}", ManagedSingleton<GuildInfoData>.Ins.Money, maxVal);
            // The bonus is stored in hundredths of a percent, so 1500 is shown as 15%.
            component.valueTxt.text = string.Format("{0}%", levelDB.ioi / 100f);
            // The float cast avoids integer division. For example, 300 money against 1000 needed
            // fills 0.3 of the bar instead of 0.
            component.lightBar.fillAmount = (float)ManagedSingleton<GuildInfoData>.Ins.Money / maxVal;
        }

        void OnBtnSignIn()
        {
            // A non-zero signInLv counts as already signed in today, so a tip is shown and no
            // request is sent.
            if (ManagedSingleton<GuildInfoData>.Ins.MGuildMemberInfo.signInLv != 0)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("今日已签到"));
                return;
            }
            BaseRequester<GuildRequester>.Ins.OnGuildSignIn();
        }

        void OnTipItem()
        {
            TipsUtils.OpenCommonItemPop(103);
        }

        /// <summary>
        /// Checks on the client before sending a donation request: a donation already recorded
        /// today stops it, and so does too little of the cost item.
        /// </summary>
        void OnBtnDonate(int costId, int costNum)
        {
            if (ManagedSingleton<GuildInfoData>.Ins.MGuildMemberInfo.contributionIdx != -1 )
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("今日已捐赠"));
                return;
            }
            if (ManagedSingleton<BagData>.Ins.GetValues(costId) < costNum)
            {
                TipsUtils.OpenCommonItemLackTips(costId, Singleton<Lang>.Ins.Get("{0}不足，无法贡献"));
                return;
            }
            // Sends the selected tier index; the reply raises Guild_Contribute_Ok, which rebuilds
            // the donation page.
            BaseRequester<GuildRequester>.Ins.OnGuildContribute(curContributeIdx);
        }

        void OnGuildSignInOk()
        {
            // Rebuilds the whole sign-in page so the prizes, button state, counts and member order
            // reflect the sign-in.
            RefreshSignInPage();
        }

        void OnContributeOk()
        {
            RefreshDonatePage();
        }

        /// <summary>
        /// Re-renders whichever tab is active, the same dispatch that LoadPage performs.
        /// </summary>
        void OnDailyUpdate()
        {
            if (curSubId == 0)
            {
                RefreshSignInPage();
            }
            else
            {
                RefreshDonatePage();
            }
            
        }

        /// <summary>
        /// Called after the guild data request from OnShow completes, and this is what draws the
        /// active tab.
        /// </summary>
        void OnGetGuildOk()
        {
            LoadPage();
        }
    }
    /// <summary>
    /// Drives one member row in the loop list. A row is reused for different members through
    /// SetData, and its contents depend on the window's active tab.
    /// </summary>
    public class GuildDailyMemberItem : LoopScrollCellItemDelegate
    {
        Image kuang;
        Image presidentIma;
        Image headPhoto;
        Image signInIma;
        Image contributionIma;
        Image titleIma;
        Text titleTxt;
        Text level;
        Text name;
        Text signInTxt;
        Text signedInTxt;
        Text signInCount;
        Text contributionNum;
        GuildMemberInfo guildMemberInfo;
        GameObject contribution;
        GuildDailyMainWindow win;

        public GuildDailyMemberItem(GuildDailyMainWindow win) : base()
        {
            this.win = win;
        }

        /// <summary>
        /// Caches child components by fixed path once per cell. Refresh then only writes to those
        /// cached references.
        /// </summary>
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            kuang = transform.Find("HeadBg/HeadPhoto/Kuang").GetComponent<Image>();
            presidentIma = transform.Find("HeadBg/HeadPhoto/PresidentIma").GetComponent<Image>();
            headPhoto = transform.Find("HeadBg/HeadPhoto").GetComponent<Image>();
            signInIma = transform.Find("SignInIma").GetComponent<Image>();
            contributionIma = transform.Find("Contribution/ContributionIcon").GetComponent<Image>();
            titleIma = transform.Find("HeadBg/TitleIcon").GetComponent<Image>();
            name = transform.Find("Name").GetComponent<Text>();
            level = transform.Find("Level").GetComponent<Text>();
            signInTxt = transform.Find("SignInTxt").GetComponent<Text>();
            signedInTxt = transform.Find("SignInIma/SignedInTxt").GetComponent<Text>();
            signInCount = transform.Find("SignInTxt/SignInCount").GetComponent<Text>();
            contributionNum = transform.Find("Contribution/ContributionNum").GetComponent<Text>();
            titleTxt = transform.Find("HeadBg/TitleIcon/Title_Txt").GetComponent<Text>();
            contribution = transform.Find("Contribution").gameObject;
            // Tapping the contribution area opens the first donation tier's cost item, matching
            // the icon that Refresh shows.
            transform.Find("Contribution").GetComponent<S3Button>().OnClickEvent = OnTipItem;
            transform.Find("HeadBg").GetComponent<S3Button>().OnClickEvent = OnTipPop;
        }

        /// <summary>
        /// The data is cast with as, so a non-GuildMemberInfo value becomes null before Refresh
        /// runs.
        /// </summary>
        public override void SetData(object data)
        {
            base.SetData(data);
            guildMemberInfo = data as GuildMemberInfo;
            Refresh();
        }

        void OnTipItem()
        {
            TipsUtils.OpenCommonItemPop(ManagedSingleton<GuildSigninData>.Ins.DonateCost[0][0]);
        }

        void OnTipPop()
        {
            // Opens the role popup only for other members; a tap on the player's own row does
            // nothing.
            if (guildMemberInfo!=null && !guildMemberInfo.heroId.IsSame(GlobalModule.SelfData.HeroId))
            {
                PopRoleInfoWindow.Data popData = new PopRoleInfoWindow.Data
                {
                    heroId = guildMemberInfo.heroId,
                    frameId = guildMemberInfo.frameID,
                    headId = guildMemberInfo.headPhotoID,
                    level = guildMemberInfo.level,
                    name = guildMemberInfo.name,
                    guildName = guildMemberInfo.guildName,
                    vip = guildMemberInfo.VipLv,
                    mainDungeonLayer = guildMemberInfo.mainDungeonLayer,
                    mainDungeonWave = guildMemberInfo.mainDungeonWave,
                    awaken = guildMemberInfo.TitleID,
                    wearTitle = guildMemberInfo.wearTitle,
                    operates = new List<int>() { 0, 1, 6 }
                };
                popData.FriendOperate();
                Singleton<WindowManager>.Ins.Open<PopRoleInfoWindow>(UIRootType.AfficheUI, popData);
            }
        }

        /// <summary>
        /// Draws the shared head and name parts, then the tab-specific parts chosen by
        /// win.CurSubId, then the worn title.
        /// </summary>
        void Refresh()
        {
            
            win.LoadTex2d(UIConfigure.GetHeadIcon(guildMemberInfo.headPhotoID), headPhoto, null, false);
            UIConfigure.SetHeadFrameIcon(guildMemberInfo.frameID, win, kuang);
            // The president badge shows only for members whose pos is 1.
            GameObjectUtil.SetActive(presidentIma.gameObject, guildMemberInfo.pos == 1);
            name.text = UIConfigure.GetAwakenTitleName(guildMemberInfo.TitleID) + guildMemberInfo.name;
            // Shows the stage label followed by the member's dungeon layer with a fixed "-1"
            // suffix, for example layer 7 gives "7-1" after the label.
            level.text = string.Format("{0}{1}-1", Singleton<Lang>.Ins.Get("关卡"), guildMemberInfo.mainDungeonLayer);
            if (win.CurSubId == 0)
            {
                // On the sign-in tab the signed-in stamp shows when signInLv is non-zero. Its text
                // is set only in that case, because the stamp is hidden otherwise.
                GameObjectUtil.SetActive(signInIma.gameObject, guildMemberInfo.signInLv == 0 ? false : true);
                GameObjectUtil.SetActive(contribution, false);
                if (guildMemberInfo.signInLv != 0)
                {
                    signedInTxt.text = Singleton<Lang>.Ins.Get("已签到");
                }
                signInTxt.text = Singleton<Lang>.Ins.Get("签到次数：");
                signInCount.text = string.Format("{0}", guildMemberInfo.signInCount);
            }
            else
            {
                GameObjectUtil.SetActive(signInIma.gameObject, false);
                GameObjectUtil.SetActive(contribution, true);
                // On the donation tab every row shows the first tier's cost item icon next to that
                // member's contributionCost.
                win.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(ManagedSingleton<GuildSigninData>.Ins.DonateCost[0][0]).icon, contributionIma, null, false);
                contributionNum.text = guildMemberInfo.contributionCost.ToString();
                signInTxt.text = Singleton<Lang>.Ins.Get("捐赠次数：");
                signInCount.text = string.Format("{0}", guildMemberInfo.contributionCount);
            }

            // A wearTitle of 0 means no title is worn, so the title icon is hidden; otherwise its
            // icon, name and outline colour come from TitleDB.
            if (guildMemberInfo.wearTitle != 0)
            {
                GameObjectUtil.SetActive(titleIma, true);
                var titleDB = DB.Get<TitleDB>(guildMemberInfo.wearTitle);
                win.LoadTex2d(UIAssetDefine.AtLoadTitle + titleDB.icon, titleIma, null, false);
                titleTxt.text = Singleton<Lang>.Ins.DBGet(titleDB.colorname);
                titleTxt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(titleDB.OutLineColor));

            }
            else
            {
                GameObjectUtil.SetActive(titleIma, false);
            }
        }
    }
}
