/*
 * Builds and runs a pop-up window that lists main-dungeon rewards in two scrolling lists and lets
 * the player claim them. Setup in OnInited wires the buttons and list cell factories. OnShow asks
 * the server for fresh reward data and draws the cached data at once. The window then reacts to
 * dungeon events: a finished info request redraws it, a dungeon update asks for data again, and a
 * successful claim closes it. RefreshView reads the prize lists from the shared DungeonData
 * singleton and picks one of two layouts, depending on whether first-pass prizes exist.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    public class MainLayerReward : DoWindow
    {
        private MainLayerRewardComponent component;
        private LoopScrollCellList firstPassList;
        private LoopScrollCellList passList;
        private RectTransform firstRect;
        private RectTransform firstBgRect;
        /// <summary>
        /// Localized joiner text, set in OnFixedLanguage and placed between the two ranges shown in
        /// firstPassTxt.
        /// </summary>
        private string key;

        public MainLayerReward()
        {
            LoadViewPrefab("Main/MainLayerReward.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new MainLayerRewardComponent(Transform);
            component.closeBtn.OnClickEvent = Close;
            component.mask.OnClickEvent = Close;
            // The button only sends the claim request. The window closes later, when
            // MainDungeon_Reward_GetOk fires (see OnRegister).
            component.getBtn.OnClickEvent = () =>
            {
                BaseRequester<DungeonRequester>.Ins.MainDungeonPrizeGet();
            };
            
            firstPassList = component.firstPassList.GetComponent<LoopScrollCellList>();
            // Both lists show CommonItemData, so each cell in either list gets its own new
            // MainLayerRewardItem.
            firstPassList.SetItemLogicDelegate(() =>
            {
                return new MainLayerRewardItem();
            });
            passList = component.passList.GetComponent<LoopScrollCellList>();
            passList.SetItemLogicDelegate(() =>
            {
                return new MainLayerRewardItem();
            });

            // These rects are kept so RefreshView can switch the top list and its background
            // between the short layout (223 / 279 high) and the tall one (535 / 603 high).
            firstRect = component.firstPassList.GetComponent<RectTransform>();
            firstBgRect = component.firstPassBg.GetComponent<RectTransform>();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.titleTxt.text = Singleton<Lang>.Ins.Get("主线关卡");
            component.passTxt.text = Singleton<Lang>.Ins.Get("通关奖励");
            component.firstPassTitleTxt.text = Singleton<Lang>.Ins.Get("首通奖励");
            component.getTxt.text = Singleton<Lang>.Ins.Get("领取");
            key = Singleton<Lang>.Ins.Get("至");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, component.container.GetComponent<RectTransform>());
        }

        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.mask, true);
            // Sends the info request and draws whatever DungeonData already holds. RefreshView
            // runs again once MainDungeon_Reward_Info_GetOk reports the reply.
            BaseRequester<DungeonRequester>.Ins.MainDungeonPrizeInfoData();

            RefreshView();
        }

        protected override void OnHide()
        {
            // Both lists are emptied and the mask hidden before the base hide logic runs.
            firstPassList.Clear(true);
            passList.Clear(true);
            GameObjectUtil.SetActive(component.mask, false);
            base.OnHide();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // These three handlers are removed again in OnUnRegister, and the pairs must stay
            // matched.
            Singleton<EventModule>.Ins.WatchEvent(EventId.MainDungeon_Reward_GetOk, Close);
            Singleton<EventModule>.Ins.WatchEvent(EventId.MainDungeon_Reward_Info_GetOk, RefreshView);
            Singleton<EventModule>.Ins.WatchEvent(EventId.MainDungeon_Update_Info, MainDungeonUpdate);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.MainDungeon_Reward_GetOk, Close);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.MainDungeon_Reward_Info_GetOk, RefreshView);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.MainDungeon_Update_Info, MainDungeonUpdate);
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
        }

        /// <summary>
        /// A dungeon update does not redraw directly. It asks for reward data again, and the redraw
        /// follows from MainDungeon_Reward_Info_GetOk.
        /// </summary>
        private void MainDungeonUpdate()
        {
            BaseRequester<DungeonRequester>.Ins.MainDungeonPrizeInfoData();
        }

        /// <summary>
        /// Chooses the layout from two flags. If first-pass prizes exist, the top list shows
        /// prizeList and the lower list shows passPrizeList, or the lower section is hidden and the
        /// top list grows when passPrizeList is empty. If there are no first-pass prizes, the top
        /// list shows passPrizeList instead.
        /// </summary>
        private void RefreshView()
        {
            List<CommonItemData> prizeList = ManagedSingleton<DungeonData>.Ins.prizeList;
            List<CommonItemData> passPrizeList = ManagedSingleton<DungeonData>.Ins.passPrizeList;
            bool isFirstHavePrize = prizeList.Count > 0;
            bool hasPrize = passPrizeList.Count > 0;
            
            GameObjectUtil.SetActive(component.firstPassTxt, isFirstHavePrize);
            // passTxt is shown by default. It is hidden again only in the case with first-pass
            // prizes but no pass prizes.
            GameObjectUtil.SetActive(component.passTxt, true);
            GameObjectUtil.SetActive(component.passBg, isFirstHavePrize);
            GameObjectUtil.SetActive(component.passList, isFirstHavePrize);
            GameObjectUtil.SetActive(component.firstPassTitleTxt, isFirstHavePrize);

            if (isFirstHavePrize)
            {
                component.passTxt.transform.localPosition = new Vector2(0, -16f);
                firstRect.sizeDelta = new Vector2(502, 223f);
                firstBgRect.sizeDelta = new Vector2(578, 279f);
                // The range text is built from the first four entries of prizePassInfo, as
                // "[0]-[1]", then key, then "[2]-[3]".
                component.firstPassTxt.text = $"{ManagedSingleton<DungeonData>.Ins.prizePassInfo[0]}-{ManagedSingleton<DungeonData>.Ins.prizePassInfo[1]}{key}{ManagedSingleton<DungeonData>.Ins.prizePassInfo[2]}-{ManagedSingleton<DungeonData>.Ins.prizePassInfo[3]}";
                // Each list follows the same update rule. If it has no data yet, or its item count
                // differs from the new list, SetDataList replaces the data. If the counts match,
                // AddDataList is called and then RefreshAllItem.
                if (firstPassList.DataList != null && firstPassList.DataList.Count != prizeList.Count)
                {
                    firstPassList.SetDataList<CommonItemData>(prizeList);
                }
                else if (firstPassList.DataList == null)
                {
                    firstPassList.SetDataList<CommonItemData>(prizeList);
                }
                else
                {
                    firstPassList.AddDataList<CommonItemData>(prizeList);
                    firstPassList.RefreshAllItem();
                }

                if (hasPrize)
                {
                    if (passList.DataList != null && passList.DataList.Count != passPrizeList.Count)
                    {
                        passList.SetDataList<CommonItemData>(passPrizeList);
                    }
                    else if (passList.DataList == null)
                    {
                        passList.SetDataList<CommonItemData>(passPrizeList);
                    }
                    else
                    {
                        passList.AddDataList<CommonItemData>(passPrizeList);
                        passList.RefreshAllItem();
                    }
                }
                else
                {
                    // With no pass prizes the lower title and background are hidden, and the top
                    // list takes the full 535-high area.
                    GameObjectUtil.SetActive(component.passTxt, false);
                    GameObjectUtil.SetActive(component.passBg, false);
                    firstRect.sizeDelta = new Vector2(502, 535f);
                    firstBgRect.sizeDelta = new Vector2(578, 603f);
                }
            }
            else
            {
                // Without first-pass prizes the top list is reused for pass prizes. passTxt moves
                // up to y 315 to act as its title, while passBg and passList stay hidden from the
                // SetActive calls above.
                component.passTxt.transform.localPosition = new Vector2(0, 315f);
                firstRect.sizeDelta = new Vector2(502f, 535f);
                firstBgRect.sizeDelta = new Vector2(578, 603f);
                if (firstPassList.DataList != null && firstPassList.DataList.Count != passPrizeList.Count)
                {
                    firstPassList.SetDataList<CommonItemData>(passPrizeList);
                }
                else if (firstPassList.DataList == null)
                {
                    firstPassList.SetDataList<CommonItemData>(passPrizeList);
                }
                else
                {
                    firstPassList.AddDataList<CommonItemData>(passPrizeList);
                    firstPassList.RefreshAllItem();
                }
            }
            
            // The claim button is greyed only when both prize lists are empty. For example, 0
            // first-pass and 3 pass prizes still leaves it active.
            if (isFirstHavePrize || hasPrize)
            {
                component.getBtn.SetDefault();
            }
            else
            {
                component.getBtn.SetGray(true);
            }
        }
    }
}
