/*
 * A mailbox that never unlocks and holds no mail, for products without one. Each async call yields
 * once. Deletes and read marks then report success, and reward claims report failure. GetAllMail
 * returns a new empty list on every call.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// 用来兼容没有邮箱的产品
/// </summary>
public class EmptyMailService : IInGameMailService
{
    /// <summary>
    /// Always reads false; assignments are ignored.
    /// </summary>
    public bool IsUnlock { get => false; set { } }

    public async Task<bool> DelMail(GameMail mail)
    {
        await Task.Yield();
        return true;
    }

    public async Task<bool> DelMail(GameMail[] mails = null)
    {
        await Task.Yield();
        return true;
    }

    public async Task FetchMail()
    {
        await Task.Yield();
    }

    public IList<GameMail> GetAllMail()
    {
        return new List<GameMail>();
    }

    public void Init()
    {
    }

    public async Task<bool> MarkRead(GameMail mail)
    {
        await Task.Yield();
        return true;
    }

    public async Task<bool> MarkRead(GameMail[] mails = null)
    {
        await Task.Yield();
        return true;
    }

    public void Reset()
    {
    }

    public async Task<bool> TakeReward(GameMail mail)
    {
        await Task.Yield();
        return false;
    }

    public async Task<bool> TakeReward(GameMail[] mails = null)
    {
        await Task.Yield();
        return false;
    }
}
