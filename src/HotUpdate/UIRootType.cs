/*
 * UI root kinds with explicit values 0 to 12 and no gaps. A new kind appended as 13 leaves the
 * existing values unchanged.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace HotUpdate
{
    //UI根节点NameType
    public enum UIRootType
    {
        SceneUI = 0,
        Hurt = 1,
        MainUI = 2,
        MainTopUI = 3,
        UI = 4,
        Special = 5,
        Special2 = 6,
        PopUI = 7,
        NoticeUI = 8,
        AfficheUI = 9,
        Tip = 10,
        Top = 11,
        SpecialTop = 12,
    }
}
