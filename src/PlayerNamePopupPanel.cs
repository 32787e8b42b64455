/*
 * Lets the player rename themselves. Show must first be given the text element that holds the
 * current name. Save then checks the input in order: not empty and not the same name, no
 * surrounding spaces, at least two characters, then a chat-service text audit. Only after all four
 * does it ask the user service to change the display name. On success the shown name is updated
 * and the popup destroyed; otherwise a toast explains the failure and the save button becomes
 * usable again.
 */
using UnityEngine;
using UnityEngine.UI;
using PlayFab;
using GameCore;
using DG.Tweening;
using PlayFab.ClientModels;
using game;

public class PlayerNamePopupPanel : MonoBehaviour
{
    public Button btn_mask;
    public Button btn_close;
    public Button btn_save;
    public TMPro.TMP_InputField inputField;

    TMPro.TMP_Text text_name;

    IChatService chatService;

    void Awake()
    {
        chatService = asap.core.GContext.GetService<IChatService>();

        btn_mask = transform.Find("mask").GetComponent<Button>();
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        btn_save = transform.Find("root/btn_submit/btn_green").GetComponent<Button>();

        inputField = transform.Find("root/InputField_name").GetComponent<TMPro.TMP_InputField>();

        asap.core.GContext.GetService<GuideDataCenter>().InspectTriggerGuide("PlayerNamePopupPanel", "", "");
    }

    private void Start()
    {
        btn_mask.onClick.AddListener(() => {
            UIManager.Instance.DestroyUI(UITypes.PlayerNamePopupPanel);
        });

        btn_close.onClick.AddListener(() => {
            UIManager.Instance.DestroyUI(UITypes.PlayerNamePopupPanel);
        });

        btn_save.onClick.AddListener(OnClickSave);

    }

    /// <summary>
    /// Must be called before saving, because OnClickSave reads text_name.text in its very first
    /// check.
    /// </summary>
    public void Show(TMPro.TMP_Text text_name)
    {
        this.text_name = text_name;
    }



    async void OnClickSave()
    {
        // The button stays disabled across the awaited audit and rename, so repeated taps cannot
        // start overlapping requests. Every path except success falls through to re-enabling it at
        // the end.
        btn_save.enabled = false;
        var nameInput = inputField.text;
        // The rules are checked in order, and the first one that fails picks the toast. For
        // example, " Bob" passes the first check and is then rejected for its leading space,
        // before its length is looked at.
        if (string.IsNullOrEmpty(nameInput) || nameInput.Equals(text_name.text))
        {
            //昵称抱歉！不能为空，或者相同名字
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_14"));
        }
        else if (nameInput != nameInput.Trim())
        {
            //前面或者后面含有空格
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_19"));
        }
        else if (nameInput.Length < 2)
        {
            //请输入2～14个字符
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_15"));
        }
        else if (await chatService.TextAudit(nameInput))
        {
            var result = await asap.core.GContext.GetService<IUserService>().ChangeDisplayName(nameInput);
            // The rename counts as a success only when the service returns exactly the requested
            // name; any other result shows the formatting toast.
            if (result == nameInput)
            {
                if (text_name != null)
                {
                    text_name.text = nameInput;
                }
                //改名成功
                UIManager.Instance.DestroyUI(UITypes.PlayerNamePopupPanel);
                // Returning here skips re-enabling the button, since the popup is being destroyed.
                return;
            }
            else
            {
                //文字不规范，不能输入表情
                ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_19"));
            }
        }
        else
        {
            //包含不识别字符
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_33"));
        }
        btn_save.enabled = true;
    }
}
