/*
 * Turns a typed invitation code into a player ID and looks that player up through FriendService,
 * showing the result in a child add-friend panel. Typing reformats the field as it changes: dashes
 * are stripped, re-added after every three characters, and the text is uppercased. Pressing search
 * normalizes the text back, decodes it to an ID, refuses the player's own ID, and then runs one
 * search at a time. While a search is pending, the green button is swapped for a gray one, and
 * both are restored when the search ends.
 */
using asap.core;
using game;
using GameCore;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Newtonsoft.Json;

public class FishingSocialFriendSearchPanel : MonoBehaviour
{
    Button btn_close;
    TMP_InputField InputField_name;
    Button btn_search;
    GameObject btn_searchgo;
    GameObject btn_search_graygo;
    FishingSocialFriendAddPanel fishingSocialFriendAddPanel;
    /// <summary>
    /// Set only around the awaited search, so clicks made while a request is pending return at
    /// once.
    /// </summary>
    private bool m_IsSearching = false;
    void Awake()
    {
        // Components are found by child path, so these lookups depend on the prefab hierarchy.
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        InputField_name = transform.Find("root/InputField_name").GetComponent<TMP_InputField>();
        InputField_name.onValueChanged.AddListener(OnInputFieldValueChanged);
        btn_search = transform.Find("root/btn_search/btn_green").GetComponent<Button>();
        btn_searchgo = transform.Find("root/btn_search").gameObject;
        btn_search_graygo = transform.Find("root/btn_search_gray").gameObject;
        fishingSocialFriendAddPanel = transform.Find("FishingSocialFriendAddPanel").GetComponent<FishingSocialFriendAddPanel>();
    }

    // Start is called before the first frame update
    void Start()
    {
        btn_close.onClick.AddListener(OnClickClose);
        btn_search.onClick.AddListener(OnBtnSearchClick);
    }

    private string GetPlayFabIDByInvitationCode(string invitationCode)
    {
        // The decoded number is formatted with "X", which gives uppercase hexadecimal without
        // leading zeros, so it can be compared directly with the user ID string.
        return GContext.container.Resolve<FriendService>().DecryptInvitationCodeToUlong(invitationCode).ToString("X");
    }

    /// <summary>
    /// 根据输入框内容自动搜索PlayFabID
    /// </summary>
    async private void OnBtnSearchClick()
    {
        if (m_IsSearching)
        {
            return;
        }

        // Normalization mirrors OnInputFieldValueChanged: the text is uppercased and the display
        // dashes are removed, so "abc-def" becomes "ABCDEF" before decoding.
        string targetInvitationCode = InputField_name.text;
        if (string.IsNullOrEmpty(targetInvitationCode))
        {
            m_IsSearching = false;
            return;
        }

        targetInvitationCode = targetInvitationCode.ToUpperInvariant();
        targetInvitationCode = targetInvitationCode.Replace("-", "");

        string targetPlayFabId = GetPlayFabIDByInvitationCode(targetInvitationCode);
        // The self-check runs before the flag and buttons change, so this early return leaves the
        // UI in its idle state.
        if (targetPlayFabId == GContext.container.Resolve<IUserService>().UserId)
        {
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_100")); //不能搜索自己
            return;
        }
        m_IsSearching = true;
        btn_search_graygo.SetActive(true);
        btn_searchgo.SetActive(false);
        var json = await GContext.container.Resolve<FriendService>().SearchFriend(targetPlayFabId);
        if (!string.IsNullOrEmpty(json))
        {
            try
            {
                SearchFriendResp searchFriendResp = JsonConvert.DeserializeObject<SearchFriendResp>(json);
                // A positive Code is treated as a found player, and anything else shows the
                // not-found toast.
                if (searchFriendResp.Code > 0)
                {
                    BFriendInfo bFriendInfo = searchFriendResp.Info;
                    // The add panel is activated before SetBFriendInfo is awaited, so it is
                    // already visible while it fills in.
                    fishingSocialFriendAddPanel.gameObject.SetActive(true);
                    await fishingSocialFriendAddPanel.SetBFriendInfo(bFriendInfo);
                }
                else
                {
                    ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_101"));
                }
            }
            catch (System.Exception)
            {
            }
        }
        // Reached after the JSON branch either way, including an empty response or a caught
        // exception, so the search button is restored.
        m_IsSearching = false;
        btn_search_graygo.SetActive(false);
        btn_searchgo.SetActive(true);
    }

    /// <summary>
    /// 输入框文本发生变化时调用
    /// </summary>
    /// <param name="input">当前输入框的文本</param>
    private void OnInputFieldValueChanged(string input)
    {
        // Reformatting already-formatted text gives the same string, so setting text below does
        // not keep changing the field.
        string pureInput = input.Replace("-", "");
        string formattedText = FormatWithDashes(pureInput);

        formattedText = formattedText.ToUpperInvariant();

        InputField_name.text = formattedText;

        // This length counts the dashes too, and the caret and selection are all set to the end of
        // the formatted text.
        int lengthWithoutDash = formattedText.Length;
        InputField_name.caretPosition = lengthWithoutDash;
        InputField_name.selectionStringAnchorPosition = lengthWithoutDash;
        InputField_name.selectionStringFocusPosition = lengthWithoutDash;
    }

    /// <summary>
    /// 将纯字母数字字符串按每3位字母/数字后加破折号 "-" 的格式化
    /// </summary>
    private string FormatWithDashes(string input)
    {
        // Each inserted dash shifts later characters right by one, hence the step of four, e.g.
        // "ABCDEFG" becomes "ABC-DEFG" and then "ABC-DEF-G". A length of exactly six gives
        // "ABC-DEF" with no trailing dash.
        for (int i = 3; i < input.Length; i += 4)
        {
            input = input.Insert(i, "-");
        }
        return input;
    }

    private void OnClickClose()
    {
        UIManager.Instance.HideUI(UITypes.FishingSocialFriendSearchPanel);
    }
}
