/*
 * Runs one skill slot button on the battle HUD. It shows the skill icon, a lock for closed or
 * locked slots, and a cooldown bar with a countdown. SetSkill binds or clears the skill.
 * RefreshSkill reads the slot state from SkillModule and either shows the lock or syncs the
 * cooldown through OnSkillStartCD. OnSkillStartCD also listens to the Skill_StartCD event while a
 * skill is bound. Press-down and press-up go to SkillModule, unless an intercept action is set,
 * which takes the press instead. The cooldown loop computes its remaining time from the skill's
 * CdEndTime and the server time, then drains it each tick until EndSkillCd hides the bar.
 */
using HotUpdate;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
    public class MainSkillItem
    {
        private BaseView view;
        private MainSkillItemComponent component;
        private S3Button btn;
        /// <summary>
        /// The bound skill. When it is null, the slot is unregistered, and OnSkillStartCD and the
        /// pointer handlers ignore events.
        /// </summary>
        private Skill skill;
        /// <summary>
        /// Seconds of cooldown left.
        /// </summary>
        private float time;
        /// <summary>
        /// The skill's full cooldown in seconds, used as the divisor for the bar fill.
        /// </summary>
        private float totalTime;
        private long serverTime;
        /// <summary>
        /// The ratio time / totalTime at the last tick, or 0 after the cooldown ends.
        /// </summary>
        private float process;
        /// <summary>
        /// A 0-based slot index. It is compared as index + 1 against LockedSkillIndex and maps
        /// slots 0 to 3 to the unlock tips.
        /// </summary>
        private int index;
        public Transform Transform { get { return component.mTransform; } }

        /// <summary>
        /// When set, this action takes the press instead of the skill; see SetBtnInterceptAction.
        /// </summary>
        private System.Action btnInterceptAction;

        public MainSkillItem(Transform trans, BaseView view, int index)
        {
            this.view = view;
            this.index = index;
            component = new MainSkillItemComponent(trans);
            // The button is on the item root. Press-down and press-up are handled separately, so
            // SkillModule gets both ends of a press.
            btn = component.mTransform.GetComponent<S3Button>();
            btn.OnClickDownEvent = OnPointerDown;
            btn.OnClickUpEvent = OnPointerUp;
        }

        public void SetActive(bool isActive)
        {
            GameObjectUtil.SetActive(component.mTransform, isActive);
        }

        public void Destory()
        {
            // Destory only unregisters: it unbinds the skill, drops the event listener and stops
            // the timer.
            UnRegister();
        }

        public void Register()
        {
            Singleton<EventModule>.Ins.WatchEvent(Events.Skill_StartCD, OnSkillStartCD);
        }

        public void UnRegister()
        {
            // Clearing skill here lets the next RefreshSkill call Register again.
            skill = null;
            Singleton<EventModule>.Ins.RemoveEvent(Events.Skill_StartCD, OnSkillStartCD);
            Timer.Clear(OnTimerSkillCd);
        }

        /// <summary>
        /// 每次使用时刷新
        /// </summary>
        /// <param name="skill"></param>
        public void RefreshSkill(Skill skill)
        {
            // Register runs only when no skill was bound before, so rebinding another skill does
            // not subscribe a second time.
            if (this.skill == null)
            {
                Register();
            }

            this.skill = skill;
            // OpenedSkillSlot is indexed from 0, but LockedSkillIndex is compared with index + 1.
            // Example: slot 2 counts as locked when LockedSkillIndex is 3.
            bool isOpen = ManagedSingleton<SkillModule>.Ins.OpenedSkillSlot[index];
            bool isLocked = ManagedSingleton<SkillModule>.Ins.LockedSkillIndex == index + 1;
            // The icon shows only for an open slot, and the lock shows for a closed or locked one.
            // The texture loads in every case.
            GameObjectUtil.SetActive(component.skillIcon_Ima.gameObject, isOpen);
            GameObjectUtil.SetActive(component.lock_Ima.gameObject, !isOpen || isLocked);
            view.LoadTex2d(UIAssetDefine.AtLoadSkill + skill.Describe.icon2, component.skillIcon_Ima);

            if (!isOpen || isLocked)
            {
                // A closed or locked slot shows a full bar with no text, and any running cooldown
                // timer is stopped.
                GameObjectUtil.SetActive(component.skillBar, true);
                component.skillBar.fillAmount = 1;
                component.time_Txt.text = string.Empty;
                // Only an open but locked slot gets SetUnRespond(true). A closed slot gets false,
                // and OnPointerDown answers a press on a closed slot with its unlock tip.
                if (isOpen)
                {
                    btn.SetUnRespond(true);
                }
                else
                {
                    btn.SetUnRespond(false);
                }

                Timer.Clear(OnTimerSkillCd);
                return;
            }

            // 如果损失解锁此技能，不置灰
            btn.SetUnRespond(false);
            // Passing the skill itself reuses the event handler to match the bar to the skill's
            // current CdEndTime. With no cooldown left, it hides the bar.
            OnSkillStartCD(skill);
        }

        /// <summary>
        /// 设置索引槽技能
        /// </summary>
        /// <param name="skill"></param>
        public void SetSkill(Skill skill)
        {
            // A null skill hides the whole slot and drops its listener and timer.
            if (skill == null)
            {
                this.skill = null;
                UnRegister();
                GameObjectUtil.SetActive(component.mTransform, false);
                return;
            }

            GameObjectUtil.SetActive(component.mTransform, true);
            RefreshSkill(skill);
        }

        /// <summary>
        /// 设置点击拦截（例如技能糖人这个功能，拦截了技能点击，施放技能糖人）
        /// 如果加锁了技能，优先拦截、
        /// </summary>
        /// <param name="action"></param>
        public void SetBtnInterceptAction(System.Action action)
        {
            //如果加锁了技能，优先拦截、
            if (ManagedSingleton<SkillModule>.Ins.OpenedSkillSlot[index] && ManagedSingleton<SkillModule>.Ins.LockedSkillIndex != index + 1)
            {
                // Only an open, unlocked slot keeps the intercept; otherwise it is cleared, so the
                // lock handling takes priority.
                btnInterceptAction = action;
            }
            else
            {
                btnInterceptAction = null;
            }
        }

        private void OnPointerDown()
        {
            // An intercept takes the press-down, and the skill is not used at all.
            if (btnInterceptAction != null)
            {
                btnInterceptAction.Invoke();
                return;
            }

            // 已解锁技能槽
            if (ManagedSingleton<SkillModule>.Ins.OpenedSkillSlot[index])
            {
                if (skill != null)
                {
                    // The second argument is passed as true on every press from this button.
                    ManagedSingleton<SkillModule>.Ins.UseSkillPressDown(skill, true);
                }
            }
            else
            {
                // 未解锁的槽位对点击反馈
                switch (index)
                {
                    // Slots 0 to 3 each ask SystemOpener for a different unlock tip. Any other
                    // index only logs an error.
                    case 0:
                        TipsUtils.OpenTips(Singleton<SystemOpener>.Ins.GetUnSystemOpenTip(35));
                        break;
                    case 1:
                        TipsUtils.OpenTips(Singleton<SystemOpener>.Ins.GetUnSystemOpenTip(36));
                        break;
                    case 2:
                        TipsUtils.OpenTips(Singleton<SystemOpener>.Ins.GetUnSystemOpenTip(37));
                        break;
                    case 3:
                        TipsUtils.OpenTips(Singleton<SystemOpener>.Ins.GetUnSystemOpenTip(38));
                        break;
                    default:
                        LogUtil.LogError($"未定义的技能索引：{index}");
                        break;
                }
            }
        }

        private void OnPointerUp()
        {
            // With an intercept set, press-up is ignored too, so SkillModule never gets a release
            // without its press.
            if (btnInterceptAction != null)
            {
                return;
            }

            if (ManagedSingleton<SkillModule>.Ins.OpenedSkillSlot[index] && skill != null)
            {
                ManagedSingleton<SkillModule>.Ins.UseSkillPressUp(skill);
            }
        }

        private void OnTimerSkillCd()
        {
            // Each tick subtracts twice the frame's Time.deltaTime from the remaining time.
            time -= Time.deltaTime * 2; // 2倍速

            // Example: a 10000 ms Cd gives totalTime 10. With 4.2 s left, the bar fill is 0.42.
            process = time / totalTime;
            component.skillBar.fillAmount = process;
            if (process > 0)
            {
                // Above one second the text shows (int)time + 1, so 4.2 shows "5". Below that it
                // shows one decimal, such as "0.6".
                if (time > 1)
                {
                    component.time_Txt.text = ((int) time + 1).ToString();
                }
                else
                {
                    component.time_Txt.text = time.ToString("0.0");
                }
            }
            else
            {
                EndSkillCd();
            }
        }

        private void EndSkillCd()
        {
            // Stops the loop first, then hides the bar and clears the text, leaving process at 0.
            Timer.Clear(OnTimerSkillCd);
            process = 0;
            GameObjectUtil.SetActive(component.skillBar, false);
            component.skillBar.fillAmount = process;
            component.time_Txt.text = string.Empty;
        }

        private void OnSkillStartCD(object data)
        {
            // Events arrive for every skill, so those with no bound skill, a non-Skill payload or
            // a different skill are ignored.
            if (skill == null)
            {
                return;
            }

            if (!(data is Skill skill1))
            {
                return;
            }

            if (skill == skill1)
            {
                // CdEndTime and the server time are both in milliseconds here, and * 0.001f turns
                // them into seconds.
                serverTime = Singleton<ServerTime>.Ins.Time;

                if (skill1.CdEndTime - serverTime > 0)
                {
                    // Example: 3000 ms left of a 10000 ms Cd gives time 3 and totalTime 10. The
                    // first tick then shows a fill of just under 0.3.
                    time = (skill1.CdEndTime - serverTime) * 0.001f;
                    totalTime = skill.Cd * 0.001f;
                    GameObjectUtil.SetActive(component.skillBar, true);
                    process = 1;
                    // The first text is set at once so the number shows before the first timer
                    // tick.
                    if (time > 1)
                    {
                        component.time_Txt.text = ((int) time + 1).ToString();
                    }
                    else
                    {
                        component.time_Txt.text = time.ToString("0.0");
                    }

                    // 2倍速
                    Timer.FrameLoop(2, OnTimerSkillCd);
                }
                else
                {
                    // A cooldown already over (end time at or before now) hides the bar right
                    // away.
                    EndSkillCd();
                }
            }
        }
    }
}
