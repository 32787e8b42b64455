/*
 * Binds one club-member row to a SocialInfoItemData record. The row shows a rank badge, a
 * leader-role icon, online or last-seen text, name, avatar and level, plus an optional "more"
 * button. Name and avatar come from the user service's cached play info. A subscription made in
 * Awake fills them in later, when a GetClubPlayInfoEvent for this row's player arrives, and
 * OnDestroy ends that subscription. A level of 1 or less is treated as unknown and fetched
 * asynchronously.
 */
using System;
using System.Collections.Generic;
using asap.core;
using cfg;
using game;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;


    public class SocialInfoItemData
    {
        public int rank;
        public string playFabId;
        public string displayName;
        public string avatarUrl;
        public bool isOnline;
        public EMemberRole role;
        public bool showMore;
        public DateTime lastLoginTime;

        /// <summary>
        /// OnInit reads a value of 1 or less as "level not yet known" and then calls SetLv.
        /// </summary>
        public int lv = 1;
    }

    
    public class SocialInfoItem : PanelItemBase<SocialInfoItemData>
    {

        /// <summary>
        /// Badges taken from the "rank" node's children, filled once in Awake. The last one stands
        /// for every rank at or beyond the child count.
        /// </summary>
        private List<GameObject> rank = new List<GameObject>();



        public GameObject bg_myself;

        public TMP_Text text_rank;
        public TMP_Text text_name;
        public TMP_Text text_time;

        public Head head;

        public Button btn_more;

        private GameObject icon_leader1;
        private GameObject icon_leader2;
        private GameObject icon_leader3;

        public TMP_Text text_count;
        public Button btn_head;
        public Vector2 tips_dock_offset = Vector2.zero;
        public Transform tips_dock_trans;
        private string playFabId;
        private IDisposable disposable;

        private void Awake()
        {
            // The filter compares against the playFabId field, which OnInit sets, so it follows
            // the row to whichever player is bound now.
            disposable = GContext.OnEvent<GetClubPlayInfoEvent>().Where(x =>
                x.id == playFabId).Subscribe(SetAvatar);

            bg_myself = transform.Find("bg_myself").gameObject;
            text_rank = transform.Find("rank/rank/text_rank").GetComponent<TMP_Text>();
            text_name = transform.Find("text_name").GetComponent<TMP_Text>();
            text_time = transform.Find("text_time").GetComponent<TMP_Text>();
            head = transform.Find("btn_head").GetComponent<Head>();

            icon_leader1 = transform.Find("btn_head/leader_1").gameObject;
            icon_leader2 = transform.Find("btn_head/leader_2").gameObject;
            icon_leader3 = transform.Find("btn_head/leader_3").gameObject;

            btn_more = transform.Find("btn_more").GetComponent<Button>();

            btn_more.onClick.AddListener(OnBtnItem);
            
            text_count = transform.Find("icon_rank/text_num").GetComponent<TMP_Text>();
            var scrollRank = transform.Find("rank");
            for (int i = 0; i < scrollRank.childCount; i++)
            {
                rank.Add(scrollRank.GetChild(i).gameObject);
            }

            btn_head = transform.Find("btn_head").GetComponent<Button>();
            if (btn_head != null)
            {
                btn_head.onClick.RemoveAllListeners();
                btn_head.onClick.AddListener(OnBtnHeadClickListener);
            }
        }

        /// <summary>
        /// Returns silently unless all of these hold: data is bound, the local player has joined a
        /// club, ClubInfoPopupPanel is loaded and lists the local player, the tips UI opens, and
        /// cached play info exists for this row's player. The tips then show that cached name and
        /// avatar together with data.lv, which SetLv may have updated.
        /// </summary>
        public async void OnBtnHeadClickListener()
        {
            if (data == null) return;
            var userService = GContext.container.Resolve<ClubService>();
            if (!userService.IsClubJoined())
            {
                return;
            }

            var panel = UIManager.Instance.GetContainedUI(UITypes.ClubInfoPopupPanel);
            if (panel == null)
            {
                return;
            }

            var clubInfoPopupPanel = panel.GetComponent<ClubInfoPopupPanel>();
            if (clubInfoPopupPanel == null)
            {
                return;
            }

            var myUserService = GContext.container.Resolve<IUserService>();
            if (!clubInfoPopupPanel.IsInClub(myUserService.UserId))
            {
                return;
            }
            
            var tipsUI =  await UIManager.Instance.ShowUI(UITypes.SocialClubPlayerTips);
            if (tipsUI == null)
            {
                return;
            }

            var playInfo = myUserService.GetPlayInfo(playFabId);
            if (playInfo == null)
            {
                return;
            }
            var bfriendInfo = new game.BFriendInfo()
            {
                PlayFabId = data.playFabId,
                DisplayName = playInfo.name,
                AvatarUrl = playInfo.avatarUrl,
                Level = data.lv
            };
            var clubPlayerTipsComponent = tipsUI.GetComponent<SocialClubPlayerTips>();
            clubPlayerTipsComponent.SetData(tips_dock_trans,tips_dock_offset,bfriendInfo);
        }

        /// <summary>
        /// Shows only the largest non-zero unit. For example, (0, 3, 40, 5) gives "3h", (2, 5, 0,
        /// 0) gives "2d", and all zeros give "0s".
        /// </summary>
        private string ConvertTime2(int d, int h, int m, int s)
        {
            if (d > 0)
            {
                return string.Format("{0}d", d);
            }
            else if (h > 0)
            {
                return string.Format("{0}h", h);
            }
            else if (m > 0)
            {
                return string.Format("{0}m", m);
            }
            else
            {
                return string.Format("{0}s", s);
            }
        }

        public override void OnInit()
        {
            var userService = GContext.container.Resolve<IUserService>();
            playFabId = data.playFabId;
            bg_myself.SetActive(data.playFabId == userService.UserId);

            // Ranks 1 to n-1 light badges 0 to n-2. The last badge is set after the time text, for
            // any rank of n or more.
            for (int i = 0; i < rank.Count - 1; i++) // VERY IMPORTANT THE -1 INDEXING
            {
                rank[i].SetActive(data.rank == i + 1);
            }

            icon_leader1.SetActive(data.role == EMemberRole.Elder);
            icon_leader2.SetActive(data.role == EMemberRole.Vice);
            icon_leader3.SetActive(data.role == EMemberRole.Owner);
            btn_more.gameObject.SetActive(data.showMore);

            if (data.isOnline)
            {
                text_time.text = LocalizationMgr.GetText("UI_FishingSocialPanel_32");
            }
            else
            {
                // Days are capped at ClubMaxRecentActiveTime from the config table. Once the day
                // count is non-zero, ConvertTime2 ignores the hours, minutes and seconds. For
                // example, with a cap of 7, an absence of 30 days and 4 hours shows "7d".
                var ClubMaxRecentActiveTime = GContext.container.Resolve<Tables>().TbGlobalConfig.ClubMaxRecentActiveTime;
                var timeSpan = ZZTimeHelper.UtcNow() - data.lastLoginTime;
                var d = timeSpan.Days;
                if (d >= ClubMaxRecentActiveTime)
                {
                    d = ClubMaxRecentActiveTime;
                }

                text_time.text = LocalizationMgr.GetFormatTextValue("UI_FishingSocialPanel_33",
                    ConvertTime2(d, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds));
            }
            

            rank[rank.Count - 1].SetActive(data.rank >= rank.Count);
            text_rank.text = data.rank.ToString();
            // For the signed-in user, live values from the user service and PlayerData are shown
            // instead of the record's values.
            if (data.playFabId == userService.UserId)
            {
                text_name.text = userService.DisplayName;
                head.SetData(userService.AvatarUrl);
                text_count.text = GContext.container.Resolve<PlayerData>().lv.ToString();
            }
            else
            {
                text_count.text = data.lv.ToString();
                var playInfo = userService.GetPlayInfo(playFabId);
                // Without cached play info, the name and avatar keep what they already show until
                // SetAvatar receives the matching event.
                if (playInfo != null)
                {
                    text_name.text = playInfo.name;
                    head.SetData(playInfo.avatarUrl);
                }
                if (data.lv <= 1)
                {
                    SetLv(data, userService);
                }
            }
        }

        /// <summary>
        /// Writes the fetched level back into the record, so a later bind of the same record skips
        /// the fetch. The label changes only if the reply's id matches the player this row shows
        /// now, because the row may have been rebound during the await.
        /// </summary>
        private async void SetLv(SocialInfoItemData curData, IUserService userService)
        {
            var lvData = await userService.GetPlayLv(playFabId);
            var id = lvData.playFabId;
            var lv = lvData.lv;
            curData.lv = lv;
            if(id == playFabId)
                text_count.text = lv.ToString();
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
    }
