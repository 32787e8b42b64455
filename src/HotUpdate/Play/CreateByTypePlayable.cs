/*
 * Playable behaviour that collects components added on its behalf and destroys each of them when
 * its playable is destroyed, which ties their lifetime to the graph.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

namespace HotUpdate.Play
{
    public class CreateByTypePlayable : PlayableBehaviour
    {
        private readonly List<Component> list = new List<Component>();

        public void AddComponent(Component component)
        {
            this.list.Add(component);
        }

        public override void OnPlayableDestroy(Playable playable)
        {
            base.OnPlayableDestroy(playable);
            foreach (Component component in this.list)
            {
                Object.Destroy(component);
            }
        }
    }
}
