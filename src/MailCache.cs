/*
 * Keeps a per-user dictionary of mails keyed by mail Id, stored as JSON in PlayerPrefs under keys
 * built from the user Id, along with the time of the last sync. Load must run before the other
 * members, which depend on the dictionary and keys it sets; Unload clears them. Incoming mails are
 * merged in place, auto-delivery mails get localized text from the config table, and readers see
 * only mails that are unexpired and not deleted.
 */
using cfg;
using GameCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MailCache
{

    private Dictionary<string, GameMail> _dicMails;
    private Dictionary<string, AutoDeliveryMail> _autoDeliveryMail;

    private string _mail_key;
    private string _sync_time_key;
    private string _userId;

    public MailCache(TbAutoDeliveryMail tbAutoDeliveryMail)
    {
        _autoDeliveryMail = tbAutoDeliveryMail.DataMap.ToDictionary(e => e.Key.ToString(), v => v.Value);
    }

    public void Load(string userId)
    {
        // Loading the same user again keeps the in-memory dictionary instead of rereading
        // PlayerPrefs. After Unload the Id is null, so the next Load rereads.
        if (userId != _userId)
        {
            Debug.Log($"load mail cache for user: {userId}");
            _userId = userId;
            _mail_key = $"mail_cache__{userId}";
            _sync_time_key = $"mail_sync_Time_{userId}";
            var json = PlayerPrefs.GetString(_mail_key, string.Empty);
            _dicMails = string.IsNullOrEmpty(json) ? new Dictionary<string, GameMail>() : JsonConvert.DeserializeObject<Dictionary<string, GameMail>>(json);
        }
    }

    public void Unload()
    {
        _userId = null;
        _mail_key = null;
        _sync_time_key = null;
        _dicMails = null;
    }

    public DateTime? LastSyncTime
    {
        get
        {
            // Null means no sync time has been saved for this user.
            if (!PlayerPrefs.HasKey(_sync_time_key))
            {
                return null;
            }
            return DateTime.Parse(PlayerPrefs.GetString(_sync_time_key));
        }
    }

    private void SortMails(List<GameMail> mails)
    {
        mails.Sort((a, b) => b.SendTime.CompareTo(a.SendTime));
    }

    public void Save()
    {
        var json = JsonConvert.SerializeObject(_dicMails);
        PlayerPrefs.SetString(_mail_key, json);
        PlayerPrefs.SetString(_sync_time_key, ZZTimeHelper.UtcNow().ToString());
        PlayerPrefs.Save();
    }

    public void UpdateSyncTime()
    {
        PlayerPrefs.SetString(_sync_time_key, ZZTimeHelper.UtcNow().ToString());
        PlayerPrefs.Save();
    }

    public void Cache(GameMail mail)
    {
        // An existing entry is updated in place, so references already returned by GetMail or
        // GetAll see the new values. Only new entries go through FillMail.
        if(_dicMails.ContainsKey(mail.Id))
        {
            _dicMails[mail.Id].Copy(mail);
            return;
        }
        FillMail(mail);
        _dicMails.Add(mail.Id, mail);
    }

    private void FillMail(GameMail mail)
    {
        if(mail.Type == EMailType.AutoDelivery)
        {
            // The Id must be a key of the auto-delivery table, otherwise the dictionary lookup
            // throws.
            var config = _autoDeliveryMail[mail.Id];
            mail.Title = LocalizationMgr.GetText(config.Title_l10n_key);
            mail.Content = LocalizationMgr.GetText(config.Content_l10n_key);
            mail.From = LocalizationMgr.GetText(config.Inscribe_l10n_key);
        }
    }

    public void Cache(IEnumerable<GameMail> mails)
    {
        foreach (var mail in mails)
        {
            Cache(mail);
        }
    }

    public GameMail GetMail(string id)
    {
        if (_dicMails.TryGetValue(id, out GameMail mail))
        {
            return mail;
        }
        return null;
    }

    public bool HasMail(string id)
    {
        return _dicMails.ContainsKey(id);
    }

    public IList<GameMail> GetAll()
    {
        var now = ZZTimeHelper.UtcNow();
        // After sorting, the mail with the newest SendTime comes first.
        var list = _dicMails.Values.Where(m => m.ExpireTime > now && !m.IsDeleted).ToList();
        SortMails(list);
        return list;
    }

    public int UnreadMailCount
    {
        get
        {
            var now = ZZTimeHelper.UtcNow();
            // A mail counts when it is unread or still has an untaken reward, so a read mail with
            // drops but no RewardTaken flag still counts.
            return _dicMails.Values.Count(m => m.ExpireTime > now && !m.IsDeleted && (!m.IsRead || !m.HasReward));
        }
    }

    public string PrintCacheMails()
    {
        return JsonConvert.SerializeObject(_dicMails, Formatting.Indented);
    }
}
