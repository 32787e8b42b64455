/*
 * Event struct carrying whether the notice setting is switched on.
 */
using cfg;
using GameCore;

public struct SNoticeSettingEvent
{
    public bool isOpen;
}
