/*
 * Drives the main-screen skill bar, the three-slot actor switcher and the god-protect skill button
 * of a prefab view. OnInited wraps the prefab in a component and builds one item wrapper per child
 * of the skill and actor groups. OnShow and scene entry then fill those items from the skill
 * module, actor data and god-protect data singletons. Between registration and unregistration,
 * events drive partial refreshes: an actor switch plays a tweened rearrangement kept in one
 * reusable sequence, and using the god-protect skill plays two chained mask tweens.
 */
using System.Collections.Generic;
using DG.Tweening;
using HotUpdate.UI;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class MainSkill: UIView
    {
        private MainSkillComponent            component;
        /// <summary>
        /// One wrapper per child of the skill group, in child order; index i shows skill i of the
        /// skill module.
        /// </summary>
        private List<MainSkillItem>           skillItems = new List<MainSkillItem>();
        /// <summary>
        /// Slot i mirrors team cell i; the same index is used with MainTeam, MainActorIsDead and
        /// the cellId checks.
        /// </summary>
        private MainActorItem[]               actorItems = new MainActorItem[3];
        
        private SelfData                      selfData;
        /// <summary>
        /// Vertical sweep played when the god-protect skill is used; kept alive with auto-kill off
        /// so it can be restarted.
        /// </summary>
        private Tweener                       godProtectMaskTweener1;
        /// <summary>
        /// Radial cooldown sweep created by tweener1's completion handler; it is killed and
        /// replaced on every new run.
        /// </summary>
        private Tweener                       godProtectMaskTweener2;
        
        
        private bool fightEnable = true;        // 是否战斗中
        
        /// <summary>
        /// The actor-switch animation in flight; KillSequence stops it and clears the field before
        /// a refresh sets layout directly.
        /// </summary>
        private Sequence sequence;


        public MainSkill(){
            // The prefab path is relative to the loader's root; the Inited and Show hooks run once
            // it is loaded.
            LoadViewPrefab("Main/MainSkill.prefab");
        }

         public override bool Destroy()
        {
            // Only tweener1 is killed here; the item wrappers are destroyed before the lists are
            // dropped.
            base.Destroy();

            if (godProtectMaskTweener1 != null)
            {
                godProtectMaskTweener1.Kill();
                godProtectMaskTweener1 = null;
            }
            
            foreach (var mainSkillItem in skillItems)
            {
                mainSkillItem.Destory();
            }
            // Both collections are nulled, so no handler that indexes them may run after Destroy.
            skillItems = null;
            actorItems = null;
            return true;
        }
        
        protected override void OnInited()
        {
            base.OnInited();
            
            // Wraps the loaded prefab's Transform; every later method reads widgets through this
            // component, so nothing may run before OnInited.
            component = new MainSkillComponent(Transform);

            // Grays the mask image once. The mask then works as a dark overlay whose fill shows
            // the missing energy or the cooldown.
            FunctionExtensions.Gray2(component.godProtectMask, true);

            // The click runs OnBtnGodProtect, which checks the open state, the current god-protect
            // and full energy before use.
            component.godProtectBtn.OnClickEvent = OnBtnGodProtect;
            
            InitSkillComponent();
            InitActorComponent();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            
            // Each watch here has a matching RemoveEvent in OnUnRegister with the same handler, so
            // the two lists must be edited together.
            Event.EventModule.Ins.WatchEvent(Events.Self_EnterScene, OnSelfEnterScene);
            Event.EventModule.Ins.WatchEvent(EventId.Actor_Change_Ok, OnActorChangeOk);
            Event.EventModule.Ins.WatchEvent(EventId.MainView_FightEnable, OnMainViewFightEnable);
            
            Event.EventModule.Ins.WatchEvent(EventId.God_Protect_UseSkill, OnGodProtectUseSkill);
            Event.EventModule.Ins.WatchEvent(EventId.God_Protect_Together_Change, OnGodProtectTogetherChange);
            Event.EventModule.Ins.WatchEvent(EventId.God_Protect_Energy_Change, OnGodProtectEnergyChange);
            
            Event.EventModule.Ins.WatchEvent(EventId.Actor_AddMember_Main, OnActorAddMemberMain);
            Event.EventModule.Ins.WatchEvent(EventId.Actor_RemoveMember_Main, OnActorRemoveMemberMain);
            Event.EventModule.Ins.WatchEvent(EventId.Actor_TramChange_Ok, OnActorTramChangeOk);
            Event.EventModule.Ins.WatchEvent(EventId.Actor_Change, OnActorChange);
            Event.EventModule.Ins.WatchEvent(EventId.MainView_RefreshSkillSlotState, OnMainViewRefreshSkillSlotState);
            Event.EventModule.Ins.WatchEvent(EventId.MainView_RefreshGodProtectState, OnMainViewRefreshGodProtectState);
            Event.EventModule.Ins.WatchEvent(Events.Self_HpChange, OnSelfHpChange);
            Event.EventModule.Ins.WatchEvent(Events.Self_Dead, OnSelfDead);
            Event.EventModule.Ins.WatchEvent(EventId.Actor_Full_Hp, OnActorFullHp);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            
            Event.EventModule.Ins.RemoveEvent(Events.Self_EnterScene, OnSelfEnterScene);
            Event.EventModule.Ins.RemoveEvent(EventId.Actor_Change_Ok, OnActorChangeOk);
            Event.EventModule.Ins.RemoveEvent(EventId.MainView_FightEnable, OnMainViewFightEnable);
            
            Event.EventModule.Ins.RemoveEvent(EventId.God_Protect_UseSkill, OnGodProtectUseSkill);
            Event.EventModule.Ins.RemoveEvent(EventId.God_Protect_Together_Change, OnGodProtectTogetherChange);
            Event.EventModule.Ins.RemoveEvent(EventId.God_Protect_Energy_Change, OnGodProtectEnergyChange);
            
            Event.EventModule.Ins.RemoveEvent(EventId.Actor_AddMember_Main, OnActorAddMemberMain);
            Event.EventModule.Ins.RemoveEvent(EventId.Actor_RemoveMember_Main, OnActorRemoveMemberMain);
            Event.EventModule.Ins.RemoveEvent(EventId.Actor_TramChange_Ok, OnActorTramChangeOk);
            Event.EventModule.Ins.RemoveEvent(EventId.Actor_Change, OnActorChange);
            Event.EventModule.Ins.RemoveEvent(EventId.MainView_RefreshSkillSlotState, OnMainViewRefreshSkillSlotState);
            Event.EventModule.Ins.RemoveEvent(EventId.MainView_RefreshGodProtectState, OnMainViewRefreshGodProtectState);
            Event.EventModule.Ins.RemoveEvent(Events.Self_HpChange, OnSelfHpChange);
            Event.EventModule.Ins.RemoveEvent(Events.Self_Dead, OnSelfDead);
            Event.EventModule.Ins.RemoveEvent(EventId.Actor_Full_Hp, OnActorFullHp);
        }

        protected override void OnShow()
        {
            base.OnShow();
            // The sequence is killed first, so a switch animation cut off by hiding cannot move
            // items after the direct layout below.
            KillSequence();
            // true also sets each skill's x position, because a killed switch animation may have
            // left items mid-move.
            RefreshSkill(true);
            RefreshActorItem();
            OnMainViewRefreshGodProtectState();
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Tweener1's completion handler creates tweener2. Tweener2 is therefore cleared after
            // tweener1 is handled, which also catches one made if completing tweener1 runs that
            // handler.
            DoTweenUtil.Complete(godProtectMaskTweener1);

            if (godProtectMaskTweener2 != null)
            {
                godProtectMaskTweener2.Kill();
                godProtectMaskTweener2 = null;
            }
            KillSequence();
        }

        private void KillSequence()
        {
            if (sequence != null)
            {
                sequence.Kill();
                sequence = null;
            }
        }


       

        #region 注册点击逻辑

        private void InitSkillComponent()
        {
            for (int i = 0; i < component.mainSkillGroup.transform.childCount; i++)
            {
                // Only missing indices get a wrapper, so calling this again does not add
                // duplicates.
                if (skillItems.Count < i + 1)
                {
                    var item = new MainSkillItem(component.mainSkillGroup.transform.GetChild(i), this, i);
                    skillItems.Add(item);
                }
            }
        }

        private void InitActorComponent()
        {
            for (int i = 0, len = component.mainActorGroup.transform.childCount; i < len; i++)
            {
                // Each wrapper gets its child transform, this view and its slot index; the array
                // holds three slots.
                actorItems[i] = new MainActorItem(component.mainActorGroup.transform.GetChild(i), this, i);
            }
        }

        #endregion
        

        //设置技能ui
        private void RefreshSkill(bool setPos)
        {

            List <Skill> skills = ManagedSingleton<SkillModule>.Ins.Skills;
           
            // Skill i fills wrapper i; wrappers beyond the skill count are hidden. Example: 2
            // skills and 4 wrappers show items 0 and 1 and hide 2 and 3.
            for (int i = 0; i < skillItems.Count; i++)
            {
                if (skills.Count >= i + 1)
                {
                    skillItems[i].SetActive(true);
                    skillItems[i].SetSkill(skills[i]);
                    if (setPos)
                    {
                        RectTransform rectTransform = skillItems[i].Transform as RectTransform;
                        // Skills run right to left from x = 169 in 72-unit steps: i = 0, 1, 2
                        // gives 169, 97, 25.
                        rectTransform.anchoredPosition = new Vector2(169 - (72 * i), rectTransform.anchoredPosition.y);
                    }
                }
                else
                {
                    skillItems[i].SetActive(false);
                }
            }
        }

        //设置演员ui
        private void RefreshActorItem()
        {
            // Nothing is laid out while there is no main actor.
            if (ManagedSingleton<ActorData>.Ins.MainActor!=null)
            {
                for (int i = 0, len = actorItems.Length; i < len; i++)
                {
                    int mainCell = ManagedSingleton<ActorData>.Ins.MainActor.cellId;
                    // tempI is the slot's offset from the main cell, wrapped into 0..2.
                    int tempI = i < mainCell ? i - mainCell + 3 : i - mainCell;
                    // Offset 0 is the main slot at 0°, offset 1 sits at 240° and offset 2 at 120°.
                    // Example: mainCell = 1 gives i = 0 → tempI 2 → 120°, i = 1 → 0°, i = 2 → 1 →
                    // 240°.
                    float eulerAnglesZ = tempI == 1 ? 240 : tempI == 0 ? 0 : 120;
                    float scale = i == mainCell ? 1 : 0.6f;
                    // Each slot is cleared, rotated, angle-checked, scaled and then refreshed, in
                    // that order.
                    actorItems[i].OnClear();
                    actorItems[i].Transform.localRotation = Quaternion.Euler(new Vector3(0, 0, eulerAnglesZ));
                    actorItems[i].ValidateAngle();
                    actorItems[i].SetScale(scale);
                    actorItems[i].Refresh();
                }
            }
            
        }

        //播放切换动画
        private void PlaySwitchAnim(int cell)
        {
            float dur = 0.17f;
            // The target slot is drawn on top of its siblings during the switch.
            actorItems[cell].Transform.SetAsLastSibling();
            KillSequence();
            // With update set to true the sequence runs independently of Time.timeScale. Auto-kill
            // is off because KillSequence owns its lifetime through onComplete.
            sequence = DOTween.Sequence().SetUpdate(true).SetAutoKill(false);
            //先随便排序并调整角度
            for (int i = 0; i < skillItems.Count; i++)
            {
                // First phase: all skill items fly together into the actor group's position.
                sequence.Join(skillItems[i].Transform.DOMove(component.mainActorGroup.transform.position, dur));
            }

            for (int i = 0; i < actorItems.Length; i++)
            {
                MainActorItem item = actorItems[i];
                // The added angle brings each slot back to 0°: z = 120 adds 240 and z = 240 adds
                // 120, both ending at 360.
                float eulerAnglesZ = item.Transform.eulerAngles.z > 0 ? 360 - item.Transform.eulerAngles.z : -item.Transform.eulerAngles.z;
                //旋转演员
                sequence.Join(item.Transform.DORotate(new Vector3(0, 0, eulerAnglesZ), dur, RotateMode.LocalAxisAdd)
                    .OnUpdate(() =>
                    {
                        // ValidateAngle runs on every tween frame so the item can react to the
                        // changing rotation.
                        item.ValidateAngle();
                    }));
                //缩放动画
                sequence.Join(item.ActorBg.DOScale(1, dur));
            }

            sequence.Join(component.godProtectBtn.transform.DOMoveX(component.mainActorGroup.transform.position.x, dur));
            sequence.Join(component.botIma.transform.DOScaleX(0, dur));
            sequence.Join(component.di.transform.DOScale(0, dur));
            // After the collapse there is a 0.1-second pause, then the callback swaps in content
            // for the new main actor while the items are gathered and hidden.
            sequence.AppendInterval(0.1f);
            sequence.AppendCallback(() =>
            {
                // false keeps the collapsed positions; the joined tweens below slide the items out
                // instead.
                RefreshSkill(false);
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetMainActorBotIma(ManagedSingleton<ActorData>.Ins.MainActor.db.quality), component.botIma, null, false);
                foreach (var item in actorItems)
                {
                    // Rotations are reset to exactly zero so the additive rotations below land on
                    // the slot angles.
                    item.Transform.localRotation = Quaternion.Euler(0,0,0);
                }
            });
            //切之后重新排列
            for (int i = 0; i < actorItems.Length; i++)
            {
                // Same offset rule as RefreshActorItem, with the switched-to cell as the main
                // slot.
                int tempI = i < cell ? i - cell + 3 : i - cell;
                float eulerAnglesZ = tempI == 1 ? 240 : tempI == 0 ? 0 : 120;
                MainActorItem item = actorItems[i];
                sequence.Join(item.Transform.DORotate(new Vector3(0, 0, eulerAnglesZ), dur, RotateMode.LocalAxisAdd)
                    .OnUpdate(() =>
                    {
                        item.ValidateAngle();
                    }));
                float scale = i == cell ? 1 : 0.6f;
                sequence.Join(item.ActorBg.DOScale(scale, dur));
            }
            // Only indices below the skill count are tweened, to the same 169 − 72·i layout
            // RefreshSkill uses.
            for (int i = 0; i < ManagedSingleton<SkillModule>.Ins.Skills.Count; i++)
            {
                float endValue = 169 - 72 * i;
                sequence.Join(skillItems[i].Transform.DOLocalMoveX(endValue, dur).SetEase(Ease.OutBack));
            }
            
            RectTransform rect = component.godProtectBtn.transform as RectTransform;
            // The button ends left of the last skill: with 3 skills x = -188 - 216 = -404, at y =
            // 241.
            sequence.Join(DOTween.To(() => {return rect.anchoredPosition;}, v => { rect.anchoredPosition = v; }, new Vector2(-188 - (72 * ManagedSingleton<SkillModule>.Ins.Skills.Count), 241), dur));
            sequence.Join(component.di.transform.DOScale(1, dur).SetEase(Ease.OutBack));
            sequence.Join(component.botIma.transform.DOScaleX(1, dur).SetEase(Ease.OutBack));
            // When it finishes, the sequence kills itself and clears the field.
            sequence.onComplete = KillSequence;
        }

        
        #region 神buff

        //刷新神佑技能按钮的图标和遮罩
        private void RefreshGodProtectSkillIcon()
        {
            GodProtectInfo curInfo = ManagedSingleton<GodProtectAbsData>.Ins.CurTogetherGodProtect;

            // The icon and mask are blanked when god-protect is not opened, is locked or has no
            // current god-protect.
            if (!Escrower.Ins.OpenedGodProtect || Escrower.Ins.LockedGodProtect || curInfo == null)
            {
                component.godProtectIcon.sprite = UIStaticTemplate.EmptySprite;
                component.godProtectMask.sprite = UIStaticTemplate.EmptySprite;
            }
            else
            {
                // The icon and mask load the same head image, so the mask's fill shades the icon's
                // own shape.
                LoadTex2dAndSetNative(UIAssetDefine.AtLoadGodProtect + curInfo.GodProtectDB.headIcon, component.godProtectIcon, null, false);
                LoadTex2dAndSetNative(UIAssetDefine.AtLoadGodProtect + curInfo.GodProtectDB.headIcon, component.godProtectMask, null, false);
            }

            // The button stops responding only when god-protect is both opened and locked.
            if (Escrower.Ins.OpenedGodProtect && Escrower.Ins.LockedGodProtect)
            {
                component.godProtectBtn.SetUnRespond(true);
            }
            else
            {
                component.godProtectBtn.SetUnRespond(false);
            }

            // The position is recomputed on every refresh because it depends on how many skills
            // are shown.
            float endValue = -188 - 72 * ManagedSingleton<SkillModule>.Ins.Skills.Count;

            component.godProtectBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(endValue, 241);
        }


        //刷新神佑技能按钮遮罩
        private void RefreshGodProtectSkillMask()
        {
            // Each early exit hides the mask and clears the percent text.
            if (!Escrower.Ins.OpenedGodProtect || Escrower.Ins.LockedGodProtect)
            {
                GameObjectUtil.SetActive(component.godProtectMask, false);
                component.godProtectPerTxt.text = string.Empty;
                return;
            }

            GodProtectTeamInfo curTeamInfo = ManagedSingleton<GodProtectAbsData>.Ins.GetTeamInfo(ManagedSingleton<GodProtectAbsData>.Ins.TeamId);
            if (curTeamInfo == null || ManagedSingleton<GodProtectAbsData>.Ins.CurTogetherGodProtect == null)
            {
                GameObjectUtil.SetActive(component.godProtectMask, false);
                component.godProtectPerTxt.text = string.Empty;
                return;
            }

            GameObjectUtil.SetActive(component.godProtectMask, true);

            // Any running use or cooldown sweep is ended here, because the energy fill below
            // replaces it.
            DoTweenUtil.Complete(godProtectMaskTweener1);
            if (godProtectMaskTweener2 != null)
            {
                godProtectMaskTweener2.Kill();
                godProtectMaskTweener2 = null;
            }

            component.godProtectMask.fillMethod = Image.FillMethod.Vertical;
            component.godProtectMask.fillOrigin = (int)Image.OriginVertical.Top;
            //按照能量填充UI
            component.godProtectMask.fillAmount = (float)(ManagedSingleton<GodProtectAbsData>.Ins.MaxEnergy - curTeamInfo.Energy) / ManagedSingleton<GodProtectAbsData>.Ins.MaxEnergy;

            //显示后不足100%才显示百分比
            if (curTeamInfo.Energy > 0 && curTeamInfo.Energy < ManagedSingleton<GodProtectAbsData>.Ins.MaxEnergy)
            {
                // Energy 30 of 100 shows "30%"; 0 or a full charge show no text.
                component.godProtectPerTxt.text = string.Format("{0}%", Mathf.RoundToInt((float) curTeamInfo.Energy / ManagedSingleton<GodProtectAbsData>.Ins.MaxEnergy * 100));
            }
            else
            {
                component.godProtectPerTxt.text = string.Empty;
            }
            
        }

        #endregion


        #region 演员相关

        private void OnSelfDead()
        {
            // Only map type 23 greys the slots and marks the main actor's slot as dead.
            if (SceneModule.Ins.MapType == 23)
            {
                for (int i = 0; i < actorItems.Length; i++)
                {
                    actorItems[i].SetEnabled(false);
                    // Every slot is disabled; only the main actor's slot is also marked dead.
                    if (i == ManagedSingleton<ActorData>.Ins.MainActor.cellId)
                    {
                        actorItems[i].SetDead();
                    }
                }
            }
        }

        private void OnActorChange()
        {
            for (int i = 0; i < actorItems.Length; i++)
            {
                // Skips only the current slot when its team slot is empty or its member is dead.
                // Later slots are still updated.
                if (ManagedSingleton<ActorData>.Ins.MainTeam[i] == null)continue;
                if (ManagedSingleton<ActorData>.Ins.MainActorIsDead[i]) continue;
                // Live non-main members start their switch cooldown and stay clickable; the main
                // slot is disabled and cleared.
                if (i != ManagedSingleton<ActorData>.Ins.MainActor.cellId)
                {
                    actorItems[i].OnStartCD();
                    actorItems[i].SetEnabled(true);
                }
                else
                {  
                    actorItems[i].SetEnabled(false);
                    actorItems[i].OnClear();
                }
            }
        }

        #endregion
        
        private void OnMainViewRefreshGodProtectState()
        {
            RefreshGodProtectSkillIcon();
            RefreshGodProtectSkillMask();
        }
        

        #region 点击按钮逻辑
        
        //点击神佑技能
        private void OnBtnGodProtect()
        {
            // The checks run in order: system opened, a current god-protect in play, full energy;
            // each failure shows a tip and stops.
            if (Escrower.Ins.OpenedGodProtect)
            {
                if (ManagedSingleton<GodProtectAbsData>.Ins.CurTogetherGodProtect == null)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("当前无神佑出战，无法释放技能"));
                    return;
                }

                if (ManagedSingleton<GodProtectAbsData>.Ins.GetEnergy() < ManagedSingleton<GodProtectAbsData>.Ins.MaxEnergy)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("当前技能未完成充能，无法释放技能"));
                    return;
                }
                
                ManagedSingleton<GodProtectModule>.Ins.UseCallGodProtect();
            }
            else
            {
                // When the system is not opened, the opener supplies the tip text.
                TipsUtils.OpenTips(SystemOpener.Ins.GetUnSystemOpenTip(34));
            }
        }

        #endregion
        
        
        private void OnActorChangeOk(object data)
        {
            // The payload is the cell being switched to, boxed as an int.
            int cell = (int)data;
            // The animation starts first; the enable and cooldown changes below apply at once
            // while it plays.
            PlaySwitchAnim(cell);
            for (int i = 0; i < actorItems.Length; i++)
            {
                if (ManagedSingleton<ActorData>.Ins.MainTeam[i] != null)
                {
                    // A dead member's slot stays enabled but starts no cooldown. Empty slots are
                    // left untouched.
                    if (ManagedSingleton<ActorData>.Ins.MainActorIsDead[i])
                    {
                        actorItems[i].SetEnabled(true);
                    }
                    else if (i != cell)//非死亡目标
                    {
                        actorItems[i].OnStartCD();
                        actorItems[i].SetEnabled(true);
                    }
                    else
                    {
                        actorItems[i].SetEnabled(false);
                        actorItems[i].OnClear();
                    }
                }
            }
        }

        private void SkillItemBtnInterceptAction()
        {
            TipsUtils.OpenTips(Lang.Ins.Get("当前状态无法使用技能"));
        }

        private void ActorSwitchBtnInterceptAction()
        {
            TipsUtils.OpenTips(Lang.Ins.Get("当前状态无法切换演员"));
        }
        
        private void OnMainViewFightEnable(object data)
        {
            var isFighting=(bool)data;
            //相同直接返回
            if(fightEnable == isFighting){
                return;
            }
            
            fightEnable = isFighting;

            // When not fighting, each skill button gets an intercept that shows a tip; in a fight
            // the intercept is removed with null.
            bool unrespond = !isFighting;
            foreach (var t in skillItems)
            {
                if (unrespond == false)
                {
                    t.SetBtnInterceptAction(null);
                }
                else
                {
                    t.SetBtnInterceptAction(SkillItemBtnInterceptAction);
                }
            }
            // Actor slots follow the fight state only when actor switching is opened.
            if (Escrower.Ins.OpenedActorSwitch)
            {
                foreach (var t in actorItems)
                {
                    t.SetEnabled(!unrespond);
                }
            }
        }
        

        #region 神佑技能使用逻辑

        private void OnSelfEnterScene()
        {
            // Same steps as OnShow, plus the bottom image for the main actor's quality, because
            // the actor may differ in the new scene.
            KillSequence();
            RefreshSkill(true);
            RefreshActorItem();
            RefreshGodProtectSkillIcon();
            RefreshGodProtectSkillMask();
            LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetMainActorBotIma(ManagedSingleton<ActorData>.Ins.MainActor.db.quality), component.botIma, null, false);
        }

        private void OnGodProtectUseSkill(object data)
        {
            //这里需要播放page遮罩动画
            component.godProtectMask.fillMethod = Image.FillMethod.Vertical;
            component.godProtectMask.fillOrigin = (int)Image.OriginVertical.Top;
            component.godProtectMask.fillAmount = 0;
            if (godProtectMaskTweener1 == null)
            {
                // Made once with auto-kill off; later uses complete it, set the same handler again
                // and restart it.
                godProtectMaskTweener1 = component.godProtectMask.DOFillAmount(1, 1).SetAutoKill(false);
                godProtectMaskTweener1.OnComplete(OnGodPortectMaskTweener1Complete);
            }
            else
            {
                DoTweenUtil.Complete(godProtectMaskTweener1);
                godProtectMaskTweener1.OnComplete(OnGodPortectMaskTweener1Complete);
                godProtectMaskTweener1.Restart();
            }
        }

        private void OnGodPortectMaskTweener1Complete()
        {
            //然后进行加载动画
            component.godProtectMask.fillMethod = Image.FillMethod.Radial360;
            component.godProtectMask.fillOrigin = (int)Image.Origin360.Top;
            component.godProtectMask.fillAmount = 0;
            component.godProtectMask.fillClockwise = false;

            if (godProtectMaskTweener2 != null)
            {
                godProtectMaskTweener2.Kill();
                godProtectMaskTweener2 = null;
            }

            // The radial sweep lasts SkillCd seconds. When it completes,
            // RefreshGodProtectSkillMask restores the energy-based fill.
            godProtectMaskTweener2 =component.godProtectMask.DOFillAmount(1, ManagedSingleton<GodProtectAbsData>.Ins.SkillCd).OnComplete(RefreshGodProtectSkillMask).SetAutoKill(false);
        }


        private void OnGodProtectTogetherChange(object data)
        {
            int teamId = (int)data;
            // Events for other teams are ignored; only the player's own TeamId refreshes the
            // button.
            if (teamId != ManagedSingleton<GodProtectAbsData>.Ins.TeamId)
            {
                return;
            }

            RefreshGodProtectSkillIcon();
            RefreshGodProtectSkillMask();
        }

        private void OnGodProtectEnergyChange(object data)
        {
            int teamId = (int)data;
            // Only the mask depends on energy, so the icon is not reloaded here.
            if (teamId != ManagedSingleton<GodProtectAbsData>.Ins.TeamId)
            {
                return;
            }

            RefreshGodProtectSkillMask();
        }

        #endregion


        private void OnMainViewRefreshSkillSlotState(object data)
        {
            // skillId is treated as 1-based: ids above the skill count are dropped, and id 1 maps
            // to wrapper 0.
            int skillId = (int)data;
            if(skillId > ManagedSingleton<SkillModule>.Ins.Skills.Count)return ;
            skillId -= 1;
            skillItems[skillId].RefreshSkill(ManagedSingleton<SkillModule>.Ins.Skills[skillId]);
        }

        private void OnActorAddMemberMain(object data)
        {
            int cell = (int)data;
            // A non-main slot is enabled, and gets a cooldown only while the switch cooldown end
            // time is still ahead of server time.
            if (cell!= ManagedSingleton<ActorData>.Ins.MainActor.cellId)
            {
                actorItems[cell].SetEnabled(true);
                if (ManagedSingleton<ActorData>.Ins.ActorSwitchCDEndTime > ServerTime.Ins.Time)
                {
                    actorItems[cell].OnStartCD();
                }
            }
            // Refresh runs for every cell, the main one included.
            actorItems[cell].Refresh();
        }

        private void OnActorRemoveMemberMain(object data)
        {
            int cell = (int)data;
            // Only a non-main slot is disabled and cleared; the main slot is just refreshed.
            if (cell != ManagedSingleton<ActorData>.Ins.MainActor.cellId)
            {
                actorItems[cell].SetEnabled(false);
                actorItems[cell].OnClear();
            }
            actorItems[cell].Refresh();
        }

        private void OnActorTramChangeOk()
        {
            foreach (var actorItem in actorItems)
            {
                actorItem.Refresh();
            }
        }

        private void OnSelfHpChange()
        {
            // HP over max HP is divided as big integers into a double, then narrowed to a float;
            // 500 of 2000 gives 0.25.
            var per = (float)BigInt.DividerToDouble(GlobalModule.SelfData.Hp, GlobalModule.SelfData.MaxHp);
            // Only the slot at MainCell is updated.
            actorItems[ManagedSingleton<ActorData>.Ins.MainCell].SetHp(per);
        }

        private void OnActorFullHp()
        {
            for (int i = 0; i < actorItems.Length; i++)
            {
                // Every occupied slot shows a full bar; empty slots are skipped.
                if (ManagedSingleton<ActorData>.Ins.MainTeam[i] != null)
                {
                    actorItems[i].SetHp(1);
                }
            }
        }
        
    }
}
