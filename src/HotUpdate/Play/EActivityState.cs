namespace HotUpdate.Play
{
/// <summary>
/// The numeric order is not the time order: Notice is 2 yet comes after SignUp at 0.
/// </summary>
public enum EActivityState  // 活动状态
{

    SignUp = 0,  // 报名中
    SignUpEnd = 1,  // 报名截止
    Notice = 2,  // 预告
    Start = 3,   // 活动开始
    End = 4,  // 活动结束
}
}
