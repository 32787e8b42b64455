/*
 * Base spell record shared by the spell subclasses, whose Read methods fill these properties. Many
 * setters convert on the way in: distances are divided by 50, some are also scaled by 0.9, and cd
 * is clamped at 0. Derived values such as perfectRange, interruptTypes, TickTimes and warnTime are
 * set here or by subclasses. GetRange, GetAnimation and the virtual flags expose them. The
 * animation string is parsed on the first read of Animations and cached after that.
 */
using System.Collections.Generic;

namespace HotUpdate.Play {
    public partial class SpellBaseDB : IDB {
        private Dictionary<int, int> animations;
        private float mRush;
        private float mBlink;
        private int mCd;
        protected float mFlySpeed;
        private float mBackUpSpeed;

        //判断是不是准备技能
        public virtual bool IsReadySkill => ready > 0;

        //判断同一个Pos，是不是第一阶段准备
        public virtual float FirstPhaseReadyTime => 0f;

        public virtual bool IsManyHurtSkill => false;

        public virtual bool IsFlySkill => false;

        /// <summary>
        /// A value of zero or less falls back to 1.
        /// </summary>
        public float AnimationSpeed {
            get {
                if (animationSpeed > 0f) {
                    return animationSpeed;
                }

                return 1f;
            }
        }

        public int id { get; set; }

        public string animation { get; set; }

        public virtual float initialDelay { get; set; }

        /// <summary>
        /// Parses '_'-separated "modelId=animationId" pairs once, so "1001=5_1002=6" maps 1001 to
        /// 5. It returns null while animation is empty. Later changes to animation are not seen
        /// once the map exists. A repeated model id makes Add throw.
        /// </summary>
        public Dictionary<int, int> Animations {
            get {
                if (!string.IsNullOrEmpty(animation) && animations == null) {
                    string[] details = animation.Split("_");
                    animations = new Dictionary<int, int>(details.Length);
                    for (int i = 0, length = details.Length; i < length; i++) {
                        string[] info = details[i].Split("=");
                        animations.Add(int.Parse(info[0]), int.Parse(info[1]));
                    }
                }

                return animations;
            }
        }

        public int chargingTimes { get; set; }

        ///<summary>
        ///0:单体目标，当前目标，1:自身动态单体目标,2:圆形区域，中心在自己脚下，3:矩形区域:5:静态炸弹，当前脚下位置为中心，半径 = area\2
        ///</summary>
        public int areaType { get; set; }

        public string area { get; set; }

        /// <summary>
        /// Uses the second '='-part if there is one, otherwise the first, then applies /50*0.9.
        /// "0=500" gives 9. A result of 0 falls back to 3.
        /// </summary>
        public string attackRange {
            set {
                string[] info = value.Split('=');
                if (info.Length > 1) {
                    perfectRange = info[1].ToInt() / 50f * 0.9f;
                } else {
                    perfectRange = info[0].ToInt() / 50f * 0.9f;
                }

                if (perfectRange == 0f) {
                    perfectRange = 3;
                }
            }
        }

        public float perfectRange { get; private set; }

        public virtual float castRange { get; set; }

        public float rush {
            get => mRush;

            // Stored divided by 50, so 100 becomes 2.
            set => mRush = value / 50f;
        }

        public float blink {
            get => mBlink;

            // Stored as value/50*0.9, so 100 becomes 1.8.
            set => mBlink = value / 50f * 0.9f;
        }

        public int blinkType { get; set; }
        public int rushType { get; set; }


        public bool warn { get; set; }

        ///<summary>
        ///进入读条的特效
        ///</summary>
        public int warnEffectId { get; set; }

        ///<summary>
        ///读条时间，也是伤害判定的时间
        ///</summary>
        public float warnTime { get; protected set; }

        public int revive { get; set; }

        ///<summary>
        ///战意增加点数
        ///</summary>
        public int angry { get; set; }

        ///<summary>
        ///消耗战意点数
        ///</summary>
        public int angryToCast { get; set; }


        /// <summary>
        /// 监控与boss的距离，如果距离小于这个范围，boss会主动靠近
        /// </summary>
        public int pullSpeed { get; set; }

        public int ready { get; set; }

        public int chat { get; set; }

        public int cd {
            get => mCd;
            // Negative values are stored as 0.
            set { mCd = UnityEngine.Mathf.Max(0, value); }
        }

        public bool ingoreMoveInterval { get; set; }

        public float flySpeed {
            get {
                return mFlySpeed;
            }
            set {
                mFlySpeed = value / 50f;
            }
        }

        public bool destroyOnHitTarget { get; set; }

        /// <summary>
        /// Parses '='-separated codes and skips empty parts, so "3=12" gives [3, 12] and sets
        /// interruptEnabled. A null or empty value leaves both properties unchanged.
        /// </summary>
        public string interrupts {
            set {
                if (!string.IsNullOrEmpty(value)) {
                    var temp = new List<int>();
                    string[] reasons = value.Trim().Split('=');
                    for (int i = 0; i < reasons.Length; i++) {
                        if (!string.IsNullOrEmpty(reasons[i])) {
                            temp.Add(int.Parse(reasons[i]));
                        }
                    }

                    if (temp.Count > 0) {
                        interruptTypes = temp.ToArray();
                        interruptEnabled = temp.Contains(12); //12的skill（stunType）中断后才伤害
                    }
                }
            }
        }

        public int[] interruptTypes { get; private set; }

        public bool interruptEnabled { get; private set; }

        /// <summary>
        /// 击退后向上浮空效果
        /// </summary>
        public bool knockBackUp { get; set; }

        public int knockBackDownDuration { get; set; }

        public int blowUpDuration { get; set; }

        /// <summary>
        /// 浮空速度
        /// </summary>
        public float backUpSpeed {
            get => mBackUpSpeed;
            // A positive value is divided by 50. Zero or less becomes 5, which is already in
            // converted units.
            set => mBackUpSpeed = value > 0 ? value / 50f : 5f;
        }

        //击飞百分比
        public float floatedRation { get; set; }

        /// <summary>
        /// 该技能期间是否可移动
        /// </summary>
        public bool threadMove { get; set; }

        /// <summary>
        /// 自爆技能
        /// </summary>
        public bool selfDestruction { get; set; }

        /// <summary>
        /// 增加战魂
        /// </summary>
        public int petAngry { get; set; }

        /// <summary>
        /// 是否可以触发战魂消耗
        /// </summary>
        public int petAngryToCost { get; set; }

        /// <summary>
        /// 魔王变身前血量变化后，魔王本身技能不做判断
        /// </summary>
        public bool noChange { get; set; }

        public int clientLinkedSpell { get; set; }
        
        public int linkedSpell { get; set; }
        
        public float animationSpeed { get; set; }

        /// <summary>
        /// 是否打断当前技能
        /// </summary>
        public bool skillStrike { get; set; }

        /// <summary>
        /// Starts at 1. Subclass setters either replace it or add to it.
        /// </summary>
        public int TickTimes { get; protected set; } = 1;

        ///<summary>
        ///能施放的最大距离
        ///</summary>
        public float GetRange(UnitBase caster) {
            // Adds the blink distance only when blink is positive, blinkType is 0 and the caster
            // can move. castRange 3 and blink 1.8 give 4.8.
            return castRange + (blink > 0 && blinkType == 0 && !caster.State.IsUnmovable ? blink : 0);
        }

        /// <summary>
        /// Returns 0 when there is no mapping for the model.
        /// </summary>
        public int GetAnimation(int modelId) {
            if (Animations != null && Animations.Count > 0 && Animations.TryGetValue(modelId, out int v)) {
                return v;
            }

            return 0;
        }
    }
}
