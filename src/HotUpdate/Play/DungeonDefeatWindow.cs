/*
 * Shows the defeat screen after a failed fight and decides how the player leaves it. SwitchView
 * stores the system id and the caller's type and sets the title. It may start a ten-second
 * countdown, then fills one of three panels: arena score and prizes, MoneyMouse prizes, or the
 * default list of strengthening routes. Tapping the mask and the countdown running out both reach
 * OnQuit. Inside an instance zone, OnQuit leaves the dungeon and, for most types, reopens the
 * originating system once the next scene is ready; elsewhere it just closes. Prize and route rows
 * are pooled in lists and reused on later shows.
 */
using AOT;
using HotUpdate.Asset;
using System.Collections.Generic;
using HotUpdate.Event;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;
using System;
using SuperScrollView;

namespace HotUpdate.Play
{
    /// <summary>
    /// 副本挑战失败界面
    /// </summary>
    public class DungeonDefeatWindow : Window
    {
        /// <summary>
        /// Payload that callers pass to SwitchView. SwitchView reads it without a null check, and
        /// on the default path strongWayIds must be non-null because LoadDefaultCom reads its
        /// Length.
        /// </summary>
        public class Data
        {
            public string title;
            /// <summary>
            /// Kept as object because OnQuit first matches it as an int and then by value, with a
            /// separate branch for non-int values.
            /// </summary>
            public object type;
            public string name = null;
            /// <summary>
            /// Copied into the window's CrossClose property in SwitchView.
            /// </summary>
            public bool crossClose = true;
            public int[] strongWayIds;
        }
        private DungeonDefeatComponent component;//自动生成的View组件集合
        /// <summary>
        /// Grows to the largest route count ever shown and never shrinks; on each show
        /// LoadDefaultCom hides every entry first and then reuses entries by index.
        /// </summary>
        private List<DungeonStrongWayItem> strongWayItems = new List<DungeonStrongWayItem>();
        private GameObject wayItemPrefeb;
        /// <summary>
        /// Seeded in OnInited with the prefab's own prizeItem, so index 0 reuses that template and
        /// only the second and later arena prizes are instantiated.
        /// </summary>
        private List<GameObject> pool = new List<GameObject>();

        const float TOP_HEIGHT = 75;
        /// <summary>
        /// Together with TOP_HEIGHT this sets the route panel height in LoadDefaultCom: one fixed
        /// header plus one row per route id.
        /// </summary>
        const float ITEM_HEIGHT = 100;

        /// <summary>
        /// Pool for MoneyMouse prize rows; like pool, it is seeded with the template row so index 0
        /// is the template itself.
        /// </summary>
        private List<GameObject> moneyPoo = new List<GameObject>();
        private int systemId;
        private object type;
        /// <summary>
        /// Seconds left on the auto-quit countdown; set to timer by ShowCountDown and lowered by
        /// OnTimerCd.
        /// </summary>
        private int NowTime;
        /// <summary>
        /// Starting value of the countdown in seconds; OnFixedLanguage also shows this value as the
        /// initial text.
        /// </summary>
        private readonly int timer = 10;

        public DungeonDefeatWindow()
        {
            LoadViewPrefab("Dungeon/DungeonDefeat.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new DungeonDefeatComponent(Transform);
            pool.Add(component.prizeItem.gameObject);
            // Any tap on the full-screen mask runs the same quit path as the countdown.
            component.mark.OnClickEvent = OnQuit;//任意位置关闭
            // Template row that LoadDefaultCom clones under component.content when more route
            // items are needed.
            wayItemPrefeb = component.strongWay.transform.Find("StrongWayItem").gameObject;
            moneyPoo.Add(component.PrizeGroupPrizeItemI.gameObject);
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Leaving the dungeon closes this window; the matching RemoveEvent in OnUnRegister
            // keeps the handler from piling up across registrations.
            EventModule.Ins.WatchEvent(EventId.Dungeon_Leave, Close);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Dungeon_Leave, Close);
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Stops the one-second loop so that a hidden window cannot reach OnQuit through the
            // countdown.
            Timer.Clear(OnTimerCd);
            // For these two system ids the current encounter is reset whenever the defeat screen
            // goes away, whatever way it was closed.
            if (systemId == (int)DailyType.MoneyMouse || systemId == (int)DailyType.PvpArena_Mouse)
            {
                ManagedSingleton<EncounterData>.Ins.ReSetEncounter();
            }
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.quitTxt.text = Lang.Ins.Get("点击任意位置关闭界面");
            component.countDown.text = string.Format(Lang.Ins.Get("{0}秒后自动退出副本"), timer);
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
            RectTransform light = component.light.GetComponent<RectTransform>();
            // The light image is stretched from its anchor down to the bottom edge. For example, a
            // rect height of 1334, an anchored y of -200 and a botHeight of 0 give 667 - 200 + 0 =
            // 467.
            float f = (RectTransform.rect.height / 2) + light.anchoredPosition.y + botHeight;
            light.sizeDelta = new Vector2(light.sizeDelta.x, f);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            this.systemId = systemId;
            Data d = data as Data;
            // Saved for OnQuit, which picks its leave path from this value.
            type = d.type;
            CrossClose = d.crossClose;
            if (string.IsNullOrEmpty(d.title))
            {
                component.flag_txt.text = Lang.Ins.Get("失败");
            }
            else
            {
                component.flag_txt.text = d.title;
            }
            // The countdown runs for every system except Quest, 120 and -1; those three get an
            // empty countdown text instead.
            if (this.systemId != (int)DailyType.Quest && this.systemId != 120 && this.systemId != -1)
            {
                ShowCountDown();
            }
            else
            {
                component.countDown.text = "";
            }
            switch (this.systemId)
            {
                case (int)DailyType.Arean:
                    LoadArenaCom();
                    break;
                case (int)DailyType.MoneyMouse:
                    LoadMoneyMouseCom(d.name);
                    break;
                default:
                    LoadDefaultCom(d.name, d.strongWayIds);
                    break;
            }
            // The first-charge popup is allowed again only for positive system ids.
            if (this.systemId > 0)
            {
                ManagedSingleton<ChargeFirstData>.Ins.isCanPop = true;
            }
        }

        //一般副本战斗失败
        private void LoadDefaultCom(string name, int[] strongWayIds)
        {
            GameObjectUtil.SetActive(component.arenaInfo, false);
            GameObjectUtil.SetActive(component.dungeonInfo, true);
            GameObjectUtil.SetActive(component.moneyMouseInfo, false);
            // Hides every pooled route item first, so items left over from a longer earlier list
            // stay hidden.
            for (int i = 0; i < strongWayItems.Count; i++)
            {
                strongWayItems[i].SetActive(false);
            }
            for (int i = 0; i < strongWayIds.Length; i++)
            {
                // Creates an item only when the pool has no entry at index i yet, then fills entry
                // i with the route id.
                if (strongWayItems.Count <= i)
                {
                    GameObject go = UnityEngine.Object.Instantiate(wayItemPrefeb, component.content.transform, false);
                    strongWayItems.Add(new DungeonStrongWayItem(go.transform));
                }
                strongWayItems[i].SetData(strongWayIds[i]);
            }
            RectTransform wayRect = component.strongWay.GetComponent<RectTransform>();
            // With 3 route ids the panel height becomes 75 + 3 * 100 = 375.
            wayRect.sizeDelta = new Vector2(wayRect.sizeDelta.x, TOP_HEIGHT + (strongWayIds.Length * ITEM_HEIGHT));
            // The Image under dungeonInfo shows only for a non-null name; an empty string still
            // shows it.
            GameObjectUtil.SetActive(component.dungeonInfo.transform.Find("Image").gameObject, name != null);
            component.name.text = name;
        }


        /// <summary>
        /// 加载擂台赛失败界面
        /// </summary>
        private void LoadArenaCom()
        {
            GameObjectUtil.SetActive(component.arenaInfo, true);
            GameObjectUtil.SetActive(component.dungeonInfo, false);
            GameObjectUtil.SetActive(component.moneyMouseInfo, false);
            component.playerName.text = GlobalModule.SelfData.Name;
            LoadTex2d(GlobalModule.SelfData.GetHeadIcon(), component.headIcon);
            UIConfigure.SetHeadFrameIcon(GlobalModule.SelfData.GetHeadFrameIcon(), this, component.kuang);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(204).icon, component.scoreIcon);// 获取擂台赛积分图标
            // Shows the current arena score followed by the score change in red inside full-width
            // brackets.
            component.scoreTxt.text = $"{ManagedSingleton<ArenaData>.Ins.Score}（<color=#ED3643>{ManagedSingleton<ArenaData>.Ins.ChangeScore}</color>）";
            // The prize block appears only when the arena has prize items to show; otherwise
            // prizeInfo is hidden.
            if (ManagedSingleton<ArenaData>.Ins.ItemDatas.Count > 0)
            {
                component.challengeTxt.text = Lang.Ins.Get("每日挑战奖励：");
                GameObjectUtil.SetActive(component.prizeInfo, true);
                // Remaining prize challenges, floored at zero. A prize count of 5 with 3
                // challenges shows "2/5"; with 7 challenges it shows "0/5".
                int count = System.Math.Max(ManagedSingleton<ArenaData>.Ins.ArenaDB.challengePrizeCount - ManagedSingleton<ArenaData>.Ins.ChallengeTimes, 0);
                component.challengeCount.text = $"{count}/{ManagedSingleton<ArenaData>.Ins.ArenaDB.challengePrizeCount}";
                LoadPrizeItem();
            }
            else
            {
                GameObjectUtil.SetActive(component.prizeInfo, false);
            }
        }

        /// <summary>
        /// 加载金老鼠失败界面
        /// </summary>
        private void LoadMoneyMouseCom(string name)
        {
            GameObjectUtil.SetActive(component.arenaInfo, false);
            GameObjectUtil.SetActive(component.dungeonInfo, false);
            GameObjectUtil.SetActive(component.moneyMouseInfo, true);
            component.moneyNameTxt.text = name;
            // Prize rows are filled through Timer.Once 0.01 seconds later rather than in this
            // call.
            Timer.Once(0.01f, LoadMoneyMousePrize);
        }

        /// <summary>
        /// Reads the prizes of the current encounter's dungeon and lays them out in moneyPoo rows
        /// the same way LoadPrizeItem does for arena prizes.
        /// </summary>
        private void LoadMoneyMousePrize()
        {
            List<CommonItemData> list = ManagedSingleton<EncounterData>.Ins.GetCurInfo().DungeonInfo.GetPrize();
            foreach (var go in moneyPoo)
            {
                GameObjectUtil.SetActive(go, false);
            }
            for (int i = 0; i < list.Count; i++)
            {
                // The condition Count < i + 1 means no row exists yet for index i, so a copy of
                // the template is added under the prize group.
                if (moneyPoo.Count < i + 1)
                {
                    GameObject go = GameObject.Instantiate(component.PrizeGroupPrizeItemI.gameObject, component.MoneyMouseInfoPrizeGroup.transform);
                    moneyPoo.Add(go);
                }
                GameObjectUtil.SetActive(moneyPoo[i], true);
                // The frame image comes from the item's quality and the icon from the item's own
                // icon name, both loaded by path prefix.
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(list[i].ItemBaseDB.quality), moneyPoo[i].transform.GetComponent<Image>());
                LoadTex2d(UIAssetDefine.AtLoadItem + list[i].ItemBaseDB.icon, moneyPoo[i].transform.Find("PrizeIcon").GetComponent<Image>());
                moneyPoo[i].transform.Find("PrizeNum").GetComponent<Text>().text = list[i].GetNumStr();
                // The effect is played on each shown row every time the prizes are loaded.
                EffectUtils.PlayEffect(2100009, moneyPoo[i].transform, Vector3.zero);
            }
        }

        private void LoadPrizeItem()
        {
            // All pooled rows are hidden first, so only the first datas.Count rows end up visible.
            foreach (var go in pool)
            {
                GameObjectUtil.SetActive(go, false);
            }
            List<CommonItemData> datas = ManagedSingleton<ArenaData>.Ins.ItemDatas;
            for (int i = 0; i < datas.Count; i++)
            {
                if (pool.Count < i + 1)
                {
                    GameObject go = GameObject.Instantiate(component.prizeItem.gameObject, component.prizeGroup.transform);
                    pool.Add(go);
                }
                GameObjectUtil.SetActive(pool[i], true);
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(datas[i].ItemBaseDB.quality), pool[i].transform.GetComponent<Image>());
                LoadTex2d(UIAssetDefine.AtLoadItem + datas[i].ItemBaseDB.icon, pool[i].transform.Find("PrizeIcon").GetComponent<Image>());
                pool[i].transform.Find("PrizeNum").GetComponent<Text>().text = datas[i].GetNumStr();
                EffectUtils.PlayEffect(2100009, pool[i].transform, Vector3.zero);
            }
        }

        private void OnQuit()
        {
            // Inside an instance zone the player must also leave the dungeon. This branch does not
            // call Close itself; closing is left to the Dungeon_Leave handler registered in
            // OnRegister.
            if (SceneModule.Ins.IsInstanceZones)
            {
                EventModule.Ins.TriggerEvent(EventId.MainView_FightEnable, null, false, true);
                // Cleared here as well because OnQuit can be reached by a tap while the countdown
                // is still looping.
                Timer.Clear(OnTimerCd);
                switch (type)
                {
                    case int intType:
                        switch(intType)
                        {
                            // For type values 30 and 31 the player only leaves the dungeon and
                            // resumes the window queue, with no system reopened afterwards.
                            case 30:
                            case 31:
                                BaseRequester<DungeonRequester>.Ins.LeaveDungeon();
                                QueueWindowModule.Ins.Resume();
                                break;
                            // Type 19 reopens systemId with systemId as the second argument and,
                            // unlike the default case, without the systemId > 0 check.
                            case 19:
                                BaseRequester<DungeonRequester>.Ins.LeaveDungeon();
                                QueueWindowModule.Ins.Resume();
                                // The reopen waits for Scene_Inited so that it happens in the
                                // scene reached after leaving the dungeon; it is skipped while a
                                // forced guide is running.
                                EventModule.Ins.WatchEvent(CoreEventCode.Scene_Inited, () =>
                                {
                                    if (!GuideMgr.Ins.IsForceGuideing)
                                    {
                                        SystemId.Open(systemId, systemId);
                                    }
                                }, 1);
                                break;
                            default:
                                BaseRequester<DungeonRequester>.Ins.LeaveDungeon();
                                QueueWindowModule.Ins.Resume();
                                EventModule.Ins.WatchEvent(CoreEventCode.Scene_Inited, () =>
                                {
                                    if (!GuideMgr.Ins.IsForceGuideing && systemId > 0)
                                    {
                                        // Passes the stored type back as the open argument.
                                        SystemId.Open(systemId, type);
                                    }
                                }, 1);
                                break;
                        }
                        break;
                    default:
                        BaseRequester<DungeonRequester>.Ins.LeaveDungeon();
                        QueueWindowModule.Ins.Resume();
                        EventModule.Ins.WatchEvent(CoreEventCode.Scene_Inited, () =>
                        {
                            if (!GuideMgr.Ins.IsForceGuideing && systemId > 0)
                            {
                                SystemId.Open(systemId, type);
                            }
                        }, 1);
                        break;
                }
            }
            else
            {
                // Outside instance zones, type 22 (fighting inside a field) re-enables fighting
                // and sends the teleport-after-death request before closing.
                if (type is int && (int)type == 22)
                {
                    // 在领域内打怪
                    EventModule.Ins.TriggerEvent(EventId.MainView_FightEnable, null, true, true);
                    BaseRequester<SavageLandRequester>.Ins.SavageLandDieToPostTeleport();
                    Close();
                }
                else
                {
                    // Any other type only resumes the window queue and closes.
                    QueueWindowModule.Ins.Resume();
                    Close();
                }
            }
        }

        private void ShowCountDown()
        {
            NowTime = timer;
            // The first tick runs at once, so the text jumps from 10 to 9 straight away;
            // Timer.Loop then ticks every second.
            OnTimerCd();
            Timer.Loop(1, OnTimerCd);
        }
        private void OnTimerCd()
        {
            NowTime--;
            // Tracing from 10: the immediate tick shows 9, and nine more one-second ticks bring
            // the count to 0, which stops the loop and calls OnQuit.
            if (NowTime <= 0)
            {
                Timer.Clear(OnTimerCd);
                OnQuit();
            }
            else
            {
                component.countDown.text = string.Format(Lang.Ins.Get("{0}秒后自动退出副本"), NowTime);
            }
        }
    }
}
