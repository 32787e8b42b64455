/*
 * Describes the animation timeline of one skill: clips, speed settings, trigger types and times,
 * per-phase SkillAniNodeDB nodes, shake info and speed change data. It uses public fields and has
 * no Read. GetNode picks one of the six cast-phase nodes by SkillAniType.
 */
using SuperScrollView;

namespace HotUpdate.Play
{
    public class SkillAniDB
    {
        public int id;
        public string readyClip;
        public string readyingClip;
        public string clip;
        /// <summary>
        /// Objects that never set these fields keep speed at 1.0 and speedChangeAffectAni at true.
        /// </summary>
        public float speed = 1.0f;
        public bool noSoundSpeed;
        public bool speedChangeAffectAni = true;
        public string sound;
        public string offClip;
        public float rushSTime;
        public float rushTime;
        public bool switchCamera;
        public SkillAniType[] triggeredType; //攻击点类型
        public float[] triggeredTime; //攻击时间点
        public SkillAniNodeDB castReady; //施法前摇
        public SkillAniNodeDB castReadying; //施法前摇
        public SkillAniNodeDB cast; //施法（攻击）动作
        public SkillAniNodeDB otherCast; //施法（攻击）动作
        public SkillAniNodeDB otherCast1; //施法（攻击）动作
        public SkillAniNodeDB otherCast2; //施法（攻击）动作
        public SkillAniNodeDB fly; //子弹飞行
        public SkillAniNodeDB hitArea; //范围伤害
        public SkillAniNodeDB hurt; //受击
        public SkillAniNodeDB hurt2ND; //第二次受攻
        public SkillAniNodeDB blowFly; //受击击飞
        public SkillAniNodeDB dash; //挥舞
        public ShakeInfo shake; //抖动
        public float[] speedChangeTime; //动作速度变化开始时间
        public float[] speedChange; //动作速度变化
        public float[] triggerSkill; //触发连携技能（时间点）

        /// <summary>
        /// Returns null for a null aniDB. It also returns null for any SkillAniType other than the
        /// six cast types checked here, so fly, hurt and the other nodes are not returned by this
        /// method.
        /// </summary>
        public static SkillAniNodeDB GetNode(SkillAniDB aniDB, SkillAniType type)
        {
            if (aniDB == null) return null;
            if (type == SkillAniType.CAST)
                return aniDB.cast;
            if (type == SkillAniType.OTHER_CAST)
                return aniDB.otherCast;
            if (type == SkillAniType.OTHER_CAST1)
                return aniDB.otherCast1;
            if (type == SkillAniType.OTHER_CAST2)
                return aniDB.otherCast2;
            if (type == SkillAniType.CAST_READY)
                return aniDB.castReady;
            if (type == SkillAniType.CAST_READYING)
                return aniDB.castReadying;

            return null;
        }
    }
}
