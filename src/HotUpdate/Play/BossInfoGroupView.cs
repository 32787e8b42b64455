/*
 * Shows a boss's health as stacked coloured bars with name, head icon, element icon and an
 * optional countdown, and animates the bars as hit-point change events arrive. SwitchView takes a
 * Data payload, and Init picks one of two modes. Without an hpList, the total HP is split across
 * bossHpCount bars; with one, the bar shows one stage at a time and also tallies total damage.
 * OnBossHpChange turns each event for the shown monster into a new targetValue, and ChangeValue
 * tweens currentValue down to it bar by bar, calling itself again from each tween's completion
 * until the two match. When the dungeon finishes, Clear stops the countdown and CheckStatus later
 * drains a multi-bar boss to zero if the run did not fail.
 */
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using UnityEngine;
using Google.Protobuf.WellKnownTypes;
using System.Collections.Generic;
using System.Reflection.Emit;
using Spine;



namespace HotUpdate.Play
{
    public class BossInfoGroupView : UIView
    {
        private BossInfoGroupComponent component;

        /// <summary>
        /// Bar images used in turn by UpdateBarImgAndCountTxt; ImgIndex is the next one to use and
        /// wraps back to 0 after the last entry.
        /// </summary>
        private string[] configImgs;
        private int ImgIndex;
        /// <summary>
        /// Stage mode only: the sum of the absolute size of every HP change received, shown in
        /// hurtTxt.
        /// </summary>
        private BigInt totalValue;
        /// <summary>
        /// HP per stage; null selects the multi-bar mode in Init and turns off the stage handling
        /// in OnBossHpChange.
        /// </summary>
        private List<BigInt> hpList;
        /// <summary>
        /// Zero-based stage index, shown to the player as hpIndex + 1.
        /// </summary>
        private int hpIndex;

        public int HpIndex
        {
            get => hpIndex;
            set => hpIndex = value;
        }

        public BigInt TotalValue
        {
            get => totalValue;
            set => totalValue = value;
        }

        BigInt maxValue;
        int maxBarCount;
        /// <summary>
        /// Remainder of maxValue / maxBarCount; it goes to the last bar, so the bars add up exactly
        /// to maxValue.
        /// </summary>
        BigInt valueMore;
        BigInt oneBarValue;
        /// <summary>
        /// 最后条血条的血量值
        /// </summary>
        private BigInt lastBarValue;
        /// <summary>
        /// HP left in the bar currently on top; it is reset to oneBarValue each time that bar
        /// empties.
        /// </summary>
        BigInt currentValueInOneBar;
        /// <summary>
        /// Bars beneath the one on top: 0 means the last bar is showing and a negative value hides
        /// all bars. In stage mode it only cycles from 5 down to 1 to vary the images.
        /// </summary>
        int remainBarCount;
        /// <summary>
        /// Holds HP changes that left targetValue unchanged when added, so they are added again
        /// together with the next event.
        /// </summary>
        BigInt HpHurtTemp;
        /// <summary>
        /// Value the bars currently show; it moves toward targetValue only inside tween completions
        /// in ChangeValue.
        /// </summary>
        BigInt currentValue;
        BigInt targetValue;
        /// <summary>
        /// 动画计时器
        /// </summary>
        Tween tween;
        /// <summary>
        /// Created once with auto-kill off and restarted for later shakes.
        /// </summary>
        Tweener quakeTween;
        /// <summary>
        /// Duration, in seconds, of each bar fill tween.
        /// </summary>
        const float tweenSpeed = 0.25f;

        /// <summary>
        /// Set while a fill tween runs, so new events only move targetValue and the running tween's
        /// completion picks them up.
        /// </summary>
        bool isPlayingAnim;


        private float timer;
        /// <summary>
        /// End time compared against ServerTime.Time; 0 in the Data payload hides the countdown.
        /// </summary>
        private long overTime;
        private long timeLimit;
        /// <summary>
        /// 关卡怪物配置
        /// </summary>
        MonsterTemplateDB monsterDb;
        /// <summary>
        /// Set by Clear from the finish event; only a non-failed finish lets CheckStatus drain the
        /// bar.
        /// </summary>
        bool isFail;
        public BossInfoGroupView()
        {
            LoadViewPrefab("Main/Dungeon/BossInfoGroup.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new BossInfoGroupComponent(Transform);
            configImgs = new string[]
            {
                "framebg_bossxuetiao_2.png",
                "framebg_bossxuetiao_3.png",
                "framebg_bossxuetiao_4.png",
                "framebg_bossxuetiao_5.png",
            };
            // trans_Bar is drawn at half alpha, because in ChangeValue it trails behind now_Bar,
            // which jumps straight to the new fill.
            component.trans_Bar.color = new Color(1f, 1f, 1f, 0.5f);
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Scene changes and leaving the dungeon both close the view; finishing the dungeon
            // only runs Clear. OnUnRegister removes the same four handlers.
            Evt.WatchEvent(Events.Monster_BossHpChange, OnBossHpChange);
            Evt.WatchEvent(Events.Scene_Change, Close);
            Evt.WatchEvent(EventId.Dungeon_Leave, Close);
            Evt.WatchEvent(EventId.Dungenon_Finished, Clear);
        }
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Evt.RemoveEvent(Events.Monster_BossHpChange, OnBossHpChange);
            Evt.RemoveEvent(EventId.Dungeon_Leave, Close);
            Evt.RemoveEvent(EventId.Dungenon_Finished, Clear);
            Evt.RemoveEvent(Events.Scene_Change, Close);
        }
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.hurt.text = Lang.Ins.Get("累计伤害量：");
        }
        protected override void OnHide()
        {
            base.OnHide();
            // Drops a pending CheckStatus so it does not run after the view is hidden.
            Timer.Clear(CheckStatus);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // data is expected to be a Data instance; the fields below are read without a null
            // check.
            Data value = data as Data;
            if (value.overTime == 0)
            {
                GameObjectUtil.SetActive(component.timer, false);
                GameObjectUtil.SetActive(component.timerBar, false);
            }
            else
            {
                GameObjectUtil.SetActive(component.timer, true);
                GameObjectUtil.SetActive(component.timerBar, true);
                timeLimit = value.timeLimit;
                overTime = value.overTime;
                // Starts the repeating countdown refresh; Clear stops it with Timer.Clear.
                Timer.FrameLoop(2, OnCdTimer);
            }
            monsterDb = value.monsterDb;
            hpList = value.hpList;
            maxValue = value.maxHp;
            Init();
            var type = Singleton<SceneModule>.Ins.MapType;
            // Map types 16 and 18 place the group lower (y -254 instead of -187).
            if (type == 16 || type == 18)
            {
                (component.trans.transform as RectTransform).anchoredPosition = new Vector2(0, -254);
            }
            else
            {
                (component.trans.transform as RectTransform).anchoredPosition = new Vector2(0, -187);
            }
        }

        void Init()
        {
            // Multi-bar mode: the HP bar count text is shown and the damage and stage labels are
            // hidden.
            if (hpList == null)
            {
                GameObjectUtil.SetActive(component.hp_Bar_Txt, true);
                GameObjectUtil.SetActive(component.hurt, false);
                GameObjectUtil.SetActive(component.levelTxt, false);
                if (maxValue == null)
                {
                    // A null maxHp from Data falls back to the monster template's AttrMaxHp.
                    maxValue = monsterDb.AttrMaxHp.Clone();
                }

                maxBarCount = monsterDb.bossHpCount;
                // Example: maxValue 1003 over 4 bars gives oneBarValue 250, valueMore 3 and
                // lastBarValue 253, with 3 bars left beneath the first.
                remainBarCount = maxBarCount - 1;
                valueMore = maxValue % maxBarCount;
                oneBarValue = maxValue / maxBarCount;
                currentValueInOneBar = oneBarValue.Clone();
                ImgIndex = 0;
                lastBarValue = oneBarValue + valueMore;
            }
            else
            {
                totalValue = new BigInt(0L);
                GameObjectUtil.SetActive(component.hp_Bar_Txt, false);
                GameObjectUtil.SetActive(component.hurt, true);
                GameObjectUtil.SetActive(component.levelTxt, true);
                component.hurtTxt.text = "0";
                // Stage mode starts the image cycle at 5 bars; OnBossHpChange steps it down per
                // stage and wraps below 1.
                remainBarCount = 5;
                hpIndex = 0;
                maxValue = hpList[0].Clone();
                currentValueInOneBar = maxValue.Clone();
                oneBarValue = hpList[0].Clone();
                // On map type 98, the stage size comes from GuildPracticeData for its current
                // level, and the stage label starts from that level.
                if (Singleton<SceneModule>.Ins.MapType == 98)
                {
                    maxValue = ManagedSingleton<GuildPracticeData>.Ins.GetSectionPrzieDb(ManagedSingleton<GuildPracticeData>.Ins.CurLevel).hurt.Clone();
                    oneBarValue = maxValue;
                    hpIndex = ManagedSingleton<GuildPracticeData>.Ins.CurLevel-1;
                }
                component.levelTxt.text = $"{hpIndex + 1}{Lang.Ins.Get("阶段")}";
            }

            // Both values are cloned, because later code changes them in place with Subtract, Add
            // and Set.
            currentValue = maxValue.Clone();
            targetValue = currentValue.Clone();

            component.nameTxt.text = Lang.Ins.DBGet(monsterDb.name);

            LoadTex2d(UIAssetDefine.AtLoadMonaterHead + monsterDb.icon, component.headIcon);

            if (monsterDb.wuxing == 0)
            {
                GameObjectUtil.SetActive(component.wuxingImg, false);
            }
            else
            {
                GameObjectUtil.SetActive(component.wuxingImg, true);
                UIConfigure.SetWuXingIcon(monsterDb.wuxing, this, component.wuxingImg);
            }

            HpHurtTemp = new BigInt(0L);
            totalValue = new BigInt(0L);
            component.hp_Txt.text = currentValue.ToString(2, false)+"/"+maxValue.ToString(2, false);
            component.timerBar.fillAmount = 1f;
            component.now_Bar.fillAmount = 1f;
            component.trans_Bar.fillAmount = 1f;
            component.next_Bar.fillAmount = 1f;

            // Map type 98 restores earlier progress by subtracting TrainRoomHurt stage by stage
            // from hpList; this path reads hpList[0].
            if (Singleton<SceneModule>.Ins.MapType == 98)
            {
                var temHurt = ManagedSingleton<GuildPracticeData>.Ins.TrainRoomHurt.Clone();
                var conf = hpList[0].Clone();
                var i = 0;
                // Example: hpList [100, 200] with hurt 450 gives 350 after the first stage, then
                // 150 after the second; once the last entry is reached, Remainder keeps the value
                // below it, so the loop ends. The bar then shows oneBarValue - 150.
                while (temHurt > conf)
                {
                    temHurt-=conf;
                    if (i < hpList.Count - 1)
                    {
                        i++;
                        conf.Set(hpList[i]);
                    }
                    else
                    {
                        temHurt.Remainder(hpList[hpList.Count-1]);
                    }
                }
                currentValueInOneBar = oneBarValue - temHurt;
                currentValue = oneBarValue - temHurt;
                component.hp_Txt.text = currentValue.ToString(2, false) + "/" + maxValue.ToString(2, false);
                component.trans_Bar.fillAmount = (float)BigInt.DividerToDouble(currentValueInOneBar, oneBarValue);
                component.now_Bar.fillAmount = (float)BigInt.DividerToDouble(currentValueInOneBar, oneBarValue);
            }
            GameObjectUtil.SetActive(component.now_Bar, true);
            GameObjectUtil.SetActive(component.next_Bar, true);
            GameObjectUtil.SetActive(component.trans_Bar, true);
            GameObjectUtil.SetActive(component.white_Bar, false);
            // The first call also moves ImgIndex past image 0, so the next refresh uses the
            // following image.
            UpdateBarImgAndCountTxt();
        }

        public void RefreshBossHeadIcon(string icon)
        {
            this.LoadTex2d(UIAssetDefine.AtLoadMonaterHead + icon, component.bossHead);
        }

        void ChangeValue()
        {
            // Nothing to animate when the shown value already matches the target.
            if (currentValue == targetValue)
            {
                return;
            }

            // A running tween calls ChangeValue again when it completes, so this call can simply
            // return.
            if (isPlayingAnim)
            {
                return;
            }
            KillTween();

            //伤害
            if (currentValue < targetValue)
            {
                // Only decreases are animated; when the target is above currentValue, the shown
                // value is left as it is.
                return;
            }

            BigInt offset = currentValue - targetValue;
            //最后一段血的伤害扣除
            if (remainBarCount == 0)
            {
                // The last bar holds the leftover remainder as well, so fills on it are measured
                // against lastBarValue.
                oneBarValue = lastBarValue.Clone();
            }
            //如果本段血扣光
            if (currentValueInOneBar < offset)
            {
                // The damage is more than this bar holds: the bar empties, and the rest is applied
                // by the recursive call after SubBar.
                component.now_Bar.fillAmount = 0f;
                isPlayingAnim = true;
                tween = component.trans_Bar.DOFillAmount(0, tweenSpeed)
                .SetAutoKill(false).SetUpdate(true)
                .OnComplete(() =>
                {
                    // Only this bar's remaining HP is subtracted here; the other part of the
                    // offset is handled by the next ChangeValue pass.
                    currentValue.Subtract(currentValueInOneBar);
                    component.hp_Txt.text = currentValue.ToString(2, false) + "/" + maxValue.ToString(2, false);
                    currentValueInOneBar = oneBarValue.Clone();
                    SubBar();
                    isPlayingAnim = false;
                    ChangeValue();
                });
            }
            else
            {
                // New fill = remaining fraction minus damage fraction. Example: 600 left of a 1000
                // bar with 200 damage gives 0.6 - 0.2 = 0.4.
                float toValue = (float)BigInt.DividerToDouble(currentValueInOneBar, oneBarValue) - (float)BigInt.DividerToDouble(offset, oneBarValue);
                component.now_Bar.fillAmount = toValue;
                isPlayingAnim = true;
                tween = component.trans_Bar.DOFillAmount(toValue, tweenSpeed)
                .SetAutoKill(false).SetUpdate(true)
                .OnComplete(() =>
                {
                    currentValue.Subtract(offset);
                    component.hp_Txt.text = currentValue.ToString(2, false) + "/" + maxValue.ToString(2, false);
                    currentValueInOneBar.Subtract( offset);
                    // A hit that exactly empties the bar also moves on to the next bar.
                    if (currentValueInOneBar <= 0)
                    {
                        currentValueInOneBar = oneBarValue.Clone();
                        SubBar();
                    }
                    isPlayingAnim = false;
                    ChangeValue();
                });
            }
        }

        public void SubBar()
        {
            // Decrements first, so UpdateBarImgAndCountTxt draws the bar that is now on top, and
            // both fills then restart at full.
            remainBarCount--;
            UpdateBarImgAndCountTxt();
            component.now_Bar.fillAmount = 1f;
            component.trans_Bar.fillAmount = 1f;
        }

        void UpdateBarImgAndCountTxt()
        {
            // No bars left, so all three bars are hidden and the count text is cleared.
            if (remainBarCount < 0)
            {
                GameObjectUtil.SetActive(component.now_Bar, false);
                GameObjectUtil.SetActive(component.next_Bar, false);
                GameObjectUtil.SetActive(component.trans_Bar, false);
                component.hp_Bar_Txt.text = string.Empty;
                return;
            }
            else if (remainBarCount == 0)
            {
                // Last bar: a fixed image with no next bar beneath it and no count text.
                GameObjectUtil.SetActive(component.next_Bar, false);
                LoadTex2d(UIAssetDefine.AtLoadBoss + "framebg_bossxuetiao_1.png", component.now_Bar);
                component.hp_Bar_Txt.text = string.Empty;
            }
            else
            {
                string image1 = configImgs[ImgIndex];
                // The bar beneath uses the following image, wrapping to the first. When only one
                // bar remains under the top one, it gets the fixed last-bar image instead.
                string image2 = (ImgIndex + 1) >= configImgs.Length ? configImgs[0] : configImgs[ImgIndex + 1];
                GameObjectUtil.SetActive(component.next_Bar, true);
                LoadTex2d(UIAssetDefine.AtLoadBoss + image1, component.now_Bar);
                if (remainBarCount == 1)
                {
                    LoadTex2d(UIAssetDefine.AtLoadBoss + "framebg_bossxuetiao_1.png", component.next_Bar);
                }
                else
                {
                    LoadTex2d(UIAssetDefine.AtLoadBoss + image2, component.next_Bar);
                }
                component.hp_Bar_Txt.text = $"x{remainBarCount}";
            }
            // Runs for the 0 and positive cases, so each refresh moves the image cycle on by one.
            ImgIndex = (ImgIndex + 1) >= configImgs.Length ? 0 : ImgIndex + 1;
        }

        void KillTween()
        {
            if (tween != null)
            {
                tween.Kill();
                tween = null;
                // isPlayingAnim is reset only when a tween existed, so the guard in ChangeValue is
                // released together with the tween.
                isPlayingAnim = false;
            }
        }

        private void OnBossHpChange(object data)
        {
            MonsterHpChangeInfo monster = data as MonsterHpChangeInfo;
            var changeHp = monster.hpChange.Clone();
            // Events for other monsters are ignored.
            if (monster != null && monster.id == monsterDb.id)
            {
                BigInt temTargetValue;

                if (hpList != null)
                {
                    bool nextStage = false;
                    // Negative changes are damage; the total counts every change as a positive
                    // amount.
                    if (changeHp < 0)
                    {
                        totalValue.Add(changeHp*-1);
                    }
                    else
                    {
                        totalValue.Add(changeHp);
                    }
                    component.hurtTxt.text = totalValue.ToString(2, false);
                    // Damage beyond the current stage carries into the next one: the overflow
                    // stays in changeHp, and the stage's size becomes the difference between
                    // adjacent hpList entries.
                    while (targetValue + changeHp < 0)
                    {
                        nextStage = true;
                        if (hpIndex >= hpList.Count - 1)
                        {
                            break;
                        }
                        hpIndex++;
                        changeHp.Add(targetValue);
                        maxValue =  hpList[hpIndex] - hpList[hpIndex-1];
                        oneBarValue.Set(maxValue.A,maxValue.B);
                        targetValue.Set(maxValue.A, maxValue.B);
                    }
                    // Damage beyond the last stage is reduced with Remainder by the last entry, so
                    // the bar keeps showing a partly filled final stage.
                    if (targetValue + changeHp < 0)
                    {
                        nextStage = true;
                        maxValue = hpList[hpList.Count - 1];
                        targetValue.Set(maxValue.A, maxValue.B);
                        changeHp.Remainder(maxValue);
                    }
                    if (nextStage)
                    {
                        // Stage changes only step the image cycle, which wraps from 1 back to 5,
                        // then refill the bar, shake it and redraw its images.
                        remainBarCount--;
                        if (remainBarCount < 1)
                        {
                            remainBarCount = 5;
                        }
                        currentValue.Set(maxValue.A, maxValue.B);
                        currentValueInOneBar.Set(maxValue.A, maxValue.B);
                        oneBarValue.Set(maxValue.A, maxValue.B);
                        component.levelTxt.text = $"x{hpIndex + 1}{Lang.Ins.Get("阶段")}";
                        PlayQuakeAnim();
                        UpdateBarImgAndCountTxt();
                    }
                }


                // Example: if adding the buffered change leaves targetValue unchanged, the buffer
                // keeps growing; once targetValue moves, the buffer is emptied.
                HpHurtTemp.Add(changeHp);
                temTargetValue = targetValue.Clone();
                targetValue.Add(HpHurtTemp);
                if (targetValue!= temTargetValue)
                {
                    HpHurtTemp.Set(0, 0);
                }

                // The target is clamped to the range 0 to maxValue before animating.
                if (targetValue > maxValue)
                {
                    targetValue = maxValue.Clone();
                }
                else if (targetValue < 0)
                {
                    targetValue.Set(0, 0);
                }
                ChangeValue();
            }
        }
        private void PlayQuakeAnim()
        {
            RectTransform healthBarRectTransform = component.mTransform.GetComponent<RectTransform>();
            //记录组件原血原位置
            Vector3 originalPos = healthBarRectTransform.anchoredPosition;

            GameObjectUtil.SetActive(component.white_Bar, true);
            // The originalPos captured on this first call is the position every later restart
            // returns to when it completes.
            if (quakeTween == null)
            {
                // A 0.3 s shake of up to 5 units on each axis; white_Bar stays visible until the
                // shake completes.
                quakeTween = healthBarRectTransform.DOShakePosition(0.3f, new Vector2(5, 5), 20, 90, false, false, ShakeRandomnessMode.Full)
                .SetAutoKill(false)
                .OnComplete(() =>
                {
                    //动画完成后恢复原始位置
                    healthBarRectTransform.anchoredPosition = originalPos;
                    GameObjectUtil.SetActive(component.white_Bar, false);
                });
            }
            else
            {
                quakeTween.Restart();
            }
        }

        public void Clear(object data)
        {
            // The finish event's data is a bool that is true when the run failed.
            isFail = (bool)data;
            KillTween();
            Timer.Clear(OnCdTimer);
            // The 0.4 s delay lets the final hit events arrive before CheckStatus decides whether
            // to drain the bar.
            Timer.Once(0.4f, CheckStatus);
        }

        private void CheckStatus()
        {
            // Only a non-failed finish in multi-bar mode is handled; stage mode leaves the bar as
            // it is.
            if (!isFail && hpList == null)
            {
                if (targetValue > 0 || remainBarCount > 0)
                {
                    targetValue.Set(0,0);
                    if (remainBarCount > 0)
                    {
                        // Collapses all remaining bars into the last one, so ChangeValue drains
                        // the remaining HP against lastBarValue in one pass.
                        remainBarCount = 0;
                        UpdateBarImgAndCountTxt();
                        component.now_Bar.fillAmount = 1f;
                        component.trans_Bar.fillAmount = 1f;
                    }
                    ChangeValue();
                }
            }
        }


        private void OnCdTimer()
        {
            // The remaining time is scaled by 0.001. Example: 12500 left gives 12.5, shown as
            // "12.5s".
            timer = (overTime - Singleton<ServerTime>.Ins.Time) * 0.001f;
            if (timer <= 0)
            {
                component.timerTxt.text = "0.0s";
            }
            else
            {
                component.timerTxt.text = timer.ToString("F1") + "s";
            }
            // The light bar's fill is the remaining time divided by timeLimit, so both must use
            // the same unit.
            component.timerLightBar.fillAmount = timer / timeLimit;
        }

        /// <summary>
        /// Payload for SwitchView. overTime 0 hides the countdown, a null hpList selects multi-bar
        /// mode, and a null maxHp falls back to the template HP.
        /// </summary>
        public class Data
        {
            public MonsterTemplateDB monsterDb;
            public long timeLimit;
            public long overTime;
            public BigInt maxHp;
            public List<BigInt> hpList;
        }
    }
}
