/*
 * Sends the current player's profile to the AIHelp support SDK, reading PlayerData and
 * IUserService from GContext.container on every call. Login clears the SDK's user info, then logs
 * in with a config carrying the display name and a compact JSON string; Update builds the same
 * data and only updates user info.
 */
using AIHelp;
using asap.core;
using game;
using GameCore;
using Newtonsoft.Json.Linq;

public class AiHelpManager
{
	/// <summary>
	/// Created on first read of Instance.
	/// </summary>
	private static AiHelpManager _instance;
	public static AiHelpManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new AiHelpManager();
			}
			return _instance;
		}
	}
	
	public void Login()
	{
		AIHelpSupport.ResetUserInfo();
		//update user info
		var playerData = GContext.container.Resolve<PlayerData>();
		var userData = GContext.container.Resolve<IUserService>();

		JObject jdata = new JObject();
		jdata["pfid"] = userData.UserId;

		// Level and VIP are cast to int so the JSON stores integers.
		var lv = (int)playerData.lv;
		var vip = (int)playerData.vip;
		var payLevel = playerData.PriceLv;

		jdata["lvl"] = lv;
		jdata["vip"] = vip;
		jdata["pay_level"] = payLevel;
		jdata["create"] = userData.CreateTime;
		jdata["lastlogin"] = userData.LoginTime;

		var userConfig = new AIHelp.UserConfig.Builder()
			.SetUserName(userData.DisplayName)
			.SetCustomData(jdata.ToString(Newtonsoft.Json.Formatting.None))
			.Build();
		
		AIHelpSupport.Login(new LoginConfig.Builder()
			.SetUserId(userData.CustomId)
			.SetUserConfig(userConfig).Build());
	}
	
	public void Update()
	{
		//update user info
		var playerData = GContext.container.Resolve<PlayerData>();
		var userData = GContext.container.Resolve<IUserService>();

		JObject jdata = new JObject();
		jdata["pfid"] = userData.UserId;

		var lv = (int)playerData.lv;
		var vip = (int)playerData.vip;
		var payLevel = playerData.PriceLv;

		jdata["lvl"] = lv;
		jdata["vip"] = vip;
		jdata["pay_level"] = payLevel;
		jdata["create"] = userData.CreateTime;
		jdata["lastlogin"] = userData.LoginTime;

		var userConfig = new AIHelp.UserConfig.Builder()
			.SetUserName(userData.DisplayName)
			.SetCustomData(jdata.ToString(Newtonsoft.Json.Formatting.None))
			.Build();
		
		// Sends the same payload as Login, without a reset or a new login.
		AIHelpSupport.UpdateUserInfo(userConfig);
	}
}
