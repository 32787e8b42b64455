using UnityEngine;
using UnityEngine.UI;
using System;
using GameCore;
using SimpleJSON;
using PlayFab.ClientModels;
using asap.core;
using Object = UnityEngine.Object;

public class FishingNoticePopupPanel : MonoBehaviour
{

    public enum NoticeType
    {
        /// <summary>
        /// Values are indices into noticeList; keep enum order matching the child objects.
        /// </summary>
        RECONNECTED = 0,//重新链接
        UPDATE,//更新
        MAINTENANCE,//维护
    }

    private static FishingNoticePopupPanel _instance;
    private static NoticeType? _pendingType;
    public GameObject[] noticeList;
    public Action OnOkButtonClick;

    /// <summary>
    /// ShowInit is async and not awaited, so on the first call _instance can still be null here and
    /// the notice is then shown once loading completes.
    /// </summary>
    public FishingNoticePopupPanel Show(FishingNoticePopupPanel.NoticeType type = NoticeType.RECONNECTED)
    {
        _pendingType = type;
        ShowInit();
        ShowPending();

        return _instance;
    }

    static async void ShowInit()
    {
        if (_instance == null)
        {
            var panel = await UIManager.Instance.GetUIAsync(UITypes.FishingNoticePopupPanel);
            if (panel != null)
            {
                _instance = panel.GetComponent<FishingNoticePopupPanel>();
                ShowPending();
            }
        }
    }

    /// <summary>
    /// Shows the notice last asked for, once the panel is loaded, and clears the request.
    /// </summary>
    static void ShowPending()
    {
        if (_instance != null && _pendingType.HasValue)
        {
            _instance.transform.SetAsLastSibling();
            _instance.ShowNotice(_pendingType.Value);
            _pendingType = null;
        }
    }


    private void ShowNotice(NoticeType type)
    {
        // Exactly one entry is active: the one whose position equals the type value.
        for (int i = 0; i < noticeList.Length; i++)
        {
            noticeList[i].SetActive(i == (int)type);
        }
    }
}
