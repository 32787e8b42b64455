/*
 * Shows the train upgrade list and the effects tied to it. OnInited wires the scroll list so that
 * each cell gets a TrainItem built with this view. OnShow fills the list from TrainData, and
 * events drive the rest: a run of upgrades triggers a combo effect, and a stage upgrade replays a
 * flip animation over the unlocked cells. OpenGetMoney, called from outside, shows a slide-in
 * button with a looping finger hint when the furthest dungeon progress lies inside a configured
 * range. Each tween is created once with auto-kill off, completed on hide and killed only in
 * Destroy.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace HotUpdate.Play
{
    public class TrainView : UIView
    {
        private TrainComponent component;
        private LoopScrollCellList trainGroup;
        private UIUnit unit;
        /// <summary>
        /// Server time of the last upgrade-success event, in the same units as ServerTime.Ins.Time;
        /// 0 means none has happened yet.
        /// </summary>
        private long time;
        /// <summary>
        /// Server time when the combo effect last played; 0 means it has never played.
        /// </summary>
        private long playTime;
        /// <summary>
        /// Upgrades counted inside the current combo window; reset when the window lapses, when the
        /// threshold is reached and on hide.
        /// </summary>
        private int clickCount;
        private Sequence showSequence;
        /// <summary>
        /// Tuning values from RoleUtils.GetTrainParam, used by index: [0] combo window in seconds,
        /// [1] upgrades needed, [2] cooldown in seconds between effects, [3] highest main dungeon
        /// layer at which combos are checked.
        /// </summary>
        private float[] effectParam;
        private Tweener getMoneyTween;
        /// <summary>
        /// Button Y captured in OnInited, so CloseGetMoney can undo the 130-unit slide however many
        /// times the button is shown.
        /// </summary>
        private float getMoneyInitPosY;
        private Sequence fingerTween;
        private Sequence upgradeTween;
        private RectTransform fingerRect;

        public TrainView()
        {
            LoadViewPrefab("Train/Train.prefab");
        }

        /// <summary>
        /// Every tween here is built with SetAutoKill(false), so it stays alive after finishing;
        /// killing each one and nulling its field is what releases it.
        /// </summary>
        public override bool Destroy()
        {
            if (showSequence != null)
            {
                showSequence.Kill();
                showSequence = null;
            }

            if (getMoneyTween != null)
            {
                getMoneyTween.Kill();
                getMoneyTween = null;
            }

            if (fingerTween != null)
            {
                fingerTween.Kill();
                fingerTween = null;
            }

            if (upgradeTween != null)
            {
                upgradeTween.Kill();
                upgradeTween = null;
            }

            return base.Destroy();
        }

        public void SetCostCoin(BigInt cost)
        {
            var result = ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.Silver) - cost;
        }

        protected override void OnInited()
        {
            component = new TrainComponent(Transform);
            trainGroup = component.train_Grp.GetComponent<LoopScrollCellList>();
            // The factory closes over the unit field, so each TrainItem receives whatever that
            // field holds when the item is created.
            trainGroup.SetItemLogicDelegate(() => { return new TrainItem(this, unit); });
            InitBtnEvents();
            effectParam = RoleUtils.GetTrainParam();
            // The combo text starts fully transparent; only the showSequence fades make it
            // visible.
            component.text.color = new Color(0, 0, 0, 0);
            // Read before any get-money animation can move the button.
            getMoneyInitPosY = component.getMoneyBtn.transform.localPosition.y;
            fingerRect = component.finger.GetComponent<RectTransform>();
        }

        protected override void OnRegister()
        {
            EventModule.Ins.WatchEvent(EventId.View_CurrencyChange, OnCurrencyChange);
            EventModule.Ins.WatchEvent(EventId.TRAIN_UPGRADE_OK, OnUpgradeOk);
            EventModule.Ins.WatchEvent(EventId.TRAIN_STAGE_UPGRADE, OnStageUpgrade);
            EventModule.Ins.WatchEvent(EventId.Guide_Execute, CheckGuideAndScroll);
        }

        protected override void OnUnRegister()
        {
            EventModule.Ins.RemoveEvent(EventId.View_CurrencyChange, OnCurrencyChange);
            EventModule.Ins.RemoveEvent(EventId.TRAIN_UPGRADE_OK, OnUpgradeOk);
            EventModule.Ins.RemoveEvent(EventId.TRAIN_STAGE_UPGRADE, OnStageUpgrade);
            EventModule.Ins.RemoveEvent(EventId.Guide_Execute, CheckGuideAndScroll);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.text.text = Lang.Ins.Get("长按");
            component.moneyTip.text = Lang.Ins.Get("获取金币");
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Zeroing both offsets stretches the view to fill its parent's rect.
            RectTransform.offsetMin = Vector2.zero;
            RectTransform.offsetMax = Vector2.zero;
            GameObjectUtil.SetActive(component.getMoneyBtn, false);
            LoadTrainGrp();
            RefreshTrainStage();
            CheckGuideAndScroll();
            // OnHide increments this counter by the same amount, so each show and hide pair leaves
            // it unchanged.
            UIController.Ins.FullScreenCount--;
        }

        protected override void OnHide()
        {
            // Clearing the list, resetting the combo count and completing every tween leaves the
            // next OnShow to rebuild from fresh data.
            trainGroup.Clear(true);
            clickCount = 0;
            GameObjectUtil.SetActive(Transform.gameObject, false);
            CloseGetMoney();
            DoTweenUtil.Complete(showSequence);
            DoTweenUtil.Complete(getMoneyTween);
            DoTweenUtil.Complete(fingerTween);
            DoTweenUtil.Complete(upgradeTween);
            UIController.Ins.FullScreenCount++;
            base.OnHide();
        }


        private void CheckGuideAndScroll()
        {
            if (GuideMgr.Ins.IsGuideing)
            {
                var guideCfg = GuideMgr.Ins.CurCfg;
                // For guide step 1, the next step's config is used instead, so the list is already
                // scrolled before that step targets a cell.
                if (GuideMgr.Ins.CurCfg.guideID == 1)
                {
                    guideCfg = GuideMgr.Ins.GetNextStep();
                }

                if (guideCfg != null)
                {
                    string tPath =
                        "UI/MainTopUI/GrowUpMain(Clone)/TabInfo/Train(Clone)/Train_Grp/Viewport/Content/TrainItem";
                    // Only guide targets under the train list's content path cause a scroll.
                    if (guideCfg.targetTF.Contains(tPath))
                    {
                        // Takes the single character at offset 88 of the target path and parses it
                        // as a train id, so it only handles one-digit ids at that position; a
                        // non-digit there makes int.Parse throw.
                        string sid = guideCfg.targetTF.Substring(88, 1);
                        int tId = int.Parse(sid);
                        // FindIndex returns -1 if no train has that id, and that value is passed
                        // straight to the scroll call.
                        int index =
                            ManagedSingleton<TrainData>.Ins.GetAllTrainInfo()
                                .FindIndex((x) => { return x.db.id == tId; });
                        trainGroup.SrollToCell(index, 3000);
                    }
                }
            }
        }

        private void RefreshTrainStage()
        {
            // Stage is shown as Stage + 1, so stage 0 appears as 1.
            component.titleTxt.text = string.Format(Lang.Ins.Get("第{0}阶段"),
                ManagedSingleton<TrainData>.Ins.Stage + 1);
        }

        private void InitBtnEvents()
        {
            component.getMoneyBtn.OnClickEvent = OnGetMoney;
        }

        private void LoadTrainGrp()
        {
            List<TrainInfo> infos = ManagedSingleton<TrainData>.Ins.GetAllTrainInfo();
            trainGroup.SetDataList(infos);
        }

        private void OnCurrencyChange(object data)
        {
            CurrencyType ctype = (CurrencyType)data;
            if (ctype == CurrencyType.Silver)
            {
                var items = trainGroup.GetAllCellItemDelegate();
                foreach (var item in items)
                {
                    var titem = item as TrainItem;
                    if (titem.UpgradBtn.IsPress)
                    {
                        return;
                    }
                }
            }
        }

        private void OnUpgradeOk()
        {
            // Combos are tracked only while the main dungeon layer is at most effectParam[3]; past
            // it, upgrades leave the combo state untouched.
            if (ManagedSingleton<DungeonData>.Ins.MainDungeon.Layer <= effectParam[3])
            {
                CheckComboClick();
            }
        }

        private void OnStageUpgrade()
        {
            EffectUtils.PlayEffect(2100060, component.titleBg.transform, position: Vector3.zero);
            // A stage upgrade that arrives during the previous animation cuts that one short; the
            // new sequence starts from the title's current scale and rotation.
            if (upgradeTween != null)
            {
                upgradeTween.Kill();
            }

            // Title timeline: scale to 1.2 over 0–0.2s, hold until 0.4s, spin 720° until 0.9s, and
            // scale back to 1 over 0.7–0.9s, overlapping the spin; the stage text is refreshed at
            // 0.9s.
            upgradeTween = DOTween.Sequence().SetAutoKill(false);
            upgradeTween.Append(component.titleBg.transform.DOScale(1.2f, 0.2f));
            upgradeTween.AppendInterval(0.2f);
            upgradeTween.Append(component.titleBg.transform.DOLocalRotate(new Vector3(720, 0, 0), 0.5f,
                RotateMode.LocalAxisAdd));
            upgradeTween.Insert(0.7f, component.titleBg.transform.DOScale(1, 0.2f).SetEase(Ease.InBack));
            upgradeTween.AppendCallback(RefreshTrainStage);
            var ids = ManagedSingleton<TrainData>.Ins.GetStageTrains();
            var allTrains = ManagedSingleton<TrainData>.Ins.GetAllTrainInfo();
            // The list gets the new data first, but visible cells show their old content until
            // each one's flip callback calls Refresh.
            trainGroup.UpdateData(allTrains);
            float interval = 0.2f;
            int showNum = 0;
            // Only unlocked trains whose cell GetCellItem returns are animated, and showNum counts
            // only those, so they start 0.2s apart from 1s on; the third such cell starts at 1.4s.
            for (int i = 0; i < allTrains.Count; i++)
            {
                var trainInfo = allTrains[i];
                var item = trainGroup.GetCellItem(i);
                if (item != null)
                {
                    var trainItem = item.delegater as TrainItem;
                    if (trainInfo.IsUnLock)
                    {
                        float showTime = 1f + interval * showNum;
                        showNum++;
                        upgradeTween.InsertCallback(showTime, () =>
                        {
                            if (!trainItem.Trans.gameObject.activeSelf)
                            {
                                GameObjectUtil.SetActive(trainItem.Trans, true);
                            }

                            EffectUtils.PlayEffect(2100058, trainItem.Transform, position: Vector3.zero);
                        });
                        // Each cell turns to 90° on X, is refreshed and snapped to -90° at +0.5s,
                        // then turns back to 0°, so the new content appears as the card flips
                        // over.
                        upgradeTween.Insert(showTime + 0.4f, 
                            trainItem.Transform.DOLocalRotate(new Vector3(90, 0, 0), 0.1f));
                        upgradeTween.InsertCallback(showTime + 0.5f, () =>
                        {
                            trainItem.Refresh(trainInfo);
                            trainItem.Transform.eulerAngles = new Vector3(-90, 0, 0);
                        });
                        upgradeTween.Insert(showTime + 0.5f,
                            trainItem.Transform.DOLocalRotate(Vector3.zero, 0.1f));
                        upgradeTween.InsertCallback(showTime + 0.6f, () =>
                        {
                            // The extra effect plays only for trains that GetStageTrains returns.
                            if (ids.Contains(trainInfo.db.id))
                            {
                                EffectUtils.PlayEffect(2100059, trainItem.Transform, position: Vector3.zero);
                            }
                        });
                    }
                }
            }
        }

        private void CheckComboClick()
        {
            // Trace with effectParam {1.5, 3, 10}: the first upgrade (time 0) counts 1, and the
            // next two within 1500 each make 2 and 3. On reaching 3, the count resets and the
            // effect plays if it never played or more than 10000 have passed since. A gap of 1500
            // or more resets the count without counting that upgrade.
            if (time == 0 || (ServerTime.Ins.Time - time) < (effectParam[0] * 1000))
            {
                clickCount++;
                if (effectParam[1] <= clickCount)
                {
                    clickCount = 0;
                    if (playTime == 0 || (ServerTime.Ins.Time - playTime) > (effectParam[2] * 1000))
                    {
                        PlayerEffectAnim();
                        playTime = ServerTime.Ins.Time;
                    }
                }
            }
            else
            {
                clickCount = 0;
            }

            // Updated on every call, so the window is measured from the previous upgrade and not
            // from the first one of the run.
            time = ServerTime.Ins.Time;
        }

        private void PlayerEffectAnim()
        {
            EffectUtils.PlayEffect(2100042, component.effectPoint.transform, position: Vector3.zero);
            // Timeline: wait 0.3s, fade the text in over 0.2s, hold 2.3s, fade out over 0.2s, for
            // 3s in all. A later trigger completes the current run before restarting from the
            // start.
            if (showSequence == null)
            {
                showSequence = DOTween.Sequence().SetAutoKill(false);
                showSequence.AppendInterval(0.3f);
                showSequence.Append(component.text.DOFade(1, 0.2f));
                showSequence.AppendInterval(2.3f);
                showSequence.Append(component.text.DOFade(0, 0.2f));
            }
            else
            {
                DoTweenUtil.Complete(showSequence);
                showSequence.Restart();
            }
        }

        private void OpenItemPop()
        {
            TipsUtils.OpenCommonItemPop(2);
        }

        private void OnGetMoney()
        {
            SystemId.Open(40, 10);
            // Hides the button and the finger and moves the button back to its start height once
            // the target system has been opened.
            CloseGetMoney();
        }

        public bool OpenGetMoney()
        {
            // An already visible button counts as open, so the animation is not replayed.
            if (component.getMoneyBtn.IsActive())
            {
                return true;
            }

            var layer = ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxLayer;
            var wave = ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxWave;
            bool bopenState = false;
            // Each entry reads as [startLayer, startWave, endLayer, endWave], and progress opens
            // the button if (layer, wave) lies between the start and end, with both ends included.
            // With {3, 5, 6, 2}, layer 3 wave 4 fails, layer 3 wave 5 passes and layer 6 wave 3
            // fails. The first matching entry ends the loop.
            foreach (var item in ManagedSingleton<TrainData>.Ins.trainMoney)
            {
                if (layer > item[0])
                {
                    if (layer < item[2])
                    {
                        bopenState = true;
                        break;
                    }
                    else if (layer == item[2])
                    {
                        if (wave <= item[3])
                        {
                            bopenState = true;
                            break;
                        }
                    }
                }
                else if (layer == item[0])
                {
                    if (wave >= item[1])
                    {
                        if (layer < item[2])
                        {
                            bopenState = true;
                            break;
                        }
                        else if (layer == item[2])
                        {
                            if (wave <= item[3])
                            {
                                bopenState = true;
                                break;
                            }
                        }
                    }
                }
            }

            if (bopenState)
            {
                PlayGetMoneyAnime();
                return true;
            }

            return false;
        }

        private void PlayGetMoneyAnime()
        {
            GameObjectUtil.SetActive(component.getMoneyBtn, true);
            if (getMoneyTween == null)
            {
                // Slides the button up 130 from its current Y over 0.3s, then starts the finger
                // hint. The target is computed once, when the tween is created, so later restarts
                // rely on CloseGetMoney having put the button back at getMoneyInitPosY.
                getMoneyTween = component.getMoneyBtn.transform
                    .DOLocalMoveY(component.getMoneyBtn.transform.localPosition.y + 130, 0.3f, false)
                    .SetAutoKill(false)
                    .OnComplete(PlayFingerAnim);
            }
            else
            {
                DoTweenUtil.Complete(getMoneyTween);
                // The completion callback is set again before restarting, so the finger hint
                // follows every slide-in.
                getMoneyTween.OnComplete(PlayFingerAnim);
                getMoneyTween.Restart();
            }
        }

        private void CloseGetMoney()
        {
            GameObjectUtil.SetActive(component.getMoneyBtn, false);
            GameObjectUtil.SetActive(component.finger, false);
            component.getMoneyBtn.transform.localPosition = new Vector2(component.getMoneyBtn.transform.localPosition.x,
                getMoneyInitPosY);
        }

        private void PlayFingerAnim()
        {
            GameObjectUtil.SetActive(component.finger, true);
            // Scale and position are reset before the loop starts, so a restarted loop begins from
            // the raised pose.
            fingerRect.localScale = Vector3.one;
            fingerRect.anchoredPosition = new Vector2(0, 70);
            if (fingerTween == null)
            {
                // SetUpdate(true) makes the loop ignore Unity's time scale. Each cycle drops the
                // finger from y 70 to 0 while squashing it to 1.2×0.8 over 0.2s, then raises it
                // back and restores its scale over 0.5s, repeating without end.
                fingerTween = DOTween.Sequence().SetAutoKill(false).SetUpdate(true);
                fingerTween.Append(DOTween
                    .To(() => fingerRect.anchoredPosition, v => fingerRect.anchoredPosition = v,
                        new Vector2(0, 0), 0.2f).SetEase(Ease.InSine));
                fingerTween.Join(fingerRect
                    .DOScale(new Vector2(1.2f, 0.8f), 0.2f).SetEase(Ease.InSine));
                fingerTween.Append(DOTween
                    .To(() => fingerRect.anchoredPosition, v => fingerRect.anchoredPosition = v,
                        new Vector2(0, 70), 0.5f).SetEase(Ease.OutSine));
                fingerTween.Join(
                    fingerRect.DOScale(new Vector2(1f, 1f), 0.5f).SetEase(Ease.OutSine));
                fingerTween.SetLoops(-1, LoopType.Restart);
            }
            else
            {
                DoTweenUtil.Complete(fingerTween);
                fingerTween.Restart();
            }
        }
    }
}
