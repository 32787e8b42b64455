/*
 * A Unity panel that shows another player's name, avatar and level and lets the local player send
 * them a friend request. Awake finds the child widgets by hierarchy path, and Start wires the
 * click handlers. SetBFriendInfo must be called before the add button does anything, because it
 * stores the player record. It shows the confirm group for an existing friend. Otherwise it asks
 * FriendService whether a request is already pending and shows either the add or the requested
 * group based on the response. Sending a request swaps add for requested and hides the panel.
 */
using System;
using System.Threading.Tasks;
using asap.core;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using game;

public class FishingSocialFriendAddPanel : MonoBehaviour
{
    private game.BFriendInfo m_FriendInfo;
    private Button btn_close;
    private TMP_Text text_name;
    private Head btn_head;
    private TMP_Text text_num;
    private GameObject btn_add_root;
    private Button btn_add; //加好友
    private GameObject btn_add_gray_root;
    private Button btn_add_gray; //已请求
    private GameObject btn_confirm_root;
    private Button btn_confirm;

    /// <summary>
    /// Paths are relative to this object; if a child is missing, Find returns null and the
    /// following gameObject or GetComponent access throws.
    /// </summary>
    void Awake()
    {
        btn_add_root = transform.Find("root/btn_add").gameObject;
        btn_add_gray_root = transform.Find("root/btn_requested").gameObject;
        btn_confirm_root = transform.Find("root/btn_confirm").gameObject;
        btn_add = transform.Find("root/btn_add/btn_green").GetComponent<Button>();
        btn_add_gray = transform.Find("root/btn_requested/btn_green").GetComponent<Button>();
        btn_confirm = transform.Find("root/btn_confirm/btn_green").GetComponent<Button>();
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        text_name = transform.Find("root/bg_name/text_name").GetComponent<TMP_Text>();
        text_num = transform.Find("root/player_info/icon_grade/text_num").GetComponent<TMP_Text>();
        btn_head = transform.Find("root/btn_head").GetComponent<Head>();
    }

    void Start()
    {
        btn_add_gray.onClick.AddListener(OnBtnAddGrayClickListener);
        btn_add.onClick.AddListener(OnBtnAddClickListener);
        btn_close.onClick.AddListener(HideUI);
        btn_confirm.onClick.AddListener(HideUI);
    }

    /// <summary>
    /// Only shows a toast and destroys the SocialClubPlayerTips UI; no request is sent again.
    /// </summary>
    void OnBtnAddGrayClickListener()
    {
        ToastPanel.Show(GameCore.LocalizationMgr.GetText("UI_ToastPanel_98"));
        GameCore.UIManager.Instance.DestroyUI(UITypes.SocialClubPlayerTips, 0);
    }

    void OnBtnAddClickListener()
    {
        // Ignores clicks made before SetBFriendInfo has stored a player.
        if (null == m_FriendInfo)
            return;
        btn_add_root.SetActive(false);
        btn_add_gray_root.SetActive(true);
        GContext.container.Resolve<FriendService>().StartInvite(m_FriendInfo.PlayFabId);
        // The panel hides right after the invite is started; the invite's outcome is not awaited
        // here.
        this.gameObject.SetActive(false);
    }

    public async Task SetBFriendInfo(BFriendInfo bFriendInfo)
    {
        m_FriendInfo = bFriendInfo;
        text_name.text = bFriendInfo.DisplayName;
        btn_head.SetData(bFriendInfo.AvatarUrl);
        text_num.text = bFriendInfo.Level + "";
        // All three groups start hidden so nothing from a previously shown player remains visible
        // while the check below runs.
        btn_add_root.SetActive(false);
        btn_add_gray_root.SetActive(false);
        btn_confirm_root.SetActive(false);
        if (GContext.container.Resolve<FriendService>().IsFriend(m_FriendInfo.PlayFabId))
        {
            btn_confirm_root.SetActive(true);
        }
        else
        {
            await IsFriendWaitingForAccept();
        }
    }


    /// <summary>
    /// 是否请求过好友
    /// </summary>
    async Task IsFriendWaitingForAccept()
    {
        try
        {
            var content = await (GContext.container.Resolve<FriendService>()
                .IsFriendWaitingForAccept(GContext.container.Resolve<IUserService>().UserId,
                    m_FriendInfo.PlayFabId));
            // On empty or null-deserialized content the method returns early, so all three groups
            // stay hidden.
            if (string.IsNullOrEmpty(content))
                return;

            var model = JsonConvert.DeserializeObject<IsFriendWaitingForAcceptResp>(content);
            if (null == model)
                return;
            // Any positive Code counts as a pending request: Code 1 shows the gray requested
            // button, while 0 or a negative value shows add.
            if (model.Code > 0)
            {
                btn_add_root.SetActive(false);
                btn_add_gray_root.SetActive(true);
            }
            else
            {
                btn_add_root.SetActive(true);
                btn_add_gray_root.SetActive(false);
            }
        }
        catch (Exception e)
        {
            // On any exception both add states stay hidden, leaving close as the only way out.
            var msg = "[SocialClubPlayerTips] IsFriendWaitingForAccept encountered a fatal problem.";
            Debug.LogError($"{msg}-{e.Message} \r\n {e.StackTrace}");
            btn_add_root.SetActive(false);
            btn_add_gray_root.SetActive(false);
        }
    }

    void HideUI()
    {
        this.gameObject.SetActive(false);
    }
}
