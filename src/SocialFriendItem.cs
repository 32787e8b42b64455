/*
 * Binds one friend-ranking row to a SocialFriendItemData record. SocialFriends builds these
 * records from the friend service and passes them to its PanelScroll, which calls OnInit on each
 * row. The first OnInit also finds and caches the child widgets. The row highlights the signed-in
 * user and lights a rank badge. It also shows the name, avatar and level, plus an
 * infinite-building level whose icon is hidden when that level is zero.
 */
using System.Collections.Generic;
using asap.core;
using game;
using GameCore;
using TMPro;
using UnityEngine;


    public class SocialFriendItemData
    {
        public int rank;
        public int lv = 1;
        public int infiniteBuildingLevel = 0;
        public string playFabId;
        public string displayName;
        public string avatarUrl;
    }
    
    public class SocialFriendItem : PanelItemBase<SocialFriendItemData>
    {

        /// <summary>
        /// Children of the "rank" node, in order. All but the last are badges for ranks 1, 2, 3 and
        /// so on; the last one stands for every higher rank.
        /// </summary>
        private List<GameObject> rank = new List<GameObject>();

        public GameObject bg_myself;

        public TMP_Text text_rank;
        public TMP_Text text_name;
        public Head head;
        public TMP_Text lv_text_count;

        public TMP_Text infiniteBuildingLevel_text_count;
        public GameObject icon_skyscraper;
        
        private string playFabId;

        private bool isInit;

        /// <summary>
        /// Runs once per instance, guarded by isInit. The Clear keeps a repeat call from adding the
        /// badges a second time.
        /// </summary>
        private void InitPanel()
        {
            bg_myself = transform.Find("bg_myself").gameObject;
            text_rank = transform.Find("rank/rank/text_rank").GetComponent<TMP_Text>();
            text_name = transform.Find("text_name").GetComponent<TMP_Text>();
            head = transform.Find("btn_head").GetComponent<Head>();
            lv_text_count = transform.Find("icon_rank/text_num").GetComponent<TMP_Text>();
            infiniteBuildingLevel_text_count = transform.Find("icon_skyscraper/text_num").GetComponent<TMP_Text>();
            icon_skyscraper = transform.Find("icon_skyscraper").gameObject;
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
            
            int myRank = data.rank;
            // Badge i shows only for rank i+1. The last child is left out of the loop because the
            // next line sets it separately. For example, with four children, ranks 1 to 3 light
            // badges 0 to 2, rank 7 lights badge 3, and rank 0 lights none.
            for (int i = 0; i < rank.Count - 1; i++) // VERY IMPORTANT THE -1 INDEXING
            {
                rank[i].SetActive(myRank == i + 1);
            }
            rank[rank.Count - 1].SetActive(myRank >= rank.Count);
            text_rank.text = data.rank.ToString();
            lv_text_count.text = data.lv.ToString();
            infiniteBuildingLevel_text_count.text = data.infiniteBuildingLevel.ToString();

            if (data.infiniteBuildingLevel > 0)
            {
                if (icon_skyscraper != null)
                {
                    icon_skyscraper.SetActive(true);
                }
            } else if (icon_skyscraper != null)
            {
                icon_skyscraper.SetActive(false);
            }
            
            text_name.text = data.displayName;
            head.SetData(data.avatarUrl);
        }

    }
