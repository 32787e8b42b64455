/*
 * Shows the pre-battle team setup popup for a boss dungeon. SwitchView receives a
 * BossDungeonInfoBase, picks the team from the dungeon type, and Refresh redraws allowed races,
 * limit rows, the blessing slot, three actor cells, three equip cells, the auto-wear button and
 * the leader mark. Event handlers each redraw only the section that changed, plus the auto-wear
 * button. Refresh uses the component, dictionaries and item arrays built in OnInited. The
 * challenge button runs several checks before sending an enter request, and the requester is
 * chosen by dungeon type.
 */
using HotUpdate.UIExtern;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class DungeonRingSelectPopWindow : DoWindow
    {
        private DungeonRingSelectPopComponent component;
        private LoopScrollCellList scrollView;

        private BossDungeonInfoBase dungeonInfo;

        /// <summary>
        /// Reusable limit rows. Index 0 is the prefab's own row, added in OnInited. LoadLimitItem
        /// appends clones only when a higher index is needed, so rows are kept and reused across
        /// refreshes.
        /// </summary>
        private List<GameObject> limitItems = new List<GameObject>();

        /// <summary>
        /// Maps display slots 0–5 to job images. OnShowUseJob fills them in order with the allowed
        /// race ids, so a slot number is not a race id.
        /// </summary>
        private Dictionary<int, Image> useJobImg;

        /// <summary>
        /// Both arrays are filled in OnInited from the children of equipTeam and actorTeam, in
        /// child order. The array index is the cell index used by data lookups and by events.
        /// </summary>
        private TeamEquipItem[] equipItems = new TeamEquipItem[3];
        private TeamActorItem[] actorItems = new TeamActorItem[3];

        private int wuxing;
        /// <summary>
        /// Set in SwitchView. It is the key for every actor, equip, leader and blessing lookup, and
        /// for filtering team-specific events.
        /// </summary>
        private int teamId;
        public DungeonRingSelectPopWindow()
        {
            LoadViewPrefab("Dungeon/DungeonRingSelectPop.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // data is expected to be a BossDungeonInfoBase. The next line reads it without a null
            // check.
            dungeonInfo = data as BossDungeonInfoBase;
            // GodForce dungeons use the team named in the dungeon's table row (BaseFightTeamId).
            // Every other type uses the player's main team.
            if (dungeonInfo.Type == DungeonMapType.GodForce)
            {
                teamId = dungeonInfo.db.BaseFightTeamId;
            }
            else
            {
                teamId = ActorData.Ins.MainTeamId;
            }
            Refresh();
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new DungeonRingSelectPopComponent(Transform);
            scrollView = component.container.GetComponent<LoopScrollCellList>();
            // Registering the prefab row first lets LoadLimitItem fill it before any clone is
            // made.
            limitItems.Add(component.limitItem);
            
            for (int i = 0; i < component.equipTeam.transform.childCount; ++i)
            {
                Transform o = component.equipTeam.transform.GetChild(i);
                GameObjectUtil.SetActive(o, true);
                equipItems[i] = new TeamEquipItem(o, this);
            }

            for (int i = 0; i < component.actorTeam.transform.childCount; ++i)
            {
                Transform o = component.actorTeam.transform.GetChild(i);
                GameObjectUtil.SetActive(o, true);
                actorItems[i] = new TeamActorItem(o, this);
            }

            useJobImg = new Dictionary<int, Image>()
            {
                {0,component.jobIma0 },
                {1,component.jobIma1 },
                {2,component.jobIma2 },
                {3,component.jobIma3 },
                {4,component.jobIma4 },
                {5,component.jobIma5 },
            };

            // Button callbacks are assigned, not added, so running OnInited again replaces them
            // instead of stacking them.
            component.quitBtn.OnClickEvent = Close;
            component.challengeBtn.OnClickEvent = OnBtnChallenge;
            component.autoWearBtn.OnClickEvent = OnAutoPutOn;
            component.godBless.OnClickEvent = OnOpenGodProtectPop;
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Only actor items are released on hide. The equip items have no matching call here.
            foreach (TeamActorItem effectItem in actorItems)
            {
                effectItem.Release();
            }
        }
        protected override void OnRegister()
        {
            base.OnRegister();

            // Each watch here has a matching RemoveEvent in OnUnRegister, and the handler
            // references must stay identical for removal to work.
            EventModule.Ins.WatchEvent(EventId.Actor_AddMember_OK, OnActorAddMember, -1);
            EventModule.Ins.WatchEvent(EventId.Equip_PutOn_OK, OnEquiPutOn, -1);
            EventModule.Ins.WatchEvent(EventId.God_Protect_Together_Change, OnGodProtectChange, -1);
            EventModule.Ins.WatchEvent(EventId.Actor_Leader_Set_Ok, OnLeaderChange, -1);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Actor_AddMember_OK, OnActorAddMember);
            EventModule.Ins.RemoveEvent(EventId.Equip_PutOn_OK, OnEquiPutOn);
            EventModule.Ins.RemoveEvent(EventId.God_Protect_Together_Change, OnGodProtectChange);
            EventModule.Ins.RemoveEvent(EventId.Actor_Leader_Set_Ok, OnLeaderChange);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.autoMerge_Txt.text = Lang.Ins.Get("自动上阵");
            component.ChallengeBtnAutoMerge_TxtT.text = Lang.Ins.Get("挑战");
            component.UseJobTxtT.text = Lang.Ins.Get("可使用的职业");
        }

        /// <summary>
        /// Every step reads dungeonInfo and teamId, so both must be set before this runs, as
        /// SwitchView does.
        /// </summary>
        private void Refresh()
        {
            OnShowUseJob();
            RefreshLimit();
            RefreshGodProtect();
            RefreshTeam();
            RefreshEquip();
            RefreshWearBtn();

            RefreshLeader();
        }

        private void RefreshLeader()
        {
            // Exactly the item whose index equals the leader cell gets the mark. A value outside
            // 0–2 leaves every item unmarked.
            int curLeader = ActorData.Ins.GetLeaderCell(teamId);
            for (int i = 0; i < actorItems.Length; i++)
            {
                actorItems[i].SetLeader(curLeader == i);
            }
        }

        /// <summary>
        /// Hides every row, then shows up to two. The first shown row is BaseActorDes formatted
        /// with BaseActorHurtPer and arrow_02; the next is BaseGodDes formatted with
        /// BaseActorHurtReducePer and arrow_01. For example, hurt 20 and reduce 0 gives a single
        /// row at index 0; both nonzero gives rows 0 and 1.
        /// </summary>
        private void RefreshLimit()
        {
            foreach (var item in limitItems)
            {
                GameObjectUtil.SetActive(item.gameObject, false);
            }
            int index = 0;
            if (this.dungeonInfo.db.BaseActorHurtPer != 0)
            {
                LoadLimitItem(index, string.Format(Lang.Ins.DBGet(this.dungeonInfo.db.BaseActorDes), this.dungeonInfo.db.BaseActorHurtPer), "arrow_02.png", this.dungeonInfo.db.BaseWuXing);
                index++;
            }
            if (this.dungeonInfo.db.BaseActorHurtReducePer != 0)
            {
                LoadLimitItem(index, string.Format(Lang.Ins.DBGet(this.dungeonInfo.db.BaseGodDes), this.dungeonInfo.db.BaseActorHurtReducePer), "arrow_01.png", this.dungeonInfo.db.BaseWuxingReduce);
                index++;
            }
        }
        /// <summary>
        /// index grows by at most one per call, so cloning one row is always enough. Each row must
        /// have children named Txt, Ima and Fork, or Find returns null.
        /// </summary>
        private void LoadLimitItem(int index, string text, string forkRes, int wuxing)
        {
            if (index > limitItems.Count - 1)
            {
                GameObject o = GameObject.Instantiate(component.limitItem, component.limitGroup.transform);
                limitItems.Add(o);
            }
            GameObjectUtil.SetActive(limitItems[index].gameObject, true);
            limitItems[index].transform.Find("Txt").GetComponent<Text>().text = text;
            UIConfigure.SetWuXingIcon(wuxing, this, limitItems[index].transform.Find("Ima").GetComponent<Image>(), false);
            LoadTex2d(UIAssetDefine.AtLoadCommon + forkRes, limitItems[index].transform.Find("Fork").GetComponent<Image>());
        }

        /// <summary>
        /// For GodForce only, walks race ids 1 to 6, skips forbidden ones and packs the rest into
        /// slots from 0. Example: forbidding {2,5} puts races 1, 3, 4 and 6 into slots 0–3; slots 4
        /// and 5 are not written here.
        /// </summary>
        private void OnShowUseJob()
        {
            GameObjectUtil.SetActive(component.useJob, dungeonInfo.Type == DungeonMapType.GodForce);
            if (this.dungeonInfo.Type == DungeonMapType.GodForce)
            {
                int index = 0;
                int[] notRace = dungeonInfo.GetForBidRace();
                for (int i = 1; i <= 6; i++)
                {
                    if (Array.IndexOf(notRace, i) == -1)
                    {
                        UIConfigure.SetRaceIcon(i, this, useJobImg[index], false);
                        index++;
                    }
                }
            }
        }

        /// <summary>
        /// A TogetherId of 0 means the team has no blessing: the add button shows and the three
        /// blessing visuals hide. Otherwise the background is picked by the blessing's element, and
        /// the element icon and item icon are loaded.
        /// </summary>
        private void RefreshGodProtect()
        {
            GodProtectTeamInfo teamInfo = GodProtectAbsData.Ins.GetTeamInfo(teamId);
            if (teamInfo.TogetherId != 0)
            {
                GameObjectUtil.SetActive(component.addBtn, false);
                GameObjectUtil.SetActive(component.blessAttr, true);
                GameObjectUtil.SetActive(component.blessIma, true);
                GameObjectUtil.SetActive(component.blessBg, true);

                GodProtectInfo info = GodProtectAbsData.Ins.GetInfo(teamInfo.TogetherId);
                LoadTex2d(UIAssetDefine.AtLoadGodProtect + UIConfigure.GetGodProtectWuXingBg(info.GodProtectDB.wuxing), component.blessBg, null, false);
                UIConfigure.SetWuXingIcon(info.GodProtectDB.wuxing, this, component.blessAttr, false);
                LoadTex2d(UIAssetDefine.AtLoadGodProtect+info.GodProtectDB.itemicon, component.blessIma);
            }
            else
            {
                GameObjectUtil.SetActive(component.addBtn, true);
                GameObjectUtil.SetActive(component.blessAttr, false);
                GameObjectUtil.SetActive(component.blessIma, false);
                GameObjectUtil.SetActive(component.blessBg, false);
            }
        }

        private void RefreshTeam()
        {
            // The actors array is read by cell index for cells 0–2. A null entry is passed as-is
            // to SetData as an empty cell.
            ActorInfo[] actors = ActorData.Ins.GetActorsByTeam(teamId);
            for (int i = 0; i < actorItems.Length; i++)
            {
                actorItems[i].SetData(actors[i], teamId, i, OnClickActor, wuxing);
            }
        }

        private void RefreshEquip()
        {
            // Each equip cell also gets the dungeon's forbidden races and forbidden element for
            // its display.
            EquipInfo[] equips = EquipData.Ins.GetEquipByTeamId(teamId);
            for (int i = 0; i < equipItems.Length; i++)
            {
                equipItems[i].SetData(equips[i], teamId, i, dungeonInfo.GetForBidRace(), dungeonInfo.db.BaseForbidWuxing);
            }
        }

        /// <summary>
        /// Starts from SetDefault with hD shown. Only when CheckIsMaxTeamGroup passes and the best
        /// blessing for this dungeon type is either absent or already set on the team does the
        /// button get SetGray(false) and hD get hidden.
        /// </summary>
        private void RefreshWearBtn()
        {
            component.autoWearBtn.SetDefault();
            GameObjectUtil.SetActive(component.hD, true);
            if (EquipData.Ins.CheckIsMaxTeamGroup(teamId, dungeonInfo.db.BaseWuXing, dungeonInfo.db.BaseForbidRace, 0))
            {
                GodProtectTeamInfo teamInfo = GodProtectAbsData.Ins.GetTeamInfo(teamId);
                GodProtectInfo godProtectInfo = GodProtectAbsData.Ins.GetMaxGodProtectInfo(this.dungeonInfo.Type);
                if (godProtectInfo == null || godProtectInfo.Id == teamInfo.TogetherId)
                {
                    component.autoWearBtn.SetGray(false);
                    GameObjectUtil.SetActive(component.hD, false);
                }
            }
        }

        /// <summary>
        /// Does nothing while the button is gray. For each open cell 0–2, asks EquipData for the
        /// best actor and equip under the dungeon's limits and sends a request only where it
        /// differs. The best blessing is then set if the team lacks it. Results come back through
        /// the watched events.
        /// </summary>
        public void OnAutoPutOn()
        {
            if (component.autoWearBtn.IsGray) { return; }

            // These arrays are read once before any request, so comparisons use the team as it was
            // when the button was pressed.
            EquipInfo[] equips = EquipData.Ins.GetEquipByTeamId(teamId);
            ActorInfo[] actors = ActorData.Ins.GetActorsByTeam(teamId);

            for (int i = 0; i < 3; i++)
            {
                if (ActorData.Ins.CellIsOpen(i, false, false, false))
                {
                    EquipInfo maxEquipInfo;
                    ActorInfo maxActorInfo;
                    BigInt hurt;
                    EquipData.Ins.GetMaxGroupByCell(i, out maxActorInfo, out maxEquipInfo, out hurt, this.dungeonInfo.db.BaseWuXing, this.dungeonInfo.GetForBidRace(), this.dungeonInfo.db.BaseForbidWuxing);
                    // Both halves require a non-null best actor, and a null current actor always
                    // differs from a non-null one. So this reduces to "best exists and is a
                    // different reference from the current one"; the same holds for the equip
                    // check below.
                    if (maxActorInfo != null && actors[i] == null || maxActorInfo != null && maxActorInfo != actors[i])
                    {
                        ActorRequester.Ins.OnTeamAddMember(teamId, i, maxActorInfo.db.id, false);
                    }
                    if (maxEquipInfo != null && equips[i] == null || maxEquipInfo != null && maxEquipInfo != equips[i])
                    {
                        EquipRequester.Ins.EquipPutOn(maxEquipInfo, this.teamId);
                    }
                }
            }
            GodProtectTeamInfo teamInfo = GodProtectAbsData.Ins.GetTeamInfo(teamId);
            // Like RefreshWearBtn, this looks up the best blessing with the dungeon type.
            GodProtectInfo maxInfo = GodProtectAbsData.Ins.GetMaxGodProtectInfo(this.dungeonInfo.Type);
            if (maxInfo != null && maxInfo.Id != teamInfo.TogetherId)
            {
                GodProtectRequester.Ins.SetTogether(maxInfo.Id, teamId);
            }
        }

        /// <summary>
        /// Rejects an actor whose race is in the forbidden list or whose element equals
        /// BaseForbidWuxing. Everything else passes.
        /// </summary>
        private bool Filter(ActorInfo actor)
        {
            if (dungeonInfo.GetForBidRace().Contains(actor.db.race)) { return false; }
            if (actor.db.wuxing == this.dungeonInfo.db.BaseForbidWuxing) { return false; }
            return true;
        }

        /// <summary>
        /// Opens the blessing picker for this team, passing the dungeon type in the field named
        /// wuxing.
        /// </summary>
        private void OnOpenGodProtectPop()
        {
            WindowManager.Ins.Open<DungeonGodProtectPopWindow>(UIRootType.Top, new DungeonGodProtectPopWindow.Data
            {
                teamId = this.teamId,
                wuxing = this.dungeonInfo.Type
            });
        }

        /// <summary>
        /// data is the boxed cell index. Only that actor cell is redrawn and its effect played, and
        /// the event is not filtered by team.
        /// </summary>
        private void OnActorAddMember(object data)
        {
            var cell = (int)data;
            actorItems[cell].RefreshActor();
            actorItems[cell].PlayEffect();
            RefreshWearBtn();
        }

        /// <summary>
        /// data is the equip id. The equip's own cell field picks which item refreshes.
        /// </summary>
        private void OnEquiPutOn(object data)
        {
            var equipId = (int)data;
            EquipInfo info = EquipData.Ins.GetEquipById(equipId);
            equipItems[info.cell].Refresh(info);
            RefreshWearBtn();
        }

        /// <summary>
        /// Checks run in order: already in an instance, then a scene transition in progress, then
        /// at least one actor on the team. Each failure shows a tip and stops.
        /// </summary>
        private void OnBtnChallenge()
        {
            // 副本正在进行
            if (SceneModule.Ins.IsInstanceZones)
            {
                TipsUtils.OpenLangTips("当前正在副本中");
                return;
            }
            // 正在场景切换
            else if (LeaderUtils.SceneTransiting)
            {
                TipsUtils.OpenLangTips("主线正在切场景中，请重试");
                return;
            }

            ActorInfo[] actors = ActorData.Ins.GetActorsByTeam(this.teamId);
            bool anyActor = false;
            foreach (var actor in actors)
            {
                if (actor != null)
                {
                    anyActor = true;
                    break;
                }
            }
            if (!anyActor)
            {
                TipsUtils.OpenLangTips("请先上阵古神");
                return;
            }

            // TeamData decides whether and when the callback runs. The enter request is sent only
            // from inside it.
            TeamData.Ins.EnterDungeonChestHasTeam(() =>
            {
                RequestEnter();
            });
        }

        /// <summary>
        /// Only YCDungeon uses the god-protect requester. Every other type, GodForce included, goes
        /// through the ring requester.
        /// </summary>
        private void RequestEnter()
        {
            if (dungeonInfo.Type == DungeonMapType.YCDungeon)
            {
                GodProtectDungeonRequester.Ins.RequestEnter();
            }
            else
            {
                RingDungeonRequester.Ins.RequestEnter();
            }
        }

        /// <summary>
        /// The blessing panel redraws only when data matches this team. The button is recalculated
        /// for any team's change, and the effect plays whenever this team has a blessing, even if
        /// the change was for another team.
        /// </summary>
        private void OnGodProtectChange(object data)
        {
            if ((int)data == this.teamId)
            {
                RefreshGodProtect();
            }
            RefreshWearBtn();
            if(GodProtectAbsData.Ins.GetTeamInfo(teamId).TogetherId != 0)
            {
                EffectUtils.PlayEffect(2100043, component.godBless.transform);
            }
        }

        /// <summary>
        /// Opens the actor picker for the clicked cell with exaltWuxing 0 and this dungeon's race
        /// and element limits.
        /// </summary>
        private void OnClickActor(int cell)
        {
            WindowManager.Ins.Open<DungeonActorPopWindow>(UIRootType.Top, new DungeonActorPopWindow.Data
            {
                cell = cell,
                teamId = this.teamId,
                exaltWuxing = 0,
                limitRace = this.dungeonInfo.GetForBidRace(),
                limitWuxing = this.dungeonInfo.db.BaseForbidWuxing
            });
        }

        /// <summary>
        /// Leader changes for other teams are ignored.
        /// </summary>
        private void OnLeaderChange(object data)
        {
            if((int)data == this.teamId)
            {
                RefreshLeader();
            }
        }
    }
}
