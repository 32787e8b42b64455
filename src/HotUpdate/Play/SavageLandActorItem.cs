/*
 * Drives one team actor slot in the SavageLand mode. It shows the head icon, quality background,
 * HP bar and a revive countdown. Registering hooks three inputs: drag starts from the scene's
 * input detection, HP updates and actors entering view. Entering view matches the slot's actor by
 * id, binds its HeroData, and refills HP. From then on, HP events update the bar, and drags
 * interrupt that hero's casting. OnHeroDead unbinds the hero and starts a fixed revive countdown
 * from SavageLandData; the next enter-view event ends it.
 */
using HotUpdate.Event;
using HotUpdate.UI;
using AOT;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class SavageLandActorItem
    {
        private BaseView view;
        private Image actor_icon;
        private Image actor_bg;
        private Image mask;
        private Text time_txt;
        private Image hp_ima;
        /// <summary>
        /// Slot index into ActorData.MainTeam.
        /// </summary>
        private int cell;
        /// <summary>
        /// Seconds of revive countdown left.
        /// </summary>
        private float curCdTime;
        /// <summary>
        /// The full revive time in seconds, used as the divisor for the mask fill.
        /// </summary>
        private float totalTime;
        private bool isDead;
        /// <summary>
        /// The hero now bound to this slot. It is set when the matching actor enters view and
        /// cleared on death; the HP and drag handlers do nothing while it is null.
        /// </summary>
        public HeroData HeroData { get; private set; }

        public SavageLandActorItem(Transform trans, BaseView view, int cell)
        {
            this.view = view;
            this.cell = cell;
            // All children sit under "di/bg", and the mask and its text are nested under the icon.
            actor_icon = trans.Find("di/bg/icon").GetComponent<Image>();
            actor_bg = trans.Find("di/bg").GetComponent<Image>();
            mask = trans.Find("di/bg/icon/mask").GetComponent<Image>();
            time_txt = trans.Find("di/bg/icon/mask/time_txt").GetComponent<Text>();
            hp_ima = trans.Find("di/bg/hp_ima").GetComponent<Image>();
        }

        public void OnRegister()
        {
            InputDetection d = Singleton<SceneController>.Ins.InputDetection;
            // OnRegister and OnUnRegister must be called in pairs. Adding the delegate twice would
            // make each drag call OnHeroMove twice.
            d.DragStartDelegate += OnHeroMove;
            Singleton<EventModule>.Ins.WatchEvent(Events.Scene_UpdateHp, OnHeroHpChange);
            Singleton<EventModule>.Ins.WatchEvent(EventId.SavageLand_Actor_Enter_View, OnActorEnterView);
        }

        public void OnUnRegister()
        {
            InputDetection d = Singleton<SceneController>.Ins.InputDetection;
            d.DragStartDelegate -= OnHeroMove;
            Singleton<EventModule>.Ins.RemoveEvent(Events.Scene_UpdateHp, OnHeroHpChange);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.SavageLand_Actor_Enter_View, OnActorEnterView);
        }

        public void Refresh()
        {
            ActorInfo info = ManagedSingleton<ActorData>.Ins.MainTeam[cell];
            // An empty slot hides the whole background, icon included.
            GameObjectUtil.SetActive(actor_bg, info != null);
            mask.fillAmount = 0;
            time_txt.text = string.Empty;

            if (info != null)
            {
                // isDead is reset only for an occupied slot. An empty slot keeps its earlier
                // value.
                isDead = false;
                view.LoadTex2d(UIAssetDefine.AtLoadHead + info.db.headIcon, actor_icon);
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetActorCellQualityImg(info.db.quality), actor_bg);
            }
        }

        public void OnClear()
        {
            // Stops the countdown and empties the mask and text. curCdTime is left as it was.
            time_txt.text = string.Empty;
            mask.fillAmount = 0;
            Timer.Clear(OnCdTimer);
        }

        public void OnStartCD()
        {
            // Only an occupied slot starts a countdown.
            if (ManagedSingleton<ActorData>.Ins.MainTeam[cell] != null)
            {
                // The revive time is in milliseconds and is the same fixed value for every death.
                // Example: 8000 gives 8.0 seconds and a full mask.
                totalTime = curCdTime = (ManagedSingleton<SavageLandData>.Ins.ActorReviveCd) * 0.001f;
                if (totalTime <= 0)
                {
                    Timer.Clear(OnCdTimer);
                }
                else
                {
                    // 2倍速
                    Timer.FrameLoop(2, OnCdTimer);
                }
            }
        }

        private void OnCdTimer()
        {
            // Each tick subtracts twice the frame's Time.deltaTime from the remaining time.
            curCdTime -= Time.deltaTime * 2f; // 2倍速
            float process = curCdTime / totalTime;
            mask.fillAmount = process;

            if (process > 0)
            {
                // The text always shows one decimal here, for example "7.5", with no whole-second
                // form.
                time_txt.text = curCdTime.ToString("0.0");
            }
            else
            {
                time_txt.text = string.Empty;
                Timer.Clear(OnCdTimer);
            }
        }

        private void OnActorEnterView(object data)
        {
            // The event is sent for any actor, so each slot checks it against its own team entry.
            ActorInfo actor = ManagedSingleton<ActorData>.Ins.MainTeam[cell];

            if (actor != null)
            {
                // The payload is cast directly, so this handler expects a HeroData; any other type
                // throws.
                HeroData hero = (HeroData)data;

                if (actor.db.id == hero.actorId)
                {
                    hp_ima.fillAmount = 1;
                    this.HeroData = hero;
                    // A hero coming back after death plays the revive effect once, then clears the
                    // dead flag.
                    if (isDead)
                    {
                        EffectUtils.PlayEffect(2100008, actor_icon.transform, Vector3.zero);
                        isDead = false;
                    }
                    // Entering view ends any revive countdown still running.
                    OnClear();
                }
            }
        }

        private void OnHeroMove()
        {
            // Every registered slot reacts to each drag start. Each one interrupts only its own
            // hero, and only while that hero has a live Unit.
            if (this.HeroData != null && this.HeroData.Unit != null)
            {
                ManagedSingleton<SkillModule>.Ins.CastInterrupt(this.HeroData);
            }
        }
        
        private void OnHeroHpChange(object data)
        {
            if (this.HeroData != null)
            {
                // The payload is compared by reference with the bound hero, so updates for other
                // heroes are ignored.
                if (this.HeroData == data as HeroData)
                {
                    // Example: Hp 250 and MaxHp 1000 give 0.25 as a double, narrowed to float for
                    // the fill.
                    double amount = BigInt.DividerToDouble(this.HeroData.Hp, this.HeroData.MaxHp);
                        hp_ima.fillAmount = (float) amount;
                }
            }
        }
        
        public void OnHeroDead()
        {
            isDead = true;
            // Clearing HeroData stops HP and drag handling until the actor enters view again.
            this.HeroData = null;
            hp_ima.fillAmount = 0;
            // The revive countdown starts right away, and the dead flag makes the next enter-view
            // play the revive effect.
            OnStartCD();
        }
    }
}
