namespace HotUpdate.Play
{
    /// <summary>
    /// UIConfigure.ExtractValue 提取的字段：id 取 "id=" 后的数，num 取 "数量=" 后的数
    /// </summary>
    public enum ExtractType
    {
        id = 0,
        num = 1,
    }
}
