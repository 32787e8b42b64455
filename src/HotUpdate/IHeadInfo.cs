/*
 * Contract for a unit's head display. It is bound to a UnitData through SetUnit and exposes head
 * and chat roots. Separate Validate calls refresh position, text, hp, title and icon.
 */
using UnityEngine;
namespace HotUpdate
{
    public interface IHeadInfo
    {
        bool Released { get;  }
        bool Active { get; }
        void SetUnit(UnitData unit);
        void Release();
        GameObject HeadRoot { get; }
        GameObject ChatRoot { get; }
        void ShowChat(GameObject o);
        void ClearChat();
        void ValidatePosition(bool validateBinder = false);
        void ValidateText();
        void ValidateHp();
        void ValidateHpActive();
        bool SetActive(bool value);
        void ValidateTitle();
        void ValidateIcon();
    }
}
