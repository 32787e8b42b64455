/*
 * Drives the main-dungeon HUD panel: a five-slot progress track with a moving spot, a loop-stage
 * indicator, the summon and challenge buttons, a boss info group with a countdown and HP bar, and
 * a one-click kill button. Events watched in OnRegister feed handlers that re-read DungeonData and
 * TaskData and call SetBossBtnAndChallengeBtn, SetBossInfo and SetLocTxt. Tweens and sequences are
 * built lazily once with auto-kill off, then completed and restarted on reuse; OnHide completes
 * them and resets the slot index and boss timer, while Destroy kills them. Boss state
 * (monsterData, bossTimer, bossId) is set when the task's target monster spawns and cleared on its
 * death, on self death, on hide, or when the task stops being a boss task.
 */
using System;
using System.Text;
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// Permanent view whose prefab is loaded in the constructor; component only exists after
    /// OnInited, so every member that touches component relies on OnInited having run first.
    /// </summary>
    public class MainBoss : UIView
    {
        private MainBossComponent component;
        private Tweener spotTweener;
        private Tweener spotIconTweener;
        private Tweener lightTweener;
        private Sequence targetSequence;
        private Sequence monsterNumSequence;
        private Sequence bossBtnChangeSeqence;
        private Sequence bossBtnBreatheSequence;
        private Sequence challengeBtnChangeSeqence;
        private Sequence challengeBtnBreatheSequence;

        /// <summary>
        /// Last slot the spot was placed on; -1 means none yet, which SetTarget treats as a reason
        /// to snap. OnHide puts it back to -1.
        /// </summary>
        private int curTargetIndex = -1;
        /// <summary>
        /// Fill amount of the light bar for each of the five slots, indexed in step with
        /// targetLocalX. For example Wave 7 gives slot (7-1)%5 = 1, so fill 0.25 and spot x -83.
        /// </summary>
        private readonly float[] targetRatios = new[] { 0, 0.25f, 0.48f, 0.7f, 1f };
        /// <summary>
        /// Local X of the spot for each slot; it must keep the same length as targetRatios because
        /// both are read with the same index.
        /// </summary>
        private readonly float[] targetLocalX = new[] { -149, -83, -13, 55, 143f };

        private int bossId;
        /// <summary>
        /// Seconds left on the boss countdown; zero or less means no countdown is running, which is
        /// what lets OnMonsterAdd start a fresh one.
        /// </summary>
        private float bossTimer;
        private float bossLimitTime;
        /// <summary>
        /// Used both as the Timer.Loop period and as the amount subtracted per tick, so the
        /// countdown stays in real seconds only while the two match.
        /// </summary>
        private const float BOSS_TIMER_INTERVAL = 0.1f;
        /// <summary>
        /// Created on the first boss spawn and reused afterwards; SetBossInfo only clears it, never
        /// drops it.
        /// </summary>
        private BossHpBar bossHpBar;
        /// <summary>
        /// Effects are created only when their button first turns on and are nulled when leaving
        /// loop mode, so the null checks before creating them keep a second copy from stacking.
        /// </summary>
        private Effect effectCallBossBtn;
        private Effect effectChallengeMaxBtn;
        

        public MainBoss()
        {
            Permanent = true;
            LoadViewPrefab("Main/MainBoss.prefab");
        }

        /// <summary>
        /// Kills the lazily built tweens so they don't outlive the view; spotTweener and
        /// lightTweener are killed in OnHide instead.
        /// </summary>
        public override bool Destroy()
        {
            if (spotIconTweener != null)
            {
                // Kill(false) stops without jumping to the end state; nulling the field lets the
                // lazy builders create a new one if the view is used again.
                spotIconTweener.Kill(false);
                spotIconTweener = null;
            }

            if (targetSequence != null)
            {
                targetSequence.Kill(false);
                targetSequence = null;
            }

            if (monsterNumSequence != null)
            {
                monsterNumSequence.Kill(false);
                monsterNumSequence = null;
            }

            if (bossBtnChangeSeqence != null)
            {
                bossBtnChangeSeqence.Kill(false);
                bossBtnChangeSeqence = null;
            }

            if (bossBtnBreatheSequence != null)
            {
                bossBtnBreatheSequence.Kill(false);
                bossBtnBreatheSequence = null;
            }

            if (challengeBtnChangeSeqence != null)
            {
                challengeBtnChangeSeqence.Kill(false);
                challengeBtnChangeSeqence = null;
            }

            if (challengeBtnBreatheSequence != null)
            {
                challengeBtnBreatheSequence.Kill(false);
                challengeBtnBreatheSequence = null;
            }

            if (pointTweener != null)
            {
                pointTweener.Kill(false);
                pointTweener = null;
            }

            return base.Destroy();
        }

        public override void ReleaseEffect()
        {
            base.ReleaseEffect();
            // Null-conditional because each effect only exists once its button has been shown in
            // loop mode.
            effectCallBossBtn?.Release();
            effectChallengeMaxBtn?.Release();
        }

        protected override void OnInited()
        {
            base.OnInited();
            // Must run before InitBtnsEvent, which wires click handlers onto the buttons this
            // wrapper exposes.
            component = new MainBossComponent(Transform);
            IgnoreLayer = true;
            InitBtnsEvent();
        }

        protected override void OnRegister()
        {
            base.OnRegister();

            // Each handler watched here is removed in OnUnRegister with the same delegate; any new
            // event needs a matching RemoveEvent there.
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.Task_Add_Dungeon_Task, OnTaskAddDungeonTask);
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.Task_Switch_Dungeon_Task, OnTaskSwitchDungeonTask);
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.Task_Refresh_Dungeon_Task_Count, OnRefreshDungeonTaskCount);
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.RoleBase_HeadChange, OnRoleBaseHeadChange);
            AOT.Singleton<EventModule>.Ins.WatchEvent(Events.Monster_BossHpChange, OnBossHpChange);
            AOT.Singleton<EventModule>.Ins.WatchEvent(Events.Monster_Add, OnMonsterAdd);
            AOT.Singleton<EventModule>.Ins.WatchEvent(Events.Monster_Dead, OnMonsterDead);
            AOT.Singleton<EventModule>.Ins.WatchEvent(Events.Self_Dead, OnSelfDead);
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.View_AttrcyChange, SetFastKillBtn);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();

            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.Task_Add_Dungeon_Task, OnTaskAddDungeonTask);
            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.Task_Switch_Dungeon_Task, OnTaskSwitchDungeonTask);
            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.Task_Refresh_Dungeon_Task_Count, OnRefreshDungeonTaskCount);
            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.RoleBase_HeadChange, OnRoleBaseHeadChange);
            AOT.Singleton<EventModule>.Ins.RemoveEvent(Events.Monster_BossHpChange, OnBossHpChange);
            AOT.Singleton<EventModule>.Ins.RemoveEvent(Events.Monster_Add, OnMonsterAdd);
            AOT.Singleton<EventModule>.Ins.RemoveEvent(Events.Monster_Dead, OnMonsterDead);
	        AOT.Singleton<EventModule>.Ins.RemoveEvent(Events.Self_Dead, OnSelfDead);
            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.View_AttrcyChange, SetFastKillBtn);
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            AOT.Singleton<HDManager>.Ins.RegisterMultHD(HDManager.GetHDID(52), component.level_HD_Img.gameObject);
        }

        protected override void OnUnRegisterHD()
        {
            AOT.Singleton<HDManager>.Ins.RegisterMultHD(HDManager.GetHDID(52), component.level_HD_Img.gameObject);
            base.OnUnRegisterHD();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            // These strings are lookup keys passed through Lang.Get, so the shown text comes from
            // the current language table.
            component.level_Txt.text = AOT.Singleton<Lang>.Ins.Get("关卡：");
            component.loop_Level_Txt.text = AOT.Singleton<Lang>.Ins.Get("循环关卡中");
            component.btn_Txt.text = AOT.Singleton<Lang>.Ins.Get("召唤首领");
            component.Challenge_BtnBtn_TxtT.text = AOT.Singleton<Lang>.Ins.Get("挑战最高关卡");
            component.FastKill_BtnBtn_TxtT.text = AOT.Singleton<Lang>.Ins.Get("一键秒杀");//一键秒杀
        }

        /// <summary>
        /// Hides both buttons, the boss group and the fast-kill button before
        /// SetBossBtnAndChallengeBtn runs, so its activeSelf checks see them off and replay the
        /// entrance animation; SetLocTxt uses its default and snaps the spot.
        /// </summary>
        protected override void OnShow()
        {
            base.OnShow();
            SetLocTxt();
            SetSpotHead();
            GameObjectUtil.SetActive(component.boss_Btn.gameObject, false);
            GameObjectUtil.SetActive(component.challenge_Btn.gameObject, false);
            GameObjectUtil.SetActive(component.boss_Info_Group, false);
            // Only SetFastKillBtn, driven by events, turns this button back on.
            GameObjectUtil.SetActive(component.fastKill_Btn, false);
            SetBossBtnAndChallengeBtn();
            SetBossInfo();
        }

        protected override void OnHide()
        {
            // Forces the next SetTarget to snap instead of animating from a slot the hidden view
            // no longer shows.
            curTargetIndex = -1;
            // Stops the countdown and any pending delayed hide of the boss group.
            Timer.Clear(OnBossTimerUpdate);
            Timer.Clear(HideBossInfo);
            if (spotTweener != null)
            {
                spotTweener.Kill(false);
                spotTweener = null;
            }

            if (lightTweener != null)
            {
                lightTweener.Kill(false);
                lightTweener = null;
            }

            // Completing jumps each sequence to its end pose, so buttons, tip and number aren't
            // left mid-scale or mid-rotation; the objects are kept for restart.
            DoTweenUtil.Complete(spotIconTweener, false);
            DoTweenUtil.Complete(targetSequence, false);
            DoTweenUtil.Complete(monsterNumSequence, false);
            DoTweenUtil.Complete(bossBtnChangeSeqence, false);
            DoTweenUtil.Complete(bossBtnBreatheSequence, false);
            DoTweenUtil.Complete(challengeBtnChangeSeqence, false);
            DoTweenUtil.Complete(challengeBtnBreatheSequence, false);
            // Clearing these lets the next boss spawn start a full countdown again.
            bossTimer = 0;
            monsterData = null;
            base.OnHide();
        }

        protected override void DoClose()
        {
            base.DoClose();
            ReleaseEffect();
        }

        private DG.Tweening.Tweener pointTweener;
        /// <summary>
        /// Writes the "Layer-Wave" label, toggles the loop indicator, then moves the spot to slot
        /// (Wave-1)%5. Returns early, leaving everything unchanged, while the player is dead or
        /// there is no dungeon task. notAni true snaps; the task-switch handler passes false to
        /// animate.
        /// </summary>
        private void SetLocTxt(bool notAni = true)
        {
            if (GlobalModule.SelfData.IsDead)
                return;
            if (ManagedSingleton<TaskData>.Ins.DungeonTask == null)
                return;
            // For example Layer 3, Wave 7 shows "3-7".
            component.level_Num_Txt.text = $"{ManagedSingleton<DungeonData>.Ins.MainDungeon.Layer}-{ManagedSingleton<DungeonData>.Ins.MainDungeon.Wave}";
            if (ManagedSingleton<DungeonData>.Ins.MainDungeon.IsLoop)
            {
                // Tweens an int from 0 to 3 over one second, restarting forever, and hands each
                // value to UpdatePointText, so the loop text cycles through zero to three dots.
                // Built once; later entries restart it and non-loop states pause it.
                if (pointTweener == null)
                    pointTweener = DOTween.To(() => 0, UpdatePointText, 3, 1).SetLoops(-1, LoopType.Restart);
                else
                    pointTweener.Restart();
                GameObjectUtil.SetActive(component.loop_Level_Txt, true);
                GameObjectUtil.SetActive(component.loop_Point_Txt, true);
            }
            else
            {
                GameObjectUtil.SetActive(component.loop_Level_Txt, false);
                GameObjectUtil.SetActive(component.loop_Point_Txt, false);
                pointTweener?.Pause();
            }
            // Wave 1..5 maps to slots 0..4 and Wave 6 wraps back to slot 0.
            int index = ( ManagedSingleton<DungeonData>.Ins.MainDungeon.Wave - 1) % 5;
            SetTarget(index, notAni);
        }
        /// <summary>
        /// Reused on every tick of pointTweener instead of building a new string each time.
        /// </summary>
        StringBuilder dotSB = new StringBuilder();
        void UpdatePointText(int value)
        {
            dotSB.Clear();
            // Appends the dot character value times; value 0 leaves the text empty.
            dotSB.Append('.', value);
            component.loop_Point_Txt.text = $"{dotSB}";
        }

        /// <summary>
        /// Moves the progress spot and fill to the slot for index, animating from the previous slot
        /// unless notAni is set. With no previous slot yet (curTargetIndex -1, as after OnHide or a
        /// show that set none), it snaps as well, since the tables have no slot to animate from.
        /// </summary>
        private void SetTarget(int index, bool notAni = true)
        {
            bool same = curTargetIndex == index;
            // Slot 0 always snaps, so wrapping from slot 4 to 0 jumps rather than sweeping
            // backwards; repeating the same slot or having no previous slot also snaps.
            if (index == 0 || same || curTargetIndex < 0)
                notAni = true;
            var ratio = targetRatios[index];
            var localX = targetLocalX[index];
            // While the current layer is below MaxLayer the bar is fully lit and the spot snaps,
            // whatever notAni was.
            if (ManagedSingleton<DungeonData>.Ins.MainDungeon.Layer < ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxLayer)
            {
                component.light_Img.fillAmount = 1;
                notAni = true;
            }
            else if (ManagedSingleton<DungeonData>.Ins.MainDungeon.TaskId < ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxTaskId)
            {

                // On the max layer but behind MaxTaskId, the bar compares five-wave groups. Wave 7
                // is group 1; with MaxWave 13 (group 2) the bar is full, with MaxWave 9 (group 1)
                // it shows targetRatios[(9-1)%5] = 0.7.
                int wave = ManagedSingleton<DungeonData>.Ins.MainDungeon.Wave;
                int maxwave = ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxWave;
                if ((wave-1) / 5 < (maxwave-1) / 5)
                {
                    component.light_Img.fillAmount = 1;
                }
                else
                {
                    component.light_Img.fillAmount = targetRatios[(maxwave - 1) % 5];
                }
                notAni = true;
            }
            else
            {
                // Only at the frontier does the fill follow the current slot, animated from the
                // previous slot's ratio.
                if (notAni)
                    component.light_Img.fillAmount = ratio;
                else
                {
                    // curTargetIndex is non-negative here because a negative value forced notAni
                    // true above.
                    var oriRatio = targetRatios[curTargetIndex];
                    if (lightTweener != null)
                    {
                        lightTweener.Kill(false);
                        lightTweener = null;
                    }

                    // Auto-kill is off so the tween object survives completion; the previous one
                    // is killed here and in OnHide.
                    lightTweener = DOTween.To(() => oriRatio, v => component.light_Img.fillAmount = v, ratio, 0.5f)
                        .SetAutoKill(false);
                }
            }

            if (notAni)
            {
                component.spot_Img.GetComponent<RectTransform>().localPosition = new UnityEngine.Vector3(localX, 0, 0);
                // Resets the tip wobble so a snapped move leaves it upright.
                TargetAnimComplete();
            }
            else
            {
                var oriX = targetLocalX[curTargetIndex];
                if (spotTweener != null)
                {
                    spotTweener.Kill(false);
                    spotTweener = null;
                }

                // The Vector2 is assigned to localPosition with z set to 0, tweening the spot over
                // 0.5 s in step with the light bar.
                spotTweener = DOTween.To(() => new UnityEngine.Vector2(oriX, 0),
                        v => component.spot_Img.GetComponent<RectTransform>().localPosition = v,
                        new UnityEngine.Vector2(localX, 0), 0.5f)
                    .SetAutoKill(false);
                TargetAnim();
            }

            // Stored last because the animated branches above read the previous slot from
            // curTargetIndex.
            curTargetIndex = index;
        }

        /// <summary>
        /// Builds a 1.2 s tip wobble (-30, +30, -30, back to 0 degrees) on first use and returns,
        /// relying on DOTween's default autoplay to start it; later calls complete the running one
        /// and restart it.
        /// </summary>
        private void TargetAnim()
        {
            if (targetSequence == null)
            {
                var trans = component.tip.transform;
                targetSequence = DOTween.Sequence().SetAutoKill(false);
                targetSequence.Append(trans.DORotate(new UnityEngine.Vector3(0, 0, -30), 0.2f));
                targetSequence.Append(trans.DORotate(new UnityEngine.Vector3(0, 0, 30), 0.4f));
                targetSequence.Append(trans.DORotate(new UnityEngine.Vector3(0, 0, -30), 0.4f));
                targetSequence.Append(trans.DORotate(new UnityEngine.Vector3(0, 0, 0), 0.2f));
                return;
            }

            DoTweenUtil.Complete(targetSequence, false);
            targetSequence.Restart();
        }

        private void TargetAnimComplete()
        {
            DoTweenUtil.Complete(targetSequence, false);
            // Rotation is set to identity explicitly as well as completing the sequence, so the
            // tip is upright even if the sequence was never built.
            component.tip.transform.rotation = UnityEngine.Quaternion.identity;
        }

        /// <summary>
        /// Outside loop mode the spot shows the player's head; in loop mode it shows the spinning
        /// icon instead.
        /// </summary>
        private void SetSpotShow(bool isLoop)
        {
            if (!isLoop)
            {
                GameObjectUtil.SetActive(component.head_img, true);
                GameObjectUtil.SetActive(component.icon_Img, false);
                DoTweenUtil.Complete(spotIconTweener, false);
            }
            else
            {
                SpotIconAnim();
                GameObjectUtil.SetActive(component.icon_Img, true);
                GameObjectUtil.SetActive(component.head_img, false);
            }
        }

        private void SetSpotHead()
        {
            LoadTex2d(GlobalModule.SelfData.GetHeadIcon(), component.head_img);
        }

        private void SpotIconAnim()
        {
            if (spotIconTweener == null)
            {
                // Spins the icon's euler Z from 0 to 360 in 2 s, looping forever; on later calls
                // it is completed and restarted rather than rebuilt.
                spotIconTweener = DOTween.To(() => UnityEngine.Vector3.zero, v => component.icon_Img.GetComponent<RectTransform>().eulerAngles = v, 
                    new UnityEngine.Vector3(0, 0, 360), 2)
                    .SetLoops(-1).SetAutoKill(false);
                return;
            }

            DoTweenUtil.Complete(spotIconTweener, false);
            spotIconTweener.Restart();
        }

        /// <summary>
        /// A null task hides the tip. The count is shown only at the max layer and wave on a
        /// non-boss task; for target type 6 it shows the remaining count and pulses it, otherwise
        /// the text is blanked and the ring is full.
        /// </summary>
        private void SetMonsterNum(TaskInfo taskInfo = null)
        {
            if (taskInfo == null)
            {
                GameObjectUtil.SetActive(component.tip.gameObject, false);
                return;
            }

            if (ManagedSingleton<DungeonData>.Ins.MainDungeon.IsMaxLayerAndWave && !ManagedSingleton<DungeonData>.Ins.MainDungeon.TaskIsBoss)
            {
                GameObjectUtil.SetActive(component.tip.gameObject, true);
                TaskTargetInfo targetInfo = taskInfo.GetTargetInfo(0);
                if (targetInfo.Type == 6)
                {
                    component.monsterNum.text = targetInfo.RemainCount.ToString();
                    // The float cast makes this a float division: 3 remaining of 10 gives 0.3
                    // rather than 0.
                    component.rot.fillAmount = (float)targetInfo.RemainCount / targetInfo.TotalTargetCount;
                    MonsterNumAnim();
                }
                else
                {
                    DoTweenUtil.Complete(monsterNumSequence, false);
                    component.monsterNum.text = string.Empty;
                    component.rot.fillAmount = 1;
                }
            }
            else
            {
                DoTweenUtil.Complete(monsterNumSequence, false);
                GameObjectUtil.SetActive(component.tip.gameObject, false);
            }
        }

        /// <summary>
        /// Pulses the count from scale 1 to 1.3 and back, 0.2 s each way.
        /// </summary>
        private void MonsterNumAnim()
        {
            if (monsterNumSequence == null)
            {
                monsterNumSequence = DOTween.Sequence().SetAutoKill(false);
                monsterNumSequence.Append(DOTween.To(() => UnityEngine.Vector3.one, v => this.component.monsterNum.transform.localScale = v,
                    new UnityEngine.Vector3(1.3f, 1.3f, 1.3f), 0.2f));
                monsterNumSequence.Append(DOTween.To(() => new UnityEngine.Vector3(1.3f, 1.3f, 1.3f), v => this.component.monsterNum.transform.localScale = v,
                    UnityEngine.Vector3.one, 0.2f));
                return;
            }
            DoTweenUtil.Complete(monsterNumSequence, false);
            monsterNumSequence.Restart();
        }

        /// <summary>
        /// Non-loop: hides both buttons, completes their animations, releases and forgets both
        /// effects, and shows the monster count. Loop: shows the spinning icon and, when not at max
        /// layer and task and the target is type 6, shows the boss button if MaxTaskIsBoss, else
        /// the challenge button; the tip is hidden.
        /// </summary>
        private void SetBossBtnAndChallengeBtn()
        {
            if (ManagedSingleton<TaskData>.Ins.DungeonTask == null)
                return;
            if (!ManagedSingleton<DungeonData>.Ins.MainDungeon.IsLoop)
            {
                SetSpotShow(false);
                GameObjectUtil.SetActive(component.boss_Btn.gameObject, false);
                GameObjectUtil.SetActive(component.challenge_Btn.gameObject, false);
                DoTweenUtil.Complete(bossBtnChangeSeqence, false);
                DoTweenUtil.Complete(bossBtnBreatheSequence, false);
                DoTweenUtil.Complete(challengeBtnChangeSeqence, false);
                DoTweenUtil.Complete(challengeBtnBreatheSequence, false);
                effectCallBossBtn?.Release();
                effectChallengeMaxBtn?.Release();
                effectCallBossBtn = null;
                effectChallengeMaxBtn = null;
                SetMonsterNum(ManagedSingleton<TaskData>.Ins.DungeonTask);
            }
            else
            {
                SetSpotShow(true);
                TaskTargetInfo targetInfo = ManagedSingleton<TaskData>.Ins.DungeonTask.GetTargetInfo(0);
                if (!ManagedSingleton<DungeonData>.Ins.MainDungeon.IsMaxLayerAndTask && targetInfo.Type == 6)
                {
                    if (ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxTaskIsBoss)
                    {
                        GameObjectUtil.SetActive(component.challenge_Btn.gameObject, false);
                        // The entrance animation and effect start only on the off-to-on
                        // transition, so repeated events while the button is already shown do not
                        // restart them.
                        if (!component.boss_Btn.gameObject.activeSelf)
                        {
                            DoTweenUtil.Complete(challengeBtnChangeSeqence, false);
                            DoTweenUtil.Complete(challengeBtnBreatheSequence, false);
                            GameObjectUtil.SetActive(component.boss_Btn.gameObject, true);
                            BossBtnChangeAnim();
                            // Created once and kept until SetBossBtnAndChallengeBtn leaves loop
                            // mode and releases it.
                            if (effectCallBossBtn == null)
                                effectCallBossBtn = EffectUtils.PlayEffecting(2100031, component.effect_Parent1.transform, UnityEngine.Vector3.zero);
                        }
                    }
                    else
                    {
                        GameObjectUtil.SetActive(component.boss_Btn.gameObject, false);
                        if (!component.challenge_Btn.gameObject.activeSelf)
                        {
                            DoTweenUtil.Complete(bossBtnChangeSeqence, false);
                            DoTweenUtil.Complete(bossBtnBreatheSequence, false);
                            GameObjectUtil.SetActive(component.challenge_Btn.gameObject, true);
                            ChallengeBtnChangeAnim();
                            if (effectChallengeMaxBtn == null)
                                effectChallengeMaxBtn = EffectUtils.PlayEffecting(2100032, component.effect_Parent2.transform, UnityEngine.Vector3.zero);
                        }
                    }
                }
                // The no-argument call hides the tip while in loop mode.
                SetMonsterNum();
            }
        }

        private void BossBtnChangeAnim()
        {
            if (bossBtnChangeSeqence == null)
            {
                bossBtnChangeSeqence = CreateBtnChangeAnim(component.boss_Btn, BossBtnBreatheAnim);
                return;
            }
            // Jumps any run in progress to its end before the completion hook is set again and the
            // sequence replays from its start pose.
            DoTweenUtil.Complete(bossBtnChangeSeqence, false);
            bossBtnChangeSeqence.OnComplete(BossBtnBreatheAnim);   // boss按钮苹果手机有时候点击位置偏移。强制重置boss按钮位置
            bossBtnChangeSeqence.Restart();
        }

        private void BossBtnBreatheAnim()
        {
            if (bossBtnBreatheSequence == null)
            {
                bossBtnBreatheSequence = CreateBtnBreatheAnim(component.boss_Btn);
                return;
            }
            DoTweenUtil.Complete(bossBtnBreatheSequence, false);
            bossBtnBreatheSequence.Restart();
        }

        private void ChallengeBtnChangeAnim()
        {
            if (challengeBtnChangeSeqence == null)
            {
                challengeBtnChangeSeqence = CreateBtnChangeAnim(component.challenge_Btn, ChallengeBtnBreatheAnim);
                return;
            }
            DoTweenUtil.Complete(challengeBtnChangeSeqence, false);
            challengeBtnChangeSeqence.OnComplete(ChallengeBtnBreatheAnim);  // 同boss按钮
            challengeBtnChangeSeqence.Restart();
        }

        private void ChallengeBtnBreatheAnim()
        {
            if (challengeBtnBreatheSequence == null)
            {
                challengeBtnBreatheSequence = CreateBtnBreatheAnim(component.challenge_Btn);
                return;
            }
            DoTweenUtil.Complete(challengeBtnBreatheSequence, false);
            challengeBtnBreatheSequence.Restart();
        }

        /// <summary>
        /// Puts the button at (0, -380) with scale 0.1 and activates it, grows it to 1.3 over 0.4
        /// s, holds 0.3 s, then over 0.4 s moves it up to (0, -65) while shrinking to 1 with InCirc
        /// easing: 1.1 s in all, then complete runs.
        /// </summary>
        private Sequence CreateBtnChangeAnim(S3Button btn, TweenCallback complete)
        {
            var trans = btn.transform;
            var rect = btn.GetComponent<RectTransform>();
            var startPos = new UnityEngine.Vector2(0, -380);
            rect.anchoredPosition = startPos;
            var minScale = new UnityEngine.Vector3(0.1f, 0.1f, 0.1f);
            trans.localScale = minScale;
            GameObjectUtil.SetActive(btn, true);
            var maxScale = new UnityEngine.Vector3(1.3f, 1.3f, 1.3f);
            var animSequence = DOTween.Sequence().SetAutoKill(false);
            animSequence.Append(DOTween.To(() => minScale, v => trans.localScale = v, maxScale, 0.4f));
            animSequence.AppendInterval(0.3f);
            animSequence.Append(DOTween.To(() => startPos, v => rect.anchoredPosition = v, new UnityEngine.Vector2(0, -65), 0.4f)
                .SetEase(Ease.InCirc));
            // Join runs this scale tween in parallel with the move appended just before it.
            animSequence.Join(DOTween.To(() => maxScale, v => trans.localScale = v, UnityEngine.Vector3.one, 0.4f)
                .SetEase(Ease.InCirc));
            animSequence.OnComplete(complete);
            return animSequence;
        }

        /// <summary>
        /// Loops forever: scale up to 1.03 over 1 s, pause 0.3 s, back to 1 over 1 s, pause 0.3 s,
        /// so each breath takes 2.6 s.
        /// </summary>
        private Sequence CreateBtnBreatheAnim(S3Button btn)
        {
            var trans = btn.transform;
            var animSequence = DOTween.Sequence().SetAutoKill(false).SetLoops(-1);
            animSequence.Append(trans.DOScale(new UnityEngine.Vector3(1.03f, 1.03f, 1.03f), 1f));
            animSequence.AppendInterval(0.3f);
            animSequence.Append(trans.DOScale(UnityEngine.Vector3.one, 1f));
            animSequence.AppendInterval(0.3f);
            return animSequence;
        }

        /// <summary>
        /// Only ever hides the boss group; showing it happens in OnMonsterAdd. With no task it
        /// stops the countdown and clears the bar but keeps bossTimer and monsterData; with a
        /// non-boss task it resets those too.
        /// </summary>
        private void SetBossInfo()
        {
            if (ManagedSingleton<TaskData>.Ins == null || ManagedSingleton<TaskData>.Ins.DungeonTask == null)
            {
                Timer.Clear(OnBossTimerUpdate);
                GameObjectUtil.SetActive(component.boss_Info_Group.gameObject,false);
                if (bossHpBar != null)
                    bossHpBar.Clear();
                return;
            }

            if (!(ManagedSingleton<TaskData>.Ins.DungeonTask.Db is CopyTaskDB copyTaskDB && copyTaskDB.boss))
            {
                Timer.Clear(OnBossTimerUpdate);
                bossTimer = 0;
                monsterData = null;
                GameObjectUtil.SetActive(component.boss_Info_Group.gameObject,false);
                if (bossHpBar != null)
                    bossHpBar.Clear();
            }
        }

        /// <summary>
        /// Each tick subtracts 0.1 s; with a 30 s limit the first tick shows "29.9" and fill
        /// 29.9/30. At zero or below it shows "0", empties the bar and stops itself.
        /// </summary>
        private void OnBossTimerUpdate()
        {
            bossTimer -= BOSS_TIMER_INTERVAL;
            if (bossTimer <= 0)
            {
                component.timer_Bar.fillAmount = 0;
                component.timer_Txt.text = "0";
                Timer.Clear(OnBossTimerUpdate);
            }
            else
            {
                component.timer_Txt.text = bossTimer.ToString("F1");
                component.timer_Bar.fillAmount = bossTimer / bossLimitTime;
            }
        }

        private void InitBtnsEvent()
        {
            // Assignment replaces any earlier handler rather than adding another.
            component.boss_Btn.OnClickEvent = OnBtnBoss;
            component.challenge_Btn.OnClickEvent = OnBtnChallenge;
            component.level_Group.OnClickEvent = OnBtnOpenDungeonReward;
            component.fastKill_Btn.OnClickEvent = OnFastBtn;
        }

        /// <summary>
        /// Both buttons send the same continue request; which one is visible was decided in
        /// SetBossBtnAndChallengeBtn.
        /// </summary>
        private void OnBtnBoss()
        {
            BaseRequester<DungeonRequester>.Ins.MainDungeonContinue(true);
        }

        private void OnBtnChallenge()
        {
            BaseRequester<DungeonRequester>.Ins.MainDungeonContinue(true);
        }

        private void OnBtnOpenDungeonReward()
        {

            // Opens system 52 only once the entry for system 48 reports Initialized; otherwise
            // shows a localized tip and does nothing else.
            if (!AOT.Singleton<SystemOpener>.Ins.GetSystemEnterBySystemId(48).Initialized)
            {
                TipsUtils.OpenLangTips("功能暂未初始化完成");
                return;
            }
            SystemId.Open(52);
        }

        private void OnTaskAddDungeonTask(object data)
        {
            // Dungeon handlers act only when MapType is 1; an added task snaps the spot, a
            // switched task animates it.
            if (AOT.Singleton<SceneModule>.Ins.MapType == 1)
            {
                SetBossBtnAndChallengeBtn();
                SetBossInfo();
                SetLocTxt();
            }
        }

        private void OnTaskSwitchDungeonTask(object data)
        {
            if (AOT.Singleton<SceneModule>.Ins.MapType == 1)
            {
                SetBossBtnAndChallengeBtn();
                SetBossInfo();
                SetLocTxt(false);
            }
        }

        private void OnRefreshDungeonTaskCount(object data)
        {
            if (AOT.Singleton<SceneModule>.Ins.MapType == 1)
            {
                // Refreshes the count only while the tip is shown; the fast-kill check below runs
                // whatever the map type.
                if (component.tip != null && component.tip.gameObject.activeInHierarchy)
                    SetMonsterNum(ManagedSingleton<TaskData>.Ins.DungeonTask);
            }

            SetFastKillBtn();
        }

        private void OnRoleBaseHeadChange(object data)
        {
            SetSpotHead();
        }

        private void OnBossHpChange(object data)
        {
            // HP changes arriving before the first boss spawn are dropped because the bar does not
            // exist yet; only changes whose id matches bossId reach it.
            if (bossHpBar != null)
            {
                var temp = data as MonsterHpChangeInfo;
                if (temp != null && temp.id == bossId)
                {
                    bossHpBar.ChangeValue(temp.hpChange);
                }
            }
        }

	    private MonsterData monsterData;
        private void OnMonsterAdd(object data)
        {
            if (data == null) return;
            if (ManagedSingleton<TaskData>.Ins.DungeonTask == null)
                return;
            if (ManagedSingleton<TaskData>.Ins.DungeonTask.Db is CopyTaskDB copyTaskDB && copyTaskDB.boss)
            {
                var added = data as MonsterData;
                if (added.Db == null)
                {
                    LogUtil.LogError($"{added.Name} {added.targetType} {added.Type} {added.Guid} {added.Released}主线关卡monsterData.Db为null");
                    return;
                }
                var temp = DB.Get<TaskTargetDB>(copyTaskDB.id);
                // Only the monster matching the task's target id fills the boss panel and is
                // tracked; other spawns during a boss task are ignored.
                if (added.Db.id == temp.targetID)
                {
                    monsterData = added;
                    // bossId is taken from the monster template, so OnBossHpChange matches on the
                    // template id.
                    var db = DB.Get<MonsterTemplateDB>(temp.targetID);
                    bossId = db.id;
                    component.name_Txt.text = AOT.Singleton<Lang>.Ins.DBGet(db.name);
                    UIConfigure.SetWuXingIcon(db.wuxing, this, component.wuxing_Icon_Img, false);
                    LoadTex2d(UIAssetDefine.AtLoadMonaterHead + db.icon, component.head_Icon_Img);
                    GameObjectUtil.SetActive(component.boss_Info_Group.gameObject, true);
                    GameObjectUtil.SetActive(component.tip.gameObject, false);
                    //初始时间
                    if (bossTimer <= 0)
                    {
                        // Only starts the countdown when none is running, so another matching
                        // spawn during a countdown keeps the time left, while the HP bar below is
                        // reinitialized on every matching spawn.
                        bossLimitTime = GameMarkupUtils.GetMarkBossChallengeTime(copyTaskDB.timeLimit);
                        bossTimer = bossLimitTime;
                        component.timer_Txt.text = bossTimer.ToString("F1");
                        Timer.Loop(BOSS_TIMER_INTERVAL, OnBossTimerUpdate);
                    }
                    if (bossHpBar == null)
                    {
                        bossHpBar = new BossHpBar();
                        bossHpBar.Init(this, component.hp_Bg_Img.transform);
                    }
                    // Sets the bar from the spawned monster's max HP and the template's
                    // bossHpCount.
                    bossHpBar.InitValue(monsterData.MaxHp, db.bossHpCount);
                }
            }
        }

        /// <summary>
        /// Matches the tracked boss by Guid; the payload is cast directly, so it must be a
        /// MonsterData. The group stays visible for 2 s after the kill while the countdown stops at
        /// once.
        /// </summary>
        private void OnMonsterDead(object obj)
        {
            if(monsterData != null)
            {
                MonsterData monsterData1 = (MonsterData)obj;
                if(monsterData.Guid == monsterData1.Guid)
                {
                    Timer.Once(2f, HideBossInfo);
                    Timer.Clear(OnBossTimerUpdate);
                    bossTimer = 0;
                    monsterData = null;
                }
            }
        }
        private void HideBossInfo()
        {
            GameObjectUtil.SetActive(component.boss_Info_Group, false);
        }
        /// <summary>
        /// Hides the boss button and drops the boss state, but leaves the boss group as it is.
        /// </summary>
        private void OnSelfDead()
        {
            DoTweenUtil.Complete(bossBtnChangeSeqence, false);
            DoTweenUtil.Complete(bossBtnBreatheSequence, false);
            GameObjectUtil.SetActive(component.boss_Btn, false);
            Timer.Clear(OnBossTimerUpdate);
            bossTimer = 0;
            monsterData = null;
        }



        private void PlayPointAnim()
        {

        }

        /// <summary>
        /// Hidden in instance zones or when the max task is a boss. Otherwise, with the privilege
        /// and system 143 open, it computes the power needed for MaxLayer and shows the button if
        /// MainMaxActorAttrPower reaches it; without both conditions visibility is left unchanged.
        /// </summary>
        private void SetFastKillBtn()
        {
            if (AOT.Singleton<SceneModule>.Ins.IsInstanceZones || ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxTaskIsBoss)
            {
                GameObjectUtil.SetActive(component.fastKill_Btn, false);
                return;
            }

            if (GlobalModule.SelfData.FastkillPrivilege && AOT.Singleton<SystemOpener>.Ins.IsOpened(143, false))
            {
                MainDungeonDB mainDungeonDB = ManagedSingleton<DungeonData>.Ins.GetLoopMainDungeon(ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxLayer);
                if (!ComputePower(mainDungeonDB, ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxLayer))
                {
                    LogUtil.LogError("一键秒杀获取当前关卡失败，疑似循环关卡最大值问题");
                    GameObjectUtil.SetActive(component.fastKill_Btn, false);
                    return;
                }
                GameObjectUtil.SetActive(component.fastKill_Btn, GlobalModule.SelfData.MainMaxActorAttrPower >= power);
            }
        }
        /// <summary>
        /// Without the privilege the button opens system 143 instead of the popup.
        /// </summary>
        private void OnFastBtn()
        {
            if (GlobalModule.SelfData.FastkillPrivilege)
                OpenFastKillPop();
            else
            {
                SystemId.Open(143);
            }

        }

        /// <summary>
        /// Starting from MaxLayer, steps one layer at a time while the next layer has config and
        /// the player's power meets its requirement, stopping at DungeonData.MaxLayer. For example
        /// MaxLayer 10 with enough power for 11 and 12 but not 13 ends at 12 and offers layers 10
        /// to 12.
        /// </summary>
        private void OpenFastKillPop()
        {
            int MaxWave = ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxLayer;
            while (true)
            {
                MainDungeonDB mainDungeonDB = ManagedSingleton<DungeonData>.Ins.GetLoopMainDungeon(MaxWave + 1);
                if (!ComputePower(mainDungeonDB, MaxWave + 1))
                {
                    break;
                }
                if (GlobalModule.SelfData.MainMaxActorAttrPower < power)
                {
                    break;
                }
                else
                {
                    MaxWave++;
                }
                // This cap is DungeonData's own MaxLayer, not MainDungeon.MaxLayer used as the
                // starting point.
                if (MaxWave >= ManagedSingleton<DungeonData>.Ins.MaxLayer)
                    break;
            }
            ManagedSingleton<DungeonData>.Ins.MainDungeon.CanFatKillMaxLayer = MaxWave;
            string str = null;
            // A difference of zero means no layer beyond MaxLayer qualified, so the single-layer
            // message is used.
            if (ManagedSingleton<DungeonData>.Ins.MainDungeon.CanFatKillMaxLayer - ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxLayer == 0)
            {
                str = string.Format(AOT.Singleton<Lang>.Ins.Get("您的战力远远超过当前关卡，可直接秒杀第{0}关"), MaxWave);
            }
            else
            {
                str = string.Format(AOT.Singleton<Lang>.Ins.Get("您的战力远远超过当前关卡，可直接秒杀第{0}至{1}关"), ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxLayer, MaxWave);
            }
            // GofastKill runs on confirm; the cancel callback is null.
            TipsUtils.OpenPopView(str, GofastKill, null, AOT.Singleton<Lang>.Ins.Get("一键秒杀"), AOT.Singleton<Lang>.Ins.Get("取消"), AOT.Singleton<Lang>.Ins.Get("一键秒杀"), true);

        }

        private void GofastKill()
        {
            // Sends the fast-kill request and hides the button straight away.
            BaseRequester<DungeonRequester>.Ins.FastkillGet(1);
            GameObjectUtil.SetActive(component.fastKill_Btn, false);
        }

        /// <summary>
        /// power is the output of ComputePower, read right after each call; Temp and Temp2 are
        /// scratch values kept between calls.
        /// </summary>
        BigInt power;
        BigInt Temp;
        BigInt Temp2;
        /// <summary>
        /// Reads db.power as two "="-separated ints. Non-loop configs use them as is. Loop configs
        /// split powerParam on "_" into "from=to=p=p1" entries and, for each range containing
        /// Layer, set power to the base scaled by SetLoopPower; if no range matches, power keeps
        /// whatever it held before. Returns false only for a null db.
        /// </summary>
        private bool ComputePower(MainDungeonDB db, int Layer)
        {
            if (db == null)
            {
                LogUtil.LogError("一键秒杀循环关卡出错，达到循环关卡最大值之外了");
                return false;
            }
            string[] Powerstr = db.power.Split('=');
            if (db.isLoop == 0)
            {
                if (power == null)
                    power = new BigInt(StringExtensions.ToInt(Powerstr[0]), StringExtensions.ToInt(Powerstr[1]));
                else
                    power.Set(StringExtensions.ToInt(Powerstr[0]), StringExtensions.ToInt(Powerstr[1]));
            }
            else
            {
                if (power == null)
                    power = new BigInt(StringExtensions.ToInt(Powerstr[0]), StringExtensions.ToInt(Powerstr[1]));
                string[] filed = db.powerParam.Split('_');
                for (int i = 0; i < filed.Length; i++)
                {
                    var str = filed[i].Split('=');
                    if (Layer >= StringExtensions.ToInt(str[0]) && Layer <= StringExtensions.ToInt(str[1]))
                    {
                        if (Temp == null)
                            Temp = new BigInt(StringExtensions.ToInt(Powerstr[0]), StringExtensions.ToInt(Powerstr[1]));
                        else
                            Temp.Set(StringExtensions.ToInt(Powerstr[0]), StringExtensions.ToInt(Powerstr[1]));
                        power.Set(SetLoopPower(Layer, str, Temp));
                    }
                }
            }
            return true;
        }

        private BigInt SetLoopPower(int layer, string[] str, BigInt v)
        {
            long l = StringExtensions.ToInt(str[0]);
            long p = StringExtensions.ToInt(str[2]);
            long p1 = StringExtensions.ToInt(str[3]);
            // Exponent grows linearly per layer: p = 2000000, p1 = 500000, layer 5 and from 3 give
            // 2 + 2 × 0.5 = 3, so the base is multiplied by 1000.
            double pp = (double)p / 1000000 + (layer - l) * (double)p1 / 1000000;
            // Below 9 the factor 10^pp is applied directly to a clone of v.
            if (pp < 9)
            {
                return v.Clone().Multiply(Math.Pow(10f, pp));
            }
            else
            {
                // For larger exponents pp is split: 12.5 gives integer 12 and fraction 0.5, so
                // Temp2 gets (long)10^8.5 = 316227766 with second argument 12 - 8 = 4, keeping the
                // first argument below 10^9 so it fits a long before multiplying by v.
                int power = (int)pp;
                double p2 = pp - power;
                int power1 = 8;
                int power2 = power - power1;
                if (Temp2 == null)
                    Temp2 = new BigInt(0);
                return Temp2.Set((long)Math.Pow(10, p2 + power1), power2).Multiply(v);
            }
        }
    }

}
