/*
 * Lets the player pick an avatar and change their name. Start builds one Facebook slot followed by
 * one slot per table avatar, marks the slot that matches the saved avatar, and previews the pick
 * in head. ClickItem moves the selection, and OnClickSave writes it back through the user service
 * only when it changed. The shared index field encodes the selection: zero or more is a position
 * in headItems and userAvatars, and -1 is the Facebook slot. Linking Facebook through that slot
 * also grants a configured reward item.
 */
using asap.core;
using cfg;
using game;
using GameCore;
using PlayFab;
using SimpleJSON;
using System.Collections.Generic;
using tysdk;
using UnityEngine;
using UnityEngine.UI;

public class PlayerHeadPopupPanel : MonoBehaviour
{
    IUserService userService;

    public Button btn_mask;
    public Button btn_close;
    public Head head;
    public TMPro.TMP_Text text_name;
    public Button btn_name;

    public Button btn_save;

    /// <summary>
    /// Holds the single Facebook slot; index -1 maps to position 0 through -index - 1.
    /// </summary>
    List<HeadItem> platformHead = new List<HeadItem>();
    List<HeadItem> headItems = new List<HeadItem>();
    public Transform content;
    public GameObject item;

    List<UserAvatar> userAvatars = new List<UserAvatar>();
    /// <summary>
    /// url is the current pick shown in the preview, and headUrl is the avatar saved when the panel
    /// opened; OnClickSave compares the two.
    /// </summary>
    string url;
    string headUrl;
    int index;
    HeadItem headItem_fb;
    private void Awake()
    {
        userAvatars = GContext.container.Resolve<Tables>().TbUserAvatar.DataList;
        userService = GContext.container.Resolve<IUserService>();

        btn_mask = transform.Find("mask").GetComponent<Button>();
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        head = transform.Find("root/btn_head").GetComponent<Head>();
        text_name = transform.Find("root/btn_head/text_name").GetComponent<TMPro.TMP_Text>();
        btn_name = transform.Find("root/btn_head/text_name/btn_change").GetComponent<Button>();

        btn_save = transform.Find("root/btn_save/btn_green").GetComponent<Button>();

        content = transform.Find("root/ScrollView1/Viewport/Content/Item/panel_head").GetComponent<Transform>();
        item = transform.Find("root/ScrollView1/Viewport/Content/Item/panel_head/head").gameObject;
        GContext.container.Resolve<GuideDataCenter>().InspectTriggerGuide("PlayerHeadPopupPanel", "", "");
    }
    private void Start()
    {
        // The template stays hidden; only its clones are shown.
        item.SetActive(false);
        text_name.text = userService.DisplayName;
        url = headUrl = userService.AvatarUrl;

        btn_save.onClick.AddListener(OnClickSave);
        btn_name.onClick.AddListener(OnClickName);
        btn_mask.onClick.AddListener(OnClickClose);
        btn_close.onClick.AddListener(OnClickClose);


        index = 0;
        platformHead = new List<HeadItem>();
        {
            var go = Instantiate(item, content);
            go.SetActive(true);
            headItem_fb = go.AddComponent<HeadItem>();
            headItem_fb.SetSelected(false);
            // Until a Facebook avatar is known, the slot shows a built-in sprite, and clicking it
            // starts account linking instead of selecting.
            headItem_fb.SetUrlAsync("sp_avatar_33");
            platformHead.Add(headItem_fb);

            headItem_fb.onClick = OnBtnFacebook;

            var accountInfo = userService.EAccoutUrl;
            if (accountInfo != null && accountInfo.Count > 0)
            {
                if (accountInfo.TryGetValue(EAccoutType.Facebook.ToString(), out var facebookAvatar))
                {
                    headItem_fb.SetUrlAsync(facebookAvatar);
                    headItem_fb.SetSelected(url == facebookAvatar);

                    // If the saved avatar is the Facebook one, -1 marks that slot as current. A
                    // table avatar with the same URL later in the loop would still override it.
                    if (url == facebookAvatar)
                    {
                        index = -1;
                    }

                    headItem_fb.onClick = () =>
                    {
                        ClickItem(-1, facebookAvatar);
                    };

                    headItem_fb.transform.Find("tag_facebook").gameObject.SetActive(true);
                }
            }
            else
            {
                index = 0;
            }
        }

        for (int i = 0; i < userAvatars.Count; i++)
        {
            var go = Instantiate(item, content);
            go.SetActive(true);
            var headItem = go.AddComponent<HeadItem>();
            headItem.SetSelected(false);
            var itemUrl = userAvatars[i].Avatar;
            var clickindex = i;
            headItem.onClick = () =>
            {
                ClickItem(clickindex, itemUrl);
            };

            headItems.Add(headItem);
            // With no saved avatar, the configured initial avatar is chosen; otherwise the entry
            // whose URL equals the saved one wins. Later matches override earlier ones.
            if (string.IsNullOrEmpty(headUrl))
            {
                if (userAvatars[i].ID == GContext.container.Resolve<Tables>().TbGlobalConfig.InitAvatar)
                {
                    index = i;
                }
            }
            else if (userAvatars[i].Avatar == headUrl)
            {
                index = i;
            }
        }

        if (index >= headItems.Count)
        {
            index = 0;
        }

        // A saved URL that matches neither Facebook nor the table leaves index at 0, so the first
        // table avatar becomes selected and replaces url.
        if (index >= 0)
        {
            headItems[index].SetSelected(true);
            url = userAvatars[index].Avatar;
        }

        head.SetData(url);


        // Images load in a second pass over the same positions, so headItems[i] shows
        // userAvatars[i].
        for (int i = 0; i < userAvatars.Count; i++)
        {
            headItems[i].SetUrlAsync(userAvatars[i].Avatar);
        }
    }
    private async void OnClickName()
    {
        btn_name.enabled = false;
        var obj = await UIManager.Instance.GetUIAsync(UITypes.PlayerNamePopupPanel);
        PlayerNamePopupPanel panel = obj.GetComponent<PlayerNamePopupPanel>();
        // Passes the name label to the name popup.
        panel.Show(text_name);

        btn_name.enabled = true;

    }
    private void ClickItem(int _index, string avatar)
    {
        if (index == _index)
        {
            return;
        }

        // Deselects the old slot and selects the new one using the same sign rule. For example,
        // moving from -1 to 2 clears platformHead[0], then marks headItems[2].
        if (index >= 0)
        {
            headItems[index].SetSelected(false);
        }
        else
        {
            platformHead[-index - 1].SetSelected(false);
        }

        index = _index;
        if (index >= 0)
        {
            headItems[index].SetSelected(true);
        }
        else
        {
            platformHead[-index - 1].SetSelected(true);
        }

        url = avatar;
        head.SetData(url);
    }

    void OnClickSave()
    {
        // Saves only a non-empty pick that differs from the avatar saved when the panel opened;
        // the panel closes either way.
        if (!string.IsNullOrEmpty(url))
        {
            if (headUrl != url)
            {
                userService.UpdateAvatarUrl(url);
                ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_13"));
            }
        }
        OnClickClose();
    }

    void OnClickClose()
    {
        UIManager.Instance.DestroyUI(UITypes.PlayerHeadPopupPanel);
    }

    private async void OnBtnFacebook()
    {
        // A failed link changes nothing. After a successful link, the Facebook slot switches from
        // linking to selecting, but it is not selected until it is clicked.
        var binged = await userService.LinkAccount(EAccoutType.Facebook);
        if (binged)
        {
            PlayFabMgr.Instance.UpdateUserDataValue(EAccoutType.Facebook.ToString(), "1", true);
            var accountInfo = userService.EAccoutUrl;
            if (accountInfo != null && accountInfo.Count > 0)
            {
                if (accountInfo.TryGetValue(EAccoutType.Facebook.ToString(), out var facebookAvatar))
                {
                    headItem_fb.SetUrlAsync(facebookAvatar);
                    headItem_fb.onClick = () =>
                    {
                        ClickItem(-1, facebookAvatar);
                    };

                    headItem_fb.transform.Find("tag_facebook").gameObject.SetActive(true);
                }
            }
            GetReward();
        }
    }

    void GetReward()
    {
        // Grants the configured link reward after each successful link from this panel. It then
        // publishes a ShowData carrying the item, followed by an empty one, and refreshes the shop
        // SKUs.
        int rewardId = GContext.container.Resolve<Tables>().TbGlobalConfig.AccountLinkReward;
        var tempItemData = GContext.container.Resolve<GameCore.PlayerItemData>().GetItemDataOne(rewardId);
        GContext.container.Resolve<GameCore.PlayerItemData>().AddItem(tempItemData, false);
        GContext.Publish(new ShowData(tempItemData));
        GContext.Publish(new ShowData());
        GContext.container.Resolve<PlayerShopData>().GetSKUs();
    }
}
