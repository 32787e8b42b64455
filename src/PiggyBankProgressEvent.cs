using cfg;
using UnityEngine;

/// <summary>
/// Progress notification; type selects the event kind listed below.
/// </summary>
public class PiggyBankProgressEvent
{
    //1=储蓄 2=姜饼 3=营救 4=钓竿
    public int type;
    public int addProgress;
}
