/*
 * Lists clubs for a player who is looking for one, reloading the list each time the view is
 * enabled and searching by name when asked. Results from ClubService.GetClubs are mapped to
 * ClubItemData rows and handed to a PanelScroll, which builds ClubItem rows from a hidden
 * template. The create button either announces that the player already belongs to a club or opens
 * the club creation popup. Clicking a row stores its data on ClubService and opens the club info
 * popup, with one popup load allowed at a time.
 */
using System.Collections.Generic;
using asap.core;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using game;
using Newtonsoft.Json;

public class ClubItemData
{
    public string name;
    public ulong id;
    public string icon;
    public string desc;
    public int trophy;
    public int memberCount;
    /// <summary>
    /// Default limit before mapping; OnRefreshList overwrites it with the server's maxMembers.
    /// </summary>
    public int memberLimit = 10;
    public EClubType type;
    public int required;
}

public class SocialClubApplication : MonoBehaviour
{
    private List<ClubItemData> itemDatas = new List<ClubItemData>();
    ClubService _socialData;
    public TMP_InputField inputField;
    public Button btn_search;
    public Button btn_delete;
    public Button btn_refresh;
    public Button btn_create;
    public GameObject empty;
    public GameObject loading;
    public GameObject item;
    public PanelScroll scrollRect;
    public TMP_Text btn_name;
    private float itemHigh;
    private bool isLoadClubInfoPopupPanel = false;
    void Awake()
    {
        _socialData = GContext.container.Resolve<ClubService>();
        inputField = transform.Find("InputField_name").GetComponent<TMP_InputField>();
        btn_search = transform.Find("btn_search").GetComponent<Button>();
        btn_delete = transform.Find("InputField_name/Text Area/Text/btn_delete").GetComponent<Button>();
        btn_refresh = transform.Find("bg_recommened/btn_refresh").GetComponent<Button>();
        btn_create = transform.Find("rank/btn_enter/btn_green").GetComponent<Button>();
        empty = transform.Find("rank/empty").gameObject;
        loading = transform.Find("rank/loading").gameObject;
        item = transform.Find("rank/Item").gameObject;
        scrollRect = transform.Find("rank/ScrollView").GetComponent<PanelScroll>();
        btn_name = transform.Find("rank/btn_enter/btn_green/Ani_Container/p_text").GetComponent<TMP_Text>();
    }

    private void Start()
    {
        scrollRect.loop = false;
        // The row height is read from the template before it is hidden and then passed to the
        // scroll as the item height.
        itemHigh = item.GetComponent<RectTransform>().sizeDelta.y;
        item.SetActive(false);
        btn_search.onClick.AddListener(OnSearch);
        btn_delete.onClick.AddListener(OnDelete);
        btn_refresh.onClick.AddListener(OnRefresh);
        btn_create.onClick.AddListener(OnCreate);
        inputField.onValueChanged.AddListener((str) =>
        {
            btn_delete.gameObject.SetActive(!string.IsNullOrEmpty(str));
        });
    }

    private void OnEnable()
    {
        // Each enable shows the loading indicator and hides the list until OnRefresh's result
        // arrives.
        loading.SetActive(true);
        empty.SetActive(false);
        scrollRect.gameObject.SetActive(false);
        OnRefresh();
        btn_name.text = _socialData.IsClubJoined() ? LocalizationMgr.GetText("UI_FishingSocialPanel_18") : LocalizationMgr.GetText("UI_FishingSocialPanel_17");
    }

    /// <summary>
    /// 搜索
    /// </summary>
    private async void OnSearch()
    {
        var key = inputField.text;
        // An empty key is ignored here; clearing the search goes through OnDelete, which reloads
        // with an empty key.
        if (string.IsNullOrEmpty(key))
        {
            return;
        }

        OnRefreshList(await _socialData.GetClubs(key));
    }

    /// <summary>
    /// 删除 刷新
    /// </summary>
    private void OnDelete()
    {
        inputField.text = "";
        btn_delete.gameObject.SetActive(false);
        OnRefresh();
    }

    private async void OnRefresh()
    {
        OnRefreshList(await _socialData.GetClubs(""));
    }

    /// <summary>
    /// 刷新列表
    /// </summary>
    /// <param name="clubInfos"></param>
    private void OnRefreshList(List<ClubInfo> clubInfos)
    {
        // The list arrives after an await, so it is dropped if the component has been destroyed
        // (Unity's null comparison) or disabled in the meantime.
        if (this == null || enabled == false)
        {
            return;
        }

        itemDatas.Clear();
        if (clubInfos != null)
        {
            foreach (ClubInfo clubInfo in clubInfos)
            {
                var data = new ClubItemData
                {
                    name = clubInfo.clubSettingData.clubName,
                    id = clubInfo.id,
                    icon = clubInfo.clubSettingData.icon,
                    desc = clubInfo.clubSettingData.description,
                    trophy = clubInfo.points,
                    memberCount = clubInfo.curMembers,
                    memberLimit = clubInfo.maxMembers,
                    type = (EClubType)clubInfo.clubSettingData.type,
                    required = clubInfo.clubSettingData.gradeReq
                };
                itemDatas.Add(data);
            }
        }
        
        loading.SetActive(false);
        bool hasData = itemDatas.Count > 0;
        // An empty or null result clears the search text and shows a toast, so a failed search
        // does not leave its key in the field.
        if (!hasData)
        {
            inputField.text = "";
            ToastPanel.Show(LocalizationMgr.GetText("UI_FishingSocialPanel_10"));
        }
        scrollRect.gameObject.SetActive(hasData);
        if (hasData)
        {
            scrollRect.Init<ClubItem, ClubItemData>(itemHigh, item, OnClickItem, itemDatas, false, 0, 2);
        }
    }

    // 创建俱乐部
    async private void OnCreate()
    {
        // The button is disabled for the whole awaited popup load, so repeated clicks do not open
        // it twice.
        btn_create.enabled = false;
        if (_socialData.IsClubJoined())
        {
            // Joined players get a JOINED state event, which
            // FishingSocialPanel.OnChangeJoinedState uses to switch to the joined club view.
            GContext.Publish(new ClubStateChangeEvent { state = ClubState.JOINED });
        }
        else
        {
            await UIManager.Instance.ShowUI(UITypes.ClubCreatePopupPanel);
        }

        btn_create.enabled = true;
    }

    private async void OnClickItem(ClubItem item)
    {
        // The flag lets only one info popup load at a time; it is cleared after ShowUI completes.
        if (isLoadClubInfoPopupPanel) return;
        isLoadClubInfoPopupPanel = true;
        // The selected row's data is stored on the shared service before the popup opens.
        _socialData.ClubItemData = item.data;
        await UIManager.Instance.ShowUI(UITypes.ClubInfoPopupPanel);
        isLoadClubInfoPopupPanel = false;
    }
}
