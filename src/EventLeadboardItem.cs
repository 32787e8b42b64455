/*
 * Fills one leaderboard row from an EventLeadboardItemData: rank badge, own-row highlight, score
 * item, reward slots, and the player's name and avatar. Awake caches the child objects and
 * subscribes to player-info events, and OnInit needs it to have run first. The local user's name
 * and avatar come from IUserService. Other players use a cached PlayInfo when there is one, and a
 * later GetClubPlayInfoEvent with a matching id fills them in.
 */
using System.Collections.Generic;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using Random = UnityEngine.Random;

using asap.core;
using game;

public class EventLeadboardItem : PanelItemBase<EventLeadboardItemData>
{
    private GameObject bg_myself;
    private TMP_Text text_rank;
    private TMP_Text text_name;
    private Head head;
    private Transform reward_panel;
    private RewardItem require_item;
    private RewardItemNew[] rewardItems;
    List<GameObject> rank = new List<GameObject>();
    private string playFabId;

    System.IDisposable disposable;
    void Awake()
    {
        // The filter reads playFabId when each event arrives, so a reused row only reacts to the
        // player it shows now.
        disposable = GContext.OnEvent<GetClubPlayInfoEvent>().Where(x => { return x.id == playFabId; }).Subscribe(SetAvatar);

        bg_myself = transform.Find("bg_myself").gameObject;

        text_rank = transform.Find("rank/rank/text_rank").GetComponent<TMP_Text>();

        text_name = transform.Find("text_name").GetComponent<TMP_Text>();

        head = transform.Find("btn_head").GetComponent<Head>();

        reward_panel = transform.Find("reward_panel");

        rewardItems = reward_panel.GetComponentsInChildren<RewardItemNew>();

        require_item = transform.Find("icon_rank").GetComponent<RewardItem>();

        Transform rank_panel = transform.Find("rank");
        for (int i = 0; i < rank_panel.childCount; i++)
        {
            rank.Add(rank_panel.GetChild(i).gameObject);
        }
    }
    
    public override void OnInit()
    {
        //预制体不挂载
        if (bg_myself == null) return;
        // playFabId is set before SetAvatar is called so that later events match this row.
        playFabId = data.playFabId;
        bg_myself.SetActive(data.isMe);

        // Example with 4 rank children: rank 2 turns on only child 1, and rank 7 turns on none
        // here but turns on child 3 below, since 7 >= 4.
        for (int i = 0; i < rank.Count - 1; i++)
        {
            rank[i].SetActive(data.rank == i + 1);
        }

        rank[rank.Count - 1].SetActive(data.rank >= rank.Count);

        text_rank.text = data.rank.ToString();

         require_item.SetData(data.value);
        require_item.text_num.text = ConvertTools.GetNumberString2((int)data.value.count);

        SetReward(data.itemDatas);
        var gameUserService = GContext.container.Resolve<IUserService>();
        if (data.playFabId == gameUserService.UserId)
        {
            text_name.text = gameUserService.DisplayName;
            head.SetData(gameUserService.AvatarUrl);
        }
        else
        {
            // SetAvatar ignores a null result, which leaves the old name and avatar until a
            // matching event arrives.
            var clubPlayInfo = gameUserService.GetPlayInfo(playFabId);
            SetAvatar(clubPlayInfo);
            
        }
    }
    
    public void SetAvatar(PlayInfo clubPlayInfo)
    {
        if (clubPlayInfo != null)
        {
            text_name.text = clubPlayInfo.name;
            head.SetData(clubPlayInfo.avatarUrl);
        }
    }

    private void SetAvatar(GetClubPlayInfoEvent getClubPlayInfoEvent)
    {
        if (getClubPlayInfoEvent.id == playFabId)
        {
            text_name.text = getClubPlayInfoEvent.name;
            head.SetData(getClubPlayInfoEvent.avatarUrl);
        }
    }

    private void OnDestroy()
    {
        disposable?.Dispose();
        disposable = null;
    }

    /// <summary>
    /// Slot i shows reward i. Example: 3 slots and 2 rewards show slots 0 and 1 and hide slot 2;
    /// rewards beyond the slot count are not shown.
    /// </summary>
    public void SetReward(List<ItemData> itemDatas)
    {
        for (var i = 0; i < rewardItems.Length; i++)
        {
            if (i < itemDatas.Count)
            {
                rewardItems[i].gameObject.SetActive(true);
                rewardItems[i].SetData(itemDatas[i], true, false, false);
                rewardItems[i].text_num.text = "x" + ConvertTools.GetNumberString((int)itemDatas[i].count);
            }
            else
            {
                rewardItems[i].gameObject.SetActive(false);
            }
        }
    }

}

/// <summary>
/// Data for one row: rank picks the badge, and values at or above the badge count share the last
/// one; value is the score item; itemDatas fill the reward slots in order.
/// </summary>
public class EventLeadboardItemData
{
    public int position;
    public long rank;
    public ItemData value;
    public string playFabId;
    public bool isMe;
    public List<ItemData> itemDatas;
}
