/*
 * Drives one attribute-training row of a guardian: the attribute name, level progress bar, next
 * cost and an upgrade button that supports both taps and long presses. Pressing down resets the
 * step to one level and schedules timers that raise the step and speed up the guardian's
 * animation. Each press tick raises the local target level by the step, capped at the maximum, if
 * the bag holds enough of the cost item; otherwise it reverts. Releasing sends one request for the
 * accumulated target and cancels the timers, and server success events redraw the row. SetData
 * registers event listeners that only OnClear removes, so the two calls must be paired.
 */
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

//守护兽培养养成
namespace HotUpdate.Play
{
    public class GuardianHatchItem
    {
        private GuardianHatchItemComponent component;
        private GuardianHatchView view;
        private GuildGuardianMainWindow win;
        private Stats trainInfo;
        private UIUnit unit;
        private bool isPlay;
        private bool isPlayLoopAnim;
        /// <summary>
        /// Locally previewed target level. It restarts at curLevel on each refresh and grows while
        /// the button is held.
        /// </summary>
        private int toLevel;
        private int maxLevel;
        private int costId;
        private int costCount;
        /// <summary>
        /// Number of levels added per press tick. It is raised by the timer callbacks and reset to
        /// 1 on press-down or when a tick can't be afforded.
        /// </summary>
        private int upgradInterval = 1;

        public S3PressButton UpgradBtn
        {
            get
            {
                // Because of the as cast, this returns null if the button is not an S3PressButton.
                return component.upgradBtn as S3PressButton;
            }
        }

        public GuardianHatchItem(Transform transform, GuardianHatchView view, GuildGuardianMainWindow window)
        {
            this.view = view;
            this.win = window;
            component = new GuardianHatchItemComponent(transform);
            component.coin.OnClickEvent = OpenItemPop;
            //升级按钮
            component.upgradBtn.OnClickDownEvent = OnPointerDown;
            component.upgradBtn.OnClickUpEvent = OnSendUpgrade;
            //长按按钮
            (component.upgradBtn as S3PressButton).OnPressEvent = OnPressUpgrad;
        }
        /// <summary>
        /// Forces the button released before unregistering, so a row leaving the screen doesn't
        /// stay in the pressed state.
        /// </summary>
        public void OnClear()
        {
            (component.upgradBtn as S3PressButton).ForcePressUp();
            OnUnRegister();
        }
        public void SetActive(bool active)
        {
            GameObjectUtil.SetActive(component.mTransform, active);
        }
        public void SetAsFirstSibling()
        {
            component.mTransform.SetAsFirstSibling();
        }
        public void SetAsLastSibling()
        {
            component.mTransform.SetAsLastSibling();
        }
        /// <summary>
        /// Flips the row 90 degrees on X over 0.2 s, then back to zero over another 0.2 s.
        /// </summary>
        public void DoOverturn()
        {
            EffectUtils.PlayEffect(2100023, component.mTransform);
            component.trans.transform.DOLocalRotate(new Vector3(90, 0, 0), 0.2f).OnComplete(() =>
            {
                component.trans.transform.DOLocalRotate(Vector3.zero, 0.2f);
            });
        }

        /// <summary>
        /// Adds the event listeners on every call. Nothing but OnClear removes them.
        /// </summary>
        public void SetData(object data, UIUnit unit)
        {
            component.btn_Tex.text = Lang.Ins.Get("升级");
            component.full_Txt.text = Lang.Ins.Get("已满级");
            component.lvTxt.text = Lang.Ins.Get("Lv");
            OnRegister();
            // This is a hard cast, so data that isn't a Stats throws here.
            trainInfo = (Stats)data;
            this.unit = unit;
            OnRefreash();
        }

        private void OnRegister()
        {
            EventModule.Ins.WatchEvent(EventId.View_CurrencyChange, OnCurrencyChange);
            EventModule.Ins.WatchEvent(EventId.GUILD_PET_TRAIN_OK, OnUpgradeOk);
            EventModule.Ins.WatchEvent(EventId.GUILD_PET_TRAIN_ERR, OnUpgradeErr);
            EventModule.Ins.WatchEvent(EventId.GUILD_UpUp_PET_OK, OnRefreash);
            EventModule.Ins.WatchEvent(LoadEvent.Load_Start, ListenLoadStart);
        }

        private void OnUnRegister()
        {
            EventModule.Ins.RemoveEvent(EventId.View_CurrencyChange, OnCurrencyChange);
            EventModule.Ins.RemoveEvent(EventId.GUILD_PET_TRAIN_OK, OnUpgradeOk);
            EventModule.Ins.RemoveEvent(EventId.GUILD_PET_TRAIN_ERR, OnUpgradeErr);
            EventModule.Ins.RemoveEvent(LoadEvent.Load_Start, ListenLoadStart);
            EventModule.Ins.RemoveEvent(EventId.GUILD_UpUp_PET_OK, OnRefreash);
        }

        private void UpdateItem()
        {
            GameObjectUtil.SetActive(component.info.gameObject, true);
            GameObjectUtil.SetActive(component.lock_Grp.gameObject, false);
            component.name_Tex.text = AttrUtils.GetAttrName(trainInfo.db.attrId);
            int[] costParams = trainInfo.GetTrainInfoCostParams(toLevel);
            long totalCost = (toLevel - costParams[0]) * costParams[2] + costParams[3];
            BigInt cost = new BigInt(totalCost);
            // The cost text comes from GetGuardianTrainInfoCostParams for the previewed level, not
            // from the local total above.
            component.coin_Txt.text = $"{trainInfo.GetGuardianTrainInfoCostParams(toLevel)}";
            component.add_Tex.text = "+" + AttrUtils.GetAttrValueStr(trainInfo.db.attrId, trainInfo.CalcAttrValue(toLevel));
            component.num_Txt.text = toLevel.ToString();
            // Float division gives the fill ratio; for example, level 15 of 60 gives 0.25.
            component.lightBar.fillAmount = (toLevel * 1.0f) / (maxLevel * 1.0f);
            component.progressTxt.text = $"{toLevel}/{maxLevel}";

            // At or above maxLevel the "full" marks show and the cost and button hide; below it,
            // the reverse.
            GameObjectUtil.SetActive(component.fulIma.gameObject, toLevel >= maxLevel);
            GameObjectUtil.SetActive(component.full_Txt.gameObject, toLevel >= maxLevel);
            GameObjectUtil.SetActive(component.coin.gameObject, toLevel < maxLevel);
            GameObjectUtil.SetActive(component.coin_Txt.gameObject, toLevel < maxLevel);
            GameObjectUtil.SetActive(component.upgradBtn.gameObject, toLevel < maxLevel);

            if (toLevel < maxLevel)
            {
                // Affordability is judged for the single next level (curLevel + 1), checking both
                // the int and the long bag count. The result colours the cost text white or red
                // and enables or greys the button.
                if (ManagedSingleton<BagData>.Ins.GetBagItemCount(costId) >= trainInfo.CalcCostSilver(trainInfo.curLevel + 1).ToInt() ||
                ManagedSingleton<BagData>.Ins.GetBagItemCountToLong(costId) >= trainInfo.CalcCostSilver(trainInfo.curLevel + 1).ToInt())
                {
                    component.coin_Txt.color = Color.white;
                    component.upgradBtn.SetDefault();
                }
                else
                {
                    component.coin_Txt.color = Color.red;
                    component.upgradBtn.SetGray(false);
                }
            }
        }

        /// <summary>
        /// Step growth while held: 2 levels after 0.5 s, 3 after 0.8 s, 4 after 1.2 s, 6 after 1.4
        /// s, 8 after 1.7 s and 10 after 2.0 s. Each callback also raises the animation speed, from
        /// 1.0 up to 3.0.
        /// </summary>
        private void SetTimerEvent()
        {
            Timer.Once(0.5f, SetUpgradInterval1);
            Timer.Once(0.8f, SetUpgradInterval2);
            Timer.Once(1.2f, SetUpgradInterval3);
            Timer.Once(1.4f, SetUpgradInterval4);
            Timer.Once(1.7f, SetUpgradInterval5);
            Timer.Once(2.0f, SetUpgradInterval6);
        }

        private void ClearTimerEvent()
        {
            //完成升级请求后清理定时器
            Timer.Clear(SetUpgradInterval1);
            Timer.Clear(SetUpgradInterval2);
            Timer.Clear(SetUpgradInterval3);
            Timer.Clear(SetUpgradInterval4);
            Timer.Clear(SetUpgradInterval5);
            Timer.Clear(SetUpgradInterval6);
            // Restores normal animation speed. If a looping press animation was started, it also
            // returns the guardian to idle and clears both flags.
            if (view.Unit != null)
            {
                view.Unit.Animator.ClipSpeed = 1f;
                if (isPlayLoopAnim)
                {
                    view.Unit.Animator.Play("idle");
                    isPlay = false;
                    isPlayLoopAnim = false;
                }
            }
        }
        private void OnSendUpgrade()
        {
            // Sends nothing unless the locally accumulated level exceeds the level last recorded
            // in trainInfo.ToLevel.
            if (trainInfo.ToLevel >= toLevel)
            {
                //切换守护兽是会手动调用松开来重置升级间隔，此时提前this.toLevel == maxLevel回return
                return;
            }
            // One request carries the guardian type, the attribute id and the final target level.
            // Recording it in ToLevel blocks a second send for the same target.
            BaseRequester<GuildRequester>.Ins.OnGuildToGPTUP(trainInfo.db.type, trainInfo.db.attrId, toLevel);
            trainInfo.ToLevel = toLevel;
            //button的OnClickUp系列事件注册的时机关系无法在ClearTimerEvent移动到OK的地方
            ClearTimerEvent();
        }

        /// <summary>
        /// Maps the attribute to the guardian's animation name; any other attribute falls back to
        /// "attack".
        /// </summary>
        private string GetSpineAnimName(int type)
        {
            switch ((AttrType)type)
            {
                case AttrType.ATTACK:
                    {
                        return "attack";
                    }
                case AttrType.DEFENSE:
                    {
                        return "defense";
                    }
                case AttrType.MAX_HP:
                    {
                        return "life";
                    }
            }
            return "attack";
        }

        //按下按钮，开启定时器
        private void OnPointerDown()
        {
            upgradInterval = 1;
            SetTimerEvent();
        }
        //金币数量变化时
        private void OnCurrencyChange(object data)
        {
            //接受升级消息在长按过程中不能改变颜色，否则会消掉颜色变化
            if ((int)data == 2 && !UpgradBtn.IsPress)
            {
                // Runs only when the event payload is 2 and the button isn't held. It repeats
                // UpdateItem's next-level affordability check.
                if (ManagedSingleton<BagData>.Ins.GetBagItemCount(costId) >= trainInfo.CalcCostSilver(trainInfo.curLevel + 1) ||
                ManagedSingleton<BagData>.Ins.GetBagItemCountToLong(costId) >= trainInfo.CalcCostSilver(trainInfo.curLevel + 1))
                {
                    component.coin_Txt.color = Color.white;
                    component.upgradBtn.SetDefault();
                }
                else
                {
                    component.coin_Txt.color = Color.red;
                    component.upgradBtn.SetGray(false);
                }
            }
        }

        private void OnUpgradeOk(object data)
        {
            // Recomputes the cap and clamps curLevel to the smaller of the cap and trainLevel; for
            // example, a cap of 50 with trainLevel 53 gives 50.
            maxLevel = trainInfo.GetMaxLevel(trainInfo.curStats);
            trainInfo.curLevel = maxLevel < trainInfo.trainLevel ? maxLevel : trainInfo.trainLevel;
            UpdateItem();

        }

        private void OnRefreash()
        {
            // The object's name carries the db id, making each row distinguishable in the
            // hierarchy.
            component.mTransform.name = $"GuardianHatchItem{trainInfo.db.id}";
            maxLevel = trainInfo.GetMaxLevel(trainInfo.curStats);
            trainInfo.curLevel = maxLevel < trainInfo.trainLevel ? maxLevel : trainInfo.trainLevel;
            // A cap of 0 hides the whole row and skips the rest of the setup.
            GameObjectUtil.SetActive(component.mTransform, maxLevel > 0);
            if (maxLevel > 0)
            {
                toLevel = trainInfo.curLevel;
                component.num_Txt.text = trainInfo.curLevel.ToString();
                view.LoadTex2d(UIAssetDefine.AtLoadSkill + trainInfo.db.icon, component.icon_Ima);
                // COST_item is split on '=': index 0 is the item id used for bag checks and icons,
                // and index 1 is stored as costCount.
                int[] cost = StringExtensions.ToIntArr(trainInfo.db.COST_item, '=');
                costId = cost[0];
                costCount = cost[1];
                view.LoadTex2d(UIAssetDefine.AtLoadItem + DB.Get<ComitemDB>(costId).icon, component.coin_Ima);
                UpdateItem();
            }

        }
        private void OnUpgradeErr(object data)
        {

        }

        private void ListenLoadStart(object data)
        {
            // A load-start event whose payload is true releases a held button, which ends the long
            // press.
            if ((component.upgradBtn as S3PressButton).IsPress && (bool)data)
            {
                (component.upgradBtn as S3PressButton).ForcePressUp();
            }
        }
        private void OpenItemPop()
        {
            TipsUtils.OpenCommonItemPop(costId);
        }

        /// <summary>
        /// Timer targets scheduled by SetTimerEvent. Each one sets a larger step and a faster
        /// animation speed; the speed change applies only when the view has a unit.
        /// </summary>
        private void SetUpgradInterval1() { upgradInterval = 2; if (view.Unit != null) view.Unit.Animator.ClipSpeed = 1.0f; }
        private void SetUpgradInterval2() { upgradInterval = 3; if (view.Unit != null) view.Unit.Animator.ClipSpeed = 1.4f; }
        private void SetUpgradInterval3() { upgradInterval = 4; if (view.Unit != null) view.Unit.Animator.ClipSpeed = 1.8f; }
        private void SetUpgradInterval4() { upgradInterval = 6; if (view.Unit != null) view.Unit.Animator.ClipSpeed = 2.2f; }
        private void SetUpgradInterval5() { upgradInterval = 8; if (view.Unit != null) view.Unit.Animator.ClipSpeed = 2.6f; }
        private void SetUpgradInterval6() { upgradInterval = 10; if (view.Unit != null) view.Unit.Animator.ClipSpeed = 3.0f; }
        //持续按压
        private void OnPressUpgrad()
        {
            // Kept so that the level can be restored if the new target can't be afforded.
            int prevLevel = toLevel;
            toLevel += upgradInterval;
            // For example, toLevel 48 with a step of 4 and maxLevel 50 gives 52, which is capped
            // to 50.
            if (toLevel > maxLevel)
            {
                toLevel = maxLevel;
            }
            //计算消耗够不够,够就升级，不够就停止持续按压且重置升级间隔
            if (ManagedSingleton<BagData>.Ins.GetBagItemCount(costId) >= trainInfo.CalcCostSilver(toLevel).ToInt() ||
                ManagedSingleton<BagData>.Ins.GetBagItemCountToLong(costId) >= trainInfo.CalcCostSilver(toLevel).ToInt())
            {
                if (toLevel > maxLevel)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("当前已满级，无法继续升级"));
                    (component.upgradBtn as S3PressButton).ForcePressUp();
                    return;
                }
                //兽魂充足情况下会加到满级
                if (maxLevel == toLevel)
                {
                    //我的本意不是加满，停止按压
                    (component.upgradBtn as S3PressButton).ForcePressUp();
                }
                UpdateItem();
                // Gives the window the bag count minus the cost of reaching toLevel, as a preview
                // of what would remain.
                win.SetCostNum(ManagedSingleton<BagData>.Ins.GetBagItemCountToLong(costId) - trainInfo.CalcCostSilver(toLevel).ToLong());
                EffectUtils.PlayEffect(2100014, component.mTransform.transform);
                //1、松开按键时做一次动画
                //2、按压时做循环动画，再次出生也是循环动画
                if ((component.upgradBtn as S3PressButton).IsPress)
                {
                    isPlayLoopAnim = true;
                    view.Unit?.Animator.Play(GetSpineAnimName(trainInfo.db.attrId), false, 1f, 0.05f, 0, 0, false, true);
                }
                else
                {
                    view.Unit?.Animator.Play(GetSpineAnimName(trainInfo.db.attrId), false, 1f, 0.05f, 0, 0, true, false, () =>
                   {
                       view.Unit?.Animator.Play("idle");
                       isPlay = false;
                   });
                }
            }
            else
            {
                // On a failed tick the level is restored first. A large step only drops back to 1,
                // so the next tick retries a single level.
                toLevel = prevLevel;
                //第一次加升级就提示，并不升级
                if (upgradInterval > 1)
                {
                    upgradInterval = 1;
                }
                else
                {
                    //只出现一次的原因是移除了持续按压
                    if ((component.upgradBtn as S3PressButton).IsPress)
                    {
                        (component.upgradBtn as S3PressButton).ForcePressUp();
                    }
                    // Reached only when even a one-level step is unaffordable.
                    TipsUtils.OpenCommonItemLackTips(costId, Lang.Ins.Get("{0}不足，无法升级"));
                }
            }
        }
    }
}
