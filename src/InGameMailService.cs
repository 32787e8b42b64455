/*
 * Builds and tracks in-game mail. The service holds a MailCache that it shares with a
 * BaseMailHandler, which does the server operations, and it forwards fetch, read, delete and
 * reward calls to that handler. Auto-delivery rules from the config table become AutoMailData.
 * After a level change, any rule the player now meets whose mail is not yet cached is sent through
 * the handler as MailInfo. Init must run after construction so the cache is loaded for the current
 * user before mail is fetched or events arrive; Reset undoes it.
 */
using GameCore;
using cfg;
using game;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using UniRx;
using UnityEngine;
using asap.core;
using asap.playfab.async;

public class AutoMailData
{
    public string Id;
    public int levelMin;
    public int levelMax;
    public DateTime accountCreateTime;
    public DateTime loginTimeMin;
    public DateTime loginTimeMax;
    public int expireDays;
    public int DropID;

    public AutoMailData(AutoDeliveryMail mail)
    {
        Id = mail.MailID.ToString();
        levelMin = mail.AccountLevelRange[0];
        // A configured upper level of -1 means no upper bound.
        levelMax = mail.AccountLevelRange[1] == -1 ? int.MaxValue : mail.AccountLevelRange[1];
        accountCreateTime = DateTime.Parse(mail.AccountCreateTimestamp);
        loginTimeMin = DateTime.Parse(mail.LoginTimestampRange[0]);
        loginTimeMax = DateTime.Parse(mail.LoginTimestampRange[1]);
        DropID = mail.DropID;
        expireDays = mail.ExpireDay;
    }

    /// <summary>
    /// The login time must fall within the inclusive window, the account must be created strictly
    /// before accountCreateTime, and the level must be within the inclusive range. For example, a
    /// range of 5..-1 accepts level 12 because levelMax became int.MaxValue.
    /// </summary>
    public bool IsSatisfy(DateTime loginTime, DateTime CreateTime, int level)
    {
        return loginTime >= loginTimeMin && loginTime <= loginTimeMax && CreateTime < accountCreateTime && level >= levelMin && level <= levelMax;
    }

    public MailInfo ToMailInfo()
    {
        // Title, From and Content stay unset here; MailCache.FillMail fills them from the same
        // table when an auto-delivery mail is cached.
        var mail = new MailInfo();
        mail.Id = Id.ToString();
        mail.Type = EMailType.AutoDelivery;
        mail.DropIds = new[] { DropID };
        mail.expireDays = expireDays;
        return mail;
    }
}

public class InGameMailService : IInGameMailService
{
    public bool IsUnlock { get; set; }


    private MailCache _mailCache;
    private IMailHandler _handler;
    private List<AutoMailData> _autoMailDatas;

    private CompositeDisposable _disposables;
    private bool _forceFetch;

    public InGameMailService(ICustomServerMgr customServerMgr, Tables tables)
    {
        _mailCache = new MailCache(tables.TbAutoDeliveryMail);
        _handler = new BaseMailHandler(_mailCache, customServerMgr);
        _autoMailDatas = tables.TbAutoDeliveryMail.DataList.Select(x => new AutoMailData(x)).ToList();
    }

    public void Init()
    {
        var userData = GContext.container.Resolve<IUserService>();
        _mailCache.Load(userData.UserId);

        _disposables = new CompositeDisposable();

        // Min requires at least one auto-delivery row. With a lowest levelMin of 5 this gives 4,
        // so level events below 4 are filtered out.
        int minActiveLevel = _autoMailDatas.Min(x => x.levelMin) - 1;
        // The fetch is not awaited, so it runs alongside the subscriptions set up below.
        _handler.FetchMail();

        // Skip(1) drops the first level event, so only later changes trigger mail generation.
        GContext.OnEvent<OnLvChangeEvent>().Skip(1).Where(x => x.lvl >= minActiveLevel).Subscribe(OnLevelChange).AddTo(_disposables);

        // A realtime FetchMailEvt triggers another fetch through the same handler and cache.
        GContext.container.Resolve<IRTService>().OnEvent<FetchMailEvt>(async evt => await _handler.FetchMail()).AddTo(_disposables);
    }

    public void Reset()
    {
        _mailCache?.Unload();
        // Setting the field to null after disposing lets a later Init create fresh subscriptions.
        _disposables?.Dispose();
        _disposables = null;
    }

    public async Task FetchMail()
    {
        await _handler.FetchMail();
    }

    public IList<GameMail> GetAllMail()
    {
        return _mailCache.GetAll();
    }

    public async Task<bool> MarkRead(GameMail mail)
    {
        return await _handler.MarkAsRead(mail);
    }

    public async Task<bool> MarkRead(GameMail[] mails = null)
    {
        return await _handler.MarkAsRead(mails);
    }

    public async Task<bool> DelMail(GameMail mail)
    {
        return await _handler.DeleteMail(mail);
    }

    public async Task<bool> DelMail(GameMail[] mails = null)
    {
        return await _handler.DeleteMail(mails);
    }

    public async Task<bool> TakeReward(GameMail mail)
    {
        return await _handler.TakeReward(mail);
    }

    public async Task<bool> TakeReward(GameMail[] mails)
    {
        return await _handler.TakeReward(mails);
    }

    private void OnLevelChange(OnLvChangeEvent evt)
    {
        GenAutoDeliveryMail();
    }

    private async void GenAutoDeliveryMail()
    {
        var playerData = GContext.container.Resolve<PlayerData>();
        var userData = GContext.container.Resolve<IUserService>();
        // Leaving out Ids already in the cache means each rule produces at most one mail per
        // cached user. The level is truncated to int for the range check.
        var mails = _autoMailDatas.Where(m => !_mailCache.HasMail(m.Id) && m.IsSatisfy(userData.LoginTime, userData.CreateTime, (int)playerData.lv)).Select(m => m.ToMailInfo()).ToArray();

        if (mails.Length > 0)
        {
            if (await _handler.SendMail(mails))
            {
                _forceFetch = true;
            }
        }
    }

    public void PrintCacheMail()
    {
        Debug.Log(_mailCache.PrintCacheMails());
    }
}
