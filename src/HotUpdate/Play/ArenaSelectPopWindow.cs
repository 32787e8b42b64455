/*
 * Lets the player set up the arena fight team and start a challenge, always working on team
 * arenaData.ArenaMountainDB.fightTeamId. The window shows three main slots through TeamActorItem,
 * three assist slots built from child transforms of assistTeam, a daily element bonus line, a
 * currency bar and a free-count or cost block. OnShow runs Refresh, where RefreshCom must come
 * before RefreshTeam because it stores the day's wuxing that RefreshTeam passes to each slot.
 * Team, leader, weapon spirit, assist, currency and bag events redraw only the matching parts. The
 * challenge button runs a chain of checks and, if all pass, goes through TeamData with ArenaMatch
 * as the callback that opens the match window.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// 斗技阵容选择窗口
    /// </summary>
    public class ArenaSelectPopWindow : DoWindow
    {
        ArenaSelectPopComponent component;
        LoopScrollCellList scrollView;
        private ArenaData arenaData;
        /// <summary>
        /// Main slot views, filled in OnInited from actorTeam's children by index, and released on
        /// hide.
        /// </summary>
        TeamActorItem[] actorItems = new TeamActorItem[3];
        /// <summary>
        /// Roots of the assist slots, taken from the first three children of assistTeam;
        /// InitAssistView looks up its Ui and Actor children by path.
        /// </summary>
        Transform[] assistActorItems = new Transform[3];
        /// <summary>
        /// Element of today's bonus, set by RefreshCom and handed to every slot by RefreshTeam.
        /// </summary>
        int wuxing;

        public ArenaSelectPopWindow()
        {
            LoadViewPrefab("Arena/ArenaSelectPop.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, this.RectTransform);
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new ArenaSelectPopComponent(Transform);

            scrollView = component.container.GetComponent<LoopScrollCellList>();
            for (int i = 0; i < component.actorTeam.transform.childCount; i++)
            {
                Transform child = component.actorTeam.transform.GetChild(i);
                // Each child is activated before it is wrapped, so a slot hidden in the prefab
                // still appears.
                GameObjectUtil.SetActive(child, true);
                actorItems[i] = new TeamActorItem(child, this);
            }

            for (int i = 0; i < 3; i++)
            {
                assistActorItems[i] = component.assistTeam.transform.GetChild(i);
            }

            arenaData = ManagedSingleton<ArenaData>.Ins;
            component.quitBtn.OnClickEvent = Close;
            component.challengeBtn.OnClickEvent = OnBtnChallenge;
            component.autoWearBtn.OnClickEvent = OnAutoPutOn;
            component.currency1.OnClickEvent = () => { OnOpenItemPop(1); };//眼币
            component.currency2.OnClickEvent = () => { OnOpenItemPop(arenaData.CostId); };//竞技卷
            component.currency3AddBtn.OnClickEvent = OnOpenBuyPop;//增加挑战次数
            component.cost.OnClickEvent = () => { OnOpenItemPop(arenaData.CostId); };//消耗消耗物
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
        }

        protected override void OnShow()
        {
            base.OnShow();
            Refresh();
        }

        protected override void OnHide()
        {
            base.OnHide();
            foreach (var item in actorItems)
            {
                item.Release();
            }
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.Actor_AddMember_OK, OnActorAddMember, -1);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Actor_Leader_Set_Ok, OnLeaderChange, -1);
            Singleton<EventModule>.Ins.WatchEvent(EventId.WeaponSpirit_PutOnOk, OnWeaponSpiritPutOnOk, -1);
            //免费挑战次数和道具拥有数量的监听
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_CurrencyChange, OnCurrencyChange, -1);
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_BagItemChange, OnBagItemChange, -1);
            //助战
            Singleton<EventModule>.Ins.WatchEvent(EventId.Actor_Assist_Up_Ok, RefreshAssist, -1);
            // Both assist events share the parameterless RefreshAssist, which redraws all three
            // assist slots.
            Singleton<EventModule>.Ins.WatchEvent(EventId.Actor_Assist_Up_Down, RefreshAssist, -1);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Actor_AddMember_OK, OnActorAddMember);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Actor_Leader_Set_Ok, OnLeaderChange);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.WeaponSpirit_PutOnOk, OnWeaponSpiritPutOnOk);

            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_CurrencyChange, OnCurrencyChange);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_BagItemChange, OnBagItemChange);

            Singleton<EventModule>.Ins.RemoveEvent(EventId.Actor_Assist_Up_Ok, RefreshAssist);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Actor_Assist_Up_Down, RefreshAssist);
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            // Registered in OnRegisterHD and released in OnUnRegisterHD with the same id and
            // object.
            HDManager.Ins.RegisterMultHD(HDManager.GetHDID(3, 0), component.challengeHD.gameObject);
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            HDManager.Ins.ReleaseMultHD(HDManager.GetHDID(3, 0), component.challengeHD.gameObject);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.autoMerge_Txt.text = Singleton<Lang>.Ins.Get("自动上阵");
            component.ChallengeBtnAutoMerge_TxtT.text = Singleton<Lang>.Ins.Get("挑战");
        }

        private void Refresh()
        {
            // RefreshCom runs first so wuxing is set before RefreshTeam uses it.
            RefreshCom();
            RefreshTeam();
            RefreshWearBtn();
            RefreshLeader();
            RefreshCurrency();
            RefreshAssist();
        }

        /// <summary>
        /// 右上角的眼币和消耗物
        /// </summary>
        private void RefreshCurrency()
        {
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(1).icon, component.currency1Icon);//眼币icon
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(arenaData.CostId).icon, component.currency2Icon);//竞技卷icon
            // The ticket icon appears both in the top bar and in the cost block.
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(arenaData.CostId).icon, component.cost_icon_img);//竞技卷icon

            int tempcost = ManagedSingleton<BagData>.Ins.GetBagItemCount(arenaData.CostId);
            component.currency1Num.text = ManagedSingleton<BagData>.Ins.GetValuesStr(CurrencyType.GoldBound);//眼币数量
            component.currency2Num.text = tempcost.ToString();//竞技卷数量

            // Both parts start hidden, and exactly one is shown below: the free text while
            // FreeTimes > 0, the cost block otherwise.
            GameObjectUtil.SetActive(component.free_txt, false);
            GameObjectUtil.SetActive(component.cost, false);
            // The cost block shows the held count rather than CostNum, colored when short, e.g.
            // holding 1 with CostNum 2.
            if (tempcost >= arenaData.CostNum)
            {
                component.cost_num_txt.text = tempcost.ToString();
            }
            else
            {
                component.cost_num_txt.text = string.Format("<color=#ff0000>{0}</color>", tempcost);
            }
            component.free_txt.text = string.Format("{0}{1}/{2}", Singleton<Lang>.Ins.Get("免费挑战次数："), arenaData.FreeTimes, arenaData.ArenaMountainDB.free);
            if (arenaData.FreeTimes > 0)
            {
                GameObjectUtil.SetActive(component.free_txt, true);
            }
            else
            {
                GameObjectUtil.SetActive(component.cost, true);
            }
        }

        /// <summary>
        /// 队长
        /// </summary>
        private void RefreshLeader()
        {
            ManagedSingleton<ActorData>.Ins.GetLeaderCell(arenaData.ArenaMountainDB.fightTeamId);
            // Each slot then updates its own leader marker through SetLeaderDisable.
            for (int i = 0; i < actorItems.Length; i++)
            {
                actorItems[i].SetLeaderDisable();
            }
        }
        /// <summary>
        /// 刷新助战界面
        /// </summary>
        private void RefreshAssist()
        {
            // Entries are indexed by assist slot, and a null entry means that slot is empty.
            var assists = ManagedSingleton<ActorData>.Ins.GetAssistActorsByTeam(arenaData.ArenaMountainDB.fightTeamId);
            for (int i = 0; i < 3; i++)
            {
                InitAssistView(i, assists[i]);
            }
            // The auto-wear button state depends on the assist team, so it is recomputed after
            // every assist redraw.
            RefreshWearBtn();
        }
        //初始化助战界面
        private void InitAssistView(int cell, ActorInfo actorInfo)
        {
            Transform root = assistActorItems[cell];
            GameObject ui = root.Find("Ui").gameObject;
            Transform actor = root.Find("Actor");

            // idx holds the slot for the lambda, and the handler is assigned rather than added, so
            // repeated redraws leave one handler per slot.
            int idx = cell;
            root.GetComponent<S3Button>().OnClickEvent = () => OnClickAssistAdd(idx);
            if (actorInfo != null)
            {
                GameObjectUtil.SetActive(ui, false);
                GameObjectUtil.SetActive(actor, true);

                Text txt = root.Find("Actor/StarGrp/StarTxt").GetComponent<Text>();
                Image bg = root.Find("Actor/Bg").GetComponent<Image>();
                Image icon = root.Find("Actor/Icon").GetComponent<Image>();

                // A filled slot shows star count, head icon and a quality background.
                txt.text = $"{actorInfo.proto.Star}";
                LoadTex2d(UIAssetDefine.AtLoadHead + actorInfo.db.headIcon, icon);
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetActorCellQualityImg(actorInfo.db.quality), bg);
            }
            else
            {
                GameObjectUtil.SetActive(actor, false);
                GameObjectUtil.SetActive(ui, true);

                var locker = root.Find("Ui/LockIma").GetComponent<Image>();
                var addBtnTxt = root.Find("Ui/AddBtn").GetComponent<Text>();
                addBtnTxt.text = Singleton<Lang>.Ins.Get("辅助古神");
                // An empty slot shows the lock image while system 150 is not opened and the add
                // label otherwise, never both.
                var is_locked = !SystemOpener.Ins.IsOpened(150, false);
                GameObjectUtil.SetActive(locker, is_locked);
                GameObjectUtil.SetActive(addBtnTxt, !is_locked);
            }
        }

        private void RefreshCom()
        {
            DateTime date = TimeUtil.GetDateMs(ServerTime.Ins.Time);
            // DayOfWeek runs Sunday 0 to Saturday 6, so subtracting 1 and wrapping negatives maps
            // Monday to 0 and Sunday to 6; this is the index into AddGodAttackPer.
            int day = ((int)date.DayOfWeek) - 1;
            if (day < 0) day += 7;
            var attrData = arenaData.AddGodAttackPer[day];
            // attrData[0] is the bonus element and attrData[1] is the value formatted for
            // attribute 5.
            wuxing = attrData[0];

            ActorInfo[] actors = ManagedSingleton<ActorData>.Ins.GetActorsByTeam(arenaData.ArenaMountainDB.fightTeamId);
            bool isHas = false;
            // isHas becomes true when any non-null team member has today's element.
            for (int i = 0; i < actors.Length; i++)
            {
                if (actors[i] != null && actors[i].db.wuxing == attrData[0])
                {
                    isHas = true;
                    break;
                }
            }
            // With a match the text uses the highlight colors, the arrow shows and the icon is not
            // grayed; without one everything uses the gray color.
            string txtColor = isHas ? "#eb8500" : "#757575";
            string txtColor2 = isHas ? "#823939" : "#757575";
            GameObjectUtil.SetActive(component.attr1Arrow, isHas);
            string des = string.Format(Singleton<Lang>.Ins.Get("每出战一个{0}属性的古神，{1}{2}"), WuXing.GetNameByWuxing(attrData[0]), AttrUtils.GetAttrName(5), "<color=" + txtColor + ">" + AttrUtils.GetAttrValueStr(5, attrData[1], false) + "</color>");
            component.describe.text = "<color=" + txtColor2 + ">" + des + "</color>";
            UIConfigure.SetWuXingIcon(attrData[0], this, component.attrIcon);
            component.attrIcon.Gray(!isHas);
        }

        /// <summary>
        /// 点击助战
        /// </summary>
        /// <param name="cell"></param>
        private void OnClickAssistAdd(int cell)
        {
            // A closed system shows its unlock tip instead of opening the assist picker.
            if (!SystemOpener.Ins.IsOpened(150, false))
            {
                TipsUtils.OpenTips(SystemOpener.Ins.GetUnSystemOpenTip(150));
                return;
            }
            // The picker is told the team and the assist slot that was tapped.
            TeamCell cellData = new TeamCell(arenaData.ArenaMountainDB.fightTeamId, cell);
            SystemId.Open(150, cellData, null);
        }

        private void RefreshTeam()
        {
            ActorInfo[] actors = ManagedSingleton<ActorData>.Ins.GetActorsByTeam(arenaData.ArenaMountainDB.fightTeamId);
            for (int i = 0; i < actorItems.Length; i++)
            {
                // Each slot gets its actor, or null when empty, along with the team, its index,
                // the click handler and today's element for its display.
                actorItems[i].SetData(actors[i], arenaData.ArenaMountainDB.fightTeamId, i, OnClickActor, wuxing);
            }
        }

        private void RefreshWearBtn()
        {
            component.autoWearBtn.SetDefault();
            GameObjectUtil.SetActive(component.AutoWearBtnHDI, true);

            // The button stays enabled with its hint unless the equip check returns true while the
            // assist check returns false; only then is it grayed and its hint hidden.
            var isFit = ManagedSingleton<EquipData>.Ins.CheckIsMaxTeamGroup(arenaData.ArenaMountainDB.fightTeamId);
            var isAssistFit = ManagedSingleton<ActorData>.Ins.CheckIsMaxAssistTeamGroup(arenaData.ArenaMountainDB.fightTeamId);
            if (isFit && !isAssistFit)
            {
                component.autoWearBtn.SetGray(false);
                GameObjectUtil.SetActive(component.AutoWearBtnHDI, false);
            }
        }

        public void OnAutoPutOn()
        {
            // A grayed button, set by RefreshWearBtn, makes the click do nothing.
            if (component.autoWearBtn.IsGray)
            {
                return;
            }
            EquipInfo[] equips = ManagedSingleton<EquipData>.Ins.GetEquipByTeamId(arenaData.ArenaMountainDB.fightTeamId);
            ActorInfo[] actors = ManagedSingleton<ActorData>.Ins.GetActorsByTeam(arenaData.ArenaMountainDB.fightTeamId);
            // Collects the db id of the actor that will occupy each open main slot, which is later
            // passed to the assist auto-fill.
            List<int> inTeamAssists = new List<int>();
            for (int i = 0; i < 3; i++)
            {
                // Only slots reported open are filled; closed slots send no request and add no id.
                if (ManagedSingleton<ActorData>.Ins.CellIsOpen(i))
                {
                    BigInt power;
                    ManagedSingleton<EquipData>.Ins.GetMaxGroupByCell(i, out ActorInfo actor, out EquipInfo equip, out power);
                    //古神替换
                    if ((actor != null && actors[i] == null) || (actor != null && actor != actors[i]))
                    {
                        // The conditions reduce to a best actor that differs from the current one,
                        // including an empty slot; the add request is sent and the new id
                        // recorded. Otherwise the current actor's id, if any, is recorded.
                        BaseRequester<ActorRequester>.Ins.OnTeamAddMember(arenaData.ArenaMountainDB.fightTeamId, i, actor.db.id, false);
                        inTeamAssists.Add(actor.db.id);
                    }
                    else
                    {
                        if (actors[i] != null)
                        {
                            inTeamAssists.Add(actors[i].db.id);
                        }
                    }

                    // The best equip is put on when it differs from the current one; when there is
                    // no best equip but the slot holds one, that equip is taken off.
                    if ((equip != null && equips[i] == null) || (equip != null && equip != equips[i]))
                    {
                        //装备替换
                        BaseRequester<EquipRequester>.Ins.EquipPutOn(equip, arenaData.ArenaMountainDB.fightTeamId);
                    }
                    else if (equip == null && equips[i] != null)
                    {
                        //脱下装备
                        BaseRequester<EquipRequester>.Ins.EquipTakeOff(equips[i].db.id, arenaData.ArenaMountainDB.fightTeamId, i);
                    }
                }
            }
            // Runs after every slot request is sent, using the ids gathered above.
            ManagedSingleton<ActorData>.Ins.FastPutOnAssistActor(inTeamAssists, arenaData.ArenaMountainDB.fightTeamId);
        }

        private void OnActorAddMember(object data)
        {
            // The payload is the slot index that changed, and only that slot view is refreshed.
            int cell = (int)data;
            actorItems[cell].RefreshActor();
            actorItems[cell].PlayEffect();
            actorItems[cell].SetLeaderDisable();
            RefreshWearBtn();
            // RefreshCom reruns because a new member can change whether today's element is
            // matched.
            RefreshCom();
        }

        //神器穿戴成功
        private void OnWeaponSpiritPutOnOk(object data)
        {
            // The payload is an actor id; the loop stops at the first arena slot holding that
            // actor and updates only its weapon spirit.
            int actorId = (int)data;
            for (int i = 0; i < 3; i++)
            {
                // This searches the arena team, so the slot index matches the arena slot shown.
                ActorInfo actor = ManagedSingleton<ActorData>.Ins.GetActorsByTeam(arenaData.ArenaMountainDB.fightTeamId)[i];
                if (actor != null && actor.db.id == actorId)
                {
                    ItemEntity weaponSpirit = ManagedSingleton<WeaponSpiritData>.Ins.GetInfoByActorId(actor.db.id);
                    actorItems[i].InitWeaponSpirit(weaponSpirit);
                    break;
                }
            }
        }

        //按钮点击
        private void OnBtnChallenge()
        {
            // Checks run in order: non-empty team, not inside an instance zone, daily cap, ticket
            // cost when no free challenge is left, and no scene transition. The first failure
            // shows a tip and stops.
            ActorInfo[] actorInfos = ManagedSingleton<ActorData>.Ins.GetActorsByTeam(arenaData.ArenaMountainDB.fightTeamId);
            bool isActorNull = true;
            foreach (var item in actorInfos)
            {
                if (item != null)
                {
                    isActorNull = false;
                    break;
                }
            }
            if (isActorNull)
            {
                TipsUtils.OpenLangTips("请先上阵古神");
                return;
            }
            if (SceneModule.Ins.IsInstanceZones)
            {
                TipsUtils.OpenLangTips("当前正在副本中");
                return;
            }
            // A BaseChallengeMax of 0 means no cap; with a cap of 10, ChallengeTimes 10 blocks the
            // challenge.
            if (arenaData.ArenaMountainDB.BaseChallengeMax != 0 && arenaData.ChallengeTimes >= arenaData.ArenaMountainDB.BaseChallengeMax)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("今日挑战次数已达到上限"));
                return;
            }

            // The ticket is checked only when FreeTimes is 0, and a false result from
            // CheckItemEnough stops the challenge.
            if (arenaData.FreeTimes == 0 && !TipsUtils.CheckItemEnough(arenaData.CostId, arenaData.CostNum, true, Singleton<Lang>.Ins.Get("{0}不足，无法挑战")))
            {
                return;
            }
            if (LeaderUtils.SceneTransiting) // 主线正在切场景时不允许进入斗技
            {
                TipsUtils.OpenLangTips("主线正在切场景中，请重试");
                return;
            }

            // ArenaMatch is handed over as a callback, and the match window opens only through it.
            ManagedSingleton<TeamData>.Ins.EnterDungeonChestHasTeam(ArenaMatch);
        }

        //开始匹配
        private void ArenaMatch()
        {
            WindowManager.Ins.Open<ArenaMatchWindow>(UIRootType.Tip);
        }

        /// <summary>
        /// 选择某个古神
        /// </summary>
        /// <param name="cell"></param>
        private void OnClickActor(int cell)
        {
            // The actor popup gets the tapped slot and the arena team, and opens in the Top root.
            var data01 = new DungeonActorPopWindow.Data()
            {
                cell = cell,
                teamId = arenaData.ArenaMountainDB.fightTeamId
            };
            WindowManager.Ins.Open<DungeonActorPopWindow>(UIRootType.Top, data01);
        }

        /// <summary>
        /// 队长刷新
        /// </summary>
        /// <param name="data"></param>
        private void OnLeaderChange(object data)
        {
            var groupId = (int)data;
            // Leader changes for other teams are ignored.
            if (groupId != arenaData.ArenaMountainDB.fightTeamId)
            {
                return;
            }
            RefreshLeader();
        }

        /// <summary>
        /// 货币变化
        /// </summary>
        /// <param name="data"></param>
        private void OnCurrencyChange(object data)
        {
            // Only the value 1 updates the GoldBound counter.
            var hasChanged = (int)data;
            if (hasChanged == 1)
            {
                component.currency1Num.text = ManagedSingleton<BagData>.Ins.GetValuesStr(CurrencyType.GoldBound);
            }
        }

        /// <summary>
        /// 刷新消耗物
        /// </summary>
        /// <param name="data"></param>
        private void OnBagItemChange(object data)
        {
            var hasChanged = data as List<int>;
            // Updates the bar counter and the cost block with the same coloring rule as
            // RefreshCurrency, only when CostId is among the changed ids.
            if (hasChanged.Contains(arenaData.CostId))
            {
                int tempcost = ManagedSingleton<BagData>.Ins.GetBagItemCount(arenaData.CostId);
                component.currency2Num.text = tempcost.ToString();
                if (tempcost >= arenaData.CostNum)
                {
                    component.cost_num_txt.text = tempcost.ToString();
                }
                else
                {
                    component.cost_num_txt.text = string.Format("<color=#ff0000>{0}</color>", tempcost);
                }
            }
        }

        private void OnOpenItemPop(int itemId)
        {
            TipsUtils.OpenCommonItemPop(itemId);
        }

        /// <summary>
        /// 打开购买弹窗
        /// </summary>
        private void OnOpenBuyPop()
        {
            WindowManager.Ins.Open<ArenaBuyPopWindow>(UIRootType.PopUI);
        }
    }
}
