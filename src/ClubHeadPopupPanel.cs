/*
 * Picker for a club emblem's avatar and frame. Start takes the current pair from the joined club's
 * stored key or from the configured defaults. It then builds one button per avatar table entry and
 * one per frame table entry, marking the entries that match the current pair. Taps move the
 * selected marker and preview that part on the ClubHead. Save joins both parts into an
 * "avatar#frame" key, hands it to OnChange and closes; for a joined club it also sends the key to
 * the server when it differs from the stored one.
 */
using System;
using System.Collections.Generic;
using asap.core;
using cfg;
using game;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ClubHeadPopupPanel : MonoBehaviour
{
    /// <summary>
    /// Callback set by the opening panel, which receives the combined key on save.
    /// </summary>
    public Action<string> OnChange;
    /// <summary>
    /// Marker objects held in the same order as the avatar and frame table lists, so iconIndex and
    /// frameIndex address the marker that is currently on.
    /// </summary>
    List<GameObject> iconSelecteds = new List<GameObject>();
    List<GameObject> frameSelecteds = new List<GameObject>();

    private Button btn_close;
    private Button btn_mask;
    private Button btn_save;
    private ClubHead club_head;
    private TMP_Text text_title;
    private Transform iconContent;
    private Transform frameContent;
    private GameObject iconItem;
    private GameObject frameItem;
    private string iconUrl;
    private string frameUrl;
    private IUIService uIService;
    private List<ClubAvatar> avatars;
    private List<ClubFrame> frames;
    /// <summary>
    /// They stay 0 when the current url matches no table entry, so the first change then hides
    /// marker 0, which is already hidden.
    /// </summary>
    int iconIndex = 0;
    int frameIndex = 0;

    private void Awake() 
    {
        this.uIService = GContext.container.Resolve<IUIService>();
        this.btn_close = this.transform.Find("btn_close").GetComponent<Button>();
        this.btn_mask = this.transform.Find("mask").GetComponent<Button>();
        this.btn_save = this.transform.Find("root/btn_save/btn_green").GetComponent<Button>();
        this.club_head = this.transform.Find("root/btn_head").GetComponent<ClubHead>();
        this.text_title = this.transform.Find("root/text_title").GetComponent<TMP_Text>();
        this.iconContent = this.transform.Find("root/ScrollView1/Viewport/Content");
        this.frameContent = this.transform.Find("root/ScrollView2/Viewport/Content");
        this.iconItem = this.transform.Find("root/ScrollView1/Viewport/Content/icon").gameObject;
        this.frameItem = this.transform.Find("root/ScrollView2/Viewport/Content/frame").gameObject;
        // Templates are hidden and only cloned by SetScrollView.
        this.iconItem.SetActive(false);
        this.frameItem.SetActive(false);
    }

    private void Start() {
        this.btn_close.onClick.AddListener(OnClose);
        this.btn_mask.onClick.AddListener(OnClose);
        this.btn_save.onClick.AddListener(OnClickSave);
        int avatarIndex = GContext.container.Resolve<Tables>().TbGlobalConfig.ClubInitAvatar;
        // This local frameIndex shadows the field; it only indexes the frame table here and leaves
        // the field at 0.
        int frameIndex = GContext.container.Resolve<Tables>().TbGlobalConfig.ClubInitFrame;
        iconUrl = GContext.container.Resolve<Tables>().TbClubAvatar[avatarIndex].Avatar;
        frameUrl = GContext.container.Resolve<Tables>().TbClubFrame[frameIndex].Frame;
        ClubService clubService = GContext.container.Resolve<ClubService>();
        if (clubService.IsClubJoined())
        {
            ClubSettingData curGroupSettingData = clubService.myClubInfo.clubSettingData;
            this.text_title.text = LocalizationMgr.GetText("UI_ClubCreatePopupPanel_8");
            if (curGroupSettingData != null && !string.IsNullOrEmpty(curGroupSettingData.icon))
            {
                // The stored key splits on '#' into avatar then frame, the same format OnClickSave
                // writes.
                string[] urls = curGroupSettingData.icon.Split('#');
                iconUrl = urls[0];
                frameUrl = urls[1];
            }
        }
        else
        {
            this.text_title.text = LocalizationMgr.GetText("UI_ClubCreatePopupPanel_1");
        }
        this.SetScrollView();
        this.club_head.SetIcon(this.iconUrl);
        this.club_head.SetFrame(this.frameUrl);
    }

    private void SetScrollView()
    {
        avatars = GContext.container.Resolve<Tables>().TbClubAvatar.DataList;
        frames = GContext.container.Resolve<Tables>().TbClubFrame.DataList;
        for (int i = 0; i < avatars.Count; i++)
        {
            // ii is a per-iteration copy, so each listener passes its own index and not the final
            // loop value.
            int ii = i;
            var avatar = avatars[i];
            GameObject item = GameObject.Instantiate(iconItem, iconContent);
            item.SetActive(true);
            Image icon = item.transform.Find("icon").GetComponent<Image>();
            uIService.SetImageSprite(icon, avatar.Avatar);
            var selected = item.transform.Find("selected").gameObject;
            // Turns on the marker for the entry whose url equals the current avatar and records
            // its index for ChangeIcon.
            selected.SetActive(avatar.Avatar == iconUrl);
            if (avatar.Avatar == iconUrl)
            {
                iconIndex = ii;
            }
            this.iconSelecteds.Add(selected);
            item.GetComponent<Button>().onClick.AddListener(()=>{this.ChangeIcon(ii);});
        }
        for (int i = 0; i < frames.Count; i++)
        {
            int ii = i;
            var frame = frames[i];
            GameObject item = GameObject.Instantiate(frameItem, frameContent);
            item.SetActive(true);
            Image icon = item.transform.Find("icon").GetComponent<Image>();
            uIService.SetImageSprite(icon, frame.Frame);
            var selected = item.transform.Find("selected").gameObject;
            selected.SetActive(frame.Frame == frameUrl);
            if (frame.Frame == frameUrl)
            {
                frameIndex = ii;
            }
            this.frameSelecteds.Add(selected);
            item.GetComponent<Button>().onClick.AddListener(()=>{this.ChangeFrame(ii);});
        }
    }
    
    /// <summary>
    /// Hides the marker at the stored index before moving it, so the old marker goes off before the
    /// new one comes on; then it previews the chosen avatar.
    /// </summary>
    private void ChangeIcon(int index)
    {
        this.iconSelecteds[this.iconIndex].SetActive(false);
        this.iconIndex = index;
        this.iconSelecteds[this.iconIndex].SetActive(true);
        this.iconUrl = avatars[index].Avatar;
        this.club_head.SetIcon(this.iconUrl);
    }

    private void ChangeFrame(int index)
    {
        this.frameSelecteds[this.frameIndex].SetActive(false);
        this.frameIndex = index;
        this.frameSelecteds[this.frameIndex].SetActive(true);
        this.frameUrl = frames[index].Frame;
        this.club_head.SetFrame(this.frameUrl);
    }

    private async void OnClickSave()
    {
        // Blocks repeat taps; the panel is destroyed right after, so the button is never
        // re-enabled.
        this.btn_save.enabled = false;
        string iconkey = this.iconUrl + "#" + this.frameUrl;
        // The key is handed to OnChange and the panel is destroyed before the server update is
        // awaited, so the opener gets the key even if the update fails.
        OnChange?.Invoke(iconkey);
        OnClose();
        ClubService clubService = GContext.container.Resolve<ClubService>();
        if (clubService.IsClubJoined())
        {
            // Edits the club's stored settings object in place and then sends it; comparing the
            // keys first skips the request when nothing changed.
            ClubSettingData newClub = clubService.myClubInfo.clubSettingData;
            if (iconkey != newClub.icon)
            {
                newClub.icon = iconkey;
                bool result = await clubService.UpdateClub(newClub);
                if (result)
                {
                    ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_39"));
                }
            }
        }
    }
    
    private void OnClose()
    {
        UIManager.Instance.DestroyUI(UITypes.ClubHeadPopupPanel);
    }
}
