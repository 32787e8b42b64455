/*
 * Shows the ring dungeon ranking-reward popup. Each time it is shown, OnShowList reloads every
 * RingRankAwardDB row into the scroll list. It then uses the first row to set the header icons: a
 * fixed AbyssCoin icon plus up to two prize items parsed from that row. Each header icon opens the
 * common item popup for its item. The component and list are created in OnInited, and the show,
 * hide and language methods work on them.
 */
using System.Collections.Generic;
using System.Linq;
using HotUpdate.UIExtern;
using UnityEngine;
namespace HotUpdate.Play
{
    public class DungeonRingRankRewardWindow : DoWindow
    {
        private DungeonRingRankRewardComponent component;
        private LoopScrollCellList RewardList;
        /// <summary>
        /// Award table rows in dictionary value order, rebuilt on every show.
        /// </summary>
        private List<RingRankAwardDB> ListData;

        public DungeonRingRankRewardWindow()
        {
            LoadViewPrefab("Dungeon/DungeonRingRankReward.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.mainArea.GetComponent<RectTransform>());
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new DungeonRingRankRewardComponent(Transform);
            RewardList = component.rewardList.GetComponent<HotUpdate.UIExtern.LoopScrollCellList>();
            // Each cell gets a DungeonRingRankRewardtem constructed with this window.
            RewardList.SetItemLogicDelegate(() =>
            {
                return new DungeonRingRankRewardtem(this);
            });

            OnIntEvent();
        }


        protected override void OnRegister()
        {
            base.OnRegister();
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }

        protected override void OnShow()
        {
            base.OnShow();
            // The mask is activated on show. OnHide deactivates it before the base hide.
            GameObjectUtil.SetActive(component.mask, true);
            // The list and header are rebuilt on every show, not once in OnInited.
            OnShowList();
        }
        protected override void OnHide()
        {
            GameObjectUtil.SetActive(component.mask, false);
            base.OnHide();
        }

        protected override void Close()
        {
            base.Close();
        }
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_Txt.text  = Lang.Ins.Get("排名奖励");
            component.rankTxt0.text  = Lang.Ins.Get("排名");
        }
        private void OnIntEvent()
        {
            component.closeBtn.OnClickEvent = Close;
            component.mask.OnClickEvent = Close;
        }

        private void OnShowList()
        {
            Dictionary<int, RingRankAwardDB> raringRankAwardDBs = DB.GetAll<RingRankAwardDB>();
            ListData = raringRankAwardDBs.Values.ToList();
            RewardList.SetDataList(ListData);
            // Only the first row supplies the header icons. The remaining rows appear only in the
            // list.
            RingRankAwardDB db = ListData[0];
            if (db != null)
            {
                // The first header icon always shows the AbyssCoin item, whatever the row's prizes
                // are.
                LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB((int)ItemId.AbyssCoin).icon,
                    component.iconImg0.image);
                component.iconImg0.OnClickEvent = ()=>{OpenCurr((int)ItemId.AbyssCoin);};
                // Each PRIZE_item entry is passed to ExtractValue with ExtractType.id to get its
                // item id. With zero entries the second and third icons are left as they were;
                // with one entry only the second is set.
                int itemLen = db.PRIZE_item.Length;
                if (itemLen != 0)
                {
                    int itemId0 = UIConfigure.ExtractValue(db.PRIZE_item[0], ExtractType.id);
                    LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(itemId0).icon,
                        component.iconImg1.image);
                    // The id is held in a local so the click opens that specific item's popup.
                    component.iconImg1.OnClickEvent = ()=>{OpenCurr(itemId0);};
                    
                    if (itemLen>1)
                    {
                        int itemId1 = UIConfigure.ExtractValue(db.PRIZE_item[1], ExtractType.id);
                        LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(itemId1).icon,
                            component.iconImg2.image);
                        component.iconImg2.OnClickEvent = ()=>{OpenCurr(itemId1);};
                    }
                }
            }
        }
        
        private void OpenCurr(int prizeItemId)
        {
            TipsUtils.OpenCommonItemPop(prizeItemId);
        }
    }
}
