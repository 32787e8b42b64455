/*
 * Lets the player pick another club member to hand the club to before quitting it. On start the
 * panel fetches the member list of the player's own club and builds one row for each member other
 * than the current user. It then preselects the first row. Tapping a row moves the checkmark and
 * records that member's id. The confirm button passes that id to the quit call and closes the
 * panel.
 */
using System;
using System.Collections.Generic;
using asap.core;
using Cysharp.Threading.Tasks;
using Cysharp.Threading.Tasks.CompilerServices;
using game;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class ClubChooseHeirPopupPanel : MonoBehaviour
{
    private Button btn_close;
    private Button btn_sure;
    public Transform content;
    public GameObject contentPrefab;
    /// <summary>
    /// Id handed to QuitClub on confirm; it keeps its initial value until a row is selected, either
    /// by a tap or by the automatic preselect in OnStart.
    /// </summary>
    private string selectId = "0";
    private List<HeirItem> heirItems = new List<HeirItem>();
    private ClubService clubService;
    /// <summary>
    /// Cleared in OnDestroy so the awaited member fetch in OnStart can tell that the panel was
    /// destroyed while it waited.
    /// </summary>
    private bool isEnable = true;
    /// <summary>
    /// Row currently showing its checkmark; it is null until the first selection, so
    /// OnClickHeirItem checks it before clearing the old mark.
    /// </summary>
    private HeirItem curHeirItem;

    private void Awake() 
    {
        this.clubService = GContext.container.Resolve<ClubService>();
        this.btn_close = this.transform.Find("btn_close").GetComponent<Button>();
        this.btn_sure = this.transform.Find("root/btn_sure/btn_green").GetComponent<Button>();
        this.content = this.transform.Find("root/panel_list/ScrollView/Viewport/Content");
        // The template row sits inside the list content, so it is hidden here and only used as the
        // source for Instantiate.
        this.contentPrefab = this.transform.Find("root/panel_list/ScrollView/Viewport/Content/Item").gameObject;
        this.contentPrefab.SetActive(false);
    }

    private void OnDestroy()
    {
        this.isEnable = false;
    }

    private void Start() {
        this.btn_sure.onClick.AddListener(this.OnSure);
        this.btn_close.onClick.AddListener(this.ClosePanel);
        // Confirm stays hidden until OnStart has finished, so it cannot be pressed before the
        // member rows exist.
        this.btn_sure.gameObject.SetActive(false);
        // Forget starts the async load without awaiting it, so Start returns at once.
        this.OnStart().Forget();
    }
    private async UniTaskVoid OnStart()
    {
        var list = await this.clubService.GetClubDetails(this.clubService.myClubInfo.id, false);
        // The await can finish after the panel was destroyed, so this returns before anything
        // touches content or the prefab.
        if (this.isEnable == false)
        {
            return;
        }
        
        if (list != null && list.Count > 0)
        {
            IUserService userService = GContext.container.Resolve<IUserService>();
            for (int i = 0; i < list.Count; i++)
            {
                SocialInfoItemData data = list[i];
                // The current user gets no row, so the player cannot pick themselves.
                if (data.playFabId == userService.UserId)
                {
                    continue;
                }
                GameObject go = UnityEngine.Object.Instantiate(contentPrefab, content);
                go.SetActive(true);
                // SetActive comes before AddComponent so that HeirItem.Awake runs immediately and
                // finds its child labels before SetData below writes to them.
                HeirItem heirItem = go.AddComponent<HeirItem>();
                heirItem.OnClick = OnClickHeirItem;
                heirItem.SetData(data);
                heirItems.Add(heirItem);
            }

            // This tests the fetched count, not the row count. For example, a list of the user
            // plus one other member has Count 2, so its single row at index 0 is preselected.
            if (list.Count > 1)
            {
                OnClickHeirItem(heirItems[0]);
            }
        }
        this.btn_sure.gameObject.SetActive(true);
    }

    private void OnSure()
    {
        // QuitClub is called with the chosen id without awaiting it, and the panel closes right
        // away.
        this.clubService.QuitClub(selectId);
        this.ClosePanel();
    }

    private void ClosePanel()
    {
        UIManager.Instance.DestroyUI(UITypes.ClubChooseHeirPopupPanel);
    }
    
    /// <summary>
    /// Keeps a single selection: it clears the previous checkmark, marks the new row and copies
    /// that row's id into selectId for OnSure.
    /// </summary>
    private void OnClickHeirItem(HeirItem heir)
    {
        if (curHeirItem != null)
        {
            curHeirItem.SetSelect(false);
        }

        curHeirItem = heir;
        curHeirItem.SetSelect(true);
        selectId = heir.playFabId;
    }
}

/// <summary>
/// One member row. It shows name, avatar and level, toggles its checkmark, and reports taps to the
/// panel through OnClick.
/// </summary>
class HeirItem : MonoBehaviour
{
    private TMP_Text text_name;
    private Head head;
    private TMP_Text text_count;
    private Button btn_accept;
    public string playFabId;
    /// <summary>
    /// Subscription to member-info events; it is disposed in OnDestroy so destroyed rows stop
    /// receiving them.
    /// </summary>
    private IDisposable disposable;
    public Action<HeirItem> OnClick;
    private GameObject Checkmark;

    private void Awake() {
        // The filter reads playFabId when each event arrives, so a row subscribed before SetData
        // still matches its own member once the id is set, and it can fill in a name and avatar
        // that were not cached.
        this.disposable = GContext.OnEvent<GetClubPlayInfoEvent>()
            .Where(x => x.id == playFabId).Subscribe(SetAvatar);

        this.btn_accept = this.transform.GetComponent<Button>();
        this.text_name = this.transform.Find("text_name").GetComponent<TMP_Text>();
        this.head = this.transform.Find("btn_head").GetComponent<Head>();
        this.text_count = this.transform.Find("icon_rank/text_num").GetComponent<TMP_Text>();
        this.Checkmark = this.transform.Find("btn_cherk/Ani_Container/Checkmark").gameObject;
        // Rows start unchecked; the panel drives selection through SetSelect.
        this.SetSelect(false);
    }
    private void Start() {
        // Passes this row to OnClick; the null-conditional skips the call when no callback was
        // assigned.
        this.btn_accept.onClick.AddListener(()=>{this.OnClick?.Invoke(this);});
    }

    public void SetSelect(bool active)
    {
        this.Checkmark.SetActive(active);
    }

    /// <summary>
    /// Shows the level at once, but shows name and avatar only when the user service already holds
    /// PlayInfo for this id; otherwise they wait for a matching GetClubPlayInfoEvent in SetAvatar.
    /// </summary>
    public void SetData(SocialInfoItemData data)
    {
        this.playFabId = data.playFabId;
        IUserService userService = GContext.container.Resolve<IUserService>();
        this.text_count.text = data.lv.ToString();
        PlayInfo playInfo = userService.GetPlayInfo(this.playFabId);
        if (playInfo != null)
        {
            this.text_name.text = playInfo.name;
            this.head.SetData(playInfo.avatarUrl);
        }
        // For a level of 1 or less the row asks the user service for the level and updates the
        // label when the reply arrives.
        if (data.lv <= 1)
        {
            SetLv(data, userService).Forget();
        }
    }

    /// <summary>
    /// Writes the fetched grade back into the shared data object, but updates the label only when
    /// the returned id equals this row's id. Because OnDestroy nulls playFabId, a reply that
    /// arrives after destruction is not shown.
    /// </summary>
    private async UniTaskVoid SetLv(SocialInfoItemData curData, IUserService userService)
    {
        (string playfabId, int grade) = await userService.GetPlayLv(this.playFabId);
        curData.lv = grade;
        if (playfabId == playFabId)
        {
            this.text_count.text = grade.ToString();
        }
    }

    private void SetAvatar(GetClubPlayInfoEvent getClubPlayInfoEvent)
    {
        if (getClubPlayInfoEvent.id == playFabId)
        {
            this.text_name.text = getClubPlayInfoEvent.name;
            this.head.SetData(getClubPlayInfoEvent.avatarUrl);
        }
    }

    private void OnDestroy()
    {
        // Nulling the id makes any pending SetLv reply fail its id comparison.
        this.playFabId = null;
        this.disposable?.Dispose();
        this.disposable = null;
    }
}
