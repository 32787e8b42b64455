/*
 * Base data for units with health, death state, buffs and level. Hp never stores a negative value,
 * and Release resets the buffs, speed and death flag for reuse. Derived types call
 * ValidateWalkClipSpeed with the model record they load, so animation speeds follow each model.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 具有生命体特性的 Unit 数据。
    /// </summary>
    public abstract class LivingData : UnitData
    {
        /// <summary>
        /// Hp's backing field; starts at zero and is clamped there by the setter.
        /// </summary>
        private BigInt mHp = new BigInt(0);

        public virtual bool IsDead { get; set; }

        /// <summary>
        /// Assigned by derived constructors; Release guards it with a null check.
        /// </summary>
        public Buffer Buffer { get; protected set; }

        public int level;

        public BigInt Hp
        {
            get => mHp;
            set
            {
                // Any value of zero or less is stored as zero; for example setting -50 leaves Hp
                // at 0.
                if (value <= 0)
                {
                    mHp = new BigInt(0);
                    return;
                }
                mHp = value;
            }
        }

        public int Speed { get; set; } = 300;

        public BigInt MaxHp { get; set; } = new BigInt(0);

        public long exp;

        protected LivingData() { }

        public override void Release()
        {
            base.Release();

            Buffer?.Clear();
            // Restores the same default of 300 the property starts with.
            Speed = 300;
            IsDead = false;
        }

        /// <summary>刷新静态阴影开关。</summary>
        public void ValidateStaticShadow(bool active)
        {
            if (Unit != null)
                Unit.Body.StaticShadow = active;
        }

        /// <summary>依据模型定义刷新行走/跑步片播放速度。</summary>
        protected void ValidateWalkClipSpeed(ModelDB model)
        {
            // Non-positive model values fall back to 3, 3 and 6; for example walkClipSpeed 0 gives
            // 3. The fields set here are inherited from UnitData.
            walkLRClipSpeed = model.walkLRClipSpeed > 0 ? model.walkLRClipSpeed : 3;
            walkClipSpeed = model.walkClipSpeed > 0 ? model.walkClipSpeed : 3;
            runClipSpeed = model.runClipSpeed > 0 ? model.runClipSpeed : 6;
        }
    }
}
