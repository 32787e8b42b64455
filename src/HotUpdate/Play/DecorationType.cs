namespace HotUpdate.Play
{
/// <summary>
/// Starts at 1, so the default value 0 has no name.
/// </summary>
public enum DecorationType
{

    Bubble = 1,    //聊天气泡
    Photo = 2,     //头像框
    Head = 3,      //头像
    Title = 4,     //称号
}
}
