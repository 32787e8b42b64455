/// <summary>
/// Mail categories with fixed integer values: mail, gift and head.
/// </summary>
public enum MailType
{
    mail = 0,
    gift = 1,
    head = 2,
}
