/*
 * Holds one decoded animation node: its effect, sound and binding options, the node type that
 * triggers it and the delay, and, after grouping by SkillAniDBReader, the sorted types and times
 * it triggers.
 */
namespace HotUpdate.Play {
    public class SkillAniNodeDB {
        public SkillAniType type; //用来区分SkillAni中不同的节点
        public int effect; //特效id
        public int friendlyEffect; //友方特效，只有施法者为别人的时候播放
        public bool rotate; //是否需要转向
        public bool link; //是否和绑点关联，为true时只关联一次
        public string binder; //绑定对象
        public bool noSoundSpeed; //是否受技能速度影响
        public string sound; //音效文件名
        public bool releaseWaitTimeout; //技能释放后等待至超时，下个技能才能释放
        public bool noMove; //设置飞行特效后是否进行移动
        public SkillAniType trigger;
        /// <summary>
        /// A negative value sorts after every non-negative one when nodes are grouped.
        /// </summary>
        public float triggerTime;
        public SkillAniType[] triggeredType;
        public float[] triggeredTime;

        public bool IsSceneUIBinder() {
            return binder == "SceneUI";
        }
    }
}
