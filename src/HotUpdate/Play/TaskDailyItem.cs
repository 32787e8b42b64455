/*
 * Drives one recycled row of the daily task list: SetData stores a TargetDailyInfo, and LoadCom
 * redraws the whole row from its server progress (proto) and its config (db). The row has three
 * parts: a left area with title, progress bar and an optional jump button; a middle button that
 * claims the normal prize; and a right button that plays an advert for an extra prize. OnRegister
 * and OnUnRegister pair the event watches and the HD registration, and each event handler redraws
 * only when the payload matches this row. Clicks never change row state locally; they send a
 * request or start an advert, then wait for the matching event.
 */
using UnityEngine; 
using UnityEngine.UI; 
using HotUpdate.UIExtern; 
using HotUpdate.Event; 
using LitJson;
using AOT;
using System;
using System.Linq;
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public class TaskDailyItem : LoopScrollCellItemDelegate
    {
        private TaskDailyItemComponent component;
        private ProcessBar progressBar;
        /// <summary>
        /// Window that owns the row, looked up once in Initialize. LoadCom loads sprites through
        /// it, and the reward effects use its parent transform as the fly layer.
        /// </summary>
        private TaskMainWindow win;
        private TargetDailyInfo dailyInfo;
        /// <summary>
        /// Cached by the last LoadCom. The click handlers read it instead of recomputing progress,
        /// so they act on the state last drawn.
        /// </summary>
        private bool isFinish;
        
        /// <summary>
        /// Builds the child lookups and binds the click handlers. The handlers are assigned with =,
        /// so a repeated call replaces them rather than stacking them.
        /// </summary>
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new TaskDailyItemComponent(transform);
            progressBar = component.progressBar.GetComponent<ProcessBar>();
            component.mid.GetComponent<S3Button>().OnClickEvent = OnBtnGet;
            component.right.GetComponent<S3Button>().OnClickEvent = OnBtnAdvert;
            component.txt.text = Lang.Ins.Get("已完成");
            component.jumpTxt.text = Lang.Ins.Get("前往");
            component.jumpBtn.OnClickEvent = OnClickJump;
            win = WindowManager.Ins.GetShowed<TaskMainWindow>();
        }

        /// <summary>
        /// data must be a TargetDailyInfo. The as cast yields null for any other type, and LoadCom
        /// dereferences dailyInfo straight away.
        /// </summary>
        public override void SetData(object data)
        {
            base.SetData(data);
            dailyInfo = data as TargetDailyInfo;
            LoadCom();
        }

        /// <summary>
        /// Reads dailyInfo.id, so SetData must have run first. Each watch and the HD registration
        /// here has a matching removal in OnUnRegister under the same id.
        /// </summary>
        public override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.Target_DailyTaskChange, OnTaskChange);
            EventModule.Ins.WatchEvent(EventId.Target_DailyPrizeGet, OnTaskPrizeGet);
            EventModule.Ins.WatchEvent(EventId.Advertisement_WatchOverOk, OnTaskAdPrizeGet);
            HDManager.Ins.RegisterHD(HDManager.GetHDID(25,2,dailyInfo.id),component.mHD.gameObject);
        }

        public override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Target_DailyTaskChange, OnTaskChange);
            EventModule.Ins.RemoveEvent(EventId.Target_DailyPrizeGet, OnTaskPrizeGet);
            EventModule.Ins.RemoveEvent(EventId.Advertisement_WatchOverOk, OnTaskAdPrizeGet);
            HDManager.Ins.ReleaseHD(HDManager.GetHDID(25,2,dailyInfo.id));
        }
        
        /// <summary>
        /// Redraws every state-dependent part of the row, so any handler can call it again after a
        /// change instead of patching single widgets.
        /// </summary>
        private void LoadCom()
        {
            component.titleTxt.text = Lang.Ins.DBGet(dailyInfo.db.taskDesc);
            // The cast makes the division fractional: progress 3 of target 5 gives 0.6. Progress 7
            // of target 5 gives 1.4, which still counts as finished on the next line.
            float _process = (float)dailyInfo.proto.Progress / dailyInfo.db.targetCount;
            progressBar.SetProcess(_process);
            isFinish = _process >= 1;
            component.progressTxt.text = string.Format("{0}/{1}",dailyInfo.proto.Progress,dailyInfo.db.targetCount);
            GameObjectUtil.SetActive(component.lBgIma,!isFinish);
            GameObjectUtil.SetActive(component.finishIma,isFinish);
            // The middle slot is highlighted only when the task is finished and unclaimed, and
            // masked whenever it cannot be claimed. For example, 5/5 unclaimed turns mBgOn on and
            // mMask off; once PrizeStatus is set, mGetIma and mMask turn on.
            GameObjectUtil.SetActive(component.mBgOn,isFinish && !dailyInfo.proto.PrizeStatus);
            GameObjectUtil.SetActive(component.mGetIma,dailyInfo.proto.PrizeStatus);
            GameObjectUtil.SetActive(component.mMask,!isFinish || dailyInfo.proto.PrizeStatus);
            
            // The right slot follows the same rule using AdStatus, independent of the middle
            // claim.
            GameObjectUtil.SetActive(component.rBgOn,isFinish && !dailyInfo.proto.AdStatus);
            GameObjectUtil.SetActive(component.rMask,!isFinish || dailyInfo.proto.AdStatus);
            GameObjectUtil.SetActive(component.rGet,dailyInfo.proto.AdStatus);
            
            // The jump button appears only when a jump target is configured and the task is not
            // finished.
            GameObjectUtil.SetActive(component.jumpBtn,dailyInfo.db.jump > 0 && !isFinish);
            ItemBaseDB _itemBase = null;
            // An item prize takes precedence over a currency prize, and only the first entry of
            // either is shown. OnOpenItemPop and PlayEffect use the same precedence.
            if (dailyInfo.db.PRIZE_ItemStruct != null)
            {
                _itemBase = BagData.Ins.GetItemBaseDB(dailyInfo.db.PRIZE_ItemStruct.First().Key);
                component.mNum.text = string.Format("{0}", 
                    GameMarkupUtils.GetMarkDailyTask(dailyInfo.db.PRIZE_ItemStruct.First().Value));
            }
            else
            {

                _itemBase = BagData.Ins.GetItemBaseDB(dailyInfo.db.PRIZE_CurrencyStruct.First().Key);
                component.mNum.text =GameMarkupUtils.GetMarkDailyTask(
                    dailyInfo.db.PRIZE_CurrencyStruct.First().Value).ToString(2) ?? "";
            }
            // The background sprite is chosen by item quality and the icon by the item's icon
            // name. With no owning window, both loads are skipped.
            win?.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaImg(_itemBase.quality), component.mIconBg);
            win?.LoadTex2d(UIAssetDefine.AtLoadItem + _itemBase.icon, component.mIcon);
            // A row without an ad reward leaves the ad reward slot as it is.
            if (dailyInfo.db.PRIZE_AD_CurrencyStruct == null)
                return;
            component.rNum.text =  dailyInfo.db.PRIZE_AD_CurrencyStruct.First().Value.ToString(2);
            ItemBaseDB _adItemBase = BagData.Ins.GetItemBaseDB(dailyInfo.db.PRIZE_AD_CurrencyStruct.First().Key);
            win?.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaImg(_adItemBase.quality), component.rIconBg);
            win?.LoadTex2d(UIAssetDefine.AtLoadItem + _adItemBase.icon, component.rIcon);
        }

        /// <summary>
        /// The payload is a task id. Only the matching row plays the claim effect and redraws from
        /// its current data.
        /// </summary>
        private void OnTaskPrizeGet(object data)
        {
            if ((int)data == dailyInfo.id)
            {
                PlayEffect();
                LoadCom();
            }
        }

        /// <summary>
        /// The payload here is an advert id, compared with db.adId rather than the task id. After
        /// redrawing, rows that have an ad reward also open the common prize window listing the
        /// first ad reward entry.
        /// </summary>
        private void OnTaskAdPrizeGet(object data)
        {
            if ((int)data == dailyInfo.db.adId)
            {
                PlayEffectAd();
                LoadCom();
                if (dailyInfo.db.PRIZE_AD_CurrencyStruct == null)
                    return;
                var _list = new List<CommonItemData>();
                _list.Add(new CommonItemData(dailyInfo.db.PRIZE_AD_CurrencyStruct.First().Key, 
                    dailyInfo.db.PRIZE_AD_CurrencyStruct.First().Value));
                TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, _list);

            }
        }

        /// <summary>
        /// Uses the same id match as OnTaskPrizeGet, but redraws without effects.
        /// </summary>
        private void OnTaskChange(object data)
        {
            if (dailyInfo.id == (int)data)
            {
                LoadCom();
            }
        }

        /// <summary>
        /// Closes the task window before jumping. The callback handed to SystemId.Open opens system
        /// 25, and targetParam is forwarded only when positive; otherwise null is passed.
        /// </summary>
        private void OnClickJump()
        {
            if (dailyInfo == null || dailyInfo.db.jump <= 0)
            {
                return;
            }
            WindowManager.Ins.Close<TaskMainWindow>(true);
            Action _action = () =>
            {
                SystemId.Open(25, null, null);
            };
            if (dailyInfo.db.targetParam > 0)
            {
                SystemId.Open(dailyInfo.db.jump,dailyInfo.db.targetParam,_action);
            }
            else
            {
                SystemId.Open(dailyInfo.db.jump,null,_action);
            }
        }
        /// <summary>
        /// Checks run in order: not finished, then already claimed, each showing a tip plus the
        /// prize item popup. Only a finished, unclaimed task sends the claim request, and the row
        /// changes later only through OnTaskPrizeGet.
        /// </summary>
        private void OnBtnGet()
        {
            if (!isFinish)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("任务未完成"));
                OnOpenItemPop();
                return;
            }
            
            if (dailyInfo.proto.PrizeStatus)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("已领取奖励"));
                OnOpenItemPop();
                return;
            }
            BaseRequester<TargetDailyRequester>.Ins.OnTargetDailyTaskPrizeGet(dailyInfo.id);
        }

        /// <summary>
        /// Same guards as OnBtnGet, with AdStatus in place of PrizeStatus.
        /// </summary>
        private void OnBtnAdvert()
        {
            if (!isFinish)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("任务未完成"));
                OnOpenItemPop();
                return;
            }
            
            if (dailyInfo.proto.AdStatus)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("已领取奖励"));
                OnOpenItemPop();
                return;
            }
            var _info = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(dailyInfo.db.adId);
            // A maxCount of 0 passes regardless of use. Otherwise the advert starts while maxCount
            // - useCount is not negative; for example, max 3 with 2 used gives 1, so the advert
            // starts.
            if (_info.maxCount == 0 || _info.maxCount - _info.useCount >= 0)
            {
                ManagedSingleton<AdvertModule>.Ins.WatchAdvert(_info.id,-1,-1);
            }
            else
            {
                TipsUtils.OpenTips(Lang.Ins.Get("已领取奖励"));
                OnOpenItemPop();
            }
        }
        
        
        /// <summary>
        /// Opens the popup for the first middle-slot prize key, with items taking precedence over
        /// currency as in LoadCom.
        /// </summary>
        private void OnOpenItemPop()
        {
            if (dailyInfo.db.PRIZE_ItemStruct != null)
            {
                TipsUtils.OpenCommonItemPop(dailyInfo.db.PRIZE_ItemStruct.First().Key);
            }
            else
            {
                TipsUtils.OpenCommonItemPop(dailyInfo.db.PRIZE_CurrencyStruct.First().Key);
            }
        }

        /// <summary>
        /// Flies the prize from the middle icon into the window's parent, then plays effect 2100008
        /// on the middle button. Currency amounts are converted with ToInt first.
        /// </summary>
        private void PlayEffect()
        {
            if (dailyInfo.db.PRIZE_ItemStruct != null)
            {
                RewardFlyEffectMgr.Ins.PlayEffect(dailyInfo.db.PRIZE_ItemStruct.First().Key, component.mIcon.transform.position,
                    Vector2.zero, dailyInfo.db.PRIZE_ItemStruct.First().Value,win.Transform.parent, FlyTargetType.None);
            }
            else
            {
                RewardFlyEffectMgr.Ins.PlayEffect(dailyInfo.db.PRIZE_CurrencyStruct.First().Key, component.mIcon.transform.position,
                    Vector2.zero, dailyInfo.db.PRIZE_CurrencyStruct.First().Value.ToInt(),win.Transform.parent, FlyTargetType.None);
            }
            EffectUtils.PlayEffect(2100008,component.mid.transform);
        }
        
        /// <summary>
        /// Works like PlayEffect, but starts the fly from the right-hand icon and plays the burst
        /// on the right button.
        /// </summary>
        private void PlayEffectAd()
        {
            if (dailyInfo.db.PRIZE_ItemStruct != null)
            {
                RewardFlyEffectMgr.Ins.PlayEffect(dailyInfo.db.PRIZE_ItemStruct.First().Key, component.rIcon.transform.position,
                    Vector2.zero, dailyInfo.db.PRIZE_ItemStruct.First().Value,win.Transform.parent, FlyTargetType.None);
            }
            else
            {
                RewardFlyEffectMgr.Ins.PlayEffect(dailyInfo.db.PRIZE_CurrencyStruct.First().Key, component.rIcon.transform.position,
                    Vector2.zero, dailyInfo.db.PRIZE_CurrencyStruct.First().Value.ToInt(),win.Transform.parent, FlyTargetType.None);
            }
            EffectUtils.PlayEffect(2100008,component.right.transform);
        }
    }
}
