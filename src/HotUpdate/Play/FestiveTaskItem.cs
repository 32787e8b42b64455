/*
 * Shows one festive task row in a loop list: the description with highlighted numbers, progress, a
 * lock mask by opening day, the claimed or claimable state, up to two reward slots and a jump
 * button. SetData releases both reward effects and calls Refresh(null) to redraw from the bound
 * FestiveTaskInfo. While the row is registered, it also listens for the prize-status event. When
 * that event's task id matches its own, the row refetches the task from FestiveTaskData, redraws,
 * and plays a claim effect. A reward click either sends a claim request or, when nothing can be
 * claimed, opens that reward's item popup.
 */
using System;
using System.Collections.Generic;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UI;
using HotUpdate.Event;
using System.Text.RegularExpressions;

namespace HotUpdate.Play
{
    public class FestiveTaskItem : LoopListViewItem2Delegate
    {
        private FestiveTaskItemComponent component;
        /// <summary>
        /// Task bound by SetData. Refresh replaces it with a fresh copy from FestiveTaskData when
        /// the event names this id.
        /// </summary>
        FestiveTaskInfo info;
        BaseView win;

        /// <summary>
        /// Set in Refresh to the label of the last reward drawn, so the second reward overwrites
        /// the first when present.
        /// </summary>
        int label;
        /// <summary>
        /// Effects on the first and second reward frames. SetData releases both before each rebind.
        /// </summary>
        private Effect effect;
        private Effect effect2;
       
        public FestiveTaskItem(BaseView window)
        {
            this.win = window;
        }

        public override void Initialize(Transform transform)
        {
            base.Initialize(transform);
            component = new FestiveTaskItemComponent(transform);
            component.itemBg_Btn.OnClickEvent = OnClickRewardBtn;
            component.itemBg_Btn2.OnClickEvent = OnClickRewardBtn2;
            // These captions do not depend on the task, so they are localized once here.
            component.hasGet_Txt.text = Lang.Ins.Get("已完成");
            component.jumpTxt.text = Lang.Ins.Get("前往");
            component.jumpBtn.OnClickEvent = OnClickJump;
        }

        public override void OnRegister()
        {
            base.OnRegister();
            // Pairs with the removal in OnUnRegister. Without that removal, a recycled or
            // destroyed row would keep handling the event.
            EventModule.Ins.WatchEvent(EventId.Festive_Task_Prize_Status_Update, Refresh);
        }
        public override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Festive_Task_Prize_Status_Update, Refresh);
        }

        /// <summary>
        /// Redraws the whole row. d is null for a plain redraw, or a task id boxed as int from the
        /// event. Ids of other tasks return at once. A matching id reloads the task and sets
        /// isFresh so the claim effect plays at the end. A d that is not a boxed int throws at the
        /// cast.
        /// </summary>
        private void Refresh(object d)
        {
            // Wraps each run of digits in an orange rich-text tag. For example, "Win 3 of 10"
            // becomes "Win <color=#ff8e32>3</color> of <color=#ff8e32>10</color>".
            string ColorNumber(string text)
            {
                string pattern = @"\d+";  //匹配数字的正则表达式
                string coloredText = Regex.Replace(text, pattern, match => $"<color=#ff8e32>{match.Value}</color>");  //使用正则表达式替换数字，并给数字添加颜色标签
                return coloredText;
            }
            bool isFresh = false;
            if(d != null && (int)d == info.Id)
            {
                info = ManagedSingleton<FestiveTaskData>.Ins.GetDayTask((int)d);
                isFresh = true;
            }
            else if(d != null && (int)d != info.Id)
            {
                return;
            }
            // paramls[0] is the description text, [1] the jump target system id and [2] its
            // optional argument, as read here and in OnClickJump.
            string content = ColorNumber(info.paramls[0]);
            component.desc_Txt.text = content;
            component.progress_Txt.text = $"{info.Progress}/{info.targetCount}";
            // Float division gives the fill amount: progress 3 of 10 gives 0.3. A targetCount of 0
            // gives infinity, or NaN when progress is also 0.
            component.progressBar.fillAmount =( float)info.Progress / (float)info.targetCount;
            DateTime currentDateTime = TimeUtil.GetDateMs(ServerTime.Ins.Time);
            DateTime currentDate = currentDateTime.Date;
            // Only calendar dates are compared. openDay 1 unlocks on the opening date itself, and
            // openDay 3 unlocks two days later.
            bool isOpen = currentDate >= ManagedSingleton<FestiveTaskData>.Ins.OpenDate.AddDays(info.openDay - 1).Date;
            // When OpenDate converts to 0 milliseconds, the row stays locked whatever the day
            // comparison gave.
            if (TimeUtil.GetMilliseconds(ManagedSingleton<FestiveTaskData>.Ins.OpenDate) == 0) isOpen = false;
            GameObjectUtil.SetActive(component.blackMask, !isOpen);
            // A claimed task shows the mask, tick and arrow on both slots. The red-dot images show
            // only when the task is completed but not yet claimed.
            GameObjectUtil.SetActive(component.mask, info.HasGetPrize);
            GameObjectUtil.SetActive(component.maskProgress, info.HasGetPrize);
            GameObjectUtil.SetActive(component.hasGetIcon, info.HasGetPrize);
            GameObjectUtil.SetActive(component.arrow, info.HasGetPrize);
            GameObjectUtil.SetActive(component.hD, !info.HasGetPrize && info.IsCompleted);
            GameObjectUtil.SetActive(component.ItemBg_Btn2HDI, !info.HasGetPrize && info.IsCompleted);
            GameObjectUtil.SetActive(component.ItemBg_Btn2MaskI, info.HasGetPrize);
            GameObjectUtil.SetActive(component.maskProgress, info.HasGetPrize);
            GameObjectUtil.SetActive(component.ItemBg_Btn2ArrowI, info.HasGetPrize);

            List<CommonItemData> prizeItemDatas = CommonUtil.GetPrizeItemData(ManagedSingleton<FestiveTaskData>.Ins.GetPrizeInfo(info.prizeType).Prize);
            // The second slot shows only when there is more than one prize. The first entry is
            // read unconditionally, so the prize list must not be empty.
            GameObjectUtil.SetActive(component.itemBg_Btn2, prizeItemDatas.Count > 1);
            {
                component.num_Txt.text = prizeItemDatas[0].GetNumStr();
                ItemBaseDB prize1 = ManagedSingleton<BagData>.Ins.GetItemBaseDB(prizeItemDatas[0].Id);
                label = prize1.label;
                win.LoadTex2d(UIAssetDefine.AtLoadItem + prize1.icon, component.icon_Ima);
                win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(prize1.quality), component.itemBg_Btn.image);
                if (prize1.quality >= 3)
                {
                    int effectId = UIConfigure.GetItemBgEffectByQuality(prize1.quality);

                    effect = EffectUtils.PlayEffecting(effectId, component.itemBg_Btn.transform, Vector3.zero, effect =>
                    {
                        effect.EffTrans.SetAsFirstSibling();
                        effect.SetScale(0.8f);
                    }, null, false, false);
                }
                // Badges are reset before the type checks, so a recycled row does not keep badges
                // from its previous task.
                GameObjectUtil.SetActive(component.jie, false);
                GameObjectUtil.SetActive(component.quaTxt, false);
                GameObjectUtil.SetActive(component.actor_Qua, false);
                if (prize1.itemType == ItemType.AddActorItem || prize1.itemType == ItemType.Card)
                {
                    GameObjectUtil.SetActive(component.quaTxt, false);
                    GameObjectUtil.SetActive(component.actor_Qua, true);
                    component.actor_Qua.text = UIConfigure.GetSpriteByQua(prize1.quality);
                }
                else if (prize1.itemType == ItemType.AddEquipItem)
                {
                    AddEquipItemDB itemDB = prize1 as AddEquipItemDB;
                    EquipDB equipdb = DB.Get<EquipDB>(itemDB.equipId);

                    GameObjectUtil.SetActive(component.quaTxt, true);
                    GameObjectUtil.SetActive(component.actor_Qua, false);
                    component.quaTxt.text = UIConfigure.NumToSprite(equipdb.jieLevel, equipdb.quality);
                }
                else if (prize1.itemType == ItemType.PetItem)
                {
                    var itemData = prize1 as PetUpgradeItemDB;
                    var petInfo = DB.Get<PetDB>(itemData.petId);
                    if (petInfo == null)
                    {
                        // An unknown pet id ends Refresh here, so the second slot, the claim
                        // effect and the jump button are left as they were.
                        return;
                    }

                    GameObjectUtil.SetActive(component.quaTxt, true);
                    GameObjectUtil.SetActive(component.actor_Qua, false);
                    component.quaTxt.text = UIConfigure.NumToSprite(petInfo.jieLevel, prize1.quality);
                }
                else
                {
                    GameObjectUtil.SetActive(component.quaTxt, false);
                }
                if (prize1.itemType == ItemType.Equip)
                {
                    AwakenEquipDB equipDB = prize1 as AwakenEquipDB;
                    GameObjectUtil.SetActive(component.jie, true);
                    component.jie.text = string.Format(Lang.Ins.Get("{0}阶"), equipDB.jieLevel);
                }
            }

            // Second-slot badges are reset even when that slot is hidden.
            GameObjectUtil.SetActive(component.ItemBg_Btn2JieT, false);
            GameObjectUtil.SetActive(component.ItemBg_Btn2QuaTxtT, false);
            GameObjectUtil.SetActive(component.ItemBg_Btn2Actor_QuaT, false);
            if (prizeItemDatas.Count > 1)
            {
                component.ItemBg_Btn2Num_TxtT.text = prizeItemDatas[1].GetNumStr();
                ItemBaseDB prize2 = ManagedSingleton<BagData>.Ins.GetItemBaseDB(prizeItemDatas[1].Id);
                label = prize2.label;
                win.LoadTex2d(UIAssetDefine.AtLoadItem + prize2.icon, component.ItemBg_Btn2Icon_ImaI);
                win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(prize2.quality), component.itemBg_Btn2.image);
                if (prize2.quality >= 3)
                {
                    int effectId = UIConfigure.GetItemBgEffectByQuality(prize2.quality);

                    effect2 = EffectUtils.PlayEffecting(effectId, component.itemBg_Btn2.transform, Vector3.zero, effect =>
                    {
                        effect.EffTrans.SetAsFirstSibling();
                        effect.SetScale(0.8f);
                    }, null, false, false);
                }
                if (prize2.itemType == ItemType.AddActorItem || prize2.itemType == ItemType.Card)
                {
                    GameObjectUtil.SetActive(component.ItemBg_Btn2QuaTxtT, false);
                    GameObjectUtil.SetActive(component.ItemBg_Btn2Actor_QuaT, true);
                    component.ItemBg_Btn2Actor_QuaT.text = UIConfigure.GetSpriteByQua(prize2.quality);
                }
                else if (prize2.itemType == ItemType.AddEquipItem)
                {
                    AddEquipItemDB itemDB = prize2 as AddEquipItemDB;
                    EquipDB equipdb = DB.Get<EquipDB>(itemDB.equipId);

                    GameObjectUtil.SetActive(component.ItemBg_Btn2QuaTxtT, true);
                    GameObjectUtil.SetActive(component.ItemBg_Btn2Actor_QuaT, false);
                    component.ItemBg_Btn2QuaTxtT.text = UIConfigure.NumToSprite(equipdb.jieLevel, equipdb.quality);
                }
                else if (prize2.itemType == ItemType.PetItem)
                {
                    var itemData = prize2 as PetUpgradeItemDB;
                    var petInfo = DB.Get<PetDB>(itemData.petId);
                    if (petInfo == null)
                    {
                        // Same early return as in the first slot: the claim effect and jump button
                        // are skipped.
                        return;
                    }

                    GameObjectUtil.SetActive(component.ItemBg_Btn2QuaTxtT, true);
                    GameObjectUtil.SetActive(component.ItemBg_Btn2Actor_QuaT, false);
                    component.ItemBg_Btn2QuaTxtT.text = UIConfigure.NumToSprite(petInfo.jieLevel, prize2.quality);
                }
                else
                {
                    GameObjectUtil.SetActive(component.ItemBg_Btn2QuaTxtT, false);
                }
                if (prize2.itemType == ItemType.Equip)
                {
                    AwakenEquipDB equipDB = prize2 as AwakenEquipDB;
                    GameObjectUtil.SetActive(component.ItemBg_Btn2JieT, true);
                    component.ItemBg_Btn2JieT.text = string.Format(Lang.Ins.Get("{0}阶"), equipDB.jieLevel);
                }
            }

            // On a matching event, effect 2100003 plays on both frames, including the second one
            // when it is hidden.
            if (isFresh)
            {
                EffectUtils.PlayEffect(2100003, GetRewardBtn().transform);
                EffectUtils.PlayEffect(2100003, component.itemBg_Btn2.transform);
            }
            // The jump button shows only for a positive target system id on an unfinished task.
            GameObjectUtil.SetActive(component.jumpBtn, info.paramls[1].ToInt() > 0 && !info.IsCompleted);
        }

        public override void SetData(object data)
        {
            // The as-cast gives null info for data of another type. Refresh then reads info
            // without a check.
            info = data as FestiveTaskInfo;
            if (effect != null)
            {
                effect.Release();
                effect = null;
            }

            if (effect2 != null)
            {
                effect2.Release();
                effect2 = null;
            }
            Refresh(null);
        }
        private void OnClickJump()
        {
            // Closes every window, then opens the target system, passing paramls[2] only when it
            // is positive. The callback passed to SystemId.Open opens system 129.
            if (info == null || info.paramls[1].ToInt() < 0) return;
            WindowManager.Ins.CloseAll();
            Action callback = () =>
            {
                SystemId.Open(129, null, null);
            };
            if (info.paramls[2].ToInt() > 0)
                SystemId.Open(info.paramls[1].ToInt(), info.paramls[2].ToInt(), callback);
            else
                SystemId.Open(info.paramls[1].ToInt(), null, callback);
        }

        private void OnClickRewardBtn()
        {
            OnBtnGet(0);
        }
        private void OnClickRewardBtn2()
        {
            OnBtnGet(1);
        }
        public void OnBtnGet(int id)
        {
            List<CommonItemData> prizeItemDatas = CommonUtil.GetPrizeItemData(ManagedSingleton<FestiveTaskData>.Ins.GetPrizeInfo(info.prizeType).Prize);
            // In the already-claimed or not-finished states, a click only opens the popup for the
            // tapped reward; id 0 or 1 picks the slot. Otherwise a claim is sent with the festival
            // id from FestiveTaskData and this task's id.
            if ((info.IsCompleted && info.HasGetPrize) || (!info.HasGetPrize && !info.IsCompleted)) //已领取或者未完成
            {
                TipsUtils.OpenCommonItemPop(prizeItemDatas[id].Id);
                return;
            }
            BaseRequester<FestiveTaskRequester>.Ins.GetTaskPrize(ManagedSingleton<FestiveTaskData>.Ins.id, info.Id);
        }

        /// <summary>
        /// Refresh uses this as the anchor for the first slot's claim effect.
        /// </summary>
        public GameObject GetRewardBtn()
        {
            return component.itemBg_Btn.gameObject;
        }
    }
}
