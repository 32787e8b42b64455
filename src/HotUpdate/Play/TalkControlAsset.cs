/*
 * Timeline clip that plays its base control content together with a talk-line behaviour.
 * CreatePlayable places the base playable and a script playable built from template under a
 * two-input mixer. It then searches the base playable's inputs for the prefab control behaviour
 * and hands that prefab instance to the talk behaviour as its text target.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using AOT;

namespace HotUpdate.Play
{
    public class TalkControlAsset : ControlPlayableAsset
    {
        /// <summary>
        /// Each line gets one slot, so 4 lines at 0.5 s give 2.0 s; a missing list gives 0.
        /// </summary>
        public override double duration => template.talkList == null ? 0 : template.talkList.Length * template.avgTime;

        public TalkControlPlayable template = new TalkControlPlayable();

        //创建表现结点
        public override Playable CreatePlayable(PlayableGraph graph, GameObject go)
        {
            //判空
            if (!go)
            {
                // With no target object nothing is built, and the clip contributes an empty
                // playable.
                return Playable.Null;
            }

            //调用父类的创建功能
            Playable playable = base.CreatePlayable(graph, go);

            //创建脚本结点
            ScriptPlayable<TalkControlPlayable> scriptPlayable = ScriptPlayable<TalkControlPlayable>.Create(graph, template);

            //创建混合结点
            Playable mixerPlayable = Playable.Create(graph, 2);
            //连接混合结点和表现结点
            graph.Connect(playable, 0, mixerPlayable, 0);
            //设置混合结点的权重
            mixerPlayable.SetInputWeight(playable, 1f);
            //连接混合结点和脚本结点
            graph.Connect(scriptPlayable, 0, mixerPlayable, 1);
            //设置混合结点的权重
            mixerPlayable.SetInputWeight(scriptPlayable, 1f);

            //获取表现结点中的脚本结点
            PrefabControlPlayable control = FindPrefabInstance(playable);
            // Without a prefab behaviour no target is set, and the talk behaviour then skips every
            // frame because it has no Text.
            if (control != null)
            {
                scriptPlayable.GetBehaviour().SetTarget(control.prefabInstance);
            }

            //返回混合结点
            return mixerPlayable;
        }

        //查找表现结点中的脚本结点
        private PrefabControlPlayable FindPrefabInstance(Playable playable)
        {
            // Searches depth-first over the inputs; the first match wins, and null means none was
            // found.
            if (playable.GetPlayableType() == typeof(PrefabControlPlayable))
            {
                return ((ScriptPlayable<PrefabControlPlayable>)playable).GetBehaviour();
            }
            int inputCount = playable.GetInputCount();
            for (int i = 0; i < inputCount; i++)
            {
                PrefabControlPlayable prefabControlPlayable = FindPrefabInstance(playable.GetInput(i));
                if (prefabControlPlayable != null)
                {
                    return prefabControlPlayable;
                }
            }
            return null;
        }
    }
}
