namespace HotUpdate.Play
{
    /// <summary>
    /// A selector that asks its children in order on every tick, so a child added earlier takes
    /// the turn from a running later one as soon as it takes the request.
    /// </summary>
    public class BehaviorPrioritySelector : BehaviorSelector
    {
        public override bool Evaluate(IBehaviorData data)
        {
            selected = null;
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].Evaluate(data))
                {
                    selected = nodes[i];
                    return true;
                }
            }
            return false;
        }
    }
}
