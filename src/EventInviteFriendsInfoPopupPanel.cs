/*
 * Help popup for the invite event: both the close button and the background mask destroy the panel
 * through the UI manager.
 */
using UnityEngine;
using UnityEngine.UI;
using GameCore;

public class EventInviteFriendsInfoPopupPanel : MonoBehaviour
{
    private Button btn_close, btn_mask;

    private void Awake()
    {
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        btn_mask = transform.Find("mask").GetComponent<Button>();
    }

    void Start()
    {
        btn_close.onClick.AddListener(OnClickClose);
        btn_mask.onClick.AddListener(OnClickClose);
    }

    private void OnClickClose()
    {
        UIManager.Instance.DestroyUI(UITypes.FishingSocialInviteFriendsInfoPopupPanel);
    }
}
