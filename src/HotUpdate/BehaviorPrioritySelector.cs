namespace HotUpdate
{
    /// <summary>
    /// 优先选择节点：每次都从第一个子节点起重新选，排在前面的通过就取代后面正在执行的
    /// </summary>
    public class BehaviorPrioritySelector : BehaviorSelector
    {
        public override bool Evaluate(IBehaviorData data)
        {
            return Select(data);
        }
    }
}
