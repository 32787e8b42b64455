/*
 * Shows a stage-reward popup for a boss dungeon. The prizes for the player's current layer appear
 * in a fixed header row, and every stage's prizes fill a looping scroll list that opens near that
 * layer. Data arrives through SwitchView, which stores the passed dungeon info and rebuilds the
 * header and list from it. Ring dungeons and the other kind, handled as GodProtectDungeonInfo,
 * differ only in which prize table feeds the list and where the header icons come from. The close
 * button and the mask both route to Close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{
    public class DungeonRingHurtRewardWindow : DoWindow
    {
        private DungeonRingHurtRewardComponent component;
        private HotUpdate.UIExtern.NormalLoopScrollCellList RewardList;
        private BossDungeonInfoBase dungeonInfo;

        /// <summary>
        /// Set only on the non-Ring path, from GodProtectDungeonInfo.GetIndex. It is public, and
        /// each list item is constructed with this window.
        /// </summary>
        public int godProtectIdx;
        /// <summary>
        /// Layer returned by GetLayer. List rows are zero-based, so the current layer's row is
        /// curLevel - 1.
        /// </summary>
        public int curLevel;

        public DungeonRingHurtRewardWindow()
        {
            LoadViewPrefab("Dungeon/DungeonRingHurtReward.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.mainArea.GetComponent<RectTransform>());
        }
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_Txt.text  = Lang.Ins.Get("阶段奖励");
            component.rankTxt0.text  = Lang.Ins.Get("阶段");
        }
        protected override void OnInited()
        {
            base.OnInited();
            // Everything below reads fields of this component, so it is built first.
            component = new DungeonRingHurtRewardComponent(Transform);
            RewardList = component.rewardList.GetComponent<HotUpdate.UIExtern.NormalLoopScrollCellList>();
            RewardList.SetItemClickCallback(OnClickItem);
            // Each cell gets its own DungeonRingRewardtem, constructed with this window as its
            // owner.
            RewardList.SetItemLogicDelegate(() =>
            {
                return new DungeonRingRewardtem(this);
            });

            OnIntEvent();
        }
        protected override void OnShow()
        {
            base.OnShow();
            // The mask is activated while the window is shown. OnHide deactivates it before the
            // base hide runs.
            GameObjectUtil.SetActive(component.mask, true);
        }
        protected override void OnHide()
        {
            GameObjectUtil.SetActive(component.mask, false);
            base.OnHide();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // Stores the dungeon whose stage rewards are shown, then immediately rebuilds the
            // header and list from it.
            dungeonInfo = data as BossDungeonInfoBase;
            OnShowList();
        }

        protected override void Close()
        {
            base.Close();
        }

        private void OnClickItem(HotUpdate.UIExtern.LoopScrollCellItem item)
        {

        }

        private void OnIntEvent()
        {
            component.closeBtn.OnClickEvent = Close;
            component.mask.OnClickEvent = Close;
        }

        private void OpenCurr(int prizeItemId)
        {
            TipsUtils.OpenCommonItemPop(prizeItemId);
        }

        private void OnShowList()
        {
            // The header shows the current layer's prizes for both dungeon types.
            curLevel = dungeonInfo.GetLayer();
            OnShowMyCurHurtReward(curLevel, dungeonInfo.GetPrizeList(curLevel));

            List<RingPrizeDB> prizeDbs;
            if (dungeonInfo.Type == (int)DungeonType.Ring)
            {
                // The prize dictionary's value order becomes the list order. The first row also
                // decides the second header icon.
                prizeDbs = (dungeonInfo as RingDungeonInfo).prizeDbs.Values.ToList();
                LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB((int)ItemId.AbyssCoin).icon, component.iconImg.image);
                // When the first stage prize carries a currency struct, the second header icon
                // shows that item. Otherwise an empty image is loaded into it.
                if (prizeDbs[0].PRIZE_CurrencyStruct != null)
                {
                    LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB((int)ItemId.I_rankblood).icon, component.iconImg0.image);
                }
                else
                {
                    LoadTex2d(UIAssetDefine.AtLoadCommon + "empty.png", component.iconImg0.image);
                }

                // The list starts at most six rows before the current layer. With curLevel 10,
                // beginIndex is 4, and cell 9 is scrolled to and selected. With curLevel 3,
                // beginIndex is 0 and cell 2 is selected.
                int beginIndex = Mathf.Max(curLevel - 6, 0);
                RewardList.OnlySetData(prizeDbs, beginIndex);
                RewardList.SrollToCell(curLevel - 1, 1000);
                RewardList.SetSelectedId(curLevel - 1, true);
            }
            else
            {
                GodProtectDungeonInfo info = dungeonInfo as GodProtectDungeonInfo;
                godProtectIdx = info.GetIndex();
                // The header icons come from the layer-1 prize list, which needs at least two
                // entries here. The header amounts come from the current layer's list, set earlier
                // in OnShowMyCurHurtReward.
                var prizeItems = info.GetPrizeList(1);
                LoadTex2d(UIAssetDefine.AtLoadItem + prizeItems[0].ItemBaseDB.icon, component.iconImg.image);
                LoadTex2d(UIAssetDefine.AtLoadItem + prizeItems[1].ItemBaseDB.icon, component.iconImg0.image);
                // Uses the same start-index, scroll and selection arithmetic as the Ring branch.
                int beginIndex2 = Mathf.Max(curLevel - 6, 0);
                List<GodProtectPrizeDB> prizeDbs2 = info.prizeDbs.Values.ToList();
                RewardList.OnlySetData(prizeDbs2, beginIndex2);
                RewardList.SrollToCell(curLevel - 1, 1000);
                RewardList.SetSelectedId(curLevel - 1, true);
            }
        }

        /// <summary>
        /// 显示玩家当前伤害奖励
        /// </summary>
        private void OnShowMyCurHurtReward(int curLevel, List<CommonItemData> prizeItems)
        {
            GameObjectUtil.SetActive(component.rankTxt1.gameObject, true);
            GameObjectUtil.SetActive(component.curImg, true);
            component.rankTxt1.text = curLevel.ToString();

            // prizeItems needs at least one entry. Each icon click opens the common item popup for
            // the item that icon shows.
            component.numTxt.text = prizeItems[0].GetNumStr();
            component.iconImg.OnClickEvent = () =>
            {
                OpenCurr(prizeItems[0].Id);
            };
            // A second prize is optional. Without it, the second amount text is cleared and the
            // second icon's click handler is not reassigned.
            if (prizeItems.Count > 1)
            {
                component.numTxt0.text = prizeItems[1].GetNumStr();
                component.iconImg0.OnClickEvent = () =>
                {
                    OpenCurr(prizeItems[1].Id);
                };
            }
            else
            {
                component.numTxt0.text = "";
            }
        }
    }
}
