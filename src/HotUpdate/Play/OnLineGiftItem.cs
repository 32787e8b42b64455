/*
 * Two nested scroll-list cells for the online gift window. OnLineGiftGroupItem shows a group's
 * title and optional jump button, and feeds the group's gift ids into an inner list whose cells
 * are OnLineGiftItem. Each OnLineGiftItem shows one gift in one of three states (locked,
 * claimable, claimed) from OnLineGiftData.OnLineTime and the gift's Status. It runs its own
 * countdown while the gift is locked and sends a claim request when clicked. The item's reward
 * window appears only after the server confirms the claim through the PrizeGetOk event.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

using AOT;
using HotUpdate;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;


namespace HotUpdate.Play
{
    /// <summary>
    /// 
    /// 在线礼包组数据
    /// 
    /// </summary>
    public class OnLineGiftGroupItem : LoopScrollCellItemDelegate
    {
        OnLineGiftGroupComponent component;
        /// <summary>
        /// The owning view, passed on to every inner gift cell so they can load textures.
        /// </summary>
        BaseView view;

        OnLineGiftGroupInfo groupInfo;
        LoopScrollCellList groupList;

        public OnLineGiftGroupItem(BaseView view)
        {
            this.view = view;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new OnLineGiftGroupComponent(transform);
            component.goBtn.OnClickEvent = OnClickJump;

            groupList = component.scrollView.GetComponent<LoopScrollCellList>();
            // Every inner cell gets its own OnLineGiftItem sharing the same view.
            groupList.SetItemLogicDelegate(() => { return new OnLineGiftItem(view); });
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            // With null data the cell keeps its previous title, button and list.
            if (data == null)
                return;
            groupInfo = data as OnLineGiftGroupInfo;

            component.titleTxt.text = Singleton<Lang>.Ins.DBGet(groupInfo.Title);
            // The jump button is visible only when Jump is above 0; OnClickJump checks this again
            // before opening the system.
            GameObjectUtil.SetActive(component.goBtn.gameObject, groupInfo.Jump > 0);

            // The ints in IdList become the data of the inner cells, which cast it back to int in
            // OnLineGiftItem.SetData.
            groupList.SetDataList(groupInfo.IdList);
        }

        void OnClickJump()
        {
            if (groupInfo == null || groupInfo.Jump <= 0)
                return;
            SystemId.Open(groupInfo.Jump);
        }

    }

    /// <summary>
    /// 
    /// 在线礼包组下单个礼包数据
    /// 
    /// </summary>
    public class OnLineGiftItem : LoopScrollCellItemDelegate
    {
        OnLineGiftItemComponent component;
        BaseView view;

        int id;
        OnLineGiftItemInfo info;

        Image quaImg;

        /// <summary>
        /// Milliseconds left until the gift unlocks, decreased by 1000 on each tick.
        /// </summary>
        long countDown;
        /// <summary>
        /// One instance per cell, overwritten by Refresh each time the cell is reused for another
        /// gift.
        /// </summary>
        CommonItemData itemData = new CommonItemData();

        public OnLineGiftItem(BaseView view)
        {
            this.view = view;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new OnLineGiftItemComponent(transform);
            quaImg = transform.GetComponent<Image>();
            // Clicking the cell body tries to claim; the icon has its own handler in OpenItemPop.
            transform.GetComponent<S3Button>().OnClickEvent = GetPrizeRequest;
            component.icon.OnClickEvent = OpenItemPop;
        }

        public override void OnRegister()
        {
            base.OnRegister();
            // These handlers are added in OnRegister and removed in OnUnRegister, which also stops
            // any running countdown, so a recycled cell does not keep a timer running.
            Singleton<EventModule>.Ins.WatchEvent(EventId.OnLineGift_PrizeGetOk, OnPrizeGet);
            Singleton<EventModule>.Ins.WatchEvent(EventId.OnLineGift_InfoGetOK, UpdateStatus);
        }

        public override void OnUnRegister()
        {
            Singleton<EventModule>.Ins.RemoveEvent(EventId.OnLineGift_PrizeGetOk, OnPrizeGet);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.OnLineGift_InfoGetOK, UpdateStatus);
            Timer.Clear(OnTimerUpdate);
            base.OnUnRegister();
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            // Data must be a boxed int from IdList; any other type throws InvalidCastException.
            id = (int)data;
            Refresh();
 
            if (info != null)
                Singleton<HDManager>.Ins.RegisterHD(info.hdId, component.hD.gameObject);
        }

        void Refresh()
        {
            info = ManagedSingleton<OnLineGiftData>.Ins.GetInfo(id);
            if (info == null)
                return;
     
            // Only the first entry of each prize table is shown. When both tables are present, the
            // item prize wins because it is written second.
            if (info.Db.PRIZE_CurrencyStruct != null)
            {
                var pair = info.Db.PRIZE_CurrencyStruct.First();
                itemData.Id = pair.Key;
                itemData.BigNum = pair.Value;
            }
            if (info.Db.PRIZE_ItemStruct != null)
            {
                var pair = info.Db.PRIZE_ItemStruct.First();
                itemData.Id = pair.Key;
                itemData.IntNum = pair.Value;
            }

            component.nameTxt.text = Singleton<Lang>.Ins.DBGet(itemData.ItemBaseDB.name);
            component.numTxt.text = itemData.GetNumStr();

            view.LoadTex2d(UIAssetDefine.AtLoadItem + itemData.ItemBaseDB.icon, component.icon.GetComponent<Image>());
            // The item's quality picks the background sprite name from OnLineGiftItemQuaBg.
            view.LoadTex2d(UIAssetDefine.AtLoadFreeGift + ManagedSingleton<OnLineGiftData>.Ins.OnLineGiftItemQuaBg[itemData.ItemBaseDB.quality] + ".png", quaImg);
            UpdateStatus();
        }

        void UpdateStatus()
        {
            // The result is not used; the state is computed again below.
            ManagedSingleton<OnLineGiftData>.Ins.CheckRedForId(id);
            // With a null info, as when the id is unknown, this throws, so callers reach it only
            // after Refresh has found the gift.
            bool hasOpen = ManagedSingleton<OnLineGiftData>.Ins.OnLineTime >= info.PrizeTime;
            if (hasOpen)
            {
                component.prizeTxt.text = Singleton<Lang>.Ins.Get("领奖");
                component.finishTxt.text = Singleton<Lang>.Ins.Get("已领取");
            }
            else
            {
                SetCd();
            }
            
            // The resulting states are: locked shows only timeTxt; claimable shows getBtn and
            // prizeTxt; claimed shows mask, finish, finishImg and finishTxt.
            GameObjectUtil.SetActive(component.mask.gameObject, hasOpen && info.Status);
            GameObjectUtil.SetActive(component.finish.gameObject, hasOpen && info.Status);

            GameObjectUtil.SetActive(component.getBtn.gameObject, hasOpen && !info.Status);

            GameObjectUtil.SetActive(component.timeTxt.gameObject, !hasOpen);
            GameObjectUtil.SetActive(component.prizeTxt.gameObject, hasOpen && !info.Status);
            GameObjectUtil.SetActive(component.finishImg.gameObject, hasOpen && info.Status);
            GameObjectUtil.SetActive(component.finishTxt.gameObject, hasOpen && info.Status);
           
          
        }

        void SetCd()
        {
            // For example, PrizeTime 600000 and OnLineTime 540000 give countDown 60000, displayed
            // as 60 seconds.
            countDown = info.PrizeTime - ManagedSingleton<OnLineGiftData>.Ins.OnLineTime;
            component.timeTxt.text = TimeUtil.TransTimeSecondIntToString(countDown/1000);
            // Timer.Loop is called on each locked refresh; the tick handler clears it when the
            // countdown reaches zero.
            Timer.Loop(1, OnTimerUpdate);
        }

        void OnTimerUpdate()
        {
            countDown -= 1000;
            component.timeTxt.text = TimeUtil.TransTimeSecondIntToString(countDown /1000);
            // At zero the text is pinned to 00:00:00, PrizeFinished is fired, the timer stops, hD
            // is shown, and UpdateStatus switches the cell to claimable.
            if (countDown <= 0)
            {
                countDown = 0;
                component.timeTxt.text = "00:00:00";
                Singleton<EventModule>.Ins.TriggerEvent(EventId.OnLineGift_PrizeFinished);
                Timer.Clear(OnTimerUpdate);
                GameObjectUtil.SetActive(component.hD.gameObject, true);
                UpdateStatus();
            }
        }

        /// <summary>
        /// These local checks only avoid needless requests; the server sends its own error codes,
        /// which OnLineGiftResponser shows.
        /// </summary>
        void GetPrizeRequest()
        {
            if (ManagedSingleton<OnLineGiftData>.Ins.OnLineTime < info.PrizeTime)
            {
                TipsUtils.OpenTips("在线时间不足，暂时无法领取");
                return;
            }
            if (info.Status)
            {
                TipsUtils.OpenTips("已经领过了");
                return;
            }
            BaseRequester<OnLineGiftRequester>.Ins.OnLineGiftPrizeGet(id);
        }



        /// <summary>
        /// The icon opens the item popup while the gift is locked or already claimed, and claims it
        /// while it is claimable.
        /// </summary>
        void OpenItemPop()
        {
            if (ManagedSingleton<OnLineGiftData>.Ins.OnLineTime < info.PrizeTime)
            {
                TipsUtils.OpenCommonItemPop(itemData.Id);
                return;
            }
            if (info.Status)
            {
                TipsUtils.OpenCommonItemPop(itemData.Id);
                return;
            }
            BaseRequester<OnLineGiftRequester>.Ins.OnLineGiftPrizeGet(id);
        }

        void OnPrizeGet(object data)
        {
            // Every registered cell receives the event, and only the one showing the claimed id
            // reacts. The responser has already set Status to true, so UpdateStatus shows the
            // claimed state.
            int _id = (int)data;
            if (_id != id)
                return;
            string title = TipsUtils.TipRewardTitleString;
            List<CommonItemData> list = new List<CommonItemData>();
            list.Add(itemData);
            TipsUtils.OpenCommonPrizeWindow(title, list);
            UpdateStatus();
        }

    }
}
