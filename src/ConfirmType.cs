/// <summary>Kinds of NoticeConfirmPopupPanel (its Init type): 通用确认 is the usual two-button confirm.</summary>
public enum ConfirmType
{
    通用确认 = 2,
}
