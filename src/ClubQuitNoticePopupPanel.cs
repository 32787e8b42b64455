/*
 * Confirmation popup shown when leaving a club. Start resolves ClubService and shows either a
 * plain leave button or, for an Owner whose club still has other members, a button that opens the
 * heir-selection popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using game;
using asap.core;

public class ClubQuitNoticePopupPanel : MonoBehaviour
{
    Button btn_close;
    Button btn_leave;
    Button btn_choose;
    private ClubService clubService;

    private void Awake()
    {
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        btn_leave = transform.Find("root/btn_leave/btn_green").GetComponent<Button>();
        btn_choose = transform.Find("root/btn_choose/btn_green").GetComponent<Button>();
    }

    private void Start()
    {
        clubService = GContext.container.Resolve<ClubService>();
        btn_leave.onClick.AddListener(OnLeave);
        btn_choose.onClick.AddListener(OnChoose);
        btn_close.onClick.AddListener(ClosePanel);
        // curMembers > 1 means someone besides the owner remains, so an owner who is alone just
        // leaves.
        bool show = clubService.memberRole == EMemberRole.Owner && clubService.myClubInfo.curMembers > 1;
        btn_leave.gameObject.SetActive(!show);
        btn_choose.gameObject.SetActive(show); ;
    }

    void OnLeave()
    {
        // Disabling the component stops repeat clicks while the quit request is sent.
        btn_leave.enabled = false;
        clubService.QuitClub("0");
        ClosePanel();
    }

    async void OnChoose()
    {
        btn_close.enabled = false;
        // The notice is destroyed before the heir popup is awaited, so only the new popup remains.
        ClosePanel();
        await GameCore.UIManager.Instance.ShowUI(UITypes.ClubChooseHeirPopupPanel);
    }

    void ClosePanel()
    {
        GameCore.UIManager.Instance.DestroyUI(UITypes.ClubQuitNoticePopupPanel);
    }
}
