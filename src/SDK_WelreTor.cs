/*
 * Adapter for the WELRETOR channel. It replaces the Login listener with logout and account-switch
 * listeners, enables logout, and adjusts two pay fields.
 */
using AOT;
using LitJson;

public class SDK_WelreTor : BaseSDK
{
    protected override void Initialize()
    {
        SDK.Ins.RemoveListener("Login");
        SDK.Ins.AddListener(SDKFunctionName.LOGOUT, LogoutListener);
        SDK.Ins.AddListener(SDKFunctionName.SWITCH_ACCOUNT, SwitchAccountListener);
    }

    protected override void InitFunction()
    {
        base.InitFunction();
        SDK.Ins.FunctionData[SDKFunctionName.LOGOUT] = true;
    }

    public override void Pay(JsonData data, string goodsName)
    {
        JsonData json = PackagePayInfo(data, goodsName, out int amount);
        json["goodsName"] = goodsName;
        // This channel gets the plain goods name without the amount suffix, and the user id as
        // extra instead of the order id.
        json["extra"] = UserData.userId;
        SDK.Ins.CallMethod("Pay", json);
    }
}
