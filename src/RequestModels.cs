/*
 * Data shapes for mail exchange. GameMail is the mail that is cached and shown, and the request
 * and response classes carry the fetch, state-update and send calls. EMailState is a bit set whose
 * flags combine in GameMail.State.
 */
using System;
using System.Collections.Generic;

public class GameMail
{
    public string Id { get; set; }
    public EMailType Type { get; set; }
    public DateTime SendTime { get; set; }
    public DateTime ExpireTime { get; set; }
    public EMailState State { get; set; }
    public string Title { get; set; }
    public string From { get; set; }
    public string Content { get; set; }
    public int[] DropIds { get; set; }

    public bool HasDrops => DropIds != null && DropIds.Length > 0;
    /// <summary>
    /// True when there is nothing left to claim. A mail without drops counts as rewarded, so an
    /// empty DropIds gives true whatever State holds.
    /// </summary>
    public bool HasReward => !HasDrops || (State & EMailState.RewardTaken) == EMailState.RewardTaken;
    /// <summary>
    /// A State of 5 (HasRead | RewardTaken) gives IsRead true and IsDeleted false.
    /// </summary>
    public bool IsRead => (State & EMailState.HasRead) == EMailState.HasRead;
    public bool IsDeleted => (State & EMailState.HasDeleted) == EMailState.HasDeleted;

    /// <summary>
    /// DropIds ends up shared by reference with the source mail; the array itself is not copied.
    /// </summary>
    public void Copy(GameMail mail)
    {
        Id = mail.Id;
        Type = mail.Type;
        SendTime = mail.SendTime;
        ExpireTime = mail.ExpireTime;
        State = mail.State;
        Title = mail.Title;
        From = mail.From;
        Content = mail.Content;
        DropIds = mail.DropIds;
    }
}
public class FetchMailRequest
{
    public DateTime? lastSyncTime;
}
public class FetchMailResp
{
    public bool success;
    public List<GameMail> mails;
    public string error;
}

public class MailStateInfo
{
    public string Id { get; set; }
    public EMailState state { get; set; }
    public MailStateInfo(GameMail mail, EMailState newState)
    {
        Id = mail.Id.ToString();
        // The new flag is ORed onto the current state, so flags are only ever added: HasRead (1)
        // plus RewardTaken (4) yields 5.
        state = mail.State | newState;
    }
}

public class UpdateMailStateRequest
{
    public MailStateInfo[] mailStates;
}

public class UpdateMailStateResp
{
    public bool success;
    public MailStateInfo[] states;
}

public class FetchMailEvt
{
    DateTime TimeStamp;
}

public enum EMailType
{
    System,
    AutoDelivery,
}

/// <summary>
/// Each value is a distinct bit, so states combine without overlapping.
/// </summary>
[Flags]
public enum EMailState
{
    None = 0,
    HasRead = 1 << 0,
    HasDeleted = 1 << 1,
    RewardTaken = 1 << 2,
}

public class MailInfo
{
    public string Id { get; set; }
    public EMailType Type { get; set; }
    /// <summary>
    /// This is a count of days, whereas GameMail carries an absolute ExpireTime.
    /// </summary>
    public int expireDays { get; set; }
    public string Title { get; set; }
    public string From { get; set; }
    public string Content { get; set; }
    public int[] DropIds { get; set; }
}

public class SendMailRequest
{
    public MailInfo[] mailInfos;
}

public class SendMailResp
{
    public bool success;
    public List<GameMail> mails;
    public string error;
}
