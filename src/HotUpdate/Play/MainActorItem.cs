/*
 * Drives one main-team actor slot on the battle HUD: its head icon, quality background, HP bar and
 * a switch-cooldown overlay. Refresh reads the team from ActorData by slot index, and a click asks
 * ActorModule to switch to that slot. OnStartCD derives the cooldown in seconds from the server
 * switch end time and starts a timer loop. OnCdTimer then drains the mask and countdown text until
 * it re-enables the button. SetHp, SetDead and SetEnabled share the mask and text with the
 * cooldown, so the latest call decides what they show.
 */
using HotUpdate;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using AOT;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class MainActorItem
    {
        private BaseView view;
        private MainActorItemComponent component;
        private S3Button btn;
        /// <summary>
        /// Slot index into ActorData.MainTeam and MainActorIsDead.
        /// </summary>
        private int cell;
        /// <summary>
        /// Seconds of switch cooldown still left. A value above 0 also tells SetEnabled(true) to
        /// resume the countdown.
        /// </summary>
        private float curCdTime;
        /// <summary>
        /// Full cooldown length in seconds at the moment it started. It is the divisor for the mask
        /// fill ratio.
        /// </summary>
        private float totalTime;
        /// <summary>
        /// Keeps SetHp from calling SetDead again on repeated zero-HP updates.
        /// </summary>
        private bool isDead;

        public Transform Transform { get { return component.mTransform; } }

        public Transform ActorBg { get { return component.actorBg.transform; } }

        public MainActorItem(Transform trans, BaseView view, int cell)
        {
            this.view = view;
            this.cell = cell;
            component = new MainActorItemComponent(trans);
            // The click handler sits on the icon's button, so hiding the icon in Refresh also
            // removes the click target.
            btn = component.actorIcon.GetComponent<S3Button>();
            btn.OnClickEvent = OnClickBtn;
            component.mask.fillAmount = 0;
            component.hp_Ima.fillAmount = 0;
            component.time_Txt.text = string.Empty;

            this.isDead = false;
        }

        public void SetActive(bool isActive)
        {
            GameObjectUtil.SetActive(component.mTransform, isActive);
        }

        /// <summary>
        /// 这种方式不影响技能uiUnit的翻转问题，只是把这个child旋转回来。適用於SkillItem那种每次刷新都会影响到的位置
        /// </summary>
        public void ValidateAngle()
        {
            // Example: if the item's z angle is 30°, info gets -30° locally, so on screen it stays
            // upright.
            float angle = component.mTransform.localEulerAngles.z;
            component.info.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, -angle));
        }

        public void SetScale(float scale)
        {
            // The Vector2 converts to a Vector3 with z set to 0, so only x and y carry the scale.
            component.actorBg.transform.localScale = new Vector2(scale, scale);
        }

        public void SetEnabled(bool enabled)
        {
            // The early return means repeated calls with the same value do not restart or clear
            // the cooldown display.
            if (btn.enabled == enabled)
            {
                return;
            }

            btn.enabled = enabled;
            // Disabling hides the cooldown text and mask and stops the timer, but curCdTime is
            // kept. A later SetEnabled(true) can then resume the countdown.
            if (!enabled)
            {
                if (component.mask.fillAmount > 0)
                {
                    component.time_Txt.text = string.Empty;
                    component.mask.fillAmount = 0;
                    Timer.Clear(OnCdTimer);
                }
            }
            else if (curCdTime > 0)
            {
                // OnStartCD clears the timer or restarts it in place.
                OnStartCD();
            }
        }

        public void SetLogicUnRespond(bool unRespond = true)
        {
            btn.SetLogicUnRespond(unRespond);
        }

        public void Refresh()
        {
            // Does nothing until the main team exists, which keeps the MainTeam[cell] lookup below
            // from running on null.
            if (ManagedSingleton<ActorData>.Ins.MainTeam == null)
            {
                return;
            }

            // A null entry means an empty slot: the icon is hidden, HP is 0 and the background
            // uses quality -1.
            ActorInfo info = ManagedSingleton<ActorData>.Ins.MainTeam[cell];
            GameObjectUtil.SetActive(component.actorIcon, info != null);
            component.mask.fillAmount = 0;
            // Refresh clears the dead state and mask each time, so SetHp or SetDead has to run
            // again to show a death.
            isDead = false;

            if (info != null)
            {
                component.hp_Ima.fillAmount = 1;
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetMainActorBg(info.db.quality), component.actorBg, null);
                view.LoadTex2d(UIAssetDefine.AtLoadHead + info.db.headIcon, component.actorIcon.image);
            }
            else
            {
                component.hp_Ima.fillAmount = 0;
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetMainActorBg(-1), component.actorBg);
            }
        }

        public void OnClear()
        {
            // Setting curCdTime to 0 keeps a later SetEnabled(true) from restarting a cooldown
            // that was cleared.
            curCdTime = 0;
            component.time_Txt.text = string.Empty;
            Timer.Clear(OnCdTimer);
        }

        private void OnClickBtn()
        {
            // The cooldown is checked before death, so during a cooldown the player sees the
            // cooldown tip even for a dead actor.
            if (curCdTime > 0)
            {
                TipsUtils.OpenLangTips("切换古神CD中");
                return;
            }

            if (ManagedSingleton<ActorData>.Ins.MainActorIsDead[cell])
            {
                TipsUtils.OpenLangTips("该古神已阵亡，无法切换");
                return;
            }
            ManagedSingleton<ActorModule>.Ins.ManualSwitchActor(cell);
        }

        public void OnStartCD()
        {
            // The server times are in milliseconds, and * 0.001f turns them into seconds. Example:
            // an end time 4500 ms ahead gives 4.5 for both fields, so the mask starts full.
            totalTime = curCdTime = (ManagedSingleton<ActorData>.Ins.ActorSwitchCDEndTime - Singleton<ServerTime>.Ins.Time) * 0.001f;
            if (totalTime <= 0)
            {
                // If the end time has already passed, the timer is stopped and nothing is shown.
                Timer.Clear(OnCdTimer);
            }
            else
            {
                // 2倍速
                Timer.FrameLoop(2, OnCdTimer);
            }
        }

        public void SetDead()
        {
            // A full mask with red text marks death; this state is undone in SetHp once the HP is
            // positive again.
            isDead = true;
            component.mask.fillAmount = 1;
            component.time_Txt.text = $"<color=#FF0000>{Lang.Ins.Get("阵亡")}</color>";
        }

        public void SetHp(float amount)
        {
            component.hp_Ima.fillAmount = amount;
            // Example: SetHp(0) marks the slot dead once, and a later SetHp(0.4) clears the mask
            // and text.
            if (amount <= 0)
            {
                if (!isDead)
                {
                    SetDead();
                }
            }
            else if (isDead)
            {
                isDead = false;
                component.mask.fillAmount = 0;
                component.time_Txt.text = string.Empty;
            }
        }

        private void OnCdTimer()
        {
            // Each tick subtracts twice the frame's Time.deltaTime from the remaining time.
            curCdTime -= Time.deltaTime * 2f; // 2倍速
            // Example: totalTime 4.5 and curCdTime 2.3 give a fill of about 0.51. Image clamps
            // fillAmount to 0..1, so a negative final value shows as empty.
            float process = curCdTime / totalTime;
            component.mask.fillAmount = process;

            if (process > 0)
            {
                // Above one second the text shows (int)time + 1, so 2.3 shows "3"; at or below one
                // second it shows one decimal, such as "0.7".
                if (curCdTime > 1)
                {
                    component.time_Txt.text = ((int) curCdTime + 1).ToString();
                }
                else
                {
                    component.time_Txt.text = curCdTime.ToString("0.0");
                }
            }
            else
            {
                component.time_Txt.text = string.Empty;
                // The button is enabled directly here, not through SetEnabled, so the
                // unchanged-value check there is skipped.
                btn.enabled = true;
                Timer.Clear(OnCdTimer);
            }
        }
    }
}
