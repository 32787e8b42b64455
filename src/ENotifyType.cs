/// <summary>
/// The Type column of the notification table: which local reminders a row belongs to.
/// </summary>
public static class ENotifyType
{
    /// <summary>A reminder repeated every day at the row's time.</summary>
    public const int Daily = 1;
    /// <summary>The reminder sent once while a rank event runs.</summary>
    public const int RankEvent = 2;
}
