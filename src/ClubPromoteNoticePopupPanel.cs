/*
 * Tells a member which role they were promoted to. SetRole shows the leader badge matching Elder,
 * Vice or Owner and fills the tip text with the localized role name, while both buttons only
 * destroy the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using game;


/// <summary>
/// 提升职位 申请成功弹窗
/// </summary>
public class ClubPromoteNoticePopupPanel : MonoBehaviour
{
    Button btn_close;
    Button btn_promote;
    TMP_Text text_tips;

    GameObject leader_1;
    GameObject leader_2;
    GameObject leader_3;

    private void Awake()
    {
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        text_tips = transform.Find("root/text_tips").GetComponent<TMP_Text>();
        btn_promote = transform.Find("root/btn_promote/btn_green").GetComponent<Button>();
        leader_1 = transform.Find("root/leader_1").gameObject;
        leader_2 = transform.Find("root/leader_2").gameObject;
        leader_3 = transform.Find("root/leader_3").gameObject;
    }


    private void Start()
    {
        // The promote button only closes the popup and triggers no other action.
        btn_promote.onClick.AddListener(ClosePanel);
        btn_close.onClick.AddListener(ClosePanel);
    }

    public void SetRole(EMemberRole role)
    {
        // Each badge is toggled separately, so at most one is active, and for any other role all
        // three stay hidden.
        leader_1.SetActive(role == EMemberRole.Elder);
        leader_2.SetActive(role == EMemberRole.Vice);
        leader_3.SetActive(role == EMemberRole.Owner);
        // Roles without a localized key here, such as Member, fall back to the enum's name.
        string text = role.ToString();
        if (role == EMemberRole.Owner) text = GameCore.LocalizationMgr.GetText("UI_ClubInfoPopupPanel_2");
        else if (role == EMemberRole.Vice) text = GameCore.LocalizationMgr.GetText("UI_ClubInfoPopupPanel_3");
        else if (role == EMemberRole.Elder) text = GameCore.LocalizationMgr.GetText("UI_ClubInfoPopupPanel_4");
        // The chosen role name is inserted into the formatted tips string.
        text_tips.text = GameCore.LocalizationMgr.GetFormatTextValue("UI_ClubInfoPopupPanel_14", text);
    }

    void ClosePanel()
    {
        GameCore.UIManager.Instance.DestroyUI(UITypes.ClubPromoteNoticePopupPanel);
    }

}
