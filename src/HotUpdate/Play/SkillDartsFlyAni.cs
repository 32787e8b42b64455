/*
 * Plays a dart's three-step flight for a dart spell: step 1 flies from start to end, step 2 stays
 * at end, step 3 flies back, and a fourth step releases the effect. DoPlay advances the step and
 * loads that step's effect only when its id changes. DoInitEffect then starts either a stay timer
 * or a per-frame move, with each step's length measured from startTime so that time already passed
 * is subtracted. OnMove and OnStepTimeOut both call DoPlay to go on to the next step.
 */
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 飞镖飞行动画
    /// </summary>
    public class SkillDartsFlyAni : SkillAnimation
    {
        #region static
        static ObjectPool<SkillDartsFlyAni> pool = new ObjectPool<SkillDartsFlyAni>(() =>
        {
            return new SkillDartsFlyAni();
        }, 0, 10);

        public static SkillDartsFlyAni Take()
        {
            var item = pool.Take();
            item.Awaken();
            return item;
        }

        public static void Clear()
        {
            pool.Clear(null);
        }
        #endregion

        private Vector3 start;
        private Vector3 end;
        private Vector3 forward;
        private int step;
        private long startTime;
        private float flySpeed;
        private DartsSpellDB spell;
        private int effectId;
        /// <summary>
        /// Makes the sound play once across all three steps; Release resets it.
        /// </summary>
        private bool isPlayedSound;

        public bool Play(SkillAniWrapper wrapper, SkillAniNodeDB node, UnitBase caster, Vector3 start, Vector3 end, long startTime, bool trigger)
        {
            this.wrapper = wrapper;
            this.node = node;
            this.caster = caster;
            this.start = start;
            this.end = end;
            // A zero start time means the flight starts now in server time.
            this.startTime = startTime == 0 ? Singleton<ServerTime>.Ins.Time : startTime;
            this.trigger = trigger;
            Type = node.type;
            // Steps 2 and 3 and DoInitEffect read this field, so the wrapper's spell is expected
            // to be a DartsSpellDB.
            spell = wrapper.Spell as DartsSpellDB;
            mParent = Container.EffectRoot;
            SetLayer(GameLayer.DEFAULT);
            doingPlay = true;
            // Zeroing step makes DoPlay begin at step 1, and zeroing effectId forces the first
            // effect to load.
            effectId = step = 0;
            return DoPlay();
        }

        public override void Release(bool triggered)
        {
            if (!Released)
            {
                spell = null;
                isPlayedSound = false;
                base.Release(triggered);
                pool.Restore(this);
            }
        }

        protected override void InitObject(GameObject asset)
        {
            base.InitObject(asset);
            // A step's timer or movement starts only once its asset has loaded and the effect is
            // playing.
            if (Playing)
            {
                DoInitEffect();
            }
        }

        protected override void PlaySound()
        {
            if (!isPlayedSound)
            {
                isPlayedSound = true;
                base.PlaySound();
            }
        }

        protected override void OnStop()
        {
            base.OnStop();
            // Both step callbacks are cleared so a stopped dart doesn't advance or move.
            Timer.Clear(OnMove);
            Timer.Clear(OnStepTimeOut);
        }

        private bool DoPlay()
        {
            // After the return step, the effect releases itself and DoPlay reports false.
            step++;
            if (step > 3)
            {
                Release(true);
                return false;
            }
            EffectDB effectDB = null;
            if (step == 1)// 飞镖发射
            {
                effectDB = DB.Get<EffectDB>(node.effect);
                mPosition = start;
                forward = (end - start).normalized;
            }
            else if (step == 2)// 飞镖静止
            {
                // The stay and return effects fall back to node.effect when the spell sets none or
                // the id isn't found.
                if (spell.flyStayeEffect > 0)
                    effectDB = DB.Get<EffectDB>(spell.flyStayeEffect);
                if (effectDB == null)
                    effectDB = DB.Get<EffectDB>(node.effect);
                mPosition = end;
            }
            else // 飞镖收回 
            {
                if (spell.flyBackEffect > 0)
                    effectDB = DB.Get<EffectDB>(spell.flyBackEffect);
                if (effectDB == null)
                    effectDB = DB.Get<EffectDB>(node.effect);
                mPosition = end;
                forward = (start - end).normalized;
            }
            // Any base timeout from the previous step is cleared so it can't end the effect during
            // the next step.
            if (isTimer)
            {
                isTimer = false;
                Timer.Clear(OnTimeOut);
            }
            if (effectDB == null)
            {
                OnError();
                return false;
            }
            if (string.IsNullOrEmpty(effectDB.asset))
            {
                OnError();
                return false;
            }
            // A new asset is loaded only when the step's effect id changes; if steps share an
            // effect, the loaded object is kept and only DoInitEffect runs again.
            if (effectDB.id != effectId)
            {
                effectId = effectDB.id;
                ReleaseAssetCall();
                DoDestroyObject();
                Duration = effectDB.duration;
                // A positive config duration is logged as an error; the step timing here comes
                // from the spell's delays instead.
                if (Duration > 0)
                {
                    LogUtil.LogError("飞镖技能飞行动画须设置为循环动画：" + effectDB.asset);
                }
                Load(effectDB.asset);
            }
            else
            {
                if (Playing)
                {
                    DoInitEffect();
                }
            }
            return !Released;
        }

        private void DoInitEffect()
        {
            float duration;
            // The stay lasts until tickDelay × (tickTimes + 1) seconds after startTime, at least
            // 0.3 s; e.g. tickDelay 0.5, tickTimes 3 and 0.4 s already passed give 2.0 − 0.4 = 1.6
            // s.
            if (step == 2)
            {
                duration = Mathf.Max(0.3f, spell.tickDelay * (spell.tickTimes + 1)
                    - ((Singleton<ServerTime>.Ins.Time - startTime) * 0.001f));
                // startTime moves to this step's planned end in milliseconds, so the next step
                // measures from there.
                startTime += Mathf.FloorToInt(duration * 1000);
                Timer.Once(duration, OnStepTimeOut);
            }
            else
            {
                // Flight steps take spell.delay less elapsed time, at least 0.5 s, and speed comes
                // from distance, e.g. 6 units over 0.5 s gives 12 units per second.
                duration = Mathf.Max(0.5f, spell.delay - ((Singleton<ServerTime>.Ins.Time - startTime) * 0.001f));
                startTime += Mathf.FloorToInt(duration * 1000);
                flySpeed = Vector3.Distance(start, end) / duration;
                transform.forward = forward;
                Timer.FrameLoop(1, OnMove);
            }
        }

        private void OnStepTimeOut()
        {
            DoPlay();
        }

        private void OnMove()
        {
            var times = Time.deltaTime;
            Vector3 move = flySpeed * times * forward;
            // The target is end on the way out and start on the way back.
            float distance = step == 1 ? Vector3.Distance(end, transform.position) : Vector3.Distance(start, transform.position);
            // The step ends when the next move would overshoot or within 0.01 of the target; the
            // position is not snapped to it.
            if (distance < move.magnitude || distance < 0.01f)
            {
                Timer.Clear(OnMove);
                DoPlay();
                return;
            }
            transform.position += move;
        }
    }
}
