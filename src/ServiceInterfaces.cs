/*
 * Declares the service contracts the game codes against for aquarium tips, chain packs, server
 * requests, event packs, popup UI, fish special skills, fishing states, footprint flags, in-game
 * mail, resource loading, local notifications, real-time messaging, reports, a reward stash and
 * sprite loading. Only signatures are here; most I/O members return Task or Task<T> for callers to
 * await, and the implementing classes decide threading and error handling.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine.UI;
using GameCore;

public interface IAquariumTips
{
    void SetData(AquariumSlot aquariumSlot);
    bool UpdateBar(DateTime dateTime);
    void SetActive(bool value);
}

public interface IChainPackData
{
    bool IsEndGame { get; }
    cfg.Pack GetChainPackByChainProgress(int chainProgress);
    int GetChainProgressBySlotIdx(int slotIdx);
    int ChainListCount { get; }
    int ChainProgress { get; set; }
    int EventId { get; }
    List<int> GetTokenProgressRewardAfterAddingToken(int tokenAdded);
    void UploadData();
    TimeSpan RemainingTime { get; }
    bool IsChainPackDepleted { get; }
    void OnBuySuccess();
    bool DoNeedPackRedPoint { get; }
    string RedPointKey { get; }
    List<ItemData> GetItemsByPackDropId(int dropId);
}

/// <summary>
/// Every request method returns the response body as a string task except EventPartnerRequest,
/// which returns a T; CustomServerPost defaults its content type to application/json.
/// </summary>
public interface ICustomServerMgr
{
    Task<string> GetStringAsync(string url);
    Task<string> CustomServerPost(string url, string bodyString, string contentType = "application/json");
    Task<string> AccountRequest(string url, object data);
    Task<string> EventRequest(string url, object data);
    Task<string> ClubRequest(string url, object data);
    Task<string> BombRequest(string url, object data);
    Task<string> DuelRequest(string url, object data);
    Task<string> CommonDataRequest(string url, object data);
    Task<string> FriendRequest(string url, object data);
    /// <summary>
    /// Its data argument defaults to null, so it can be called with a url alone.
    /// </summary>
    Task<T> EventPartnerRequest<T>(string url, object data = null);
    /// <summary>
    /// Returns a System.Net.CookieContainer, the standard type that stores cookies per URI.
    /// </summary>
    System.Net.CookieContainer Cookie { get; }
}

/// <summary>
/// Data loads either from a string or from a GeneralEventPackData; UpdateData takes a FishingEvent
/// config row and returns a bool.
/// </summary>
public interface IEventPackData
{
    void LoadData(string s);
    void LoadData(GeneralEventPackData d);
    bool UpdateData(cfg.FishingEvent e);
    void SaveData();
    bool IsPackActivated { get; }
}

public interface IFaceUIService
{
    void AddFaceCustomUIData(UIType faceUI, bool forceAdd = false);
    void AddFaceUIData(int id, int redirectID, int NoticeType);
    void ShowFaceUI(string uiName = "");
    void AddGiftFaceUI(int id, UIType faceUI, int PackType, bool forceAdd = false);
    int GetFaceUICount();
    void StopFaceUI();
    int curRedirectID { get; set; }
}

public interface IFishSpSkillData
{
    cfg.FishSkill fishSkill { get; set; }
    cfg.FishSpSkillLabel spSkillLabel { get; set; }
    SpKillType Type { get; set; }
    int StopCount { get; set; }
    bool InProgress { get; set; }
    bool End { get; set; }
    void StartSkill(cfg.FishSpSkillLabel fishSpSkill);
    void RefreshSkill(cfg.FishSpSkillLabel fishSpSkill);
    void EndSkill();
    string FxFishJump();
    string FxFishJumpWater();
    string FxFishStruggle();
    string FxFishSkillAppend();
    string FxWater();
    string FxWaterSplash();
    string FxScreen();
    string FxBar();
    string FxFishIcon();
    string FxProgressInc();
    string AudioScreen();
    string AudioRewardFish();
    BarTarget GetBarTarget();
}

/// <summary>
/// InState receives the behaviour and fishing data while UpdateState and OutState take no
/// arguments, so an implementation must keep whatever InState gives it if the later calls need it.
/// </summary>
public interface IFishingState
{
    FishingStateName fishingState { get; }
    FishingBehaviorB fishingBehavior { get; set; }
    float fishMoveSpeed { get; set; }
    void InState(FishingBehaviorB fishingBehavior, FishingData fishingData);
    void UpdateState();
    void OutState();
}

/// <summary>
/// Works on the EFootPrint flag set; since that enum is [Flags], one argument to UpdateFootPrint or
/// HasFootPrint can carry several bits.
/// </summary>
public interface IFootPrintService
{
    EFootPrint FootPrint { get; }
    void UpdateFootPrint(EFootPrint newState);
    void UploadData();
    void LoadData(string data);
    bool HasFootPrint(EFootPrint state);
}

/// <summary>
/// MarkRead, DelMail and TakeReward each have a single-mail overload and an array overload whose
/// array defaults to null; a call with no argument binds to the array overload.
/// </summary>
public interface IInGameMailService
{
    bool IsUnlock { get; set; }
    void Init();
    void Reset();
    Task FetchMail();
    IList<GameMail> GetAllMail();
    Task<bool> MarkRead(GameMail mail);
    Task<bool> MarkRead(GameMail[] mails = null);
    Task<bool> DelMail(GameMail mail);
    Task<bool> DelMail(GameMail[] mails = null);
    Task<bool> TakeReward(GameMail mail);
    Task<bool> TakeReward(GameMail[] mails = null);
}

/// <summary>
/// Load is overloaded: with one label it returns Task&lt;bool&gt;, with a list it returns void and
/// cannot be awaited, while Loads takes a list and returns Task&lt;bool&gt;.
/// </summary>
public interface ILoadResourceService
{
    Task<bool> Load(string label);
    Task<bool> Loads(List<string> label);
    void Load(List<string> label);
    Task Loading(List<string> assetName, Action<float> progress);
    string curName { get; }
    string oldName { get; }
}

public interface ILocalNotificationService
{
    Task Init();
    bool IsNoticeOpen { get; }
    void OpenSettings();
    /// <summary>
    /// One-time and daily scheduling both take an id, fire time, title and text; ClearNotification
    /// takes that same id.
    /// </summary>
    void ScheduleOneTimeNotification(int notificationID, DateTime fireTime, string title, string text);
    void ScheduleDailyNotification(int notificationID, DateTime fireTime, string title, string text);
    void ClearAllNotification();
    void ClearNotification(int notificationID);
    void ScheduleDefaultNotification();
}

public interface IMailHandler
{
    Task<bool> FetchMail();
    Task<bool> SendMail(MailInfo[] mailInfos);
    Task<bool> MarkAsRead(GameMail mail);
    Task<bool> MarkAsRead(GameMail[] mails = null);
    Task<bool> TakeReward(GameMail mail);
    Task<bool> TakeReward(GameMail[] mails = null);
    Task<bool> DeleteMail(GameMail mail);
    Task<bool> DeleteMail(GameMail[] mails = null);
}

/// <summary>
/// OnEvent returns an IDisposable, which is the only handle the interface gives for dropping a
/// handler; Publish sends a method name with one or two string arguments and returns a string task.
/// </summary>
public interface IRTService
{
    Task Connect();
    Task Disconnect();
    bool IsConnected { get; }
    IDisposable OnEvent<T>(Action<T> handler);
    Task<string> Publish(string methodName, string arg1);
    Task<string> Publish(string methodName, string arg1, string arg2);
    void Reset();
}

public interface IReportService
{
    void AddReport(ReportData reportData);
    ReportData GetReportData();
    ReportData GetAquariumReportData();
}

/// <summary>
/// Items is an IReadOnlyList, so callers cannot add or remove through this interface.
/// </summary>
public interface IRewardStashService
{
    IReadOnlyList<ItemData> Items { get; }
    bool IsEmpty { get; }
    void DisposeSubscriptions();
    void Reset();
    void Show();
}

public interface IUIService
{
    Task LoadAtlas();
    Task SetImageSprite(Image image, string spriteName, string panelName = "");
    void ReleaseSpriteDic(string dicName);
    Task SetHeadImage(Image image, string spriteName);
}
