/*
 * Serves both to create a new club and to edit the settings of the club the player already belongs
 * to. OnEnable picks the mode. Joined players see the save button with fields filled from the
 * current settings, and everyone else sees the create button with the configured defaults. Arrow
 * buttons cycle the club type and the grade requirement. The head button opens ClubHeadPopupPanel,
 * which hands back an "avatar#frame" key. Create or save builds a ClubSettingData from the fields
 * and sends it through ClubService.
 */
using asap.core;
using Cysharp.Threading.Tasks;
using cfg;
using game;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ClubCreatePopupPanel : MonoBehaviour
{
    public Button btn_mask;
    public Button btn_close;
    public Button btn_head;
    public ClubHead club_head;
    public TMP_InputField inputField_name;
    public TMP_InputField inputField_desc;
    public Button btn_left_type;
    public TMP_Text text_type;
    public Button btn_right_type;
    public Button btn_left_required;
    public TMP_Text text_required;
    public Button btn_right_required;
    public Button btn_create;
    private TMP_Text text_create;
    public Button btn_save;
    public TMP_Text text_title;

    /// <summary>
    /// Index into EClubType, cycled through 0..2 by the type arrows and cast to a byte in
    /// NewClubSettingData.
    /// </summary>
    private int typeIndex = 0;
    /// <summary>
    /// Grade requirement, stepped by 100 within 0..1000 with wraparound at both ends.
    /// </summary>
    private int requiredLv = 0;
    private ClubSettingData curGroupSettingData;
    private ClubService clubService;
    /// <summary>
    /// Combined head key in "avatar#frame" form, the same format that ClubHead.SetData splits.
    /// </summary>
    private string iconUrl;
    /// <summary>
    /// Gold cost read from global config in Start; it is shown on the create button, and OnCreate
    /// checks it and deducts it.
    /// </summary>
    private int ClubCreationCashCost;
    private void Awake() 
    {
        this.btn_mask = this.transform.Find("mask").GetComponent<Button>();
        this.btn_close = this.transform.Find("btn_close").GetComponent<Button>();
        this.btn_head = this.transform.Find("root/btn_head").GetComponent<Button>();
        this.club_head = this.transform.Find("root/btn_head").GetComponent<ClubHead>();
        this.inputField_name = this.transform.Find("root/info/name/InputField_name").GetComponent<TMP_InputField>();
        this.inputField_desc = this.transform.Find("root/info/description/InputField_description").GetComponent<TMP_InputField>();
        this.btn_left_type = this.transform.Find("root/info/type/bg_type/btn_left").GetComponent<Button>();
        this.text_type = this.transform.Find("root/info/type/bg_type/text").GetComponent<TMP_Text>();
        this.btn_right_type = this.transform.Find("root/info/type/bg_type/btn_right").GetComponent<Button>();
        this.btn_left_required =  this.transform.Find("root/info/required/bg_grade/btn_left").GetComponent<Button>();
        this.text_required = this.transform.Find("root/info/required/bg_grade/text").GetComponent<TMP_Text>();
        this.btn_right_required = this.transform.Find("root/info/required/bg_grade/btn_right").GetComponent<Button>();
        this.btn_create = this.transform.Find("root/btn_creat/btn_green").GetComponent<Button>();
        this.text_create = this.transform.Find("root/btn_creat/btn_green/Ani_Container/content_cost/cost/p_text_num").GetComponent<TMP_Text>();
        this.btn_save = this.transform.Find("root/btn_save/btn_green").GetComponent<Button>();
        this.text_title = this.transform.Find("root/text_title").GetComponent<TMP_Text>();
    }

    private void Start() {
        this.ClubCreationCashCost = GContext.container.Resolve<Tables>().TbGlobalConfig.ClubCreationCashCost;
        this.text_create.text = ClubCreationCashCost.ToString();
        btn_mask.onClick.AddListener(OnClose);
        btn_close.onClick.AddListener(OnClose);
        btn_create.onClick.AddListener(OnCreate);
        btn_save.onClick.AddListener(OnSave);
        btn_left_type.onClick.AddListener(OnLeftType);
        btn_right_type.onClick.AddListener(OnRightType);
        btn_left_required.onClick.AddListener(OnLeftRequired);
        btn_right_required.onClick.AddListener(OnRightRequired);

        // Character limits come from global config, so the name and description inputs stop at the
        // configured maximums.
        this.inputField_name.characterLimit = GContext.container.Resolve<Tables>().TbGlobalConfig.ClubNameMaxChar;
        this.inputField_desc.characterLimit = GContext.container.Resolve<Tables>().TbGlobalConfig.ClubNoticeMaxChar;
        
        this.btn_head.onClick.AddListener(this.OpenAvatarPanel);
    }

    /// <summary>
    /// Runs on each enable, and before Start on the first show, so the mode and fields are rebuilt
    /// every time the panel appears.
    /// </summary>
    private void OnEnable()
    {
        int avatarIndex = GContext.container.Resolve<Tables>().TbGlobalConfig.ClubInitAvatar;
        int frameIndex = GContext.container.Resolve<Tables>().TbGlobalConfig.ClubInitFrame;
        // Default head key built from the configured initial avatar and frame entries; it stays in
        // place when the player is creating a club or the club has no stored icon.
        iconUrl = GContext.container.Resolve<Tables>().TbClubAvatar[avatarIndex].Avatar + "#" + GContext.container.Resolve<Tables>().TbClubFrame[frameIndex].Frame;
        // clubService is resolved here rather than in Awake, and OnCreate and OnSave rely on it
        // being set.
        clubService = GContext.container.Resolve<ClubService>();
        btn_save.gameObject.SetActive(clubService.IsClubJoined());
        btn_create.gameObject.SetActive(!clubService.IsClubJoined());

        if (clubService.IsClubJoined())
        {
            // Edit mode copies the stored type and grade into typeIndex and requiredLv, so the
            // arrows and NewClubSettingData continue from the current values instead of from zero.
            curGroupSettingData = clubService.myClubInfo.clubSettingData;
            inputField_name.text =  curGroupSettingData.clubName;
            inputField_desc.text =  curGroupSettingData.description;
            text_type.text = LocalizationMgr.GetText(((EClubType)curGroupSettingData.type).ToString());
            text_required.text = curGroupSettingData.gradeReq.ToString();
            this.requiredLv = curGroupSettingData.gradeReq;
            this.typeIndex = curGroupSettingData.type;
            text_title.text = LocalizationMgr.GetText("UI_ClubCreatePopupPanel_8");
            // Only a non-empty stored icon replaces the default key.
            if (curGroupSettingData != null && !string.IsNullOrEmpty(curGroupSettingData.icon))
            {
                iconUrl = curGroupSettingData.icon;
            }
        }
        else
        {
            // Create mode shows whatever typeIndex holds, which is 0 on the first show.
            text_type.text = LocalizationMgr.GetText(((EClubType)typeIndex).ToString());
            text_title.text = LocalizationMgr.GetText("UI_ClubCreatePopupPanel_1");
        }
        club_head.SetData(iconUrl);
    }

    private void OnClose()
    {
        UIManager.Instance.DestroyUI(UITypes.ClubCreatePopupPanel);
    }

    /// <summary>
    /// Awaits the avatar panel's load, then points its OnChange at ChangeAvatar so the chosen key
    /// comes back to this panel.
    /// </summary>
    private async void OpenAvatarPanel()
    {
        var go = await UIManager.Instance.ShowUI(UITypes.ClubHeadPopupPanel);
        go.GetComponent<ClubHeadPopupPanel>().OnChange = this.ChangeAvatar;
    }

    /// <summary>
    /// Stores the returned key for the next create or save and updates the preview.
    /// </summary>
    private void ChangeAvatar(string avatar)
    {
        iconUrl = avatar;
        club_head.SetData(avatar);
    }

    private async void OnCreate()
    {
        PlayerData playerData = GContext.container.Resolve<PlayerData>();
        // The local gold check runs before any request. For example, with gold 500 and a cost of
        // 1000 the toast shows and nothing is sent.
        if (playerData.gold < (ulong)ClubCreationCashCost)
        {
            ToastPanel.Show(LocalizationMgr.GetText("UI_CampPanel_8"));
            return;
        }
        ClubSettingData newClub = NewClubSettingData();
        // A null result means NewClubSettingData has already shown a toast for an empty name.
        if (newClub == null)
        {
            return;
        }

        // Disabling the Button component blocks repeat taps while the request runs; it is
        // re-enabled only when the request returns null.
        this.btn_create.enabled = false;
        var result = await clubService.CreateClub(newClub);
        if (result != null)
        {
            // Deducts the cost from local player gold after a non-null result, then closes the
            // panel.
            playerData.SetGold(playerData.gold - (ulong)ClubCreationCashCost);
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_38"));
            UIManager.Instance.DestroyUI(UITypes.ClubCreatePopupPanel);
        }
        else
        {
            this.btn_create.enabled = true;
        }
    }

    /// <summary>
    /// Sends the edited settings. The panel closes whether or not the update succeeds, and the
    /// toast shows only on success.
    /// </summary>
    private async void OnSave()
    {
        ClubSettingData newClub = NewClubSettingData();
        if (newClub == null)
        {
            return;
        }

        this.btn_save.enabled = false;
        bool result = await clubService.UpdateClub(newClub);
        if (result)
        {
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_36"));
        }

        UIManager.Instance.DestroyUI(UITypes.ClubCreatePopupPanel);
    }
    
    /// <summary>
    /// Shows a toast and returns null when the name is empty, and callers stop on null. Otherwise
    /// it packs both texts, typeIndex as a byte, requiredLv and the head key.
    /// </summary>
    private ClubSettingData NewClubSettingData()
    {
        string clubName = this.inputField_name.text;
        string description = this.inputField_desc.text;
        EClubType clubType = (EClubType)typeIndex;

        if (string.IsNullOrEmpty(clubName))
        {
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_47"));
            return null;
        }

        ClubSettingData club = new ClubSettingData()
        {
            clubName = clubName,
            type = (byte)clubType,
            gradeReq = this.requiredLv,
            description = description,
            icon = iconUrl
        };
        return club;
    }
    
    private void OnLeftType()
    {
        // Wraps left: from 0 a press gives -1, which resets to 2.
        this.typeIndex--;
        if (this.typeIndex < 0)
        {
            this.typeIndex = 2;
        }
        this.text_type.text = LocalizationMgr.GetText(((EClubType)this.typeIndex).ToString());
    }
    
    private void OnRightType()
    {
        this.typeIndex++;
        // Wraps right: from 2 a press gives 3, which resets to 0.
        if (this.typeIndex > 2)
        {
            this.typeIndex = 0;
        }
        this.text_type.text = LocalizationMgr.GetText(((EClubType)this.typeIndex).ToString());
    }

    private void OnLeftRequired()
    {
        // From 0 a press gives -100, which wraps to 1000.
        this.requiredLv -= 100;
        if (this.requiredLv < 0)
        {
            this.requiredLv = 1000;
        }
        this.text_required.text = this.requiredLv.ToString();
    }
    
    private void OnRightRequired()
    {
        // From 1000 a press gives 1100, which wraps to 0, so the shown values run 0, 100, ...
        // 1000.
        this.requiredLv += 100;
        if (this.requiredLv > 1000)
        {
            this.requiredLv = 0;
        }
        this.text_required.text = this.requiredLv.ToString();
    }
}
