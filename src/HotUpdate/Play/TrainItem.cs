/*
 * Drives one row of the training list in a looped scroll view. Refresh takes a TrainInfo, and
 * UpdateItem redraws the lock state, cost, bonus and progress for toLevel, the pending target
 * level. Pressing the upgrade button schedules one-shot timers that raise upgradInterval over
 * time. Each press tick adds that many levels to toLevel while item 2's stock covers
 * CalcCostSilver, and it previews the cost through the view. Releasing the button sends one
 * upgrade request for the whole jump, and the OK or ERR event then redraws the row or rolls
 * toLevel back. Event watches are added in OnRegister and must be removed in OnUnRegister.
 */
using System;
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class TrainItem : LoopScrollCellItemDelegate
    {
        private TrainItemComponent       component;
        private TrainView                view;
        private UIUnit                   unit;
        /// <summary>
        /// Makes sure the looping effect starts only once per hold. OnSendUpgrade resets it
        /// together with releasing loopEffect.
        /// </summary>
        private bool                     isPlayLoopAnim;
        /// <summary>
        /// Target level shown in the row. During a hold it runs ahead of TrainInfo.level until the
        /// server answers.
        /// </summary>
        private int                      toLevel;
        /// <summary>
        /// Set only by Refresh for unlocked trains, so it stays 0 for rows that were never
        /// unlocked. OnUpgradeOk relies on this.
        /// </summary>
        private int                      maxLevel;
        private Effect                   loopEffect;
        private Sequence                 sequence;
        public  TrainInfo                TrainInfo { get; set; }
        /// <summary>
        /// An as-cast, so it is null if the button is not an S3PressButton. OnCurrencyChange and
        /// the press handlers dereference it.
        /// </summary>
        public  S3PressButton            UpgradBtn => component.upgradBtn as S3PressButton;
        public  Transform                Trans     => component.mTransform;

        public TrainItem(TrainView view, UIUnit unit)
        {
            this.view = view;
            this.unit = unit;
        }

        /// <summary>
        /// Button down starts the speed ramp, button up sends the request, and each press tick adds
        /// levels. component must exist before SetData, because Refresh writes into it.
        /// </summary>
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component            =  new TrainItemComponent(transform);
            component.upgradBtn.OnClickDownEvent =  OnPointerDown;
            component.upgradBtn.OnClickUpEvent   =  OnSendUpgrade;
            (component.upgradBtn as S3PressButton).OnPressEvent = OnPressUpgrad;
            component.full_Txt.text              =  Singleton<Lang>.Ins.Get("已满级");
            component.btn_Tex.text               =  Singleton<Lang>.Ins.Get("升级");
            component.lvTxt.text                 =  "Lv.";
        }

        /// <summary>
        /// Levels added per press tick. It is reset to 1 on button down, and the timers raise it to
        /// a maximum of 20.
        /// </summary>
        private int upgradInterval = 1;

        /// <summary>
        /// Forcing the press up when the cell is recycled ends any hold, so the reused cell does
        /// not keep adding levels.
        /// </summary>
        public override void OnClear()
        {
            base.OnClear();
            (component.upgradBtn as S3PressButton).ForcePressUp();
            sequence?.Kill();
            sequence = null;
        }

        public override void OnRegister()
        {
            base.OnRegister();
            // Handlers stay active until OnUnRegister. A second OnRegister without OnUnRegister
            // may add them twice.
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_CurrencyChange, OnCurrencyChange);
            Singleton<EventModule>.Ins.WatchEvent(EventId.TRAIN_UPGRADE_OK, OnUpgradeOk);
            Singleton<EventModule>.Ins.WatchEvent(EventId.TRAIN_UPGRADE_ERR, OnUpgradeErr);
            Singleton<EventModule>.Ins.WatchEvent(LoadEvent.Load_Start, ListenLoadStart);
        }

        public override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_CurrencyChange, OnCurrencyChange);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.TRAIN_UPGRADE_OK, OnUpgradeOk);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.TRAIN_UPGRADE_ERR, OnUpgradeErr);
            Singleton<EventModule>.Ins.RemoveEvent(LoadEvent.Load_Start, ListenLoadStart);
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            Refresh(data);
        }

        /// <summary>
        /// data must be a TrainInfo. Otherwise the as-cast yields null and the name line throws.
        /// Locked rows are hidden and skip the rest of the setup.
        /// </summary>
        public void Refresh(object trainInfo)
        {
            this.TrainInfo                 = trainInfo as TrainInfo;
            component.mTransform.name      = $"TrainItem{TrainInfo.db.id}";
            GameObjectUtil.SetActive(component.mTransform, TrainInfo.IsUnLock);
            if (this.TrainInfo.IsUnLock)
            {
                // Resetting toLevel to the confirmed level here discards any unsent preview from a
                // previous hold.
                maxLevel = TrainInfo.MaxLevel;
                toLevel  = TrainInfo.level;
                component.num_Txt.text = TrainInfo.level.ToString();
                view.LoadTex2d(UIAssetDefine.AtLoadSkill + TrainInfo.db.icon, component.icon_Ima);
                // The coin image always shows item 2's icon, the same item whose count decides
                // affordability.
                view.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(2).icon, component.coin_Ima);
                UpdateItem();
            }
        }

        private void UpdateItem()
        {
            // Status false draws the locked layout and returns early, so cost and progress are
            // never computed for it.
            if (!TrainInfo.Status)
            {
                SetLockTrans(true);
                // condition[0] chooses the template. A value outside 0–3 leaves lock_Txt as it
                // was.
                switch (TrainInfo.condition[0])
                {
                    case 0:
                        component.lock_Txt.text = string.Format(Singleton<Lang>.Ins.Get("解锁条件：完成引导任务{0}开启"), this.TrainInfo.condition[1]);
                        break;
                    case 1:
                        component.lock_Txt.text = string.Format(Singleton<Lang>.Ins.Get("解锁条件：通过关卡{0}"), this.TrainInfo.condition[1]);
                        break;
                    case 2:
                        // For this case, condition[1] is another train's id and condition[2] is
                        // the level that train must reach. Its attribute name is used in the text.
                        int preId = Convert.ToInt32(TrainInfo.condition[1]);
                        var preIdInfo = ManagedSingleton<TrainData>.Ins.GetTrainInfoById(preId);
                        component.lock_Txt.text = string.Format(Singleton<Lang>.Ins.Get("解锁条件：{0}到达{1}级解锁"), AttrUtils.GetAttrName(preIdInfo.db.attrType), this.TrainInfo.condition[2]);
                        break;
                    case 3:
                        // condition[1] is a TaskDB key, and the text shows that task's index field
                        // rather than the key itself.
                        int index = TrainInfo.condition[1];
                        component.lock_Txt.text = string.Format(Singleton<Lang>.Ins.Get("解锁条件：第{0}个引导任务开启"), DB.Get<TaskDB>(index).index);
                        break;
                }

                return;
            }

            SetLockTrans(false);
            component.name_Tex.text = AttrUtils.GetAttrName(TrainInfo.db.attrType);

            // 升级花费
            var costParams = TrainInfo.GetTrainInfoCostParams(toLevel);
            // With costParams {10, _, 5, 100} and toLevel 12, the cost is (12 − 10) × 5 + 100 =
            // 110, before GameMarkupUtils adjusts it.
            var costSilver = new BigInt((toLevel - costParams[0]) * costParams[2] + costParams[3]);
            component.coin_Txt.text = GameMarkupUtils.GetMarkTrainCostSilver(costSilver).ToString(2) ?? "";

            // 属性加成
            component.add_Tex.text = "+" + AttrUtils.GetAttrValueStr(TrainInfo.db.attrType, TrainInfo.CalcAttrValue(toLevel));

            component.num_Txt.text        = toLevel.ToString();
            // Float division, so level 30 of 120 fills a quarter of the bar.
            component.lightBar.fillAmount = (float)toLevel / maxLevel;
            component.progressTxt.text    = $"{toLevel}/{maxLevel}";

            // Must follow SetLockTrans(false), which turned the full-level marks on. SetMaxLevel
            // then shows them only when toLevel reaches maxLevel.
            SetMaxLevel((toLevel >= maxLevel));
            if (toLevel < maxLevel)
            {
                // The button colour checks the next level after the confirmed level, not toLevel.
                // At max level this block is skipped, so the last colour remains.
                if (ManagedSingleton<BagData>.Ins.GetValues(2) >= this.TrainInfo.CalcCostSilver(this.TrainInfo.level + 1))
                {
                    component.coin_Txt.color = Color.white;
                    component.upgradBtn.SetDefault();
                }
                else
                {
                    component.coin_Txt.color = Color.red;
                    component.upgradBtn.SetGray();
                }
            }
        }

        /**
         * 设置Trans显示状态
         */
        private void SetLockTrans(bool isLock)
        {
            // The unlocked layout also switches on the full-level image and text. UpdateItem's
            // later SetMaxLevel call sets their final state.
            GameObjectUtil.SetActive(component.name_Tex,     !isLock);
            GameObjectUtil.SetActive(component.add_Tex,      !isLock);
            GameObjectUtil.SetActive(component.lvTxt,        !isLock);
            GameObjectUtil.SetActive(component.progress,     !isLock);
            GameObjectUtil.SetActive(component.lightBar,     !isLock);
            GameObjectUtil.SetActive(component.progressTxt,  !isLock);
            GameObjectUtil.SetActive(component.coin_Ima,     !isLock);
            GameObjectUtil.SetActive(component.coin_Txt,     !isLock);
            GameObjectUtil.SetActive(component.upgradBtn,    !isLock);
            GameObjectUtil.SetActive(component.fulIma,       !isLock);
            GameObjectUtil.SetActive(component.full_Txt,     !isLock);

            GameObjectUtil.SetActive(component.lock_Ima, isLock);
            GameObjectUtil.SetActive(component.lock_Txt, isLock);
        }

        /**
         * 设置满级显示状态
         */
        private void SetMaxLevel(bool isMax)
        {
            // At max level the cost and the button are hidden, so no further press can reach
            // OnPressUpgrad.
            GameObjectUtil.SetActive(component.fulIma.gameObject,    isMax);
            GameObjectUtil.SetActive(component.full_Txt,             isMax);
            GameObjectUtil.SetActive(component.coin_Ima.gameObject,  !isMax);
            GameObjectUtil.SetActive(component.coin_Txt.gameObject,  !isMax);
            GameObjectUtil.SetActive(component.upgradBtn.gameObject, !isMax);
        }

        /**
         * 设置升级倍数Timer
         */
        private void SetTimerEvent()
        {
            // Ramp schedule: 2 levels per tick at 0.5 s, 3 at 0.8 s, 4 at 1.2 s, 6 at 1.4 s, then
            // 2 more every 0.3 s up to 20 at 3.5 s.
            Timer.Once(0.5f, SetUpgradInterval1);
            Timer.Once(0.8f, SetUpgradInterval2);
            Timer.Once(1.2f, SetUpgradInterval3);
            Timer.Once(1.4f, SetUpgradInterval4);
            Timer.Once(1.7f, SetUpgradInterval5);
            Timer.Once(2.0f, SetUpgradInterval6);
            Timer.Once(2.3f, SetUpgradInterval7);
            Timer.Once(2.6f, SetUpgradInterval8);
            Timer.Once(2.9f, SetUpgradInterval9);
            Timer.Once(3.2f, SetUpgradInterval10);
            Timer.Once(3.5f, SetUpgradInterval11);
        }

        /**
         * 清除Timer
         */
        private void ClearTimerEvent()
        {
            // Cancels any pending ramp steps so a released button does not change upgradInterval
            // later.
            Timer.Clear(SetUpgradInterval1);
            Timer.Clear(SetUpgradInterval2);
            Timer.Clear(SetUpgradInterval3);
            Timer.Clear(SetUpgradInterval4);
            Timer.Clear(SetUpgradInterval5);
            Timer.Clear(SetUpgradInterval6);
            Timer.Clear(SetUpgradInterval7);
            Timer.Clear(SetUpgradInterval8);
            Timer.Clear(SetUpgradInterval9);
            Timer.Clear(SetUpgradInterval10);
            Timer.Clear(SetUpgradInterval11);
        }

        /**
         * 发送升级请求
         */
        private void OnSendUpgrade()
        {
            // Nothing to request when the pending target is not above TrainInfo.ToLevel, for
            // example a tap that added no level.
            if (this.TrainInfo.ToLevel >= toLevel)
            {
                return;
            }

            loopEffect?.Release();
            loopEffect     = null;
            isPlayLoopAnim = false;
            // Sends the whole accumulated jump in one request. The result comes back through
            // TRAIN_UPGRADE_OK or TRAIN_UPGRADE_ERR.
            BaseRequester<TrainRequester>.Ins.OnTrainUpgrade(TrainInfo.db.id, toLevel);
            ClearTimerEvent();
        }

        /**
         * 长按开始
         */
        private void OnPointerDown()
        {
            // Each hold starts at single steps, whatever speed the previous hold reached.
            upgradInterval = 1;
            SetTimerEvent();
        }

        /**
         * 监听货币变化
         */
        private void OnCurrencyChange(object data)
        {
            // Only changes to currency id 2 matter. Redrawing is skipped during a hold so the
            // button keeps its state while toLevel is previewed.
            if ((int)data == 2 && !UpgradBtn.IsPress)
            {
                if (ManagedSingleton<BagData>.Ins.GetValues(2) >= this.TrainInfo.CalcCostSilver(this.TrainInfo.level + 1))
                {
                    component.coin_Txt.color = Color.white;
                    component.upgradBtn.SetDefault();
                }
                else
                {
                    component.coin_Txt.color = Color.red;
                    component.upgradBtn.SetGray();
                }
            }
        }

        /**
         * 监听升级请求回调
         */
        private void OnUpgradeOk(object data)
        {
            // Besides its own id, a row whose unlock depends on another train (condition type 2)
            // also redraws, because that train's level may have changed its lock text. The
            // maxLevel > 0 test limits this to rows that Refresh has set up.
            if ((int)data == TrainInfo.db.id || maxLevel > 0 && TrainInfo.condition != null && TrainInfo.condition[0] == 2)
            {
                UpdateItem();
            }
        }

        /**
         * 监听升级请求失败回调
         */
        private void OnUpgradeErr(object data)
        {
            if ((int)data == TrainInfo.db.id)
            {
                // Rolls the preview back to the confirmed level so the row stops showing levels
                // the server refused.
                toLevel = TrainInfo.level;
                UpdateItem();
            }
        }

        /**
         * 监听界面切换
         */
        private void ListenLoadStart(object data)
        {
            // Ends a hold when a load starts with a true payload, so press ticks do not continue
            // across the switch.
            if ((component.upgradBtn as S3PressButton).IsPress && (bool)data)
            {
                (component.upgradBtn as S3PressButton).ForcePressUp();
            }
        }

        /// <summary>
        /// Timer targets for SetTimerEvent. Each sets a fixed step size, so ClearTimerEvent can
        /// cancel them by delegate.
        /// </summary>
        private void SetUpgradInterval1()
        {
            upgradInterval = 2;
        }

        private void SetUpgradInterval2()
        {
            upgradInterval = 3;
        }

        private void SetUpgradInterval3()
        {
            upgradInterval = 4;
        }

        private void SetUpgradInterval4()
        {
            upgradInterval = 6;
        }

        private void SetUpgradInterval5()
        {
            upgradInterval = 8;
        }

        private void SetUpgradInterval6()
        {
            upgradInterval = 10;
        }

        private void SetUpgradInterval7()
        {
            upgradInterval = 12;
        }

        private void SetUpgradInterval8()
        {
            upgradInterval = 14;
        }

        private void SetUpgradInterval9()
        {
            upgradInterval = 16;
        }

        private void SetUpgradInterval10()
        {
            upgradInterval = 18;
        }

        private void SetUpgradInterval11()
        {
            upgradInterval = 20;
        }

        /**
         * 长按按键触发点击事件
         */
        private void OnPressUpgrad()
        {
            // With toLevel 97, maxLevel 100 and interval 8, the sum 105 is clamped to 100.
            toLevel += upgradInterval;
            if (toLevel > maxLevel)
            {
                toLevel = maxLevel;
            }

            // 升级金币是否足够
            if (ManagedSingleton<BagData>.Ins.GetValues(2) >= this.TrainInfo.CalcCostSilver(toLevel))
            {
                // 判断满级
                if (toLevel > maxLevel)
                {
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("当前已满级，无法继续升级"));
                    (component.upgradBtn as S3PressButton).ForcePressUp();
                    return;
                }

                // Reaching the cap releases the hold, which fires OnSendUpgrade for the final
                // target.
                if (maxLevel == toLevel)
                {
                    (component.upgradBtn as S3PressButton).ForcePressUp();
                }

                UpdateItem();
                view.SetCostCoin(TrainInfo.CalcCostSilver(toLevel));

                // 长按状态
                if ((component.upgradBtn as S3PressButton).IsPress)
                {
                    if (!isPlayLoopAnim)
                    {
                        loopEffect = EffectUtils.PlayEffecting(2100081, component.mTransform.transform);
                        isPlayLoopAnim = true;
                    }
                }
                else
                {
                    EffectUtils.PlayEffect(2100014, component.mTransform.transform);
                }
            }
            else
            {
                // Undoes this tick's step. With a larger step, the next tick retries one level at
                // a time. Only when even one level is unaffordable does it release the hold and
                // open the get-money panel.
                toLevel -= upgradInterval;
                // 多级升级一次
                if (upgradInterval > 1)
                {
                    upgradInterval = 1;
                }
                else
                {
                    if ((component.upgradBtn as S3PressButton).IsPress)
                    {
                        (component.upgradBtn as S3PressButton).ForcePressUp();
                    }

                    Singleton<ViewManager>.Ins.Get<TrainView>().OpenGetMoney();
                }
            }
        }
    }
}
