/*
 * Client for a remote redeem-code check over HTTP. The constructor reads FuncUrl and FuncKey from
 * IConfig and builds an HttpClient with a 15-second timeout only when both are non-empty.
 * CheckRedemptionKeyValidate rejects an empty key locally. Otherwise it posts the key and the
 * current user id as JSON and maps the reply to CheckRedemptionKeyResponse.
 */
using asap.core;
using game;
using GameCore;
using System;
using System.Net.Http;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static System.Net.WebRequestMethods;
using System.Threading.Tasks;
using Newtonsoft.Json;

public class RedeemCodeService
{
    HttpClient _funcClient;
    string _funcKey;
    IConfig _config;
    public bool IsUnlock = false;
    public DateTime nextRedeemTime = new DateTime();
    public RedeemCodeService(IConfig config)
    {
        _config = config;
        string funcUrl = config.Get<string>("FuncUrl", "");
        _funcKey = config.Get<string>("FuncKey", "");
        // If either setting is empty, an error is logged and the constructor returns with
        // _funcClient left null.
        if (string.IsNullOrEmpty(_funcKey) || string.IsNullOrEmpty(funcUrl))
        {
            Debug.LogError("FuncUrl or FuncKey is Null");
            return;
        }


        _funcClient = new HttpClient();
        _funcClient.BaseAddress = new Uri(funcUrl);
        _funcClient.Timeout = TimeSpan.FromSeconds(15);
    }
    public async Task<CheckRedemptionKeyResponse> CheckRedemptionKeyValidate(string key)
    {
        var result = new CheckRedemptionKeyResponse();
        // An empty or null key returns invalid without any network request.
        if (string.IsNullOrEmpty(key))
        {
            result.Result = ECheckValidateResult.invalid;
            return result;
        }

        return await CheckRedmptionKeyVallidateInServer(key);
    }
    async Task<CheckRedemptionKeyResponse> CheckRedmptionKeyVallidateInServer(string key)
    {
        var staringData = Newtonsoft.Json.JsonConvert.SerializeObject(new CheckRedemptionKeyRequest()
        {
            Key = key,
            playerID = GContext.container.Resolve<IUserService>().UserId,
        });
        var stringContent = new StringContent(staringData, Encoding.UTF8, "application/json");
        // The relative path is resolved against the BaseAddress set from FuncUrl.
        var response = await _funcClient.PostAsync($"api/CheckRedeemCodeValiad", stringContent);
        string response_content = "";
        if (response.IsSuccessStatusCode)
        {
            response_content = await response.Content.ReadAsStringAsync();
        }
        else
        {
            Debug.LogError($"[RedemptionKey error] {response.StatusCode}");
            Debug.LogError($"[RedemptionKey content][{response_content}]");
        }
        // A failed status and an empty success body both end here as invalid. Only a non-empty
        // success body is deserialized.
        if (string.IsNullOrEmpty(response_content))
        {
            return new CheckRedemptionKeyResponse() { Result = ECheckValidateResult.invalid };
        }
        // Newtonsoft maps Result from a number or a name; for example, a Result of 2 becomes
        // hasRedeemed.
        return JsonConvert.DeserializeObject<CheckRedemptionKeyResponse>(response_content);
    }

    public class CheckRedemptionKeyRequest
    {
        public string Key { get; set; }
        public string playerID;
    }
    public class CheckRedemptionKeyResponse
    {
        public int Code;
        public ECheckValidateResult Result;

    }

    /// <summary>
    /// Values are explicit integers, which is what a numeric Result in the server reply is read
    /// against.
    /// </summary>
    public enum ECheckValidateResult
    {
        invalid = 0,
        success = 1,
        hasRedeemed = 2,
        expired = 3,//過期
        NotFound = 4,
        MaxRedeemCount = 5,
        BusyServer = 6,
        RegisterDayNotEnough = 7,

    }
}
