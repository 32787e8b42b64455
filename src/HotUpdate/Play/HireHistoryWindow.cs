/*
 * Shows the detail popup for one hire slot. SwitchView stores the HireInfo passed in, then
 * RefreshCom fills the reward, experience and upgrade/claim widgets, and LoadModel shows either
 * the assign buttons or the assigned actor's model. Server replies arrive as events carrying a
 * slot id, and each handler ignores ids other than the shown slot before re-running RefreshCom or
 * LoadModel. A single UIUnit model is taken lazily, reused while the window stays open, and handed
 * back to UnitFactory in OnHide. Closing tells HireWindow to resume updating.
 */
using System;
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// 招募记录窗口
    /// </summary>
    public class HireHistoryWindow : Window
    {
        /// <summary>
        /// Built in OnInited from the window transform, so every method that reads widgets through
        /// it depends on OnInited having run first.
        /// </summary>
        public HireHistoryComponent component;
        private Slider slider;

        /// <summary>
        /// The slot being shown: the event handlers compare its id with their payload, and every
        /// refresh reads level, caps and db settings from it.
        /// </summary>
        private HireInfo hireInfo;
        /// <summary>
        /// Model of the assigned actor; it stays null until LoadModel first needs it and is set
        /// back to null in OnHide after it is recovered.
        /// </summary>
        private UIUnit unit;

        public HireHistoryWindow()
        {
            LoadViewPrefab("Hire/HireHistory.prefab");
        }

        /// <summary>
        /// hireInfo comes from the caller as a HireInfo; the upgrade button is reactivated first
        /// because RefreshCom hides it at max level and shows it again itself only when storage is full.
        /// </summary>
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            hireInfo = data as HireInfo;
            GameObjectUtil.SetActive(component.upgradeBtn, true);
            RefreshCom();
            LoadModel();
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new HireHistoryComponent(Transform);
            InitBtnEvents();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.txt.text = Singleton<Lang>.Ins.Get("已满级");
            component.tipsTxt.text = Singleton<Lang>.Ins.Get("魂迹点已满，请领取");
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.Hire_Upgrade_Ok, HireUpgrade);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Hire_Prize_Get_Ok, HirePrizeGet);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Hire_Prize_Time_Put, HirePrizeTimePut);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Hire_Set_Ok, HireSet);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Hire_Cancel_Ok, HireCancel);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Hire_Upgrade_Ok, HireUpgrade);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Hire_Prize_Get_Ok, HirePrizeGet);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Hire_Prize_Time_Put, HirePrizeTimePut);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Hire_Set_Ok, HireSet);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Hire_Cancel_Ok, HireCancel);
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
        }

        protected override void OnOpenAnim(Action onAnimEnd)
        {
            base.OnOpenAnim(onAnimEnd);
            // Starting from zero scale lets the 0.3 s OutBack tween grow the panel to full size
            // with a slight overshoot.
            component.container.transform.localScale = Vector3.zero;
            component.container.transform.DOScale(1f, 0.3f).SetEase(Ease.OutBack);
        }

        protected override void OnCloseAnim(Action onAnimEnd)
        {
            // base.OnCloseAnim is deferred to the tween's onComplete, so the panel finishes
            // shrinking before the base close logic runs with onAnimEnd.
            component.container.transform.DOScale(0f, 0.3f).SetEase(Ease.InBack).onComplete = () =>
            {
                base.OnCloseAnim(onAnimEnd);
            };
        }

        protected override void Close()
        {
            base.Close();
            // Lets the parent HireWindow resume its updates once this popup closes.
            Singleton<WindowManager>.Ins.Get<HireWindow>().SetUpdate(true);
        }

        protected override void OnShow()
        {
            base.OnShow();
            // The backdrop mask is shown only while the window is visible, and clicking it closes
            // the window.
            GameObjectUtil.SetActive(component.mask, true);
        }

        protected override void OnHide()
        {
            base.OnHide();
            GameObjectUtil.SetActive(component.mask, false);
            // Release then Recover hands the model back to the factory pool; clearing the field
            // makes the next LoadModel take a new unit.
            if (unit != null)
            {
                unit.Release();
                Singleton<UnitFactory>.Ins.Recover(unit);
                unit = null;
            }
        }

        public void InitBtnEvents()
        {
            component.upgradeBtn.OnClickEvent = OnBtnUpgrade;
            component.addBtn.OnClickEvent = OnBtnOpenSelect;
            component.mask.OnClickEvent = Close;
        }

        private void RefreshCom()
        {
            component.lvTxt.text = $"{hireInfo.level}";
            component.name.text = Singleton<Lang>.Ins.DBGet(hireInfo.db.name);
            // The prize icon and the current-amount icon both use the icon of the slot's energy
            // item.
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(hireInfo.db.energyType).icon, component.prizeIcon);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(hireInfo.db.energyType).icon, component.currentIcon);
            // The reward frame uses the quality square matching the energy item's quality.
            LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(ManagedSingleton<BagData>.Ins.GetItemBaseDB(hireInfo.db.energyType).quality), component.prizeBg);
            LoadTex2d(UIAssetDefine.AtLoadHire + hireInfo.db.icon, component.buildIcon);
            component.currentNum.text = ManagedSingleton<BagData>.Ins.GetValuesStr(hireInfo.db.energyType);
            component.titleTxt.text = $"{Singleton<Lang>.Ins.Get("奖励")}/{hireInfo.db.interval}{Singleton<Lang>.Ins.Get("秒")}";

            // Each pair is written as a colored owned amount, then a slash and the cap. The owned
            // part turns #e95454 once it reaches the cap, otherwise it is #2E2C31: for example,
            // 500 of 500 is highlighted and 499 of 500 is not.
            string greenColor = "#e95454";
            string whiteColor = "#2E2C31";
            var colorStr = hireInfo.OwnedEnergy >= hireInfo.EnergyMax ? greenColor : whiteColor;
            component.prizeTxt.text = "<color=" + colorStr + ">" +
                                      BigInt.ToString((double)hireInfo.OwnedEnergy) + "</color>/" +
                                      BigInt.ToString((double)hireInfo.EnergyMax);
            colorStr = hireInfo.OwnedExp >= hireInfo.HireExpMax ? greenColor : whiteColor;
            component.hireExpTxt.text = "<color=" + colorStr + ">" +
                                        BigInt.ToString((double)hireInfo.OwnedExp) + "</color>/" +
                                        BigInt.ToString((double)hireInfo.HireExpMax);
            colorStr = hireInfo.OwnedTreasureExp >= hireInfo.TreasureExpMax ? greenColor : whiteColor;
            component.treasureExpTxt.text = "<color=" + colorStr + ">" +
                                            BigInt.ToString((double)hireInfo.OwnedTreasureExp) + "</color>/" +
                                            BigInt.ToString((double)hireInfo.TreasureExpMax);
            // The Add amounts are shown with a leading plus sign.
            component.prizeAddTxt.text = "+" + BigInt.ToString((double)hireInfo.AddEnergy);
            component.hireAddTxt.text = "+" + BigInt.ToString((double)hireInfo.AddHireExp);
            component.treasureAddTxt.text = "+" + BigInt.ToString((double)hireInfo.AddTreasureExp);

            // There are three states. A full store shows the tips, hides the cost and turns the
            // button into claim at y -194. At max level it shows fullIma and hides both the cost
            // and the button. Otherwise it shows the cost and an upgrade button at y -213.
            if (hireInfo.IsFull)
            {
                GameObjectUtil.SetActive(component.fullIma.gameObject, false);
                GameObjectUtil.SetActive(component.tips.gameObject, true);
                GameObjectUtil.SetActive(component.cost.gameObject, false);
                component.upgradeBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -194);
                component.upgradeTxt.text = Singleton<Lang>.Ins.Get("领取");
                GameObjectUtil.SetActive(component.upgradeBtn.gameObject, true);
                // Claiming needs no resources, so the button is always enabled in this state.
                component.upgradeBtn.SetDefault();
            }
            else
            {
                GameObjectUtil.SetActive(component.tips.gameObject, false);
                if (hireInfo.level >= hireInfo.db.levelMax)
                {
                    GameObjectUtil.SetActive(component.fullIma.gameObject, true);
                    GameObjectUtil.SetActive(component.cost.gameObject, false);
                    GameObjectUtil.SetActive(component.upgradeBtn.gameObject, false);
                }
                else
                {
                    GameObjectUtil.SetActive(component.fullIma.gameObject, false);
                    GameObjectUtil.SetActive(component.cost.gameObject, true);
                    component.costNum.text = BigInt.ToString((double)hireInfo.Cost);
                    LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(hireInfo.db.energyType).icon, component.costIcon);
                    component.upgradeBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -213);
                    component.upgradeTxt.text = Singleton<Lang>.Ins.Get("升级");
                    // The button turns gray when the owned energy items are below Cost; it still
                    // receives clicks, and OnBtnUpgrade then shows the lack tip.
                    if (ManagedSingleton<BagData>.Ins.GetValues(hireInfo.db.energyType) < hireInfo.Cost)
                    {
                        component.upgradeBtn.SetGray();
                    }
                    else
                    {
                        component.upgradeBtn.SetDefault();
                    }
                }
            }
        }

        private void LoadModel()
        {
            UIConfigure.SetRaceIcon(hireInfo.db.raceLimit, this, component.raceIma);
            UIConfigure.SetWuXingIcon(hireInfo.db.wuxingLimit, this, component.wuxingIma);

            // An actorId of 0 means no actor is assigned. The assign buttons are shown, the star,
            // quality and model are hidden, and the hD marker follows the HDManager node for this
            // slot.
            if (hireInfo.actorId == 0)
            {
                GameObjectUtil.SetActive(component.quaTxt, false);
                GameObjectUtil.SetActive(component.star.gameObject, false);
                GameObjectUtil.SetActive(component.btnGroup, true);
                if (unit != null)
                {
                    unit.Body.SetActive(false);
                }

                // The node id combines the HDHire category with this slot's id.
                var setNode =
                    Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID((int)HDID.HDHire, hireInfo.id));
                GameObjectUtil.SetActive(component.hD, setNode.State);
            }
            else
            {
                GameObjectUtil.SetActive(component.quaTxt, true);
                GameObjectUtil.SetActive(component.star.gameObject, true);
                GameObjectUtil.SetActive(component.btnGroup, false);
                GameObjectUtil.SetActive(component.hD, false);
                var actorInfo = ManagedSingleton<ActorData>.Ins.GetActorByActorId(hireInfo.actorId);
                component.starTxt.text = $"{actorInfo.proto.Star}";
                component.quaTxt.text = UIConfigure.GetSpriteByQua(actorInfo.db.quality);
                // On first use a UIUnit is taken from the factory with argument 2, parented under
                // modelParent and offset to (0, -300, -600); later calls only swap the loaded hero
                // asset.
                if (unit == null)
                {
                    unit = Singleton<UnitFactory>.Ins.Take<UIUnit>(2);
                    unit.SetParent(component.modelParent.transform);
                    unit.LoadHeroModel(actorInfo.db.asset);
                    unit.doShow = true;
                    unit.Body.SetPostion(new Vector3(0, -300, -600));
                }
                else
                {
                    unit.LoadHeroModel(actorInfo.db.asset);
                }
                unit.Body.SetActive(true);
            }
        }

        /// <summary>
        /// Sends a single request to claim rewards for every slot, without checking anything
        /// locally.
        /// </summary>
        public void OnBtnGetAll()
        {
            BaseRequester<HireRequester>.Ins.OnHirePrizeGetAll();
        }

        /// <summary>
        /// Follows the same states as RefreshCom. A full store claims this slot's rewards;
        /// otherwise the energy cost is checked locally before the upgrade is requested. There is
        /// no max-level branch because RefreshCom hides the button at max level.
        /// </summary>
        private void OnBtnUpgrade()
        {
            if (hireInfo.IsFull)
            {
                BaseRequester<HireRequester>.Ins.OnHirePrizeGet(hireInfo.id);
            }
            else
            {
                if (ManagedSingleton<BagData>.Ins.GetValues(hireInfo.db.energyType) < hireInfo.Cost)
                {
                    TipsUtils.OpenCommonItemLackTips(hireInfo.db.energyType,
                        Singleton<Lang>.Ins.Get("{0}不足，无法升级"));
                }
                else
                {
                    BaseRequester<HireRequester>.Ins.OnHireUpgrade(hireInfo.id);
                }
            }
        }

        private void OnBtnOpenSelect()
        {
            // Passes this slot's HireInfo so the select window filters actors by its race and
            // wuxing limits.
            Singleton<WindowManager>.Ins.Open<HireSelectWindow>(UIRootType.PopUI, hireInfo);
        }

        /// <summary>
        /// Each handler casts its payload to an int slot id and ignores other slots. Prize-time,
        /// upgrade and prize-claim events change amounts, so they refresh widgets only.
        /// </summary>
        private void HirePrizeTimePut(object data)
        {
            if (hireInfo.id == (int)data)
            {
                RefreshCom();
            }
        }

        /// <summary>
        /// Assigning or cancelling an actor changes the model and buttons, so these handlers reload
        /// the model instead of refreshing amounts.
        /// </summary>
        private void HireSet(object data)
        {
            if (hireInfo.id == (int)data)
            {
                LoadModel();
            }
        }

        private void HireCancel(object data)
        {
            if (hireInfo.id == (int)data)
            {
                LoadModel();
            }
        }

        private void HireUpgrade(object data)
        {
            if (hireInfo.id == (int)data)
            {
                RefreshCom();
            }
        }

        private void HirePrizeGet(object data)
        {
            if (hireInfo.id == (int)data)
            {
                RefreshCom();
            }
        }
    }
}
