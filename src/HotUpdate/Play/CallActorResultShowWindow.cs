/*
 * Offers follow-up summons after a draw. SwitchView receives a call type and resolves its
 * CallClientData, then runs four steps in order: it works out two batch sizes from how many cost
 * items the player owns, wires the buttons, fills costs and icons, and shows the cached draw
 * results in a looping list with an effect. The batch sizes live in callCount1 and callCount2,
 * which both the button handlers and InitCom read, so RefreshCount has to run first. Each button
 * sends a call request for its batch size and closes the window. Events rerun InitCom on hot data
 * changes and update the owned-item count when the bag changes.
 */
using System.Collections.Generic;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace HotUpdate.Play
{
    public class CallActorResultShowWindow:Window
    {
        private CallActorResultShowComponent component;
        private CallClientData clientData;
        private List<Proto.ItemProto> itemProtos;
        private LoopScrollCellList actor_pack;
        private Effect effect;
        
        /// <summary>
        /// The smaller and larger batch sizes offered on the two buttons. RefreshCount sets them,
        /// so they only mean something after SwitchView has run with data.
        /// </summary>
        private int callCount1;
        private int callCount2;
        
        public CallActorResultShowWindow()
        {
            LoadViewPrefab("Call/CallActorResultShow.prefab");
        }
        
        protected override void OnInited()
        {
            base.OnInited();
            component = new CallActorResultShowComponent(Transform);
            // First fetch of the draw-result cache. RefreshPackData fetches it again on every
            // SwitchView with data, so the list shows the latest draw.
            itemProtos = ManagedSingleton<CallData>.Ins.GetCallItemCache();
            actor_pack = component.container.GetComponent<LoopScrollCellList>();
            // Each list cell gets a CallActorItem that holds this window, created by the loop list
            // when it needs a new cell.
            actor_pack.SetItemLogicDelegate(() =>
            {
                return new CallActorItem(this);
            });
        }

        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.botContainer, true);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (data!=null)
            {
                // Data is unboxed as an int call type. The four calls below all read clientData,
                // and InitCom and the button lambdas also use the counts RefreshCount sets.
                clientData = ManagedSingleton<CallData>.Ins.GetCallClientDataByType((int)data);
                RefreshCount();
                InitBtnEvents();
                InitCom();
                RefreshPackData();
            }
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Clears the loop list on hide but only deactivates the effect, which RefreshPackData
            // reactivates next time.
            actor_pack.Clear(true);
            if (effect!=null)
            {
                GameObjectUtil.SetActive(effect.EffTrans, false);
            }
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Call_Hot_Change_Data reruns InitCom with the current clientData and batch sizes, so
            // it relies on SwitchView having set clientData.
            EventModule.Ins.WatchEvent(EventId.Call_Hot_Change_Data, InitCom);
            EventModule.Ins.WatchEvent(EventId.View_BagItemChange, OnBagItemChange);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Call_Hot_Change_Data, InitCom);
            EventModule.Ins.RemoveEvent(EventId.View_BagItemChange, OnBagItemChange);
        }

        protected override void Close()
        {
            base.Close();
        }

        public override bool Destroy()
        {
            // Effect is only created in RefreshPackData, so it may not exist if the window was
            // never shown with data.
            if (effect != null)
            {
                effect.Release();
            }
            return base.Destroy();
        }
        
        #region  interface

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_Txt.text = Lang.Ins.Get("召唤古神");
        }

        #endregion

        private void RefreshCount()
        {
            // Number of draws the owned items cover, as a float. For example, 130 owned items at a
            // cost of 2 each gives 65.0.
            float count = (float) ManagedSingleton<BagData>.Ins.GetBagItemCount(clientData.costId) / clientData.costNum;
            // Thresholds pick the two batch sizes. 65 draws reaches the 50 branch and offers 10
            // and 50, while anything under 10, including 0, offers 1 and 5.
            if (count>=100)
            {
                callCount2 = 100;
                callCount1 = 50;
                return;
            }
            if (count>=50)
            {
                callCount2 = 50;
                callCount1 = 10;
                return;
            }
            if (count>=10)
            {
                callCount2 = 10;
                callCount1 = 5;
                return;
            }
            callCount2 = 5;
            callCount1 = 1;

        }
        
        #region childItem

        
        private void InitBtnEvents()
        {
            component.mask.OnClickEvent = Close;
            // The lambdas read callCount1 and callCount2 when clicked, not when assigned, so a
            // later RefreshCount changes what the buttons send.
            component.callBtn1.OnClickEvent = () =>
            {
                OnCall(callCount1);
            };
            component.callBtn2.OnClickEvent = () =>
            {
                OnCall(callCount2);
            };
        }
        
        private void InitCom()
        {
            // Button cost text is the cost per draw times the batch size. With costNum 2 and a
            // batch of 10, it shows x20.
            component.callBtn1Num.text = $"x{clientData.costNum * callCount1}" ;
            component.callBtn2Num.text = $"x{clientData.costNum * callCount2}" ;
            component.callBtn1Txt.text = string.Format(Lang.Ins.Get("召唤{0}次"), callCount1);
            component.callBtn2Txt.text = string.Format(Lang.Ins.Get("召唤{0}次"), callCount2);
            // All three icons use the cost item's icon from the item database.
            string imgurl = UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(clientData.costId).icon;
            LoadTex2d(imgurl, component.callBtn1Icon);
            LoadTex2d(imgurl, component.callBtn2Icon);
            LoadTex2d(imgurl, component.icon);
        }


        private void RefreshPackData()
        {
            int count = ManagedSingleton<BagData>.Ins.GetBagItemCount(clientData.costId);
            component.coinTxt.text = $"{count}";
            itemProtos = ManagedSingleton<CallData>.Ins.GetCallItemCache();
            // The cached draw results go to the looping list, whose cells come from the delegate
            // set in OnInited.
            actor_pack.SetDataList(itemProtos);
            // The effect with id 2100006 is created at effectPoint only once and is only re-shown
            // after that. OnHide hides it and Destroy releases it.
            if (effect != null)
            {
                GameObjectUtil.SetActive(effect.EffTrans, true);
                return;
            }
            effect = EffectUtils.PlayEffecting(2100006, component.effectPoint.transform, Vector3.zero);
        }
        
        
        #endregion
        private void OnCall(int callCount)
        {
            // Sends the call request for this window's call type and batch size, then closes
            // without waiting for the reply.
            BaseRequester<CallRequester>.Ins.OnCall(clientData.type,callCount);
            Close();
        }

        private void OnBagItemChange(object data)
        {
            // The event data is read as a list of changed item ids. The coin text is refreshed
            // only when the cost item is among them.
            if ((data as List<int>).Contains(clientData.costId))
            {
                component.coinTxt.text = $"{ManagedSingleton<BagData>.Ins.GetBagItemCount(clientData.costId)}";
            }
        }
        
    }
}
