/*
 * Dismantle window: the player picks a quality filter and a tier filter, the matching bag
 * equipment is listed and all of it is preselected, and the summed rewards from
 * AwakenEquipData.GetEquipResloveReward are previewed. RolveEquipLs, keyed by item idx, holds the
 * selection; list cells can read it through IsChoose and change it through AddEquip and
 * RemoveEquip, and every change refreshes the preview. The dismantle button sends the selected idx
 * values in one ResolveList request. When View_RolveEquipOk arrives, the reward popup is built
 * from the selection still held, then the selection is cleared and reloaded. Both filter values
 * are kept in SettingData.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class AwakenEquipRolveWindow : DoWindow
    {
        AwakenEquipRolveComponent component;

        LoopScrollCellList Rewards;
        LoopScrollCellList equips;

        /// <summary>
        /// Selected equipment keyed by idx. Entries are inserted with Add, so callers clear it
        /// before RefreshEquips, or a repeated idx would throw.
        /// </summary>
        Dictionary<int,ItemEntity> RolveEquipLs=new Dictionary<int, ItemEntity>();

        LoopScrollCellList QuaList;
        LoopScrollCellList JieList;

        /// <summary>
        /// 选择品阶
        /// </summary>
        public int Qua;

        public int Jie;

        public AwakenEquipRolveWindow()
        {
            LoadViewPrefab("AwakenEquip/AwakenEquipRolve.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, this.RectTransform);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // Init runs on every SwitchView, so each opening reloads both filters from settings
            // and reselects the matching equipment.
            Init();
        }
        
        protected override void OnInited()
        {
            base.OnInited();
            component = new AwakenEquipRolveComponent(Transform);

            component.closeBtn.OnClickEvent = Close;
            component.mask.OnClickEvent = Close;
            component.getBtn.OnClickEvent=OnForgeEquip;
            component.qua.OnClickEvent=OnChooseQua;
            component.jie.OnClickEvent = OnChooseJie;
            component.clickclose.OnClickEvent = OnClickQUAJIE;
            equips = component.firstPassList.GetComponent<LoopScrollCellList>();
            // Each list gets a factory for its cell logic, and each cell object is given this
            // window.
            equips.SetItemLogicDelegate(() => { return new ResloveEquippropItem(this); });

            Rewards = component.passList.GetComponent<LoopScrollCellList>();
            Rewards.SetItemLogicDelegate(() => { return new ResloveEquipRewardItem(this); });

            QuaList=component.quaList.transform.GetComponent<LoopScrollCellList>();
            QuaList.SetItemLogicDelegate(() => { return new ResloveChooseQuaItem(this);} );

            JieList=component.jieList.transform.GetComponent<LoopScrollCellList>();
            JieList.SetItemLogicDelegate(() => { return new ResloveChooseJieItem(this);});
        }

        protected override void DoClose()
        {
            base.DoClose();
        }

        protected override void OnShow()
        {
            base.OnShow();
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Empties both lists and the selection when hidden; Init builds them again on the next
            // open.
            Rewards.Clear();
            equips.Clear();
            RolveEquipLs.Clear();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.titleTxt.text = Singleton<Lang>.Ins.Get("分解装备");
            component.fJName.text = Singleton<Lang>.Ins.Get("分解收益");
            component.getTxt.text = Singleton<Lang>.Ins.Get("分解");
            component.qua_txt.text = Singleton<Lang>.Ins.Get("品质及以下");
            component.jie_txt.text = Singleton<Lang>.Ins.Get("及以下");
        }
        
        protected override void OnRegister()
        {
            base.OnRegister();
            // Subscribed here and removed in OnUnRegister, so only a registered window reacts to
            // dismantle success.
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_RolveEquipOk, OnRefresh);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_RolveEquipOk, OnRefresh);
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
        }

        void OnForgeEquip()
        {
            List<int> LS=new List<int>();
            // An empty selection shows a tip and sends nothing.
            if (RolveEquipLs.Count == 0)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有选择要分解的装备"));
                return;
            }
            foreach (var value in RolveEquipLs)
            {
                LS.Add(value.Value.idx);
            }
            BaseRequester<ItemRequester>.Ins.ResolveList(LS);
        }

        /// <summary>
        /// 分解请求成功
        /// </summary>
        void OnRefresh()
        {
            // Rewards are computed from the entities still held in RolveEquipLs, so the selection
            // must not be cleared before this event arrives.
            List<ItemEntity> rolvelist= RolveEquipLs.Values.ToList();
            List<ItemEntity> prize=
                ManagedSingleton<AwakenEquipData>.Ins.GetEquipResloveReward(rolvelist);
            List<CommonItemData> Reward=new List<CommonItemData>();
            foreach (var item in prize)
            {
                CommonItemData temp=new CommonItemData(item.itemId,item.count,false);
                Reward.Add(temp);
            }
            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, Reward);
            RolveEquipLs.Clear();
            RefreshEquips();
            RefreshRewards();
        }

        /// <summary>
        /// 刷新选择的品质种类
        /// </summary>
        void RefreshEquips()
        {
            // Every equipment matching the current filters is selected by default.
            List<ItemEntity> equiplist = ManagedSingleton<BagData>.Ins.GetBagEquipByQuaAndJie(Qua, Jie);
            foreach (var item in equiplist)
            {
                RolveEquipLs.Add(item.idx,item);
            }

            equips.SetDataList<ItemEntity>(equiplist);
        }
        /// <summary>
        /// 刷新分解收益
        /// </summary>
        void RefreshRewards()
        {
            List<ItemEntity> rolvelist= RolveEquipLs.Values.ToList();
            List<ItemEntity> prize=
                ManagedSingleton<AwakenEquipData>.Ins.GetEquipResloveReward(rolvelist);
            Rewards.SetDataList<ItemEntity>(prize);
        }

        void Init()
        {
            Qua = ManagedSingleton<SettingData>.Ins.GetInt(SettingType.RolseEquipQua);
            Jie= ManagedSingleton<SettingData>.Ins.GetInt(SettingType.RolseEquipJie);
            // A stored tier of 0 becomes 1, while quality 0 is kept because it is the first
            // quality option drawn by DrawQua.
            if (Jie == 0)
            {
                Jie = 1;
            }
            DrawQua();
            DrawJie();
            GameObjectUtil.SetActive(component.clickclose,false);
            RolveEquipLs.Clear();
            RefreshEquips();
            RefreshRewards();
        }

        void DrawQua()
        {
            // Maps quality 0–6 to a colored label. Any other value leaves the previous text in
            // place, but the dropdown is still closed.
            switch (Qua)
            {
                case 0:
                    component.qua_level_txt.text="<color=#a89884>"+ Singleton<Lang>.Ins.Get("白品") + "</color>";
                    break;
                case 1:
                    component.qua_level_txt.text = "<color=#0cb60c>"+ Singleton<Lang>.Ins.Get("绿品") + "</color>";
                    break;
                case 2:
                    component.qua_level_txt.text = "<color=#629bec>"+ Singleton<Lang>.Ins.Get("蓝品") + "</color>";
                    break;
                case 3:
                    component.qua_level_txt.text = "<color=#be65f1>"+ Singleton<Lang>.Ins.Get("紫品") + "</color>";
                    break;
                case 4:
                    component.qua_level_txt.text = "<color=#f27e31>"+ Singleton<Lang>.Ins.Get("橙品") + "</color>";
                    break;
                case 5:
                    component.qua_level_txt.text = "<color=#f14b2c>"+ Singleton<Lang>.Ins.Get("红品") + "</color>";
                    break;
                case 6:
                    component.qua_level_txt.text = "<color=#f6c327>"+ Singleton<Lang>.Ins.Get("金品") + "</color>";
                    break;
            }
            GameObjectUtil.SetActive(component.quaList,false);
        }

        void DrawJie()
        {
            component.JieQua_level_txtT.text = string.Format(Singleton<Lang>.Ins.Get("{0}阶"), Jie);
            GameObjectUtil.SetActive(component.jieList,false);
        }

        void OnChooseQua()
        {
            if (component.quaList.gameObject.activeSelf)
            {
                GameObjectUtil.SetActive(component.quaList,false);
                return;
            }
            GameObjectUtil.SetActive(component.jieList,false);
            GameObjectUtil.SetActive(component.quaList,true);
            GameObjectUtil.SetActive(component.clickclose,true);
            var levelLs =new List<int>() {0,1,2,3,4,5,6};
            QuaList.SetDataList(levelLs);
        }
        void OnChooseJie()
        {
            if (component.jieList.gameObject.activeSelf)
            {
                GameObjectUtil.SetActive(component.jieList,false);
                return;
            }
            GameObjectUtil.SetActive(component.quaList,false);
            GameObjectUtil.SetActive(component.jieList,true);
            GameObjectUtil.SetActive(component.clickclose,true);
            List<int> ls = new List<int>();
            // The tier list holds tier + 98 for tiers 1 through 21, which is 99 to 119. The
            // current Jie is found with the same offset: Jie 5 gives 103 at index 4, which is then
            // scrolled to the top.
            for (int i = 1; i <=21; i++)
            {
                ls.Add(i+98);
            }
            JieList.SetDataList(ls);
            int jie = ls.IndexOf(Jie+98);
            JieList.MoveToCell(jie, Alignment.Top);
        }

        public void SetQua(int level)
        {
            GameObjectUtil.SetActive(component.quaList,false);
            GameObjectUtil.SetActive(component.clickclose,false);
            // Choosing the current quality only closes the dropdown. Any other choice is saved,
            // redrawn and triggers a fresh selection.
            if (Qua == level)
            {
                return;
            }

            Qua = level;
            ManagedSingleton<SettingData>.Ins.Set(SettingType.RolseEquipQua,Qua);
            DrawQua();
            RolveEquipLs.Clear();
            RefreshEquips();
            RefreshRewards();
        }

        public void SetJie(int level)
        {
            GameObjectUtil.SetActive(component.jieList,false);
            GameObjectUtil.SetActive(component.clickclose,false);
            // Same rule as SetQua, applied to the tier.
            if (Jie == level)
            {
                return;
            }

            Jie = level;
            ManagedSingleton<SettingData>.Ins.Set(SettingType.RolseEquipJie,Jie);
            DrawJie();
            RolveEquipLs.Clear();
            RefreshEquips();
            RefreshRewards();
        }

        public void AddEquip(ItemEntity item)
        {
            // Dictionary.Add throws when the idx is already selected, so this only suits items
            // that IsChoose reports as unselected.
            RolveEquipLs.Add(item.idx,item);
            equips.RefreshAllItem();
            RefreshRewards();
        }

        public void RemoveEquip(int itemID)
        {
            // The argument is used as the idx key of RolveEquipLs; removing a key that is not
            // there changes nothing.
            RolveEquipLs.Remove(itemID);
            equips.RefreshAllItem();
            RefreshRewards();
        }

        public bool IsChoose(int idx)
        {
            return RolveEquipLs.ContainsKey(idx);
        }
        /// <summary>
        /// 关闭选择品质和阶
        /// </summary>
        public void OnClickQUAJIE()
        {
            GameObjectUtil.SetActive(component.quaList,false);
            GameObjectUtil.SetActive(component.jieList,false);
            GameObjectUtil.SetActive(component.clickclose,false);
        }
    }
}
