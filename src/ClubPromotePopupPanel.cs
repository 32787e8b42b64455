/*
 * Popup for choosing a promotion for a club member, offering a Vice option and an Elder option.
 * Awake resolves ClubService and reads the role caps from the global config table. Init must then
 * be called with the callback, the target member and the current counts to decide which option is
 * enabled. A green button passes the chosen role to the callback and closes the panel, while a
 * gray button shows a toast instead.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using game;
using asap.core;

public class ClubPromotePopupPanel : MonoBehaviour
{
    Action<EMemberRole> OnClickPromote;
    TMP_Text text_remaining1;
    TMP_Text text_remaining2;
    Button btn_promote1;
    Button btn_promote2;
    Button btn_close;
    Button btn_promote_gray1;
    Button btn_promote_gray2;
    /// <summary>
    /// These are defaults only, because Awake replaces both values from the config table.
    /// </summary>
    private int allViceCount = 3;
    private int allElderCount = 6;
    private SocialInfoItemData socialInfoItemData;
    /// <summary>
    /// Supplies the local player's own role, unlike socialInfoItemData, which describes the member
    /// being promoted.
    /// </summary>
    ClubService _socialData;

    private void Awake()
    {
        _socialData = GContext.container.Resolve<ClubService>();
        text_remaining1 = transform.Find("root/info1/text_remaining").GetComponent<TMP_Text>();
        text_remaining2 = transform.Find("root/info2/text_remaining").GetComponent<TMP_Text>();
        btn_promote1 = transform.Find("root/info1/btn_promote/btn_green").GetComponent<Button>();
        btn_promote2 = transform.Find("root/info2/btn_promote/btn_green").GetComponent<Button>();
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        btn_promote_gray1 = transform.Find("root/info1/btn_promote_gray/btn_green").GetComponent<Button>();
        btn_promote_gray2 = transform.Find("root/info2/btn_promote_gray/btn_green").GetComponent<Button>();
        allViceCount = GContext.container.Resolve<cfg.Tables>().TbGlobalConfig.ClubMaxCoLeaderCount;
        allElderCount = GContext.container.Resolve<cfg.Tables>().TbGlobalConfig.ClubMaxElderCount;
    }

    void Start()
    {
        btn_promote1.onClick.AddListener(OnClickPromote1);
        btn_promote2.onClick.AddListener(OnClickPromote2);
        btn_close.onClick.AddListener(OnClickClose);
        btn_promote_gray1.onClick.AddListener(OnClickPromotegray1);
        btn_promote_gray2.onClick.AddListener(OnClickPromotegray2);
    }

    public void Init(Action<EMemberRole> onClickPromote, SocialInfoItemData socialInfoItemData, int elderCount, int viceCount)
    {
        this.socialInfoItemData = socialInfoItemData;
        OnClickPromote = onClickPromote;
        
        // Vice promotion needs the local player to be Owner and a free slot. With a cap of 3 and 3
        // vices, the gray button shows instead.
        bool show1 = _socialData.memberRole == EMemberRole.Owner && viceCount < allViceCount;
        btn_promote1.gameObject.SetActive(show1);
        btn_promote_gray1.gameObject.SetActive(!show1);
        // The same format key shows the current count against the cap, e.g. 2 and 3.
        text_remaining1.text = GameCore.LocalizationMgr.GetFormatTextValue("UI_ClubInfoPopupPanel_12", viceCount, allViceCount);
        
        // Elder promotion only checks that the target is a plain Member and that an Elder slot is
        // free; the local player's role is not checked here.
        bool show2 = socialInfoItemData.role == EMemberRole.Member && elderCount < allElderCount;
        btn_promote2.gameObject.SetActive(show2);
        btn_promote_gray2.gameObject.SetActive(!show2);
        text_remaining2.text = GameCore.LocalizationMgr.GetFormatTextValue("UI_ClubInfoPopupPanel_12", elderCount, allElderCount);
    }

    void OnClickPromote1()
    {
        // The callback fires before the panel is destroyed.
        OnClickPromote?.Invoke(EMemberRole.Vice);
        OnClickClose();
    }

    void OnClickPromote2()
    {
        OnClickPromote?.Invoke(EMemberRole.Elder);
        OnClickClose();
    }

    void OnClickPromotegray1()
    {
        // An Owner can only reach this button when the vice cap is full, so that case gets
        // UI_ToastPanel_80, and a non-Owner gets UI_ToastPanel_81.
        if (_socialData.memberRole == EMemberRole.Owner)
        {
            ToastPanel.Show(GameCore.LocalizationMgr.GetText("UI_ToastPanel_80"));
            return;
        }
        ToastPanel.Show(GameCore.LocalizationMgr.GetText("UI_ToastPanel_81"));

    }

    void OnClickPromotegray2()
    {
        // A Member target reaches this button only when the Elder cap is full; any other target
        // role gets UI_ToastPanel_81.
        if (socialInfoItemData.role == EMemberRole.Member)
        {
            ToastPanel.Show(GameCore.LocalizationMgr.GetText("UI_ToastPanel_80"));
            return;
        }
        ToastPanel.Show(GameCore.LocalizationMgr.GetText("UI_ToastPanel_81"));
    }

    void OnClickClose()
    {
        GameCore.UIManager.Instance.DestroyUI(UITypes.ClubPromotePopupPanel);
    }
}
