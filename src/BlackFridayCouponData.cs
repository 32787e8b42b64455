/*
 * Holds the player's coupon state: which fishing event and coupon row it belongs to, when it was
 * activated, and whether it was bought. UploadData saves this state to PlayFab under
 * PlayFabDataKey as nine comma-separated integers, and LoadData reads them back. UpdateData and
 * SetStateBought change the state and upload it at once. IsActive and RemainingTime combine the
 * event's window from TbFishingEvent with the coupon's own duration from TbEventCoupon, measured
 * from ActivateTime.
 */
using System;
using System.Linq;
using GameCore;
using LitJson;
using asap.core;

public class BlackFridayCouponData
{
    private readonly cfg.Tables _tables = GContext.container.Resolve<cfg.Tables>();
    private readonly cfg.TbEventCoupon _tableCoupon = GContext.container.Resolve<cfg.Tables>().TbEventCoupon;
    private bool _isBought;
    public int EventId { get; private set; }
    public int RedirectId { get; private set; }
    public const string PlayFabDataKey = "BlackFridayCouponDate";
    public DateTime ActivateTime = new DateTime(1996, 11, 28);
    public bool IsBought => _isBought;
    public TimeSpan RemainingTime
    {
        get
        {
            var endTime = DateTime.Parse((_tables.TbFishingEvent[EventId].TimeDefinition as cfg.LimitedTime)?.EndTime);
            var deadline = ActivateTime + TimeSpan.FromSeconds(EventDuration);
            // The coupon ends at whichever comes first: the event end, or ActivateTime plus
            // EventDuration seconds. For example, a coupon activated at 10:00 with Time 7200 in an
            // event ending at 11:00 counts down to 11:00. The result turns negative once that
            // moment passes.
            return (endTime < deadline ? endTime : deadline) - ZZTimeHelper.UtcNow();
        }
    }
    public bool DoesPop = true;
    public bool IsWithinEventTime
    {
        get
        {
            var time = ZZTimeHelper.UtcNow();
            var fEvent = _tables.TbFishingEvent[EventId];
            return time >= DateTime.Parse((fEvent.TimeDefinition as cfg.LimitedTime)?.StartTime) && time < DateTime.Parse((fEvent.TimeDefinition as cfg.LimitedTime)?.EndTime);
        }
    }
    /// <summary>
    /// The key checks come first, so the table indexers used later in IsWithinEventTime and
    /// EventDuration only run for ids present in both tables.
    /// </summary>
    public bool IsActive => _tables.TbFishingEvent.DataMap.ContainsKey(EventId) &&
                            _tableCoupon.DataMap.ContainsKey(RedirectId) &&
                            IsWithinEventTime &&
                            ZZTimeHelper.UtcNow() <=  ActivateTime + TimeSpan.FromSeconds(EventDuration) && !IsBought;
    public int Multiplier => GContext.container.Resolve<cfg.Tables>().TbEventCoupon[RedirectId].Multiple;
    public int EventDuration => GContext.container.Resolve<cfg.Tables>().TbEventCoupon[RedirectId].Time;

    public void LoadData(string s)
    {
        var numbers = s.Split(',').Select(int.Parse).ToArray();
        ActivateTime = new DateTime(numbers[0], numbers[1], numbers[2], numbers[3], numbers[4], numbers[5]);
        EventId = numbers[6];
        // A string with only seven numbers carries no coupon row or bought flag, so those fall
        // back to 0 and not bought.
        if (numbers.Length < 9)
        {
            _isBought = false;
            RedirectId = 0;
            return;
        }
        RedirectId = numbers[7];
        _isBought = numbers[8] == 1;
    }

    public void UploadData()
    {
        var numbers = $"{ActivateTime.Year},{ActivateTime.Month},{ActivateTime.Day},{ActivateTime.Hour},{ActivateTime.Minute},{ActivateTime.Second},{EventId},{RedirectId},{(IsBought?1:0)}";
        PlayFabMgr.Instance.UpdateUserDataValue(PlayFabDataKey,numbers, true);
    }

    public void UpdateData(cfg.FishingEvent e)
    {
        // Only events of Type 3 and SubType 9 start a coupon. Seeing the same event again keeps
        // the existing activation time and bought state.
        if (e.Type != 3 || e.SubType != 9 || e.ID == EventId)
        {
            return;
        }
        EventId = e.ID;
        RedirectId = e.RedirectID;
        ActivateTime = ZZTimeHelper.UtcNow();
        _isBought = false;
        UploadData();
    }

    public void SetStateBought()
    {
        _isBought = true;
        UploadData();
    }
}
