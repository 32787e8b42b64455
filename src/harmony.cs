/*
 * Drives an in-game survey: it asks the survey server which survey matches the player, exposes
 * that survey's id and reward, builds the answer page address, and grants the reward once the
 * server confirms an answer. The matched survey lives in matchlistData and is read through Sid and
 * Award, so PostSurveyMatchlist must run before the others have a survey. Ids already read and
 * already rewarded are kept in two lists persisted through PlayFabMgr and reloaded at
 * construction; they drive the menu red point and block repeat rewards.
 */
using asap.core;
using GameCore;
using game;
using Newtonsoft.Json;
using PlayFab.ClientModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using UnityEngine;
public class SurveyService
{
    private const string SurveyUrl = "https://survey.example/";
    private const string SurveyData = "SurveyData";
    private const string SurveyReadSidData = "SurveyReadSidData";
    private ICustomServerMgr customServerMgr;
    private IUserService userService;
    private cfg.Tables tables;
    private MatchlistData matchlistData { get; set; }
    /// <summary>
    /// Survey ids whose reward was granted, saved under SurveyData.
    /// </summary>
    List<string> receivedReward = new List<string>();
    /// <summary>
    /// Survey ids whose answer page was opened, saved under SurveyReadSidData; a listed id keeps
    /// the red point off.
    /// </summary>
    List<string> readSid = new List<string>();
    public SurveyService(ICustomServerMgr customServerMgr, IUserService userService, cfg.Tables tables)
    {
        this.customServerMgr = customServerMgr;
        this.userService = userService;
        this.tables = tables;
        {
            // Each list is restored only when the stored string is non-empty; otherwise it stays
            // empty.
            var rewarded = PlayFabMgr.Instance.GetLocalData(SurveyData);
            if (!string.IsNullOrEmpty(rewarded))
            {
                receivedReward = JsonConvert.DeserializeObject<List<string>>(rewarded);
            }
        }
        {
            var read = PlayFabMgr.Instance.GetLocalData(SurveyReadSidData);
            if (!string.IsNullOrEmpty(read))
            {
                readSid = JsonConvert.DeserializeObject<List<string>>(read);
            }
        }
    }
    /// <summary>
    /// Players below SurveyLevelRequire never query the server and the red point is left unchanged.
    /// register_days counts whole days since account creation, so 1 day 23 hours sends 1.
    /// </summary>
    public async void PostSurveyMatchlist()
    {
        try
        {
            var playerData = GContext.container.Resolve<PlayerData>();
            var playerLv = (int)playerData.lv;
            if (playerLv < tables.TbGlobalConfig.SurveyLevelRequire)
            {
                return;
            }
            var registrationDay = (ZZTimeHelper.UtcNow() - userService.CreateTime).Days;
            var shopData = GContext.container.Resolve<PlayerShopData>();
            var totalPaid = shopData.GetBuyPaymentAmount();
            var post = new PostMatchlist
            {
                uid = userService.CustomId,
                register_days = registrationDay,
                language = userService.Language,
                totalPay = totalPaid,
                level = playerLv,
                vip = (int)playerData.vip,
            };
            // Cleared before the request so an empty body or "[]" leaves no survey; an exception
            // skips the red point update.
            matchlistData = null;
            var postData = JsonConvert.SerializeObject(post);
            var url = SurveyUrl + "api/dwsurvey/anon/response/matchList.do?appId=YOUR_APP_ID&platformName=ft";
            var result = await customServerMgr.CustomServerPost(url, postData, "application/json");
            if (!string.IsNullOrEmpty(result))
            {
                if (result != "[]")
                {
                    matchlistData = JsonConvert.DeserializeObject<MatchlistData>(result);
                }
            }
            SetRedPoint();
        }
        catch (Exception ex)
        {
            Debug.LogError("PostSurveyMatchlist:" + ex);
        }
    }
    /// <summary>
    /// Only the first matched survey is used, and only with resultCode 200 and at least one entry;
    /// otherwise the empty string means no survey.
    /// </summary>
    public string Sid
    {
        get
        {
            if (matchlistData != null && matchlistData.resultCode == 200 && matchlistData.data.Length > 0)
            {
                return matchlistData.data[0].sid;
            }
            return "";
        }
    }
    /// <summary>
    /// Returns 0 under the same conditions as Sid, or when the award text is not an integer.
    /// </summary>
    public int Award
    {
        get
        {
            if (matchlistData != null && matchlistData.resultCode == 200 && matchlistData.data.Length > 0)
            {
                if (int.TryParse(matchlistData.data[0].award, out var award))
                {
                    return award;
                }
            }
            return 0;
        }
    }
    /// <summary>
    /// The red point is on only when a survey is matched and its id is not yet in readSid.
    /// </summary>
    void SetRedPoint()
    {
        if (string.IsNullOrEmpty(Sid) || readSid.Contains(Sid))
        {
            RedPointManager.Instance.SetRedPointState("menu.survey", false);
        }
        else
        {
            RedPointManager.Instance.SetRedPointState("menu.survey", true);
        }
    }
    /// <summary>
    /// Marks the current survey read, persists the list and refreshes the red point. Query values
    /// are inserted as they are; extraInfo carries the player level.
    /// </summary>
    public string GetSurveyAnswer()
    {
        var url = SurveyUrl + "static/diaowen/answer-p.html?";
        var registrationDay = (ZZTimeHelper.UtcNow() - userService.CreateTime).Days.ToString();
        var shopData = GContext.container.Resolve<PlayerShopData>();
        var totalPaid = shopData.GetBuyPaymentAmount().ToString();
        var playerData = GContext.container.Resolve<PlayerData>();
        url +=
                $"sid={Sid}" +
                $"&platform=ft" +
                $"&uid={userService.CustomId}" +
                $"&language={userService.Language}" +
                $"&register_days={registrationDay}" +
                $"&extraInfo={playerData.lv}" +
                $"&totalPay={totalPaid}";
        readSid.Add(Sid);
        PlayFabMgr.Instance.UpdateUserDataValue(SurveyReadSidData, JsonConvert.SerializeObject(readSid), true);
        SetRedPoint();
        return url;
    }
    /// <summary>
    /// Serialized as the matchlist request body; property names become the JSON field names.
    /// </summary>
    private class PostMatchlist
    {
        public string uid { get; set; }
        public int register_days { get; set; }
        public string language { get; set; }
        public float totalPay { get; set; }
        public int level { get; set; }
        public int vip { get; set; }
    }
    /// <summary>
    /// Sid is captured before matchlistData is cleared, because the getter reads that field and
    /// returns empty once it is null. The server is queried before the duplicate check, and an id
    /// already in receivedReward grants nothing.
    /// </summary>
    public async void GetSurveyCheckAnswer()
    {
        try
        {
            var sid = Sid;
            var url = SurveyUrl + "api/dwsurvey/anon/response/checkAnswer.do?";
            url +=
                $"uid={userService.CustomId}" +
                $"&surveySid={sid}" +
                $"&appId=YOUR_APP_ID&platformName=ft";
            matchlistData = null;
            var result = await customServerMgr.GetStringAsync(url);
            if (receivedReward.Contains(sid))
            {
                //重複領取
                return;
            }
            if (!string.IsNullOrEmpty(result))
            {
                if (result != "[]")
                {
                    // The payload is nested as a JSON string in data, so it is deserialized twice:
                    // envelope first, then data as SurveyCheckAnswerData.
                    var clientCheckAnswer = JsonConvert.DeserializeObject<SurveyCheckAnswerResult>(result);
                    if (clientCheckAnswer.resultCode == 200 && clientCheckAnswer.data != null)
                    {
                        var answer = JsonConvert.DeserializeObject<SurveyCheckAnswerData>(clientCheckAnswer.data);
                        var rewardList = tables.TbGlobalConfig.SurveyReward;
                        var awardStr = answer.award;
                        if (int.TryParse(awardStr, out var award))
                        {
                            // An award id missing from SurveyReward is logged and replaced by the
                            // first entry; with a list of 101 and 102, "999" grants 101.
                            if (!rewardList.Contains(award))
                            {
                                Debug.LogError("问卷奖励错误： " + awardStr);
                                award = rewardList[0];
                            }
                            var itemData = GContext.container.Resolve<PlayerItemData>();
                            itemData.AddItemByDrop(award, true, RewardType.Normal, false);
                            GContext.Publish<ShowData>(new ShowData { });
                            // The id is recorded and saved only after the item is added, so a
                            // non-integer award is never marked as rewarded.
                            receivedReward.Add(sid);
                            PlayFabMgr.Instance.UpdateUserDataValue(SurveyData, JsonConvert.SerializeObject(receivedReward), true);
                        }
                        else
                        {
                            Debug.LogError("问卷奖励错误： " + awardStr);
                            return;
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError("GetSurveyCheckAnswer:" + ex);
        }
    }
}
public class MatchlistData
{
    public int resultCode { get; set; }
    public string resultMsg { get; set; }
    public MatchlistDataInfo[] data { get; set; }
}

public class MatchlistDataInfo
{
    public string award { get; set; }
    public string defaultLanguage { get; set; }
    public string[] languages { get; set; }
    public string surveyNameText { get; set; }
    public string id { get; set; }
    public string creatDate { get; set; }
    public string sid { get; set; }
    public string title { get; set; }
    public string introduce { get; set; }
}

public class SurveyCheckAnswerResult
{
    public int resultCode { get; set; }
    public string resultMsg { get; set; }
    /// <summary>
    /// A JSON string, decoded separately into SurveyCheckAnswerData.
    /// </summary>
    public string data { get; set; }
}
public class SurveyCheckAnswerData
{
    public string award { get; set; }
    public string extraInfo { get; set; }
}
