/*
 * Drives one building slot in the hire window. The constructor caches child widgets and joins the
 * window's toggle group. SetData positions the slot, loads its icons, subscribes to hire events
 * and calls Refresh, while OnClear undoes those subscriptions, timers and tweens. Refresh picks
 * the locked, empty or hired look by comparing the building's required hireLevel with the player's
 * HireData level. For a hired building that is not full it schedules a timer aligned to whole
 * seconds, after which UpdateProgress fills the progress ring every second, and each finished
 * interval fires prize events and plays a rising icon effect. DoShow and DoHide animate the slot,
 * and the resulting isShow decides which highlight images the toggle lights.
 */
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UI;
using AOT;
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{
    public class HireBuildingItem
    {
        public RectTransform rectTransform;
        private Transform trans;
        private RectTransform info;
        private Transform lockTrans1;
        private RectTransform lockTrans2;
        private Image buildImg;
        private Image lightIma;
        private Image fullIma;
        private Image addIma;
        private Image icon;
        private Image effect;
        private Image light1;
        private Image light2;
        private Image light3;
        private UIExtern.ToggleEX toggle;
        private GameObject lvObj;
        private GameObject HD;
        public Text lvTxt;
        public HireInfo hireInfo;
        private HireWindow win;

        /// <summary>
        /// Children are found by fixed paths, so the prefab must contain every one of them. The
        /// toggle is added to the window's group list and given that group, so selecting this slot
        /// deselects the others, and clicks are routed to OnClickEvent.
        /// </summary>
        public HireBuildingItem(HireWindow win, Transform transform)
        {
            this.win = win;
            rectTransform = transform.GetComponent<RectTransform>();
            trans = transform.Find("Trans");
            info = transform.Find("Info").GetComponent<RectTransform>();
            lockTrans1 = transform.Find("Trans/Lock1");
            lockTrans2 = transform.Find("Lock2").GetComponent<RectTransform>();
            buildImg = transform.Find("Trans/BuildImg").GetComponent<Image>();
            lightIma = transform.Find("Info/LightIma").GetComponent<Image>();
            fullIma = transform.Find("Info/FullIma").GetComponent<Image>();
            addIma = transform.Find("Info/AddIma").GetComponent<Image>();
            icon = transform.Find("Info/Icon").GetComponent<Image>();
            effect = transform.Find("Info/Effect").GetComponent<Image>();
            light1 = transform.Find("Trans/Light1").GetComponent<Image>();
            light2 = transform.Find("Trans/Light2").GetComponent<Image>();
            light3 = transform.Find("Info/Light3").GetComponent<Image>();
            lvObj = transform.Find("Trans/Lv").gameObject;
            HD = transform.Find("Info/HD").gameObject;
            lvTxt = transform.Find("Trans/Lv/LvTxt").GetComponent<Text>();
            toggle = transform.GetComponent<UIExtern.ToggleEX>();
            this.win.ToggleGroupEX.childs.Add(toggle);
            toggle.onValueChanged.AddListener(OnValueChanged);
            toggle.group = win.ToggleGroupEX;
            toggle.OnClickEvent = OnClickEvent;
        }

        /// <summary>
        /// Call this before the item is reused or dropped. RemoveEvent unregisters using the
        /// current hireInfo.id, so it must run before SetData replaces hireInfo. The sequences are
        /// nulled after Kill so that DoShow, DoHide and DoEffectPlay build fresh ones.
        /// </summary>
        public void OnClear()
        {
            RemoveEvent();
            isUpdate = false;
            Timer.Clear(StartUpdate);
            Timer.Clear(UpdateProgress);
            if (showSequence != null)
            {
                showSequence.Kill();
                showSequence = null;
            }
            if (hideSequence != null)
            {
                hideSequence.Kill();
                hideSequence = null;
            }
            if (effectSequence != null)
            {
                effectSequence.Kill();
                effectSequence = null;
            }
        }

        public void SetActive(bool state)
        {
            rectTransform.gameObject.SetActive(state);
        }

        /// <summary>
        /// Both the icon and the effect image get the icon of the item looked up by db.energyType.
        /// Every call registers events again, so OnClear should precede the next SetData.
        /// </summary>
        public void SetData(HireInfo hireInfo, int index)
        {
            this.hireInfo = hireInfo;
            rectTransform.name = "Building" + index;
            rectTransform.gameObject.SetActive(true);
            rectTransform.anchoredPosition = new Vector2(hireInfo.db.posX, hireInfo.db.posY);
            win.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(hireInfo.db.energyType).icon, icon);
            win.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(hireInfo.db.energyType).icon, effect);
            RegisterEvent();
            Refresh();
        }

        private void Refresh()
        {
            lvTxt.text = string.Format("{0}", hireInfo.level);
            win.LoadTex2d(UIAssetDefine.AtLoadHire + hireInfo.db.icon, buildImg);
            // A building is unlocked once its required hireLevel is at or below the current hire
            // level.
            if (hireInfo.db.hireLevel <= ManagedSingleton<HireData>.Ins.Level)
            {
                toggle.interactable = true;
                buildImg.Gray(false);
                lockTrans1.gameObject.SetActive(false);
                lockTrans2.gameObject.SetActive(false);
                info.gameObject.SetActive(true);
                lvObj.SetActive(true);
                if (hireInfo.isHired)
                {
                    icon.gameObject.SetActive(true);
                    addIma.gameObject.SetActive(false);
                    lightIma.gameObject.SetActive(true);
                    // A full building stops the progress loop, and it will not restart until a
                    // later Refresh finds it not full.
                    if (hireInfo.IsFull)
                    {
                        fullIma.gameObject.SetActive(true);
                        Timer.Clear(UpdateProgress);
                        isUpdate = false;
                    }
                    else
                    {
                        fullIma.gameObject.SetActive(false);
                        if (!isUpdate)
                        {
                            // t is the seconds elapsed since prizeTime, which is in milliseconds.
                            // For example, 12.3 s elapsed gives t % 1 = 0.3, so StartUpdate fires
                            // after 0.7 s and the ticks land on whole seconds counted from
                            // prizeTime. isUpdate keeps repeated Refresh calls from scheduling a
                            // second loop.
                            var t = (ServerTime.Ins.Time - hireInfo.prizeTime) * 0.001f;
                            Timer.Once(1f - t % 1, StartUpdate);
                            isUpdate = true;
                        }
                    }
                }
                else
                {
                    icon.gameObject.SetActive(false);
                    addIma.gameObject.SetActive(true);
                    fullIma.gameObject.SetActive(false);
                    lightIma.gameObject.SetActive(false);
                    // An empty slot has no progress, so any running timers are stopped.
                    if (isUpdate)
                    {
                        Timer.Clear(StartUpdate);
                        Timer.Clear(UpdateProgress);
                        isUpdate = false;
                    }
                }
            }
            else
            {
                toggle.interactable = false;
                buildImg.Gray(true);
                lvObj.SetActive(false);
                lockTrans1.gameObject.SetActive(true);
                lockTrans2.gameObject.SetActive(true);
                info.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The sequence is not auto-killed, so the field keeps a usable reference until OnClear or
        /// DoHide kills it. An unlocked slot slides Info to y 70. A locked slot slides Lock2 to y
        /// 43 and then shrinks it to zero. isShow flips immediately, not when the tween ends.
        /// </summary>
        public void DoShow()
        {
            if (hideSequence != null)
            {
                hideSequence.Kill();
                hideSequence = null;
            }
            var t = 0.3f;
            showSequence = DOTween.Sequence().SetAutoKill(false);
            showSequence.Append(trans.DOScale(1f, t).SetEase(Ease.OutBack));
            if (hireInfo.db.hireLevel <= ManagedSingleton<HireData>.Ins.Level)
            {
                showSequence.Join(DOTween.To(() => info.anchoredPosition, v => info.anchoredPosition = v, new Vector2(0, 70f), t).SetEase(Ease.OutBack));
            }
            else
            {
                showSequence.Join(DOTween.To(() => lockTrans2.anchoredPosition, v => lockTrans2.anchoredPosition = v, new Vector2(0, 43f), t).SetEase(Ease.OutBack));
                showSequence.Append(lockTrans2.DOScale(0, t));
            }
            isShow = true;
        }

        /// <summary>
        /// This mirrors DoShow. A locked slot first grows Lock2 back to scale 1, then shrinks Trans
        /// while Lock2 moves to y -7. An unlocked slot moves Info down to y 20.
        /// </summary>
        public void DoHide()
        {
            if (showSequence != null)
            {
                showSequence.Kill();
                showSequence = null;
            }
            var t = 0.3f;
            hideSequence = DOTween.Sequence().SetAutoKill(false);
            if (hireInfo.db.hireLevel > ManagedSingleton<HireData>.Ins.Level)
            {
                hideSequence.Append(lockTrans2.DOScale(1, t));
            }
            hideSequence.Append(trans.DOScale(0, t).SetEase(Ease.InBack));
            if (hireInfo.db.hireLevel <= ManagedSingleton<HireData>.Ins.Level)
            {
                hideSequence.Join(DOTween.To(() => info.anchoredPosition, v => info.anchoredPosition = v, new Vector2(0, 20), t).SetEase(Ease.InBack));
            }
            else
            {
                hideSequence.Join(DOTween.To(() => lockTrans2.anchoredPosition, v => lockTrans2.anchoredPosition = v, new Vector2(0, -7f), t).SetEase(Ease.InBack));
            }
            isShow = false;
        }

        /// <summary>
        /// The sequence is built once and then replayed. It rises to y 60 in 0.3 s while fading in
        /// over 0.15 s, holds for 0.3 s, and falls to y 30 in 0.3 s. The 0.2 s fade-out is joined
        /// to the final 0.1 s interval, so it starts about 0.9 s in.
        /// </summary>
        private void DoEffectPlay()
        {
            if (effectSequence == null)
            {
                var t = 0.3f;
                effectSequence = DOTween.Sequence().SetAutoKill(false);
                var rect = effect.transform.GetComponent<RectTransform>();
                effectSequence.Append(DOTween.To(() => rect.anchoredPosition, v => rect.anchoredPosition = v, new Vector2(0, 60), t).SetEase(Ease.OutQuad));
                effectSequence.Join(effect.DOFade(1, 0.15f));
                effectSequence.AppendInterval(t);
                effectSequence.Append(DOTween.To(() => rect.anchoredPosition, v => rect.anchoredPosition = v, new Vector2(0, 30), t).SetEase(Ease.InQuad));
                effectSequence.AppendInterval(0.1f);
                effectSequence.Join(effect.DOFade(0, 0.2f));
            }
            else
            {
                DoTweenUtil.Complete(effectSequence);
                effectSequence.Restart(true);
            }
            // This is a separate tween created on every call: four full turns about Y over 1.2 s,
            // added to the current rotation.
            effect.transform.DORotate(new Vector3(0, 360 * 4, 0), 0.12f * 10, RotateMode.LocalAxisAdd);
        }

        /// <summary>
        /// Worked example: with an interval of 60 and t = 75.4, rounding gives 75, and 75 % 60 =
        /// 15, so the fill is 0.25. When the new fill is smaller than the last one, an interval has
        /// wrapped. The ring is then tweened to 1, and HirePrizeTimePut runs when that tween
        /// completes.
        /// </summary>
        public void UpdateProgress()
        {
            if (ManagedSingleton<HireData>.Ins.Level < hireInfo.db.hireLevel)
            {
                return;
            }
            if (!hireInfo.isHired)
            {
                return;
            }
            double t = (ServerTime.Ins.Time - hireInfo.prizeTime) * 0.001f;
            double interval = hireInfo.db.interval;

            var fillAmount = (float)(System.Math.Round(t, 0) % interval / interval);
            // A stored 1 means the previous tick completed a cycle. The ring snaps back to empty
            // so the new fraction is treated as growth rather than another wrap.
            if (curFillAmount == 1)
            {
                lightIma.fillAmount = 0;
                curFillAmount = 0;
            }
            if (curFillAmount > fillAmount)
            {
                curFillAmount = 1f;
                lightIma.DOFillAmount(curFillAmount, 0.3f).OnComplete(HirePrizeTimePut);
            }
            else
            {
                lightIma.DOFillAmount(fillAmount, 0.3f);
                curFillAmount = fillAmount;
            }
        }

        private void RegisterEvent()
        {
            EventModule.Ins.WatchEvent(EventId.Hire_Upgrade_Ok, HireUpgradeOk);
            EventModule.Ins.WatchEvent(EventId.Hire_Set_Ok, HireSetOk);
            EventModule.Ins.WatchEvent(EventId.Hire_Cancel_Ok, HireCancelOk);
            EventModule.Ins.WatchEvent(EventId.Hire_Prize_Get_Ok, HirePrizeGetOk);
            EventModule.Ins.WatchEvent(EventId.Hire_Prize_All_Get_Ok, HirePrizeAllGetOk);
            EventModule.Ins.WatchEvent(CoreEventCode.View_Close, ListenViewClose);
            // The HD object is registered under an id built from HDID.HDHire and hireInfo.id.
            HDManager.Ins.RegisterHD(HDManager.GetHDID((long)HDID.HDHire, hireInfo.id), HD);
        }

        /// <summary>
        /// This must mirror RegisterEvent with the same handlers and the same HD id.
        /// </summary>
        private void RemoveEvent()
        {
            EventModule.Ins.RemoveEvent(EventId.Hire_Upgrade_Ok, HireUpgradeOk);
            EventModule.Ins.RemoveEvent(EventId.Hire_Set_Ok, HireSetOk);
            EventModule.Ins.RemoveEvent(EventId.Hire_Cancel_Ok, HireCancelOk);
            EventModule.Ins.RemoveEvent(EventId.Hire_Prize_Get_Ok, HirePrizeGetOk);
            EventModule.Ins.RemoveEvent(EventId.Hire_Prize_All_Get_Ok, HirePrizeAllGetOk);
            EventModule.Ins.RemoveEvent(CoreEventCode.View_Close, ListenViewClose);
            HDManager.Ins.ReleaseHD(HDManager.GetHDID((long)HDID.HDHire, hireInfo.id), HD);
        }

        /// <summary>
        /// When the slot is shown, selection lights Light1 and Light2 under Trans. When it is
        /// hidden, it lights Light3 under Info.
        /// </summary>
        private void OnValueChanged(bool isOn)
        {
            if (isOn)
            {
                if (isShow)
                {
                    light1.gameObject.SetActive(true);
                    light2.gameObject.SetActive(true);
                }
                else
                {
                    light3.gameObject.SetActive(true);
                }
            }
            else
            {
                if (isShow)
                {
                    light1.gameObject.SetActive(false);
                    light2.gameObject.SetActive(false);
                }
                else
                {
                    light3.gameObject.SetActive(false);
                }
            }
        }

        private void ListenViewClose(object data)
        {
            // This deselects the slot when the history window that OnClickEvent opened is closed.
            // The payload is cast to BaseView.
            if ((data as BaseView).Name == nameof(HireHistoryWindow))
            {
                toggle.isOn = false;
            }
        }

        private void HireSetOk(object data)
        {
            // The payload is the building id as an int, so only the matching slot refreshes.
            if (hireInfo.id == ((int)data))
            {
                Refresh();
            }
        }

        private void HireCancelOk(object data)
        {
            if (hireInfo.id == ((int)data))
            {
                Refresh();
            }
        }

        private void HireUpgradeOk(object data)
        {
            if (hireInfo.id == ((int)data))
            {
                // An upgrade changes only the level label, so no full Refresh is needed.
                lvTxt.text = string.Format("{0}", hireInfo.level);
            }
        }

        /// <summary>
        /// Collecting all prizes resets every slot's ring, not just one.
        /// </summary>
        private void HirePrizeAllGetOk()
        {
            lightIma.fillAmount = 0;
            Refresh();
        }

        private void HirePrizeGetOk(object data)
        {
            if (hireInfo.id == ((int)data))
            {
                lightIma.fillAmount = 0;
                Refresh();
            }
        }

        private void OnClickEvent()
        {
            // A locked slot only shows a tip with the required level.
            if (hireInfo.db.hireLevel > ManagedSingleton<HireData>.Ins.Level)
            {
                TipsUtils.OpenTips(string.Format(Lang.Ins.Get("派遣等级达到{0}级时解锁"), hireInfo.db.hireLevel));
                return;
            }
            // This uses the HD id with an extra 1, which is different from the one RegisterEvent
            // uses. The node is cleared and removed before the window opens.
            var node = HDManager.Ins.GetHDNode(HDManager.GetHDID((long)HDID.HDHire, hireInfo.id, 1));
            if (node != null)
            {
                node.SetState(false);
                HDManager.Ins.RemoveNode(node);
            }
            WindowManager.Ins.Open<HireHistoryWindow>(UIRootType.UI, hireInfo);
            WindowManager.Ins.Get<HireWindow>().SetUpdate(false);
        }

        /// <summary>
        /// isUpdate is true while StartUpdate or the UpdateProgress loop is scheduled.
        /// </summary>
        private bool isUpdate;
        /// <summary>
        /// curFillAmount is the last fill target, from 0 to 1, and 1 means a finished cycle waiting
        /// to be reset.
        /// </summary>
        private float curFillAmount;
        private bool isShow;
        private Sequence showSequence;
        private Sequence hideSequence;
        private Sequence effectSequence;
        
        private void StartUpdate()
        {
            // Once aligned, UpdateProgress repeats every second until it is cleared.
            Timer.Loop(1, UpdateProgress);
        }

        private void HirePrizeTimePut()
        {
            // This fires the general event with the building id and the building-specific dynamic
            // event, then plays the effect. If the building is now full, the loop is stopped.
            EventModule.Ins.TriggerEvent(EventId.Hire_Prize_Time_Put, null, hireInfo.id);
            EventModule.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.HirePrizeEventKey, hireInfo.id));
            DoEffectPlay();
            if (hireInfo.IsFull)
            {
                fullIma.gameObject.SetActive(true);
                Timer.Clear(UpdateProgress);
                isUpdate = false;
            }
        }
    }
}
