/*
 * Drives the invite-friends popup. On open it reads the invite milestone table, places tick marks
 * and milestone rewards along a progress bar, and fills the bar from the player's invite count. It
 * also starts generating a personal invite link in the background. The two share buttons use that
 * link, so they do nothing until the asynchronous generation has stored it. Awake only gathers
 * services and child widgets. Start depends on those fields and on the table having at least one
 * row, because the last row supplies the goal count and the big reward.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using TMPro;
using asap.core;
using cfg;
using game;
using GameCore;
using UnityNative.Sharing;
using tysdk;

public class EventInviteFriends : MonoBehaviour
{
    /// <summary>
    /// Created on the first link share and reused for later shares.
    /// </summary>
    private IUnityNativeSharing adapter;
    private Button btn_close, btn_mask, btn_questionmark;

    private Image bar;
    private GameObject scale;   //bar刻度线
    private TMP_Text text_num;

    private RewardItemNew bigReward;
    /// <summary>
    /// Width of the reward strip; both tick marks and small rewards are positioned as fractions of
    /// it.
    /// </summary>
    private float rewardWidth;
    private RewardItemNew[] smallReward;

    private Button btn_invite_link;
    private Button btn_invite_fb;

    private string inviteLink;

    /// <summary>
    /// Milestone rows; the last one is treated as the final goal, so its NumInvite becomes maxNum
    /// and its reward goes to bigReward.
    /// </summary>
    private List<Invite> invites;
    private int maxNum;
    private int maxIndex;
    private Tables tables;
    private PlayerItemData playerItemData;
    private FriendService friendService;

    private void Awake()
    {
        friendService = GContext.container.Resolve<FriendService>();
        playerItemData = GContext.container.Resolve<PlayerItemData>();
        tables = GContext.container.Resolve<Tables>();
        invites = tables.TbInvite.DataList;
        maxIndex = invites.Count - 1;
        maxNum = invites[maxIndex].NumInvite;
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        btn_mask = transform.Find("mask").GetComponent<Button>();
        btn_questionmark = transform.Find("root/btn_questionmark").GetComponent<Button>();
        bar = transform.Find("root/bg_bar/bar").GetComponent<Image>();
        scale = transform.Find("root/bg_bar/bar/scale").gameObject;
        text_num = transform.Find("root/bg_done/text_num").GetComponent<TMP_Text>();
        bigReward = transform.Find("root/bigreward/reward").GetComponent<RewardItemNew>();
        Transform rewardParents = transform.Find("root/reward");
        rewardWidth = rewardParents.GetComponent<RectTransform>().rect.width;
        // Collected in hierarchy order; slot i shows milestone row i.
        smallReward = rewardParents.GetComponentsInChildren<RewardItemNew>();
        
        btn_invite_link = transform.Find("root/btn_invite_link/btn_green").GetComponent<Button>();
        btn_invite_fb = transform.Find("root/btn_invite_fb/btn_green").GetComponent<Button>();
    }

    void Start()
    {
        // The returned value is used as a count: the reward at row i shows as received when i is
        // below it, and the big reward at maxIndex follows the same rule.
        int state = friendService.OnReceiveLinkAward();
        btn_close.onClick.AddListener(OnClickClose);
        btn_mask.onClick.AddListener(OnClickClose);
        btn_questionmark.onClick.AddListener(OnClickQuestionmark);
        btn_invite_link.onClick.AddListener(OnClickInviteLink);
        btn_invite_fb.onClick.AddListener(OnClickInviteFB);

        //刻度线
        for (int i = 1; i < maxNum; i++)  //跳过开头和结尾
        {
            // One tick per whole invite count strictly between 0 and maxNum, at x = (i / maxNum -
            // 0.5) * rewardWidth; e.g. maxNum 5 and width 500 give ticks at -150, -50, 50 and 150.
            GameObject _scale = GameObject.Instantiate(scale, bar.transform);
            _scale.transform.localPosition = new Vector3((((float)i / maxNum) - 0.5f) * rewardWidth, 0, 0);
        }

        //奖励
        for (int i = 0; i < maxIndex; i++)  //跳过结尾
        {
            // Rows beyond the number of small slots are skipped rather than failing; the last row
            // is excluded by the loop bound and shown as bigReward below.
            if (i < smallReward.Length)
            {
                // Without a gift icon the reward is drawn from the drop's item data; if that
                // lookup yields null the slot keeps whatever it showed before.
                if (string.IsNullOrEmpty(invites[i].GiftIcon))
                {
                    var itemData = playerItemData.GetItemDataOne(invites[i].DropID, 0);
                    if (itemData != null)
                    {
                        smallReward[i].SetData(itemData, true);
                    }
                }
                else
                {
                    smallReward[i].SetDropIcon(invites[i].GiftIcon, invites[i].DropID);
                }
                smallReward[i].SetReceived(i < state); //领取状态
                // Same formula as the ticks, so a milestone at NumInvite 2 of 5 sits on the second
                // tick.
                smallReward[i].transform.localPosition = new Vector3(((float)invites[i].NumInvite / maxNum - 0.5f) * rewardWidth, 0, 0);
            }
        }
        if (string.IsNullOrEmpty(invites[maxIndex].GiftIcon))
        {
            var itemData = playerItemData.GetItemDataOne(invites[maxIndex].DropID, 0);
            if (itemData != null)
            {
                bigReward.SetData(itemData, true, false);
            }
        }
        else
        {
            bigReward.SetDropIcon(invites[maxIndex].GiftIcon, invites[maxIndex].DropID);
        }
        bigReward.SetReceived(maxIndex < state);

        int num = friendService.InviteLinkNumber;
        // Counts above the goal are capped, e.g. 7 invites with a goal of 5 fill the bar and read
        // 5/5.
        if (num > maxNum)
        {
            num = maxNum;
        }
        bar.fillAmount = (float)num / maxNum;
        text_num.text = num.ToString() + "/" + maxNum.ToString();

        GenInviteLink();
    }

    private async void GenInviteLink()
    {
        // Cleared first so the share handlers treat the link as not ready while the request is
        // pending.
        inviteLink = "";
        var userService = GContext.container.Resolve<IUserService>();
        // Start does not wait for this await, so the link is stored only some time after the popup
        // opens.
        inviteLink = await AFHelper.Instance.GenInviteLink(userService.CustomId, userService.UserId);
    }

    private void OnClickClose()
    {
        UIManager.Instance.DestroyUI(UITypes.FishingSocialInviteFriendsPopupPanel);
    }

    private void OnClickQuestionmark()
    {
        UIManager.Instance.ShowUI(UITypes.FishingSocialInviteFriendsInfoPopupPanel);
    }

    private void OnClickInviteLink()
    {
        // Ignores taps until GenInviteLink has stored a non-empty link.
        if (string.IsNullOrEmpty(inviteLink))
        {
            return;
        }
        if (adapter == null)
        {
            adapter = UnityNativeSharing.Create();
        }
        // The localized message is formatted with the link and handed to the native share sheet.
        var msg = GameCore.LocalizationMgr.GetFormatTextValue("Invite_Link", inviteLink);
        adapter.ShareText(msg, true, "Select App To Share With");
    }

    private void OnClickInviteFB()
    {
        // Same readiness check as the link button.
        if (string.IsNullOrEmpty(inviteLink))
        {
            return;
        }
        var title = GameCore.LocalizationMgr.GetText("FBInvite_title");
        var content = GameCore.LocalizationMgr.GetText("FBInvite_content");
        UnityBridgeFunc.FBShareLink(title, content, inviteLink);
    }
}
