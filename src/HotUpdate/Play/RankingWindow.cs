/*
 * Runs a full-screen ranking window with four tabs: three leaderboards and a reward view.
 * Selecting a leaderboard tab clears the shared RankingData and requests that board from
 * RankingRequester. The OnRankGetOk or OnLoveOk event then redraws the podium slots, the scrolling
 * list and the player's own row from RankingData. The reward tab instead opens or closes a
 * RankRewardView inside TabInfo. curSystemId tracks the active tab for these handlers and for the
 * rule popup. A looping timer keeps the countdown to local midnight up to date, and hiding the
 * window stops the timer, kills the podium tweens and turns off every tab.
 */
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// A window that ties the Ranking prefab, the tab group, the ranking data singleton and the
    /// ranking events together; it keeps its state in the component wrapper, the current tab id and
    /// one tween per podium slot.
    /// </summary>
    public class RankingWindow : DoWindow
    {
        /// <summary>
        /// Built in OnInited from the loaded Transform; every other method reaches the prefab's
        /// widgets through it.
        /// </summary>
        RankingComponent component;
        /// <summary>
        /// Assigned in InitToggle; OnRegisterHD, OnUnRegisterHD, RefreshSystemOpen, SwitchView and
        /// OnHide all index its childs list, so it must exist before they run.
        /// </summary>
        SliderToggleGroupEX labelToggleGroup;

        public const int TEN_SHOW_COUNT = 10;

        public LoopScrollCellList rankingView;
        public LoopScrollCellList rawardView;

        /// <summary>
        /// Starts at DateTime's default value, so the first RefreshTimer call always sees a
        /// different day and moves it to today.
        /// </summary>
        DateTime lastDate=new DateTime();

        /// <summary>
        /// One looping tween per podium slot: rank 1 uses slot 0 and rank 3 uses slot 2.
        /// </summary>
        DG.Tweening.Sequence[] sequences = new DG.Tweening.Sequence[3];
        public RankingWindow()
        {
            LoadViewPrefab("Ranking/Ranking.prefab");
        }

        /// <summary>
        /// Builds the component wrapper, binds the close and help buttons and gives each list its
        /// own item factory. Ranking rows use RankCommonItem and reward rows use RankRewardItem.
        /// The player's own row stays hidden until RefreshMyRank finds data for it.
        /// </summary>
        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            component = new RankingComponent(Transform);

            //Btn
            component.goBack_Btn.OnClickEvent = Close;
            component.help_Btn.OnClickEvent = OnOpenRuleTip;

            rankingView=component.rankingView.GetComponent<LoopScrollCellList>();
            rankingView.SetItemLogicDelegate(() =>
            {
                var item = new RankCommonItem();
                return item;
            });
            rawardView = component.rawardView.GetComponent<LoopScrollCellList>();
            rawardView.SetItemLogicDelegate(() =>
            {
                var item = new RankRewardItem();
                return item;
            });
            GameObjectUtil.SetActive(component.myRankInfo, false);
            InitToggle();
        }
        /// <summary>
        /// Both the tip text and the line text show the refresh interval divided by 60; an interval
        /// of 600 gives 10 in the localized text.
        /// </summary>
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();

            component.TopContainerTitle_TxtT.text = Lang.Ins.Get("排行榜");
            component.emptyTxt.text= Lang.Ins.Get("未上榜");
            component.tip_Txt.text = Lang.Ins.Get("每{0}分钟更新一次", ManagedSingleton<RankingData>.Ins.RefreshInterval / 60);
          
            component.lineText.text = Lang.Ins.Get("每{0}分钟更新一次", ManagedSingleton<RankingData>.Ins.RefreshInterval / 60);
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
        }

        /// <summary>
        /// Registers one indicator per tab on each tab's "HD" child. Tab 3 uses id 52. Tab 2 uses
        /// the multi id (48, 3), but only while system 18 is open. All other tabs always use the
        /// multi id (48, 3).
        /// </summary>
        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                GameObject go = labelToggleGroup.childs[i].transform.Find("HD").gameObject;
                if (i == 3)
                {
                    HDManager.Ins.RegisterHD(HDManager.GetHDID(52), go);
                }
                else if (i == 2)
                {
                    if (SystemOpener.Ins.IsOpened(18))
                        HDManager.Ins.RegisterMultHD(HDManager.GetHDID(48, 3), go);
                }
                else
                {
                    HDManager.Ins.RegisterMultHD(HDManager.GetHDID(48, 3), go);
                }
            }
        }
        /// <summary>
        /// Follows the same per-tab branches as OnRegisterHD, including the system 18 check on tab
        /// 2, so each tab releases against the id it registered with.
        /// </summary>
        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                GameObject go = labelToggleGroup.childs[i].transform.Find("HD").gameObject;
                if (i == 3)
                {
                    HDManager.Ins.ReleaseHD(HDManager.GetHDID(52), go);
                }
                else if (i == 2)
                {
                    if (SystemOpener.Ins.IsOpened(18))
                        HDManager.Ins.ReleaseHD(HDManager.GetHDID(48, 3), go);
                }
                else
                {
                    HDManager.Ins.ReleaseMultHD(HDManager.GetHDID(48, 3), go);
                }
            }
        }


        /// <summary>
        /// The rank response and the love response both redraw the leaderboard through
        /// OnShopRankingTab. Dungeon_MainLayer_Ok only matters while the reward tab is active.
        /// </summary>
        protected override void OnRegister()
        {
            base.OnRegister();

            EventModule.Ins.WatchEvent(EventId.OnRankGetOk, OnRankGetOk);
            EventModule.Ins.WatchEvent(EventId.OnLoveOk, OnShopRankingTab);
            EventModule.Ins.WatchEvent(EventId.Dungeon_MainLayer_Ok, OnGetdata);
        }
        protected override void OnUnRegister()
        {
            base.OnUnRegister();

            EventModule.Ins.RemoveEvent(EventId.OnRankGetOk, OnRankGetOk);
            EventModule.Ins.RemoveEvent(EventId.OnLoveOk, OnShopRankingTab);
            EventModule.Ins.RemoveEvent(EventId.Dungeon_MainLayer_Ok, OnGetdata);
        }


        protected override void OnShow()
        {
            base.OnShow();
        }

        /// <summary>
        /// Turning all toggles off means the next SwitchView starts from a clean selection. The
        /// tweens and the repeating timer are stopped here, so none of them outlive the hidden
        /// window.
        /// </summary>
        protected override void OnHide()
        {
            base.OnHide();
            labelToggleGroup.SetAllTogglesOff(true);
            ClearSequence();
            Timer.Clear(RefreshTimer);
        }

        public override void OnInitArea(System.Collections.Generic.Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        /// <summary>
        /// data, when given, must be a boxed int tab index from 0 to 3; otherwise tab 0 is chosen.
        /// </summary>
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            RefreshSystemOpen();
            // Resetting the current id stops the duplicate check in OnChildSwitch from skipping
            // the tab switched on below, even if it matches the last one shown.
            curSystemId = -1;
            if (data != null)
            {
                int index = (int)data;
                labelToggleGroup.childs[index].isOn = true;
            }
            else
                labelToggleGroup.childs[0].isOn = true;
            // Called once right away so the countdown is filled before the first loop tick, then
            // registered as a repeating callback that OnHide clears.
            RefreshTimer();

            Timer.Loop(1, RefreshTimer);
        }

        /// <summary>
        /// Stores each tab's SystemId in its toggle data and sets its localized label.
        /// RefreshSystemOpen and OnChildSwitch read that data later. The toggle's position also
        /// matters, because OnChildSwitch casts it to RankingType.
        /// </summary>
        void InitToggle()
        {
            labelToggleGroup = component.labelBtn_ToggleGroup.GetComponent<SliderToggleGroupEX>();
            labelToggleGroup.onChildSwitch = OnChildSwitch;
            labelToggleGroup.childs[0].data = (int)SystemId.Ranking;
            labelToggleGroup.childs[0].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("关卡排行");

            labelToggleGroup.childs[1].data = (int)SystemId.GodRanking;
            labelToggleGroup.childs[1].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("古神排行");

            labelToggleGroup.childs[2].data = (int)SystemId.PetRanking;
            labelToggleGroup.childs[2].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("宠物排行");

            labelToggleGroup.childs[3].data = (int)SystemId.RankReward;
            labelToggleGroup.childs[3].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("关卡奖励");
        }
        //各个系统是否开启
        void RefreshSystemOpen()
        {
            // Shows the lock overlay on every tab whose system is not open and passes the open
            // state to the toggle. The callback shows the system's "not open" tip, presumably when
            // a locked tab is pressed.
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                int systemId = (int)labelToggleGroup.childs[i].data;
                var isOpen = SystemOpener.Ins.IsOpened(systemId);
                GameObjectUtil.SetActive(labelToggleGroup.childs[i].transform.Find("Lock_Ima").gameObject, !isOpen);
                labelToggleGroup.childs[i].ToggleStateChange(isOpen, true, () =>
                {
                    TipsUtils.OpenTips(SystemOpener.Ins.GetUnSystemOpenTip(systemId));
                });
            }
        }
        int curSystemId = -1;
        /// <summary>
        /// Ignores toggles that carry no data, and ignores a repeated switch-on of the tab that is
        /// already current. Switching off does not reset curSystemId. The reward tab is forwarded
        /// for both on and off. A leaderboard tab only acts when switched on: it clears the old
        /// data and requests the board.
        /// </summary>
        private void OnChildSwitch(int index, bool isOn, object d)
        {
            if (d == null)
                return;

            int systemId = (int)d;
            if (systemId == curSystemId && isOn)
                return;

            if (isOn)
                curSystemId = systemId;

            if (systemId == (int)SystemId.RankReward)
            {
                OnShopRawardTab(isOn);
            }
            else
            {
                if (isOn)
                {
                    ManagedSingleton<RankingData>.Ins.Clear();
                    // The toggle position is cast straight to RankingType, so the tab order from
                    // InitToggle has to match the enum order for tabs 0 to 2.
                    BaseRequester<RankingRequester>.Ins.GetTypeRank((RankingType)index);
                }
            }
        }


        /// <summary>
        /// Shows the list and the player's row and hides the reward list. Each of the three podium
        /// slots gets the entry at its position, or null if the list is shorter. With two entries,
        /// no3 gets null and shows "???". The full list then feeds the scrolling view, and
        /// RefreshMyRank draws the player's own row.
        /// </summary>
        void OnShopRankingTab()
        {
            GameObjectUtil.SetActive(component.rankingView, true);
            GameObjectUtil.SetActive(component.rawardView, false);
            GameObjectUtil.SetActive(component.myRankBg, true);
            LoadRankItem(component.no1.transform, ManagedSingleton<RankingData>.Ins.RankingList.Count > 0 ? ManagedSingleton<RankingData>.Ins.RankingList[0] : null);
            LoadRankItem(component.no2.transform, ManagedSingleton<RankingData>.Ins.RankingList.Count > 1 ? ManagedSingleton<RankingData>.Ins.RankingList[1] : null);
            LoadRankItem(component.no3.transform, ManagedSingleton<RankingData>.Ins.RankingList.Count > 2 ? ManagedSingleton<RankingData>.Ins.RankingList[2] : null);

            rankingView.SetDataList<RankingBaseInfo>(ManagedSingleton<RankingData>.Ins.RankingList);

            RefreshMyRank();
        }


        /// <summary>
        /// Fills one podium slot by looking up its children by fixed path names, so the prefab
        /// hierarchy must keep those names. A null info hides the head, score and love widgets,
        /// clears the click handler and shows "???". A non-null info loads its icons, title, name,
        /// love state and the detail panel that matches its ranking type.
        /// </summary>
        void LoadRankItem(Transform transform, RankingBaseInfo info)
        {
            Image bgImage = transform.GetComponent<Image>();
            Image headIcon = transform.Find("HeadIcon").GetComponent<Image>();
            Image scoreIcon = transform.Find("Score/ScoreIcon").GetComponent<Image>();
            Text rankTxt = transform.Find("RankTxt").GetComponent<Text>();
            Text nameTxt = transform.Find("Name").GetComponent<Text>();
            Text scoreTxt = transform.Find("Score/ScoreNum").GetComponent<Text>();
            Transform roleGo = transform.Find("RoleItem").GetComponent<Transform>();
            Transform petGo = transform.Find("PetItem").GetComponent<Transform>();
            Image roleIcon = transform.Find("RoleItem/Role_Ima").GetComponent<Image>();
            Image petIcon = transform.Find("PetItem/PetIcon_Ima").GetComponent<Image>();
            Transform dungeonGo = transform.Find("DungeonItem").GetComponent<Transform>();

            Transform loveBg = transform.Find("LoveBg").GetComponent<Transform>();
            Image loveIcon = loveBg.Find("LoveIcon").GetComponent<Image>();

            Transform loveNumBg = transform.Find("LoveNumBg").GetComponent<Transform>();
            Text loveNumTxt = loveNumBg.Find("LoveNum").GetComponent<Text>();

            // Bound before the null check, so the love button always points at the info for this
            // call.
            loveBg.GetComponent<S3Button>().OnClickEvent = () => { OnClickTopLove(info); };

            Image titleIcon = transform.Find("TitleIcon").GetComponent<Image>();
            Text titleTxt = transform.Find("TitleIcon/Title_Txt").GetComponent<Text>();

            GameObjectUtil.SetActive(loveBg, info != null);
            GameObjectUtil.SetActive(loveNumBg, info != null);
            
            GameObjectUtil.SetActive(headIcon, info != null);
            GameObjectUtil.SetActive(scoreIcon, info != null);
            GameObjectUtil.SetActive(scoreTxt, info != null);


            if (info != null)
            {
                var realInfo = info as RankingBaseInfo;

                LoadTex2d(UIConfigure.GetHeadIcon(info.HeadId), headIcon);
                LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(204).icon, scoreIcon);

                // The awaken title and the name are joined on two lines; with no matching awaken
                // row, the first line is empty.
                string titleName = GetAwakenTitleName(info.TitleId);
                // A worn title of 0 means no title, so the title badge is hidden; any other value
                // is looked up in TitleDB for its icon, localized name and outline color.
                if (realInfo.WearTitle == 0)
                {
                    GameObjectUtil.SetActive(titleIcon, false);
                }
                else
                {
                    GameObjectUtil.SetActive(titleIcon, true);
                    TitleDB titleDB = DB.Get<TitleDB>(realInfo.WearTitle);
                    LoadTex2d(UIAssetDefine.AtLoadTitle + titleDB.icon, titleIcon);
                    titleTxt.text = Lang.Ins.DBGet(titleDB.colorname);
                    titleTxt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(titleDB.OutLineColor));
                }

                nameTxt.text = string.Format("{0}\n{1}", titleName, info.Name);

                // Clicking the slot first subscribes to RoleBaseInfo and then requests the
                // player's brief info, so the handler is already in place when the answer arrives.
                // If the event data is not a RankingBaseInfo, the popup falls back to the podium
                // entry.
                transform.GetComponent<S3Button>().OnClickEvent = () =>
                {
                    EventModule.Ins.WatchEvent(EventId.RoleBaseInfo, data =>
                    {
                        var curInfo = data as RankingBaseInfo;
                        if (curInfo != null)
                            TipsUtils.OpenPalyerPop(curInfo);
                        else
                            TipsUtils.OpenPalyerPop(info);
                    }, 1);
                    BaseRequester<MiscRequester>.Ins.GetOtherBriefInfo(info.HeroId);
                };

                loveNumTxt.text = info.loveCount.ToString();

                var db = RoleUtils.SundryDb;
                // The love button stays visible while daily loves remain. The count appears only
                // when exactly none remain. With a daily count of 3 and 1 used, 2 remain: the
                // button shows and the count hides. With all 3 used, the count shows instead.
                GameObjectUtil.SetActive(loveBg, db.loveDailyCount - GlobalModule.LoveNum > 0);
                GameObjectUtil.SetActive(loveNumBg, db.loveDailyCount - GlobalModule.LoveNum == 0);
                
                // Needs a rank from 1 to 3 to index the three tween slots.
                PlayUpStageSequence(loveIcon, info.Rank);
            }
            else
            {
                transform.GetComponent<S3Button>().OnClickEvent = null;
                nameTxt.text = "???";
            }
           

            // All three type panels are hidden first, so a slot reused for another ranking type
            // keeps no stale panel.
            GameObjectUtil.SetActive(dungeonGo, false);
            GameObjectUtil.SetActive(roleGo, false);
            GameObjectUtil.SetActive(petGo, false);

            if (info == null)
                return;
            switch (info.Type)
            {
                // Dungeon entries show layer and wave as "Layer-Wave", for example 12-5.
                case RankingType.Dungeon:
                    GameObjectUtil.SetActive(dungeonGo, true);
                    var dungeonInfo = info as RankingDungeonInfo;
                    dungeonGo.Find("Dungeon_Txt").GetComponent<Text>().text = string.Format("{0}-{1}", dungeonInfo.Layer, dungeonInfo.Wave);
                    break;
                // Actor entries show the actor's head, quality text, quality frame and star count,
                // all read from ActorDB by ActorId.
                case RankingType.Actor:
                    GameObjectUtil.SetActive(roleGo, true);
                    var roleInfo = info as RankingActorInfo;
                    var actorDB = DB.Get<ActorDB>(roleInfo.ActorId);
                    LoadTex2d(UIAssetDefine.AtLoadHead + actorDB.head, roleIcon);
                    roleGo.Find("Qua_Txt").GetComponent<Text>().text = UIConfigure.GetSpriteByQua(actorDB.quality);
                    LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(actorDB.quality), roleGo.GetComponent<Image>());
                    roleGo.Find("Star_Grp/Star_Tm").GetComponent<Text>().text = roleInfo.ActorStar.ToString();
                    break;
                // Pet entries show the pet level, plus the icon and quality frame from PetDB.
                case RankingType.Pet:
                    GameObjectUtil.SetActive(petGo, true);
                    var petInfo = info as RankingPetInfo;
                    petGo.Find("LvBg/Pet_Lv_Txt").GetComponent<Text>().text = petInfo.PetLevel.ToString();
                    var petDB = DB.Get<PetDB>(petInfo.PetId);
                    LoadTex2d(UIAssetDefine.AtLoadPet + petDB.icon, petIcon);
                    LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(petDB.quality), petGo.GetComponent<Image>());
                    break;
            }
        }

        /// <summary>
        /// Draws the player's own row from CurRankingInfo, or shows the empty text when it is null.
        /// Ranks up to 3 get the colored background, and the rank number's color and outline come
        /// from UIConfigure by rank.
        /// </summary>
        void RefreshMyRank()
        {
            if (ManagedSingleton<RankingData>.Ins.CurRankingInfo != null)
            {
                GameObjectUtil.SetActive(component.emptyTxt, false);
                GameObjectUtil.SetActive(component.myRankInfo, true);
                GameObjectUtil.SetActive(component.MyRankInfoStar_TmT, true);
                GameObjectUtil.SetActive(component.colorBg, ManagedSingleton<RankingData>.Ins.CurRankingInfo.Rank <= 3);
                LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(ManagedSingleton<RankingData>.Ins.CurRankingInfo.Rank), component.rankIcon);
                string titleName = UIConfigure.GetAwakenTitleName(ManagedSingleton<RankingData>.Ins.CurRankingInfo.TitleId);

                component.name_Txt.text = titleName + ManagedSingleton<RankingData>.Ins.CurRankingInfo.Name;
                component.rankNum.text = $"<color={UIConfigure.GetRankingColor(ManagedSingleton<RankingData>.Ins.CurRankingInfo.Rank)}>{ManagedSingleton<RankingData>.Ins.CurRankingInfo.Rank}</color>";
                component.rankNum.transform.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(UIConfigure.GetRankingOutLineColor(ManagedSingleton<RankingData>.Ins.CurRankingInfo.Rank)));
                LoadTex2d(UIConfigure.GetHeadIcon(ManagedSingleton<RankingData>.Ins.CurRankingInfo.HeadId), component.headPhoto);
                // The VIP icon is shown for any VIP level of 0 or above; the icon and level text
                // are set either way.
                GameObjectUtil.SetActive(component.vIP_Icon, ManagedSingleton<RankingData>.Ins.CurRankingInfo.VipLv >= 0);
                LoadTex2d(ManagedSingleton<VipData>.Ins.GetVipIcon(ManagedSingleton<RankingData>.Ins.CurRankingInfo.VipLv), component.vIP_Icon);
                component.MyRankInfoStar_TmT.text = ManagedSingleton<RankingData>.Ins.CurRankingInfo.VipLv.ToString();

                // The title badge here comes from the local player's worn title in RoleTitleData,
                // not from the ranking entry. An id of 0 hides it.
                if (ManagedSingleton<RoleTitleData>.Ins.GetWearId() != 0)
                {
                    GameObjectUtil.SetActive(component.MyRankTitleIcon, true);
                    TitleDB titleDB = DB.Get<TitleDB>(ManagedSingleton<RoleTitleData>.Ins.GetWearId());
                    LoadTex2d(UIAssetDefine.AtLoadTitle + titleDB.icon, component.MyRankTitleIcon);
                    component.MyrankTitleTxt.text = Lang.Ins.DBGet(titleDB.colorname);
                    component.MyrankTitleTxt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(titleDB.OutLineColor));
                }
                else
                {
                    GameObjectUtil.SetActive(component.MyRankTitleIcon, false);
                }

                UIConfigure.SetHeadFrameIcon(ManagedSingleton<RankingData>.Ins.CurRankingInfo.FrameId, this, component.kuang);

                // Every type widget is hidden before the switch, and only the widgets for the
                // current type are shown again. This matches the panel handling in LoadRankItem.
                var type = ManagedSingleton<RankingData>.Ins.CurRankingInfo.Type;
                GameObjectUtil.SetActive(component.dungeonItem, false);
                GameObjectUtil.SetActive(component.dungeon_Txt, false);
                GameObjectUtil.SetActive(component.roleItem, false);
                GameObjectUtil.SetActive(component.qua_Txt, false);
                GameObjectUtil.SetActive(component.petItem, false);
                GameObjectUtil.SetActive(component.pet_Lv_Txt, false);
                switch (type)
                {
                    case RankingType.Dungeon:
                        var dungeonInfo = ManagedSingleton<RankingData>.Ins.CurRankingInfo as RankingDungeonInfo;
                        GameObjectUtil.SetActive(component.dungeonItem, true);
                        GameObjectUtil.SetActive(component.dungeon_Txt, true);
                        component.dungeon_Txt.text = string.Format("{0}-{1}", dungeonInfo.Layer, dungeonInfo.Wave);
                        break;
                    case RankingType.Actor:
                        GameObjectUtil.SetActive(component.roleItem, true);
                        var roleInfo = ManagedSingleton<RankingData>.Ins.CurRankingInfo as RankingActorInfo;
                        var actorDB = DB.Get<ActorDB>(roleInfo.ActorId);
                        LoadTex2d(UIAssetDefine.AtLoadHead + actorDB.head, component.role_Ima);
                        GameObjectUtil.SetActive(component.qua_Txt, true);
                        component.qua_Txt.text = UIConfigure.GetSpriteByQua(actorDB.quality);
                        LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(actorDB.quality), component.roleItem);
                        component.star_Tm.text = roleInfo.ActorStar.ToString();
                        break;
                    case RankingType.Pet:
                        GameObjectUtil.SetActive(component.petItem, true);
                        var petInfo = ManagedSingleton<RankingData>.Ins.CurRankingInfo as RankingPetInfo;
                        GameObjectUtil.SetActive(component.pet_Lv_Txt, true);
                        component.pet_Lv_Txt.text = petInfo.PetLevel.ToString();
                        var petDB = DB.Get<PetDB>(petInfo.PetId);
                        LoadTex2d(UIAssetDefine.AtLoadPet + petDB.icon, component.petIcon_Ima);
                        LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(petDB.quality), component.petItem);
                        break;
                }
            }
            else//未上榜
            {
                GameObjectUtil.SetActive(component.emptyTxt, true);
                GameObjectUtil.SetActive(component.myRankInfo, false);
                GameObjectUtil.SetActive(component.MyRankInfoStar_TmT, false);
            }
        }
        /// <summary>
        /// Opens RankRewardView under TabInfo when switched on and closes it when switched off. The
        /// ranking list and the player's row follow the opposite state, while the reward list
        /// component stays hidden in both cases.
        /// </summary>
        void OnShopRawardTab(bool isOn)
        {
            if (isOn)
            {
                ViewManager.Ins.Open<RankRewardView>(RootType, component.TabInfo.transform);
            }
            else
            {
                ViewManager.Ins.Close<RankRewardView>();
            }
            GameObjectUtil.SetActive(component.myRankBg, !isOn);
            GameObjectUtil.SetActive(component.rankingView, !isOn);
            GameObjectUtil.SetActive(component.rawardView, false);
        }

        /// <summary>
        /// Writes the time left until the next local midnight. At 22:30:00, tomorrow's date minus
        /// now is 5400 seconds, which is passed to TransTimeSecondIntToString before the suffix is
        /// added.
        /// </summary>
        void RefreshTimer()
        {
           
            //判断跨天
            DateTime notifyTimeDate = lastDate.Date;
            if ((notifyTimeDate != DateTime.Now.Date))
            {
                lastDate = DateTime.Now.Date;
            }
            component.award_Txt.text = TimeUtil.TransTimeSecondIntToString((long)DateTime.Now.AddDays(1).Date.Subtract(DateTime.Now).TotalSeconds) + "后刷新";
        }

        /// <summary>
        /// Looks up AwakenStageDB one row below the title id, so a title id of 5 reads row 4. A
        /// found row gives its localized name in square brackets; otherwise the result is an empty
        /// string.
        /// </summary>
        string GetAwakenTitleName(int titleId)
        {
            var db = DB.Get<AwakenStageDB>(titleId - 1);
            if (db != null)
                return "[" + Lang.Ins.DBGet(db.titleColorName) + "]";
            return "";
        }
        void OnRankGetOk(object data)
        {
            OnShopRankingTab();
        }
        /// <summary>
        /// Reopens the reward view only while the reward tab is the current one; on leaderboard
        /// tabs the event is ignored.
        /// </summary>
        void OnGetdata(object data)
        {
            if (curSystemId == (int)SystemId.RankReward)
            {
                OnShopRawardTab(true);
            }
        }


        /// <summary>
        /// Picks a rule entry by the current tab: 30 for GodRanking, 31 for PetRanking and 32 for
        /// RankReward. Any other value, including the Ranking tab and -1, keeps row 29. The row's
        /// name and description are then shown in a popup.
        /// </summary>
        void OnOpenRuleTip()
        {
            var db = DB.Get<RuleDescribeDB>(29);
            switch (curSystemId)
            {
                case (int)SystemId.GodRanking:
                    db = DB.Get<RuleDescribeDB>(30);
                    break;
                case (int)SystemId.PetRanking:
                    db = DB.Get<RuleDescribeDB>(31);
                    break;
                case (int)SystemId.RankReward:
                    db = DB.Get<RuleDescribeDB>(32);
                    break;
            }
            WindowManager.Ins.Open<ContentPopWindow>(UIRootType.PopUI, new ContentPopWindow.Data() { title = Lang.Ins.DBGet(db.name), content = Lang.Ins.DBGet(db.describe) });
        }

        /// <summary>
        /// Sends a love request for the podium entry's type and rank. The OnLoveOk event then
        /// redraws the leaderboard through OnShopRankingTab.
        /// </summary>
        void OnClickTopLove(RankingBaseInfo info)
        {
            BaseRequester<RankingRequester>.Ins.ToLoveOther(1, (int)info.Type, info.Rank);
        }

        /// <summary>
        /// 进阶前三旋转动画
        /// </summary>
        void PlayUpStageSequence(Image image, int rank)
        {
            // A rank of 1 maps to slot 0; any earlier tween in that slot is killed first, so
            // repeated redraws do not stack loops on the same icon.
            int index = rank - 1;

            if (sequences[index] != null)
            {
                sequences[index].Kill();
                sequences[index] = null;
            }

            // An infinitely looping sequence with auto-kill off stays alive until ClearSequence or
            // the next redraw kills it. Each cycle tilts to 20 degrees in 0.1s, swings to -20 in
            // 0.2s and returns to 0 in 0.1s, 0.4s in total.
            sequences[index] = DOTween.Sequence().SetAutoKill(false).SetLoops(-1);
            sequences[index].Append(image.transform.DOLocalRotate(new Vector3(0, 0, 20), 0.1f));
            sequences[index].Append(image.transform.DOLocalRotate(new Vector3(0, 0, -20), 0.2f));
            sequences[index].Append(image.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.1f));

            sequences[index].onComplete = () =>
            {
                image.transform.localRotation.SetEulerAngles(Vector3.zero);
            };
        }


        /// <summary>
        /// 清理动画数据
        /// </summary>
        private void ClearSequence()
        {
            // Kills and clears every slot; empty slots are skipped, so this is harmless to call
            // when no tweens were made.
            for (int i = 0; i < sequences.Length; i++)
            {
                if (sequences[i]!=null)
                {
                    sequences[i].Kill();
                    sequences[i] = null;
                }
            }
        }
    }
}
