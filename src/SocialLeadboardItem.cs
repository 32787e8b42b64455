/*
 * Converts PlayFab leaderboard entries into LeadboardItemData records and draws one leaderboard
 * row from such a record. SocialLeadboard passes the records to its PanelScroll, which calls
 * OnInit on each row; the first OnInit caches the child widgets. The stat value is split into a
 * level and an infinite-building level using LeadboardData.LV_MODELING.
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


    public class LeadboardItemData
    {
        public int position;
        public int rank;
        public string playFabId;
        public string displayName;
        public string avatarUrl;
        public DateTime? LastLogin;
        public int value = 1;

        /// <summary>
        /// PlayFab positions start at 0, so rank is one more: position 0 becomes rank 1. Profile
        /// fields are read, so the entry must carry a profile.
        /// </summary>
        public void SetData(PlayFab.ClientModels.PlayerLeaderboardEntry data)
        {
            playFabId = data.PlayFabId;
            position = data.Position;
            rank = data.Position + 1;
            value = data.StatValue;
            displayName = data.Profile.DisplayName;
            avatarUrl = data.Profile.AvatarUrl;
            LastLogin = data.Profile.LastLogin;
        }
    }

    public class SocialLeadboardItem : PanelItemBase<LeadboardItemData>
    {
        private List<GameObject> rank = new List<GameObject>();

        public GameObject bg_myself;

        public TMP_Text text_rank;
        public TMP_Text text_name;
        public Head head;
        public TMP_Text text_count;
        public TMP_Text text_count_skyscraper;
        
        private string playFabId;

        private bool isInit;

        private GameObject skyscraper;
        
        
        private void InitPanel()
        {
            skyscraper = transform.Find("icon_skyscraper").gameObject;
            bg_myself = transform.Find("bg_myself").gameObject;
            text_rank = transform.Find("rank/rank/text_rank").GetComponent<TMP_Text>();
            text_name = transform.Find("text_name").GetComponent<TMP_Text>();
            head = transform.Find("btn_head").GetComponent<Head>();
            text_count = transform.Find("icon_rank/text_num").GetComponent<TMP_Text>();
            text_count_skyscraper = transform.Find("icon_skyscraper/text_num").GetComponent<TMP_Text>();
            var scrollRank = transform.Find("rank");
            rank.Clear();
            for (int i = 0; i < scrollRank.childCount; i++)
            {
                rank.Add(scrollRank.GetChild(i).gameObject);
            }
            isInit = true;
        }

        public override void OnInit()
        {
            if (!isInit)
            {
                InitPanel();
            }
            var userService = GContext.container.Resolve<IUserService>();
            playFabId = data.playFabId;
            bg_myself.SetActive(data.playFabId == userService.UserId);
            
            // Badges 0 to n-2 stand for ranks 1 to n-1. The last child is set after the loop for
            // any rank of n or more, and rank 0 lights none.
            for (int i = 0; i < rank.Count - 1; i++) // VERY IMPORTANT THE -1 INDEXING
            {
                rank[i].SetActive(data.rank == i + 1);
            }
            rank[rank.Count - 1].SetActive(data.rank >= rank.Count);
            text_rank.text = data.rank.ToString();
            // value is lv * LV_MODELING + infinite level. For example, 12 * LV_MODELING + 5 shows
            // level 12 and infinite level 5. When lv is 0, the raw value is shown as the level and
            // the infinite-building count as 0.
            var lv = data.value / LeadboardData.LV_MODELING;
            var infinity = data.value % LeadboardData.LV_MODELING;
            if (lv > 0)
            {
                text_count.text = lv.ToString();
                text_count_skyscraper.text = infinity.ToString();
            }
            else
            {
                text_count_skyscraper.text = "0";
                text_count.text = data.value.ToString();
            }
            // Icon visibility depends only on the remainder, in either branch.
            skyscraper.SetActive(infinity > 0);
            text_name.text = data.displayName;
            head.SetData(data.avatarUrl);
        }

    }
