/*
 * Lets the player pick dead units from the stronghold battle and revive them for an item cost.
 * OnShow lists StrongholdData.GetDeadActor in a scroll list. Its cells report selection through
 * OnClickAction, which keeps actors free of duplicates and redraws the cost (costItemCount times
 * the number selected, red when the bag holds less) and the select-all label. OnClickRevive checks
 * the cost again and sends the selected ids through StrongholdRequester. The StrongholdReviveActor
 * event closes the window, OnHide empties the selection, and death and bag-change events refresh
 * the list and the cost colour.
 */
using AOT;
 using HotUpdate.Event;
 using HotUpdate.UIExtern;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{
    public partial class StrongholdReviveWindow : DoWindow
    {
        StrongholdReviveComponent component;
        /// <summary>
        /// Ids of the selected units; emptied in OnHide so each opening starts with nothing
        /// selected.
        /// </summary>
        public List<int> actors = new List<int>();
        private LoopScrollCellList group;
        public StrongholdReviveWindow()
        {
            LoadViewPrefab("Stronghold/StrongholdRevive.prefab");
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new StrongholdReviveComponent(Transform);
            group = component.group.GetComponent<LoopScrollCellList>();
            group.SetItemLogicDelegate(() => { return new StrongholdReviveItem(this, OnClickAction); });
            component.closeBtn.OnClickEvent = Close;
            component.reviveBtn.OnClickEvent = OnClickRevive;
            component.allSelectBtn.OnClickEvent = OnClickSeletAll;
        }
        protected override void OnShow()
        {
            base.OnShow();
            component.mask.SetActive(true);
            var list = ManagedSingleton<StrongholdData>.Ins.GetDeadActor();
            group.SetDataList(list);
            // The cost starts at 0 because the selection is empty when the window opens.
            component.costTxt.text = "0";
            component.allSelectBtnTxt.text = Singleton<Lang>.Ins.Get("全选");
            // The cost icon comes from the item that StrongholdData names as the revive cost.
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(ManagedSingleton<StrongholdData>.Ins.costItemId).icon, component.costIcon);
        }
        protected override void OnHide()
        {
            actors.Clear();
            group.Clear(true);
            component.mask.SetActive(false);
            base.OnHide();
        }
        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdReviveActor, Close);
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdActorDead, OnActorDead);
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_BagItemChange, OnBagItemChange);
        }
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdReviveActor, Close);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdActorDead, OnActorDead);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_BagItemChange, OnBagItemChange);
        }
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.reviveBtnTxt.text = Singleton<Lang>.Ins.Get("复活古神");
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.container.GetComponent<RectTransform>());
        }
        private void OnClickAction(int actorId, bool selected)
        {
            if (selected)
            {
                // The Contains checks keep the list free of duplicates, so cost counts each unit
                // once.
                if (!actors.Contains(actorId))
                {
                    actors.Add(actorId);
                }
            }
            else
            {
                if (actors.Contains(actorId))
                {
                    actors.Remove(actorId);
                }
            }
            // With costItemCount 2 and three units selected, cost is 6; it shows red when the bag
            // holds 5 or fewer.
            var cost = ManagedSingleton<StrongholdData>.Ins.costItemCount * actors.Count;
            var color = cost > ManagedSingleton<BagData>.Ins.GetBagItemCount(ManagedSingleton<StrongholdData>.Ins.costItemId) ? "red" : "white";
            component.costTxt.text = "<color=" + color +">" + cost.ToString() + "</color>";
            // The label switches to cancel once the selection covers every dead unit, which is
            // also the test OnClickSeletAll uses to decide its direction.
            if (actors.Count >= ManagedSingleton<StrongholdData>.Ins.GetDeadActor().Count)
            {
                component.allSelectBtnTxt.text = Singleton<Lang>.Ins.Get("取消全选");
            }
            else
            {
                component.allSelectBtnTxt.text = Singleton<Lang>.Ins.Get("全选");
            }
        }
        private void OnClickRevive()
        {
            // The bag is checked again at click time; a shortfall opens the lack tip for the cost
            // item and sends nothing.
            if (ManagedSingleton<StrongholdData>.Ins.costItemCount * actors.Count > ManagedSingleton<BagData>.Ins.GetBagItemCount(ManagedSingleton<StrongholdData>.Ins.costItemId))
            {
                TipsUtils.OpenCommonItemLackTips(ManagedSingleton<StrongholdData>.Ins.costItemId, Singleton<Lang>.Ins.Get("{0}数量不足，无法复活"));
                return;
            }
            BaseRequester<StrongholdRequester>.Ins.OnStrongholdActorRevive(actors);
        }
        private void OnClickSeletAll()
        {
            // The cells the scroll list has created show the change, and every dead unit, with a
            // cell or not, goes through OnClickAction, which keeps the selection and the cost in
            // step.
            var items = group.GetAllCellItemDelegate();
            if (actors.Count < ManagedSingleton<StrongholdData>.Ins.GetDeadActor().Count)
            {
                foreach (var item in items)
                {
                    (item as StrongholdReviveItem).OnSelect();
                }
                foreach (var dead in ManagedSingleton<StrongholdData>.Ins.GetDeadActor())
                {
                    OnClickAction(dead.actor.db.id, true);
                }
            }
            else
            {
                foreach (var item in items)
                {
                    (item as StrongholdReviveItem).OnUnSelect();
                }
                foreach (var dead in ManagedSingleton<StrongholdData>.Ins.GetDeadActor())
                {
                    OnClickAction(dead.actor.db.id, false);
                }
            }
        }
        private void OnActorDead()
        {
            var list = ManagedSingleton<StrongholdData>.Ins.GetDeadActor();
            // Only the list is refreshed; ids already in actors stay selected.
            group.SetDataList(list);
        }
        private void OnBagItemChange(object data)
        {
            // data lists the changed item ids, and the cost colour is only recomputed when the
            // cost item is among them.
            if ((data as List<int>).Contains(ManagedSingleton<StrongholdData>.Ins.costItemId))
            {
                var cost = ManagedSingleton<StrongholdData>.Ins.costItemCount * actors.Count;
                var color = cost > ManagedSingleton<BagData>.Ins.GetBagItemCount(ManagedSingleton<StrongholdData>.Ins.costItemId) ? "red" : "white";
                component.costTxt.text = "<color=" + color + ">" + cost.ToString() + "</color>";
            }
        }
    }
}
