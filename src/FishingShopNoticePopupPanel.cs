/*
 * Reuses the BindAccountPopupPanel behaviour, but closes by destroying the shop notice panel
 * instead.
 */
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;

public class FishingShopNoticePopupPanel : BindAccountPopupPanel
{
    protected override void OnClose()
    {
        GameCore.UIManager.Instance.DestroyUI(UITypes.FishingShopNoticePopupPanel);
    }
}
