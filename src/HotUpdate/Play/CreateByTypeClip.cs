/*
 * Timeline clip asset that builds a CreateByTypePlayable. When the Mask includes the Animator flag
 * and the owner has no Animator, it adds one, points every animation output of the graph at it,
 * and registers it with the behaviour so that the component is destroyed with the playable.
 */
using UnityEngine;
using UnityEngine.Animations;
using UnityEngine.Playables;

namespace HotUpdate.Play
{
    public class CreateByTypeClip : PlayableAsset
    {
        public ComponentType Mask;
        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
        {
            ScriptPlayable<CreateByTypePlayable> playable = ScriptPlayable<CreateByTypePlayable>.Create(graph, new CreateByTypePlayable());
            if (owner)
            {   
                CreateByTypePlayable behaviour = playable.GetBehaviour();
                // Both checks are needed: an Animator the owner already has is left alone and is
                // never registered for destruction.
                if ((Mask & ComponentType.Animator) == ComponentType.Animator && !owner.GetComponent<Animator>())
                {
                    Animator animator = owner.AddComponent<Animator>();
                    behaviour.AddComponent(animator);
                    int animationOutputCount = graph.GetOutputCountByType<AnimationPlayableOutput>();
                    for (int i = 0; i < animationOutputCount; i++)
                    {
                        AnimationPlayableOutput animationOutput = (AnimationPlayableOutput)graph.GetOutputByType<AnimationPlayableOutput>(i);
                        animationOutput.SetTarget(owner.GetComponent<Animator>());
                    }
                }
            }
            return playable;
        }
    }
}
