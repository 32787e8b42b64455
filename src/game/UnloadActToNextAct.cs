/*
 * Message asking for the current act to be unloaded in favour of actId, with a transition panel
 * and a time that defaults to 0.5.
 */
using GameCore;

namespace game
{
    public class UnloadActToNextAct
    {
        public string actId;
        public UIType TransitionPanel = UITypes.CloudTransitionPanel;

        public float time = 0.5f;

        public UnloadActToNextAct(string actId = "FishingAct",UIType transitionPanel = null,float time = 0.5f)
        {
            this.actId = actId;
            // A null argument falls back to CloudTransitionPanel, which cannot be a default
            // parameter value.
            if(transitionPanel == null)
            {
                TransitionPanel = UITypes.CloudTransitionPanel;
            }
            else
            {
                TransitionPanel = transitionPanel;
            }
            this.time = time;
        }
    }
}
