namespace HotUpdate.Play
{
    /// <summary>
    /// Error codes of the rename reply, numbered from 1 as the server's error codes are.
    /// </summary>
    public enum MessageStandardErrorCode
    {
        MSEC_Need_More_Cost = 1,    // 消耗不足
        MSEC_Name_Not_Legal = 2,    // 名字非法
        MSEC_Name_Not_Changed = 3,  // 名字未更改
        MSEC_Name_Replace = 4,      // 名字重复
        MSEC_DB_Error = 5,          // 服务器出错
    }
}
