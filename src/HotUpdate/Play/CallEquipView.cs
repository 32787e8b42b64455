/*
 * Main equipment summon panel for pool type 1. It shows the cost item balance, pool level, upgrade
 * progress, free ad count and upgrade condition, and sends the summon, ad and upgrade requests.
 * OnShow loads the CallClientData for type 1, and OnRefresh rebuilds the display from it; bag,
 * data and upgrade events trigger partial or full refreshes. On Call_Ok it opens
 * CallEquipResultShowWindow with the same clientData, directly in auto mode and behind a blink
 * mask otherwise. buttonEffect exists only while an upgrade is available and is released on hide
 * or whenever that stops being true.
 */
using AOT;
using Cysharp.Threading.Tasks;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using Proto;
using Spine;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class CallEquipView : UIView
    {
        private CallEquipComponent component;
        private CallClientData clientData;
        /// <summary>
        /// Effect placed under the upgrade button's effect parent, present only while the upgrade
        /// can be claimed.
        /// </summary>
        private Effect buttonEffect;

        public CallEquipView() 
        {
            LoadViewPrefab("Call/CallEquip.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new CallEquipComponent(Transform);
            InitBtnEvents();
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            // Only the background rect is fitted to the screen.
            AOT.ImageAdapter.AdaptScreen(component.bg.GetComponent<RectTransform>());
        }

        protected override void OnHide()
        {
            if (buttonEffect != null)
            {
                buttonEffect.Release();
                buttonEffect = null;
            }
            base.OnHide();
        }

        protected override void OnShow() 
        {
            base.OnShow();
            // Zero offsets place the view's edges on its anchors, so it fills the anchored area.
            RectTransform.offsetMax = Vector2.zero;
            RectTransform.offsetMin = Vector2.zero;
            // This view only handles pool type 1, and OnBtnCall also sends 1.
            clientData = ManagedSingleton<CallData>.Ins.GetCallClientDataByType(1);
            OnRefresh();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.Call_Ok, OnCallResultShow);
            EventModule.Ins.WatchEvent(EventId.Call_Upgrade_Ok, OnCallUpgradeOk);
            EventModule.Ins.WatchEvent(EventId.Call_Hot_Change_Data, OnRefresh);
            EventModule.Ins.WatchEvent(EventId.View_BagItemChange, OnBagItemChange);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Call_Ok, OnCallResultShow);
            EventModule.Ins.RemoveEvent(EventId.Call_Upgrade_Ok, OnCallUpgradeOk);
            EventModule.Ins.RemoveEvent(EventId.Call_Hot_Change_Data, OnRefresh);
            EventModule.Ins.RemoveEvent(EventId.View_BagItemChange, OnBagItemChange);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.upgradeBtnTxt.text = Lang.Ins.Get("升级奖池");
        }

        private void InitBtnEvents() 
        {
            component.searchBtn.OnClickEvent += OnOpenEquipGroupPop;
            component.freeBtn.OnClickEvent += OnClickFreeBtn;
            component.upgradeBtn.OnClickEvent = OnClickUpgrade;
            // The lambdas read clientData when clicked, so they use whatever OnShow loaded last.
            component.callBtn1.OnClickEvent += () => OnBtnCall(clientData.callCount1);
            component.callBtn2.OnClickEvent += () => OnBtnCall(clientData.callCount2);
            component.cost1.OnClickEvent = () =>
            {
                TipsUtils.OpenCommonItemPop(clientData.costId);
            };
            component.cost2.OnClickEvent = () =>
            {
                TipsUtils.OpenCommonItemPop(clientData.costId);
            };
            component.currency.OnClickEvent += () =>
            {
                TipsUtils.OpenCommonItemPop(clientData.costId);
            };
        }

        private void OnRefresh()
        {
            // Nothing is drawn until OnShow has loaded data with a proto, even if a refresh event
            // arrives earlier.
            if(clientData == null || clientData.proto == null)
                return;
            ItemBaseDB itemDb = ManagedSingleton<BagData>.Ins.GetItemBaseDB(clientData.costId);
            LoadTex2d(UIAssetDefine.AtLoadItem + itemDb.icon, component.currencyIcon);
            LoadTex2d(UIAssetDefine.AtLoadItem + itemDb.icon, component.cost1Icon);
            LoadTex2d(UIAssetDefine.AtLoadItem + itemDb.icon, component.cost2Icon);
            component.currencyNum.text = ManagedSingleton<BagData>.Ins.GetBagItemCount(clientData.costId).ToString();
            component.lvTxt.text = $"{clientData.level}";
            component.callBtn1Txt.text = string.Format(Lang.Ins.Get("召唤{0}次"), clientData.callCount1);
            component.callBtn2Txt.text = string.Format(Lang.Ins.Get("召唤{0}次"), clientData.callCount2);
            component.txt.text = string.Format(Lang.Ins.Get("免费{0}次"), clientData.proto.AdCount);
            RefreshCosItem();

            // Any existing effect is released first, so the branches below decide again from
            // scratch whether it should exist.
            if (buttonEffect != null)
            {
                buttonEffect.Release();
                buttonEffect = null;
            }

            // A MaxCount of 0 is the fully upgraded state: the bar is full, the upgrade button is
            // hidden and the left and middle buttons move to fixed positions.
            if(clientData.proto.MaxCount == 0)
            {
                component.progressTxt.text = Lang.Ins.Get("已满级");
                component.progressBar.GetComponent<ProcessBar>().SetProcess(1f);
                GameObjectUtil.SetActive(component.buttons, true);
                GameObjectUtil.SetActive(component.right, true);
                GameObjectUtil.SetActive(component.upgradeBtn, false);
                (component.left.transform as RectTransform).anchoredPosition = new Vector2(-240, 0f);
                (component.mid.transform as RectTransform).anchoredPosition = new Vector2(0, 0f);
            }
            else
            {
                // For example, progress 30 of MaxCount 120 gives a bar at 0.25 and the text
                // 30/120.
                float process = (float)clientData.progress / clientData.proto.MaxCount;
                component.progressTxt.text = $"{ clientData.progress}/{ clientData.proto.MaxCount}";
                component.progressBar.GetComponent<ProcessBar>().SetProcess(process);
            }
            AdvertInfo info = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(clientData.proto.AdId);
            // If no ad info is found, an error is logged and the ad count text keeps its old
            // value.
            if (info != null)
            {
                component.advertTxt.text = $"{info.surplusCount}/{info.maxCount}";
            }
            else
            {
                LogUtil.LogError($"不存在广告id={clientData.proto.AdId}");
            }
            
            //升级按钮显示
            var nextProto = ManagedSingleton<CallData>.Ins.GetCallClientProto(clientData.type, clientData.level + 1);
            // The upgrade button shows only when a proto exists for level + 1, whatever the branch
            // above did.
            GameObjectUtil.SetActive(component.upgradeBtn, nextProto != null);
            if (nextProto != null)
            {
                var stageDb = DB.Get<AwakenStageDB>(nextProto.Awaken);
                // Rich-text color tags make the required awaken stage green when the player's
                // stage meets it and red otherwise.
                var textColor = ManagedSingleton<AwakenData>.Ins.Stage >= nextProto.Awaken ? "green" : "red";
                var conditon = $"<color={textColor}>" + Lang.Ins.DBGet(stageDb.titleName) + "</color>";
                component.conditionTxt.text = string.Format(Lang.Ins.Get("升级条件：{0}"), conditon);
                // The button looks active and gets its effect only when both the awaken stage and
                // the progress requirement are met.
                if (ManagedSingleton<AwakenData>.Ins.Stage >= nextProto.Awaken && clientData.progress >= clientData.proto.MaxCount)
                {
                    component.upgradeBtn.SetDefault();
                    if (buttonEffect == null)
                    {
                        buttonEffect = EffectUtils.PlayEffecting(2100125, component.effectParent.transform, Vector3.zero);
                    }
                }
                else
                {
                    component.upgradeBtn.SetGray(false);
                    if (buttonEffect != null)
                    {
                        buttonEffect.Release();
                        buttonEffect = null;
                    }
                }
            }
            else
            {
                if (buttonEffect != null)
                {
                    buttonEffect.Release();
                    buttonEffect = null;
                }
            }
        }

        /// <summary>
        /// 点击查看卡池概率
        /// </summary>
        private void OnOpenEquipGroupPop()
        {
            // The pool odds are read into count, ratios and probs and passed straight to the
            // popup.
            ManagedSingleton<CallData>.Ins.GetOddsPoolsData(clientData.type, out int count, out var ratios, out var probs);
            TipsUtils.OpenCallOddsPopView(Lang.Ins.Get("装备召唤概率"), Lang.Ins.Get("继续召唤可提升奖池等级，即可获得更高阶级的装备"), count, ratios, probs);
        }

        private void OnBtnCall(int count)
        {
            // These are the same three checks as the result window's OnCall, but this view has no
            // auto mode to turn off.
            if (clientData.proto == null || !ManagedSingleton<CallData>.Ins.IsCenterActiveTime(clientData.proto))
            {
                TipsUtils.OpenTips(Lang.Ins.Get("活动已结束，无法进行召唤"));
                return;
            }
            if (!TipsUtils.CheckItemEnough(clientData.costId, clientData.costNum * count, true, Lang.Ins.Get("{0}数量不足，无法召唤")))
            {
                return;
            }
            // For example, 5 free equipment slots refuse a batch of 10.
            if (ManagedSingleton<BagData>.Ins.EquipMaxCount - ManagedSingleton<BagData>.Ins.EquipCount < count)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("装备背包已满，请及时清理"));
                return;
            }
            BaseRequester<CallRequester>.Ins.OnCall(1, count);
        }

        private void OnCallResultShow()
        {
            // In auto mode the result window opens at once; otherwise it opens when the blink mask
            // calls back. In both cases it receives this view's clientData.
            if (ManagedSingleton<CallData>.Ins.IsAutoCall)
            {
                WindowManager.Ins.Open<CallEquipResultShowWindow>(UIRootType.PopUI, clientData);
            }
            else
            {
                TipsUtils.OpenBlinkMask(() => { WindowManager.Ins.Open<CallEquipResultShowWindow>(UIRootType.PopUI, clientData); });
            }
            // Refreshes progress and costs after the call.
            OnRefresh();
        }

        private void OnCallUpgradeOk(object data)
        {
            if((int)data == clientData.type)
            {
                // The upgrade popup opens only for this view's pool type, and the panel then
                // redraws with the new level.
                TipsUtils.OpenCallUpgradeWin(clientData.type);
                OnRefresh();
            }
        }

        /// <summary>
        /// 免费领取
        /// </summary>
        private void OnClickFreeBtn()
        {
            AdvertInfo info = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(clientData.proto.AdId);
            // A maxCount of 0 means no daily cap. With maxCount 3 and useCount 3 the ad is
            // refused.
            if (info.maxCount != 0 && info.useCount >= info.maxCount) 
            {
                TipsUtils.OpenLangTips("今日广告次数已用尽，请明日再来");
                return;
            }
            ManagedSingleton<AdvertModule>.Ins.WatchAdvert(info.id, -1, -1);
        }

        private void OnClickUpgrade()
        {
            // This button is shown only when a next-level proto exists, so that proto is read here
            // without a null check. The awaken stage is checked first and the summon progress
            // second.
            if (ManagedSingleton<AwakenData>.Ins.Stage < ManagedSingleton<CallData>.Ins.GetCallClientProto(clientData.type, clientData.level + 1).Awaken)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("觉醒条件未满足"));
                return;
            }
            if(clientData.progress < clientData.proto.MaxCount)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("召唤次数未满足升级条件"));
                return;
            }
            BaseRequester<CallRequester>.Ins.OnCallUpgrade(clientData.type);
        }

        private void OnBagItemChange(object data)
        {
            // data is the list of changed item ids; updates happen only once data is loaded and
            // the cost item is among them.
            if (clientData != null && (data as List<int>).Contains(clientData.costId))
            {
                component.currencyNum.text = ManagedSingleton<BagData>.Ins.GetBagItemCount(clientData.costId).ToString();
                RefreshCosItem();
            }
        }

        private void RefreshCosItem()
        {
            component.cost1Num.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(clientData.costId, clientData.costNum * clientData.callCount1);
            component.cost2Num.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(clientData.costId, clientData.costNum * clientData.callCount2);
            // A cost turns red when it is larger than the bag count; for example, 100 × 10 = 1000
            // needed against 800 owned.
            component.cost1Num.color = clientData.costNum * clientData.callCount1 > ManagedSingleton<BagData>.Ins.GetBagItemCount(clientData.costId) ? Color.red : Color.white;
            component.cost2Num.color = clientData.costNum * clientData.callCount2 > ManagedSingleton<BagData>.Ins.GetBagItemCount(clientData.costId) ? Color.red : Color.white;
        }
    }
}
