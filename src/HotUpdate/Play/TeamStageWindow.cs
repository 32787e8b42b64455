/*
 * Drives a team stage screen that shows one stage's layers in a looping scroll list, the team's
 * three member slots, the drop and team prizes, per-headcount buffs, and the challenge, call and
 * sweep buttons. SwitchView or FastRefresh take a scene id. InitData then picks curLayerDb and
 * rebuilds layerList, and LoadCom, LoadLayer, LoadPlayer, ChooseLayer and SetFastBtn redraw
 * everything from TeamData. curLayerDb is the shared selection: list clicks, the
 * leader-choose-layer event and the scene-change event replace it and rerun ChooseLayer. The
 * auto-enter and call countdowns are one-second Timer loops that compare millisecond deadlines
 * with server time.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using HotUpdate.Event;
using HotUpdate.UIExtern;

using HotUpdate.UI;

using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class TeamStageWindow : DoWindow
    {
        /// <summary>
        /// Wraps the prefab's widgets and is created in OnInited, so every other method assumes
        /// OnInited has already run.
        /// </summary>
        TeamStageComponent component;
        NormalLoopScrollCellList layerGroup;
        GameObject dropItemObj;
        /// <summary>
        /// Pool of cloned prize icons, grown on demand by LoadDropPrize and reused across layers;
        /// surplus clones are only hidden, never destroyed.
        /// </summary>
        List<GameObject> dropItems=new List<GameObject>(); 
        /// <summary>
        /// Fixed at three slots; LoadPlayer reads TeamData.MemberList at the same indexes.
        /// </summary>
        TeamPlayerItem[] playerItems =new TeamPlayerItem[3];
        Toggle privateToggle;
        Toggle autoToggle;
        /// <summary>
        /// Holds the stage's layers in reverse of GetLayerListByStage order. LoadLayer selects
        /// index Count - layer, so with 5 layers, layer 2 is expected at index 3.
        /// </summary>
        List<TeamMountainDB> layerList = new List<TeamMountainDB>();
        /// <summary>
        /// The layer the window currently shows; null before the first SwitchView and after OnHide.
        /// </summary>
        TeamMountainDB curLayerDb;
        public TeamStageWindow()
        {
            LoadViewPrefab("Team/TeamStage.prefab");
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new TeamStageComponent(Transform);
            // Cells are TeamLayerItem instances; clicks pass through ItemClickFilter before
            // OnStageItemClick runs.
            layerGroup =  component.layerGroup.GetComponent<NormalLoopScrollCellList>();
            layerGroup.SetItemLogicDelegate(() =>
            {
                return new TeamLayerItem(this);
            });
            layerGroup.SetItemClickCallback(OnStageItemClick, true, ItemClickFilter);
            // Template for drop prize icons; LoadDropPrize clones it into component.dropPrize.
            dropItemObj = component.viewport.transform.Find("Prize").gameObject;
            // One slot logic object per child of the team container, each given this window.
            for (int i = 0; i < component.team.transform.childCount; i++)
            {
                playerItems[i] = new TeamPlayerItem(component.team.transform.GetChild(i),this);
            }
            component.quitBtn.OnClickEvent = Close;
            component.infoBtn.OnClickEvent = OnOpenRulePop;
            component.jionRoomBtn.OnClickEvent = OnClickJionRoom;
            component.challengeBtn.OnClickEvent = OnClickChallenge;
            component.callBtn.OnClickEvent = OnClickCall;
            component.chatBtn.OnClickEvent = OnBtnChat;
            component.fastBtn.OnClickEvent = OnFastBtn;
            component.buffInfoBtn.OnClickEvent = OnClickBuff;
            privateToggle = component.privateToggle.GetComponent<Toggle>();
            autoToggle = component.autoToggle.GetComponent<Toggle>();
            // Assigning isOn in LoadCom also raises these listeners whenever the new value differs
            // from the current one.
            privateToggle.onValueChanged.AddListener(OnPrivateToggleChange);
            autoToggle.onValueChanged.AddListener(OnAutoToggleChange);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.dropPrizeTxt.text = Lang.Ins.Get("首通掉落");
            component.teamPrizeTxt.text = Lang.Ins.Get("组队奖励");
            component.passTxt.text = Lang.Ins.Get("今日已通关");
            component.tips.text = Lang.Ins.Get("已通过的层数，还可以获得组队奖励");
            component.autoTips.text = Lang.Ins.Get("满员自动开始挑战");
            component.privateTips.text = Lang.Ins.Get("私人队伍");
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Re-requests team info only when in a team; the reply arrives as TeamInfoGetOk and
            // only redraws the players.
            if (TeamData.Ins.HasTeam)
                BaseRequester<TeamRequester>.Ins.TeamInfoGet();
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // data must be a boxed int scene id; null or another type throws at this cast.
            // InitData must run first because the later steps read curLayerDb and layerList.
            int sceneId = (int)data;
            InitData(sceneId);
            LoadCom();
            LoadLayer();
            LoadPlayer();
            ChooseLayer();
            SetFastBtn();
        }
        /// <summary>
        /// Same redraw sequence as SwitchView but without base.SwitchView; it is wired to the
        /// TeamUpSweep event, whose payload must also be a boxed int scene id.
        /// </summary>
        public void FastRefresh(object data)
        {
            int sceneId = (int)data;
            InitData(sceneId);
            LoadCom();
            LoadLayer();
            LoadPlayer();
            ChooseLayer();
            SetFastBtn();
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, this.RectTransform);
        }
        protected override void OnRegister()
        {
            base.OnRegister();
            // Each watch here is paired with a RemoveEvent in OnUnRegister, so a new event needs
            // both entries.
            EventModule.Ins.WatchEvent(EventId.TeamEnter, OnTeamEnter);
            EventModule.Ins.WatchEvent(EventId.TeamLeave, OnTeamLeave);
            EventModule.Ins.WatchEvent(EventId.TeamInfoGetOk, OnTeamInfoGet);
            EventModule.Ins.WatchEvent(EventId.TeamMemberAdd, OnTeamMemberAdd);
            EventModule.Ins.WatchEvent(EventId.TeamMemberLeave, OnTeamMemberLeave);
            EventModule.Ins.WatchEvent(EventId.TeamLeaderChooseLayer, OnTeamLeaderChooseLayer);
            EventModule.Ins.WatchEvent(EventId.TeamChangeScene, OnTeamChangeScene);
            EventModule.Ins.WatchEvent(EventId.TeamUpDailyReset, OnTeamUpDailyReset);
            EventModule.Ins.WatchEvent(EventId.TeamUpSweep, FastRefresh);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.TeamEnter, OnTeamEnter);
            EventModule.Ins.RemoveEvent(EventId.TeamLeave, OnTeamLeave);
            EventModule.Ins.RemoveEvent(EventId.TeamInfoGetOk, OnTeamInfoGet);
            EventModule.Ins.RemoveEvent(EventId.TeamMemberAdd, OnTeamMemberAdd);
            EventModule.Ins.RemoveEvent(EventId.TeamMemberLeave, OnTeamMemberLeave);
            EventModule.Ins.RemoveEvent(EventId.TeamLeaderChooseLayer, OnTeamLeaderChooseLayer);
            EventModule.Ins.RemoveEvent(EventId.TeamChangeScene, OnTeamChangeScene);
            EventModule.Ins.RemoveEvent(EventId.TeamUpDailyReset, OnTeamUpDailyReset);
            EventModule.Ins.RemoveEvent(EventId.TeamUpSweep, FastRefresh);
        }
        protected override void OnHide()
        {
            base.OnHide();
            // Releases the HD that InitData registered, using the same id built from the stage,
            // before the selection is dropped.
            if (curLayerDb != null)
                HDManager.Ins.ReleaseMultHD(HDManager.GetHDID(139, curLayerDb.stage), component.hD.gameObject);
            curLayerDb = null;
            layerList.Clear();
            Timer.Clear(OnTimerCd);
        }
        void InitData(int sceneId)
        {
            // Releases the previous stage's HD before registering the new one, so repeated
            // SwitchView calls keep one registration per stage. GetLayerDBBySceneId must return a
            // record, or .stage throws.
            if (curLayerDb != null)
                HDManager.Ins.ReleaseMultHD(HDManager.GetHDID(139, curLayerDb.stage), component.hD.gameObject);
            curLayerDb = TeamData.Ins.GetLayerDBBySceneId(sceneId);
            HDManager.Ins.RegisterMultHD(HDManager.GetHDID(139, curLayerDb.stage), component.hD.gameObject);
            List<TeamMountainDB> layers=TeamData.Ins.GetLayerListByStage(curLayerDb.stage);
            layerList.Clear();
            // Reverses the stage's layer list into layerList.
            for (int i = layers.Count-1; i >= 0; i--)
            {
                layerList.Add(layers[i]);
            }
        }
        void LoadCom()
        {
            component.title.text = Lang.Ins.DBGet(curLayerDb.StageName);
            // Auto-enter tips, the call button and private tips appear only for a team leader.
            GameObjectUtil.SetActive(component.autoTips, TeamData.Ins.HasTeam&&TeamData.Ins.IsLeader);
            GameObjectUtil.SetActive(component.callBtn, TeamData.Ins.HasTeam && TeamData.Ins.IsLeader);
            GameObjectUtil.SetActive(component.privateTips, TeamData.Ins.HasTeam && TeamData.Ins.IsLeader);
            privateToggle.isOn = TeamData.Ins.IsPrivate;
            autoToggle.isOn = TeamData.Ins.IsAutoEnter;
            // bind starts visible and is hidden only for a team member who is not the leader.
            GameObjectUtil.SetActive(component.bind,true);
            if (TeamData.Ins.HasTeam)
            {
                component.jionRoomBtnTxt.text = Lang.Ins.Get("离开队伍");
                if (TeamData.Ins.IsLeader)
                {
                    component.challengeBtnTxt.text = string.Format(Lang.Ins.Get("挑战第{0}层"),curLayerDb.layer);
                }
                else
                {
                    component.challengeBtnTxt.text = Lang.Ins.Get("最小化");
                    GameObjectUtil.SetActive(component.bind, false);
                }
            }
            else
            {
                component.jionRoomBtnTxt.text = Lang.Ins.Get("队伍大厅");
                component.challengeBtnTxt.text = Lang.Ins.Get("创建队伍");
            }
            // personBuff is split on '=' and '_' and tokens 1 and 3 are buff ids. For example,
            // "x=11_y=22" gives ["x","11","y","22"] and buffs 11 and 22. Fewer than four tokens or
            // a non-numeric token throws.
            GameObjectUtil.SetActive(component.buffTips1,!string.IsNullOrEmpty(curLayerDb.personBuff));
            GameObjectUtil.SetActive(component.buffTips2,!string.IsNullOrEmpty(curLayerDb.personBuff));
            if(!string.IsNullOrEmpty(curLayerDb.personBuff))
            {
                // Highlights the buff line matching the current headcount: two members light the
                // first line, three light the second, and one lights neither.
                var color1 = TeamData.Ins.MemberCount == 2 ? "2ab720" : "3c3a3a";
                var color2 = TeamData.Ins.MemberCount == 3 ? "2ab720" : "3c3a3a";
                
                string[] temp = curLayerDb.personBuff.Split('=', '_');
                var db1 = DB.Get<BuffDB>(int.Parse(temp[1]));
                var db2 = DB.Get<BuffDB>(int.Parse(temp[3]));
                component.buffTips1.text="<color=#"+color1+">"+Lang.Ins.Get("双人Buff：")+Lang.Ins.DBGet (db1.desc) + "</color>";
                component.buffTips2.text = "<color=#"+color2+">"+Lang.Ins.Get("三人Buff：") +Lang.Ins.DBGet(db2.desc) + "</color>";
            }
            // Runs after the labels above are set, so an active auto-enter countdown overwrites
            // the leader's challenge label.
            ShowAutoEnterCountDown();
            ShowCallCountDown();
        }
        void LoadLayer()
        {
            // The start index is layer - 1, but the selection uses the reversed index Count -
            // layer. For example, with 5 layers and layer 2, the start index is 1 and the selected
            // index is 3.
            layerGroup.OnlySetData(layerList, curLayerDb.layer - 1, Alignment.Bottom);
            layerGroup.SetSelectedId(layerList.Count - curLayerDb.layer,false);
        }
        void LoadPlayer()
        {
            for (int i = 0; i < playerItems.Length; i++)
            {
                // Passes whatever sits in each MemberList slot; OnClickChallenge's null check
                // shows that empty slots can be null.
                playerItems[i].SetData(TeamData.Ins.MemberList[i]);
            }
        }
        void RefreshData()
        {
            for (int i = 0; i < playerItems.Length; i++)
            {
                playerItems[i].RefreshData(curLayerDb);
            }
        }
        void ChooseLayer()
        {
            // Stores the selection in TeamData; OnTeamChangeScene reads SceneCfgID back for
            // non-leaders.
            TeamData.Ins.SceneCfgID = curLayerDb.id;
            component.layerTxt.text = String.Format(Lang.Ins.Get("第{0}层"),curLayerDb.layer);
            // Only the leader's challenge label follows the layer; a non-leader keeps the label
            // LoadCom set.
            if(TeamData.Ins.IsLeader)
                component.challengeBtnTxt.text = string.Format(Lang.Ins.Get("挑战第{0}层"), curLayerDb.layer);
            bool isPass=TeamData.Ins.CheckLayerIsPass(curLayerDb.stage,curLayerDb.layer);
            GameObjectUtil.SetActive(component.passIma,isPass);
            LoadDropPrize();
            LoadTeamPrize();
            RefreshData();
        }
        void SetFastBtn()
        {
            // While in a team the sweep button is hidden. Otherwise it is shown, and it has its
            // default look only when the layer is not passed today and the meridian stage reaches
            // sweepMeridianStage. OnFastBtn repeats these checks to choose a message.
            if (TeamData.Ins.HasTeam)
            {
                GameObjectUtil.SetActive(component.fastBtn,false);
                return;
            }
            if (TeamData.Ins.CheckLayerIsPass(curLayerDb.stage, curLayerDb.layer))
            {
                GameObjectUtil.SetActive(component.fastBtn,true);
                component.fastBtn.SetGray(false);
                return;
            }
            if (MeridianData.Ins.Stage >= curLayerDb.sweepMeridianStage)
            {
                GameObjectUtil.SetActive(component.fastBtn, true);
                component.fastBtn.SetDefault();
            }
            else
            {
                GameObjectUtil.SetActive(component.fastBtn, true);
                component.fastBtn.SetGray(false);
            }
        }
        void LoadDropPrize()
        {
            bool isPass=TeamData.Ins.CheckLayerIsPass(curLayerDb.stage, curLayerDb.layer);
            // The drop record shares the layer's id, and dropItem holds '='-separated item ids.
            // For example, "101=205" yields two icons.
            var layerDB = DB.Get<TeamUpDropDB>(curLayerDb.id);
            // Hides the whole pool first so icons left over from a longer previous list stay
            // hidden.
            foreach (var item in dropItems)
            {
                GameObjectUtil.SetActive(item,false);
            }
            string[] itemStrs=layerDB.dropItem.Split('=');
            for (int j = 0; j < itemStrs.Length; j++)
            {
                int id = int.Parse(itemStrs[j]);
                var itemDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(id);
                // Clones a new icon only when index j is beyond the pool, e.g. the third item with
                // two pooled.
                if(dropItems.Count<j+1)
                {
                    GameObject target = UnityEngine.Object.Instantiate(dropItemObj, component.dropPrize.transform) as GameObject;
                    dropItems.Add(target);
                }
                GameObjectUtil.SetActive(dropItems[j],true);
                var quaImg = dropItems[j].transform.GetComponent<Image>();
                var prizeImg = dropItems[j].transform.Find("PrizeIcon").GetComponent<Image>();
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemDB.quality), quaImg);
                LoadTex2d(UIAssetDefine.AtLoadItem + itemDB.icon, prizeImg);
                // id is declared inside the loop, so each button's lambda opens its own item;
                // assigning OnClickEvent replaces any handler from an earlier load.
                dropItems[j].GetComponent<S3Button>().OnClickEvent = () =>
                {
                    TipsUtils.OpenCommonItemPop(id);
                };
            }
            // After 0.1 seconds the prize container's anchored position is reset to zero, so a
            // reused container starts back at its origin.
            Timer.Once(0.1f,()=>
            {
                ((RectTransform)(component.dropPrize.transform)).anchoredPosition=Vector2.zero;
            });
        }
        void LoadTeamPrize()
        {
            // Shows only the first currency entry; First() throws if PRIZE_CurrencyStruct is
            // empty.
            var prize=curLayerDb.PRIZE_CurrencyStruct.First();
            var itemId=prize.Key;
            var value=prize.Value;
            var itemDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(itemId);
            component.teamPrize.OnClickEvent = () =>
            {
                TipsUtils.OpenCommonItemPop(itemId);
            };
            LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemDB.quality), component.teamPrize.image);
            LoadTex2d(UIAssetDefine.AtLoadItem + itemDB.icon, component.teamPrizeIcon);
            component.teamPrizeNumTxt.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(itemId,value);
        }
        void ShowCountDown()
        {
            // EnterTime and server time are in milliseconds; scaling by 0.001 and truncating turns
            // 4500 ms left into 4 seconds.
            int time = (int)((TeamData.Ins.EnterTime - ServerTime.Ins.Time) * 0.001f);
            component.challengeBtnTxt.text = string.Format(Lang.Ins.Get("挑战第{0}层（{1}）"), curLayerDb.layer, time);
            Timer.Loop(1, OnTimerCd);
        }
        void HideCountDown()
        {
            // Stops the module-side enter countdown as well as this window's ticking, then
            // restores the plain challenge label.
            TeamModule.Ins.StopEnterCountDown();
            component.challengeBtnTxt.text = string.Format(Lang.Ins.Get("挑战第{0}层"), curLayerDb.layer);
            Timer.Clear(OnTimerCd);
        }
        void ShowAutoEnterCountDown()
        {
            // Only the leader sees the countdown; a deadline already passed just restores the
            // plain label.
            if(TeamData.Ins.IsLeader)
            {
                if(TeamData.Ins.EnterTime> ServerTime.Ins.Time)
                {
                    int time = (int)((TeamData.Ins.EnterTime - ServerTime.Ins.Time) * 0.001f);
                    component.challengeBtnTxt.text = string.Format(Lang.Ins.Get("挑战第{0}层（{1}）"), curLayerDb.layer, time);   
                    Timer.Loop(1, OnTimerCd);
                }
                else
                {
                    component.challengeBtnTxt.text = string.Format(Lang.Ins.Get("挑战第{0}层"), curLayerDb.layer);
                }
            }
        }
        void ShowCallCountDown()
        {
            //只有队长才显示冷却时间
            if(TeamData.Ins.IsLeader)
            {
                // While the call deadline is ahead, the button shows the remaining seconds, is
                // grayed, and a one-second loop keeps it updated.
                if(TeamData.Ins.CallTimeLimit>ServerTime.Ins.Time)
                {
                    int time = (int)((TeamData.Ins.CallTimeLimit- ServerTime.Ins.Time) * 0.001f);
                    component.callBtnTxt.text =string.Format("({0})",time);
                    Timer.Loop(1, OnTimerCallCd);
                    component.callBtn.SetGray(false);
                }
                else
                {
                    component.callBtnTxt.text = Lang.Ins.Get("喊人");
                    component.callBtn.SetDefault();
                }
            }
        }
        void OnTimerCd()
        {
            // Once the deadline has passed, the loop stops itself and restores the plain challenge
            // label.
            if(TeamData.Ins.EnterTime<ServerTime.Ins.Time)
            {
                Timer.Clear(OnTimerCd);
                component.challengeBtnTxt.text = string.Format(Lang.Ins.Get("挑战第{0}层"), curLayerDb.layer);
                return;
            }
            int time = (int)((TeamData.Ins.EnterTime - ServerTime.Ins.Time) * 0.001f);
            component.challengeBtnTxt.text = string.Format(Lang.Ins.Get("挑战第{0}层（{1}）"), curLayerDb.layer, time);
        }
        void OnTimerCallCd()
        {
            // Still cooling down, for example 30000 ms left shows 30; at expiry the label, timer
            // and button look are restored.
            if (TeamData.Ins.CallTimeLimit > ServerTime.Ins.Time)
            {
                int time = (int)((TeamData.Ins.CallTimeLimit - ServerTime.Ins.Time) * 0.001f);
                component.callBtnTxt.text = string.Format("（{0}）", time);
                return;
            }
            component.callBtnTxt.text = Lang.Ins.Get("喊人");
            Timer.Clear(OnTimerCallCd);
            component.callBtn.SetDefault();
        }
        void OnOpenRulePop()
        {
            TipsUtils.OpenCommonRulePop(90);
        }
        /// <summary>
        /// With no team, every cell is clickable. A non-leader member can click none. A leader can
        /// click only cells with TeamMountainDB data whose layer CheckLayerIsOpen accepts.
        /// </summary>
        private bool ItemClickFilter(LoopScrollCellItem item)
        {
            if (!TeamData.Ins.HasTeam)
                return true;
            if (!TeamData.Ins.IsLeader)
                return false;
            var cfg = item.Data as TeamMountainDB;
            return cfg != null && TeamData.Ins.CheckLayerIsOpen(cfg.stage, cfg.layer);
        }
        void OnStageItemClick(LoopScrollCellItem item)
        {
            var cfg = item.Data as TeamMountainDB;
            // Reference comparison, so clicking the layer already shown does nothing.
            if (cfg != null && cfg!=curLayerDb)
            {
                curLayerDb=cfg;
                ChooseLayer();
                // The leader broadcasts the choice only when someone else is in the team; members
                // receive it as TeamLeaderChooseLayer.
                if (TeamData.Ins.IsLeader && TeamData.Ins.MemberCount > 1)
                {
                    BaseRequester<TeamUpRequester>.Ins.OnTeamUpLeaderChooseLayer(cfg.id);
                }
            }
        }
        void OnClickJionRoom()
        {
            if (TeamData.Ins.HasTeam)
            {
                // Leaving goes through a confirmation popup whose confirm action is QuitTeam.
                TipsUtils.OpenPopView(Lang.Ins.Get("是否离开当前队伍"),BaseRequester<TeamRequester>.Ins.QuitTeam,null,"确定","取消","提示",true);
            }
            else
            {
                // Copies the id before Close so the lobby callback does not rely on curLayerDb,
                // which OnHide sets to null.
                int sceneId=curLayerDb.id;
                Close();
                WindowManager.Ins.Open<TeamLobbyWindow>(UIRootType.UI, null, null,()=>
                {
                    SystemId.Open(139,sceneId);
                });
            }
        }
        void OnClickChallenge()
        {
            if (TeamData.Ins.HasTeam)
            {
                if (TeamData.Ins.IsLeader)
                {
                    // Every non-null member must pass CanEnter for the layer; the first failure
                    // shows that member's name and aborts the entry.
                    foreach (var item in TeamData.Ins.MemberList)
                    {
                        if(item!=null&&!item.CanEnter(curLayerDb))
                        {
                            TipsUtils.OpenTips(String.Format( Lang.Ins.Get("{0}，未满足条件"),item.proto.Name.ToStringUtf8()));
                            return;
                        }
                    }
                    // IsAutoNext is cleared before the enter request is sent, and the window then
                    // closes.
                    TeamData.Ins.IsAutoNext=false;
                    BaseRequester<TeamUpRequester>.Ins.OnTeamUpDungeonEnter(curLayerDb.id);
                    Close();
                }
                else
                {
                    // For a non-leader this button closes every window.
                    WindowManager.Ins.CloseAll(true);
                }
            }
            else
            {
                // Without a team, the button creates one for the current layer's id.
                BaseRequester<TeamRequester>.Ins.CreateTeam(curLayerDb.id);
            }
        }
        void OnClickBuff()
        {
            // Parses personBuff with the same token layout as LoadCom and passes both buff
            // descriptions to the popup.
            string[] temp = curLayerDb.personBuff.Split('=', '_');
            var db1 = DB.Get<BuffDB>(int.Parse(temp[1]));
            var db2 = DB.Get<BuffDB>(int.Parse(temp[3]));
            WindowManager.Ins.Open<TeamImproveInfoPopWindow>(UIRootType.PopUI, new TeamImproveInfoPopWindow.Data(){txt1=Lang.Ins.Get("双人Buff：")+Lang.Ins.DBGet (db1.desc),txt2=Lang.Ins.Get("三人Buff：") +Lang.Ins.DBGet(db2.desc)});
        }
        void OnClickCall()
        {
            // A call is refused while the cooldown deadline lies in the future.
            if (TeamData.Ins.CallTimeLimit > ServerTime.Ins.Time)
            {
                TipsUtils.OpenLangTips("喊话冷却中，请稍后再试");
                return;
            }
            // Sets the deadline locally before sending the invite so the countdown starts at once;
            // teamUpCD is in seconds, so 60 gives 60000 ms.
            TeamData.Ins.CallTimeLimit=ServerTime.Ins.Time+RoleUtils.SundryDb.teamUpCD*1000;
            ShowCallCountDown();
            BaseRequester<TeamUpRequester>.Ins.OnTeamUpChatChannelInvite();
            TipsUtils.OpenLangTips("已在招募频道、门派频道发布组队信息");
        }
        protected void OnBtnChat()
        {
            // Selects the team channel before opening chat so the window opens on it.
            ChatData.Ins.selChannelType = ChatEnums.ChatChannelType.duiwu;
            WindowManager.Ins.Open<ChatWindow>(UIRootType.PopUI);
        }
        void OnFastBtn()
        {
            // Requires either sweep privilege; without one, the shop popup opens if system 83 is
            // opened, otherwise the lock tip is shown.
            if (!GlobalModule.SelfData.SweepPrivilege&&!GlobalModule.SelfData.MonthCardSweepPrivilege)
            {
                if (SystemOpener.Ins.IsOpened(83, false))
                    WindowManager.Ins.Open<ShopSweepPopWindow>(UIRootType.PopUI);
                else
                    TipsUtils.OpenTips(SystemOpener.Ins.GetUnSystemOpenTip(83));
                return;
            }
            if (TeamData.Ins.CheckLayerIsPass(curLayerDb.stage, curLayerDb.layer))
            {
                TipsUtils.OpenTips("今日已通关该层");
                return;
            }
            if (MeridianData.Ins.Stage >= curLayerDb.sweepMeridianStage)
            {
                // The sweep request carries the stage, not the layer; a later TeamUpSweep event,
                // if raised, runs FastRefresh.
                BaseRequester<TeamUpRequester>.Ins.OnTeamUpDUNGEON_SWEEP(curLayerDb.stage);
            }
            else
            {
                TipsUtils.OpenTips(String.Format(Lang.Ins.Get("经脉达到{0}阶可扫荡"),curLayerDb.sweepMeridianStage));
            }
        }

        #region Event
        void OnPrivateToggleChange(bool isOn)
        {
            // Only sends the private flag to the server; LoadCom later sets the toggle from
            // TeamData.IsPrivate.
            BaseRequester<TeamRequester>.Ins.TeamPrivateSet(isOn);
        }
        void OnAutoToggleChange(bool isOn)
        {
            // Stores the auto-enter flag locally, then starts or stops the countdown depending on
            // CheckFullAndAutoEnter.
            TeamData.Ins.IsAutoEnter=isOn;
            if (TeamModule.Ins.CheckFullAndAutoEnter())
            {
                ShowCountDown();
            }
            else
            {
                HideCountDown();
            }
        }
        /// <summary>
        /// Entering a team redraws buttons, players and slot data, but not the layer list.
        /// </summary>
        void OnTeamEnter()
        {
            LoadCom();
            LoadPlayer();
            RefreshData();
            SetFastBtn();
        }
        void OnTeamLeave()
        {
            LoadCom();
            LoadPlayer();
            SetFastBtn();
        }
        void OnTeamMemberAdd()
        {
            LoadCom();
            LoadPlayer();
            RefreshData();
        }
        void OnTeamMemberLeave()
        {
            LoadCom();
            LoadPlayer();
        }
        void OnTeamLeaderChooseLayer(object data)
        {
            // The payload is a layer id and is ignored when it matches the current layer. If no
            // entry in layerList matches, the selection stays the same but everything is still
            // redrawn.
            int layerId=(int)data;
            if(curLayerDb.id==layerId)
                return;
            for (int i = 0; i < layerList.Count; i++)
            {
                if (layerList[i].id == layerId)
                {
                    curLayerDb=layerList[i];
                    // Scrolls the list to the matched cell and marks it selected without raising a
                    // click.
                    layerGroup.SrollToCell(i, 3000, null);
                    layerGroup.SetSelectedId(i,false);
                    break;
                }
            }
            LoadCom();
            LoadPlayer();
            ChooseLayer();
        }
        void OnTeamChangeScene()
        {
            // The leader already chose the scene locally, so only members rebuild from
            // TeamData.SceneCfgID; member slots are not reloaded here.
            if (!TeamData.Ins.IsLeader)
            {
                InitData(TeamData.Ins.SceneCfgID);
                LoadCom();
                LoadLayer();
                ChooseLayer();
            }
        }
        void OnTeamInfoGet()
        {
            LoadPlayer();
        }
        void OnTeamUpDailyReset()
        {
            // A daily reset redraws each member slot against the current layer.
            RefreshData();
        }
        #endregion
    }
}
