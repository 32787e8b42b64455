using AOT;

/// <summary>
/// Method names passed to the kit's CallMethod and keys in its FunctionData; the values must match
/// what the kit expects.
/// </summary>
public class SDKFunctionName
{
    /// <summary>
    /// 登出
    /// </summary>
    public const string LOGOUT = "Logout";

    /// <summary>
    /// 切换账号
    /// </summary>
    public const string SWITCH_ACCOUNT = "SwitchAccount";

    /// <summary>
    /// 用戶中心
    /// </summary>
    public const string USER_CENTER = "UserCenter";

    /// <summary>
    /// 客服IM
    /// </summary>
    public const string CUSTOMER_SERVICE = "CustomerService";

    /// <summary>
    /// 广告
    /// </summary>
    public const string ADVERTISEMENT = "Advertisement";

    /// <summary>
    /// 聊天敏感词屏蔽
    /// </summary>
    public const string SENSITIVE_WORD_BLOCKING = "SensitiveWordBlocking";
}
