/*
 * Keeps in-game mail in step with a custom server through JSON POSTs and mirrors the results into
 * the shared MailCache. FetchMail sends the cache's last sync time to mail/fetch. If mails come
 * back, it caches and saves them and refreshes the unread-mail red point. Read, reward and delete
 * operations all go through UpdateMailState, which posts to mail/updateState and changes cached
 * state only after the server reports success. Callers then save the cache, and taking a reward
 * also grants the drops to PlayerItemData and publishes ShowData.
 */
using System.Linq;
using System.Threading.Tasks;
using asap.core;
using game;
using GameCore;
using Newtonsoft.Json;
using UnityEngine;

public class BaseMailHandler : IMailHandler
{
    /// <summary>
    /// Shared state for every operation. Changes made through GetMail land here, and Save persists
    /// them.
    /// </summary>
    protected MailCache _cache;
    protected ICustomServerMgr _customServerMgr;

    public BaseMailHandler(MailCache cache, ICustomServerMgr customServerMgr)
    {
        _cache = cache;
        _customServerMgr = customServerMgr;
    }

    /// <summary>
    /// Returns true whenever the server reports success, even with no new mails. A null response, a
    /// server failure or an exception falls through to the warning and returns false.
    /// </summary>
    public virtual async Task<bool> FetchMail()
    {
        try
        {
            // 跳过一帧，让UI数据发生变更
            await Awaiters.NextFrame;

            var req = new FetchMailRequest() { lastSyncTime = _cache.LastSyncTime };
            var fetchMailRespJson = await _customServerMgr.CustomServerPost("mail/fetch", JsonConvert.SerializeObject(req), "application/json");
            if (fetchMailRespJson != null)
            {
                var resp = JsonConvert.DeserializeObject<FetchMailResp>(fetchMailRespJson);
                if (resp.success)
                {
                    if (resp.mails != null && resp.mails.Count > 0)
                    {
                        // The mails are cached and saved before UnreadMailCount is read, so the
                        // red point count includes them.
                        _cache.Cache(resp.mails);
                        _cache.Save();

                        // 更新消息的红点
                        var unreadMailCount = _cache.UnreadMailCount;
                        RedPointManager.Instance.SetRedPointState("menu.unread_mail", unreadMailCount > 0, unreadMailCount);
                    }
                    else
                    {
                        // 主动更新上次同步时间
                        _cache.UpdateSyncTime();
                    }

                    return true;
                }
                else
                {
                    // There is no return here, so this path also reaches the warning below and
                    // returns false.
                    Debug.LogError($"[InGameMailService] FetchMail Failed {resp.error} ");
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogException(ex);
        }

        Debug.LogWarning("[InGameMailService] FetchMail Failed");
        return false;
    }

    /// <summary>
    /// Leaves the cache untouched and returns the server's success flag. A null response or an
    /// exception yields false.
    /// </summary>
    public async Task<bool> SendMail(MailInfo[] mailInfos)
    {
        try
        {
            var req = new SendMailRequest() { mailInfos = mailInfos };
            var sendMailRespJson = await _customServerMgr.CustomServerPost("mail/send", JsonConvert.SerializeObject(req), "application/json");
            if (sendMailRespJson != null)
            {
                var resp = JsonConvert.DeserializeObject<SendMailResp>(sendMailRespJson);
                if (!resp.success)
                {
                    Debug.LogError($"[InGameMailService] SendMail Failed {resp.error} ");
                }
                return resp.success;
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex);
        }

        return false;
    }

    /// <summary>
    /// Has no try/catch, so exceptions from the post or from deserialising reach the caller. It
    /// never saves; callers decide whether to call Save.
    /// </summary>
    protected virtual async Task<bool> UpdateMailState(GameMail[] mails, EMailState state)
    {
        // Each mail is paired with the same target state. An empty array still sends a request.
        var req = new UpdateMailStateRequest() { mailStates = (mails.Select(m => new MailStateInfo(m, state))).ToArray() };
        var updateMailStateRespJson = await _customServerMgr.CustomServerPost("mail/updateState", JsonConvert.SerializeObject(req), "application/json");
        if (updateMailStateRespJson != null)
        {
            var resp = JsonConvert.DeserializeObject<UpdateMailStateResp>(updateMailStateRespJson);
            if (resp.success)
            {
                // 更新本地状态
                foreach (var mailState in req.mailStates)
                {
                    // Looks up the cached instance by Id, so the state is written there. Ids
                    // missing from the cache are skipped.
                    var mail = _cache.GetMail(mailState.Id);
                    if (mail != null)
                    {
                        mail.State = mailState.state;
                    }
                }

                return true;
            }
        }

        return false;
    }

    public virtual async Task<bool> MarkAsRead(GameMail mail)
    {
        // An already read mail returns false with no server call, which is indistinguishable from
        // a failure.
        if (mail.IsRead)
        {
            return false;
        }

        var result = await UpdateMailState(new GameMail[] { mail }, EMailState.HasRead);
        if (result)
        {
            _cache.Save();
        }
        return result;
    }

    public virtual async Task<bool> MarkAsRead(GameMail[] mails = null)
    {
        if (mails == null)
        {
            // A null argument means every cached unread mail. This overload returns the update
            // result without calling Save.
            mails = _cache.GetAll().Where(m => m.IsRead == false).ToArray();
        }

        return await UpdateMailState(mails, EMailState.HasRead);
    }

    public async Task<bool> TakeReward(GameMail mail)
    {
        // Only mails that have drops and whose HasReward is false go on to the server.
        if (mail.HasDrops == false || mail.HasReward)
        {
            return false;
        }

        var result = await UpdateMailState(new GameMail[] { mail }, EMailState.RewardTaken);
        if (result)
        {
            _cache.Save();
            // Items are granted only after the server has accepted the RewardTaken state.
            var playerData = GContext.container.Resolve<PlayerItemData>();
            playerData.AddItemByDropList(mail.DropIds.ToList(), true, 0, game.RewardType.Normal);
            GContext.Publish(default(ShowData));
        }
        return result;
    }

    public async Task<bool> TakeReward(GameMail[] mails = null)
    {
        if (mails == null)
        {
            // Both null and explicit arrays are reduced to mails with drops not yet rewarded.
            mails = _cache.GetAll().Where(m => m.HasDrops && m.HasReward == false).ToArray();
        }
        else
        {
            mails = mails.Where(m => m.HasDrops && m.HasReward == false).ToArray();
        }

        // If nothing is eligible after filtering, the method returns false without a request.
        if (mails.Length == 0)
        {
            return false;
        }

        var result = await UpdateMailState(mails, EMailState.RewardTaken);
        if (result)
        {
            _cache.Save();
            // Drops are collected only from mails whose HasReward is true once UpdateMailState has
            // updated the cached state.
            var dropIds = mails.Where(m => m.HasReward).SelectMany(m => m.DropIds).ToList();
            var playerData = GContext.container.Resolve<PlayerItemData>();
            playerData.AddItemByDropList(dropIds, true, 0, game.RewardType.Normal);
            GContext.Publish(default(ShowData));
        }
        return result;
    }

    public async Task<bool> DeleteMail(GameMail mail)
    {
        if (mail.IsDeleted)
        {
            return false;
        }

        var result = await UpdateMailState(new GameMail[] { mail }, EMailState.HasDeleted);
        if (result)
        {
            _cache.Save();
        }
        return result;
    }

    public async Task<bool> DeleteMail(GameMail[] mails = null)
    {
        if (mails == null)
        {
            // A null argument selects cached mails that are both read and rewarded. An explicit
            // array is filtered only by IsDeleted.
            mails = _cache.GetAll().Where(m => m.IsRead && m.HasReward).ToArray();
        }
        else
        {
            mails = mails.Where(m => m.IsDeleted == false).ToArray();
        }

        if (mails.Length == 0)
        {
            return false;
        }

        var result = await UpdateMailState(mails, EMailState.HasDeleted);
        if (result)
        {
            _cache.Save();
        }
        return result;
    }
}
