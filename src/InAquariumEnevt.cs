/// <summary>
/// 集魚過場事件
/// </summary>
public class InAquariumEnevt
{
    /// <summary>
    /// 0:關閉過場
    /// 1:繼續預告動畫
    /// 2:開始過場動畫
    /// </summary>
    public int type;

}
