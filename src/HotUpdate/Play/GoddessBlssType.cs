namespace HotUpdate.Play
{
    /// <summary>
    /// 女神祝福的类型：Physical 没有高亮图，Attack 起依次对应高亮图的子节点
    /// </summary>
    public enum GoddessBlssType
    {
        Physical = 0,
        Attack = 1,
    }
}
