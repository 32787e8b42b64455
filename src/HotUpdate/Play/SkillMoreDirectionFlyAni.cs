/*
 * Plays a projectile skill effect that flies in a straight line from a start point to an end point
 * and may turn into an explosion effect. Play sets the path and loads the flight effect as step 1;
 * once the asset is ready, InitObject adjusts the flight speed for time already elapsed on the
 * server and registers OnMove with the timer. OnMove on arrival, or an outside call to Bomb,
 * switches to step 2, the explosion, when the spell defines one on destroy; otherwise the effect
 * parks at the end or is released. Instances are pooled through Take and Release.
 */
using UnityEngine;
using AOT;

namespace HotUpdate.Play
{
    /// <summary>
    /// 多向飞行技能动画
    /// </summary>
    public class SkillMoreDirectionFlyAni : SkillAnimation
    {
        private static readonly ObjectPool<SkillMoreDirectionFlyAni> pool =
            new ObjectPool<SkillMoreDirectionFlyAni>(() => new SkillMoreDirectionFlyAni(), 0, 10);

        /// <summary>飞行特效ID，如果以后一个技能带多个角度释放，那么将会有多个实例，便于中断等计算</summary>
        public int EffectId { get; private set; }
        /// <summary>
        /// Units per second along forward; recomputed in InitObject to absorb elapsed time.
        /// </summary>
        private float flySpeed;
        private Vector3 end;
        private Vector3 forward;
        /// <summary>
        /// Server time in milliseconds when the projectile was launched, compared with ServerTime
        /// in InitObject.
        /// </summary>
        private long startTime;

        /// <summary>
        /// 1 while flying, 2 while the explosion plays; InitObject starts movement only for step 1.
        /// </summary>
        private int step;

        /// <summary>PK中的多重施放技能DB数据</summary>
        private MoreDirectionSpellDB spell;

        /// <summary>
        /// Ensures the sound plays once across both steps.
        /// </summary>
        private bool isPlayedSound;

        public bool Play(int effectId, SkillAniWrapper wrapper, SkillAniNodeDB node, UnitBase caster,
            Vector3 start, Vector3 end, float speed, long startTime, bool trigger)
        {
            this.EffectId = effectId;
            this.wrapper = wrapper;
            this.node = node;
            this.caster = caster;
            this.end = end;
            
            this.startTime = startTime;
            this.trigger = trigger;

            this.flySpeed = speed;
            Type = node.type;
            doingPlay = true;
            spell = wrapper.Spell as MoreDirectionSpellDB;
            // Direction only; the speed recomputation in InitObject uses the spell's distance, not
            // the length from start to end.
            this.forward = (end - start).normalized;

            mPosition = start;
            mParent = Container.EffectRoot; //不能记录按队伍管理的UnitBases下的父节点，因为受击动画隔3秒不播放会被移动到队伍之下
            SetLayer(SceneLayer.LAYER_UNIT);
            return DoPlay(1);
        }

        public void Bomb()
        {
            if (spell.isBombInDestroy && spell.bombId > 0)
            {
                // Stops the flight, then explodes where the projectile currently is, if its
                // transform exists.
                Timer.Clear(OnMove);
                if (transform)
                {
                    mPosition = transform.position;
                }
                DoPlay(2);
            }
            else
            {
                Release(true);
            }
        }

        public override void Release(bool triggered)
        {
            if (!Released)
            {
                // Resets the fields this class adds, lets the base release, then pools the object.
                spell = null;
                isPlayedSound = false;
                base.Release(triggered);
                pool.Restore(this);
            }
        }

        protected override void InitObject(GameObject asset)
        {
            base.InitObject(asset);
            if (Playing)
            {
                if (step == 1)
                {
                    transform.forward = forward;
                    // A non-moving effect with a positive duration and no explosion on destroy
                    // stays where it spawned.
                    if (node.noMove && Duration > 0f && !spell.isBombInDestroy)
                    {
                        // 不飞行，则仅在监听到服务器的移交通知后才销毁
                        return;
                    } 
                    // Elapsed flight time in seconds, never negative. Example: distance 10 at
                    // speed 20 needs 0.5 s; if 0.1 s has passed, the remaining 0.4 s gives a new
                    // speed of 25.
                    float flyTime = Mathf.Max(0f, (Singleton<ServerTime>.Ins.Time - startTime) / 1000f);
                    // server end 有偏移，故此处算倒计时，用服务器delay计算投掷物速度
                    flyTime = spell.distance / flySpeed - flyTime;
                    if (flyTime <= 0f)
                    {
                        // Already late: the next OnMove treats the projectile as arrived.
                        flySpeed = float.MaxValue;
                    }
                    else
                    {
                        flySpeed = spell.distance / flyTime;
                    }
                    // OnMove runs from the timer until arrival, Bomb or OnStop clears it.
                    Timer.FrameLoop(1, OnMove);
                }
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
            Timer.Clear(OnMove);
        }

        /// <summary>第1步是飞行动画，第2步是爆炸动画</summary>
        private bool DoPlay(int step)
        {
            // A pending timeout from the previous step is cancelled so it cannot release the new
            // step.
            if (isTimer)
            {
                isTimer = false;
                Timer.Clear(OnTimeOut);
            }

            EffectDB eDB = null;
            if (step == 1)
            {
                eDB = DB.Get<EffectDB>(node.effect);
            }
            else if (spell.bombId > 0)
            {
                eDB = DB.Get<EffectDB>(spell.bombId);
            }

            if (eDB == null || string.IsNullOrEmpty(eDB.asset))
            {
                OnError();
                return false;
            }

            // The previous step's asset and object are dropped before the next one loads.
            ReleaseAssetCall();
            DoDestroyObject();
            this.step = step;
            Duration = eDB.duration;
            // The explosion must end on its own; a non-positive duration is logged and replaced
            // with 3 seconds.
            if (step == 2 && Duration <= 0f)
            {
                LogUtil.LogError("飞行技能爆炸动画须设置为非循环动画：" + eDB.asset);
                Duration = 3f;
            }
            
            Load(eDB.asset);
            // False if loading led to this instance being released.
            return !Released;
        }


        private void OnMove()
        {
            Vector3 deltaPos = flySpeed * Time.deltaTime * forward;
            float minDis = (end - transform.position).magnitude;
            // Arrival when the remaining distance is smaller than this frame's step or under 0.01,
            // so the projectile never overshoots the end point.
            if (minDis < deltaPos.magnitude || minDis < 0.01f)
            {
                if (spell.isBombInDestroy && spell.bombId > 0)
                {
                    Timer.Clear(OnMove);
                    mPosition = end;
                    DoPlay(2);
                }
                else
                {
                    // 若设置为等待超时后销毁，则停在终点
                    if (isTimer && node.releaseWaitTimeout)
                    {
                        Timer.Clear(OnMove);
                        mPosition = end;
                    }
                    // 否则直接销毁
                    else
                    {
                        Release(true);
                    }
                }
            }
            else
            {
                // Moves the transform directly; mPosition is only written when the motion ends.
                transform.position += deltaPos;
            }
        }

        public static SkillMoreDirectionFlyAni Take()
        {
            SkillMoreDirectionFlyAni ani = pool.Take();
            // Awaken readies the pooled instance before Play.
            ani.Awaken();
            return ani;
        }

        public static void Clear()
        {
            pool.Clear();
        }
    }
}
