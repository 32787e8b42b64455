/*
 * Two values, 1 and 2; no member is 0, so a default TargetType matches neither.
 */
namespace HotUpdate.Play
{
    public enum TargetType
    {
        MailBox = 1,
        Notice = 2,
    }
}
