/*
 * Drives a social panel with three tabbed pages (add friends, friend list, timeline) and fills the
 * friend list's scroll view. InitUI must run before Start, because Start wires the buttons and
 * toggles that InitUI looks up. SetScroll turns the friend service's list into row records, hands
 * them to the PanelScroll and remembers where the signed-in user sits. SetSelfItem then shows a
 * pinned copy of that user's row whenever the real row is scrolled below the viewport.
 */
using System;
using System.Collections.Generic;
using asap.core;
using Cysharp.Threading.Tasks;
using game;
using GameCore;
using UnityEngine;
using UnityEngine.UI;


    public class SocialFriends : MonoBehaviour
    {

        private List<Toggle> toggleList = new List<Toggle>();
        private List<GameObject> selected_tab = new List<GameObject>();

        private FishingFriendAddPanel addfriends;
        private GameObject addfriendsOb;

        private GameObject listOb;

        private GameObject timelineOb;

        public GameObject item;
        public PanelScroll scrollRect;
        private GameObject empty;
        /// <summary>
        /// Height of the row template. It is used as the scroll step and to work out where the
        /// user's own row lies.
        /// </summary>
        private float itemHigh;

        /// <summary>
        /// Index of the signed-in user in the built list, or -1 when the user is not in it. This is
        /// the list position, not the record's rank field.
        /// </summary>
        public int curSelfRank;
        private SocialFriendItem selfItem;
        private Button btn_add;
        #region init ui

        public void InitUI()
        {
            for (int i = 1; i <= 3; i++)
            {
                toggleList.Add(transform.Find(string.Format("tab/text_tab{0}", i)).GetComponent<Toggle>());

                selected_tab.Add(transform.Find(string.Format("tab/selected_tab{0}", i)).gameObject);
            }

            addfriendsOb = transform.Find(string.Format("addfriends")).gameObject;
            
            listOb = transform.Find(string.Format("list")).gameObject;
            
            timelineOb = transform.Find(string.Format("timeline")).gameObject;

            empty = transform.Find("list/empty").gameObject;
            btn_add = transform.Find("list/empty/btn_add/btn_green").GetComponent<Button>();

            scrollRect = transform.Find("list/rank/ScrollView").GetComponent<PanelScroll>();
            
            item = transform.Find("list/rank/ScrollView/Viewport/Content/Item").gameObject;
            selfItem = transform.Find("list/rank/ScrollView/Viewport/Item").GetComponent<SocialFriendItem>();
            itemHigh = item.GetComponent<RectTransform>().sizeDelta.y;
            scrollRect.loop = false;
        }
        #endregion


        private void Start()
        {
            btn_add.onClick.AddListener(OnAddClick);
            SetScroll();
            
            selected_tab[0].SetActive(true);
            selected_tab[1].SetActive(false);
            selected_tab[2].SetActive(false);
            
            toggleList[0].onValueChanged.AddListener(OnToggleAddFriends);
            toggleList[1].onValueChanged.AddListener(OnToggleList);
            toggleList[2].onValueChanged.AddListener(OnToggleTimeLine);

            // Setting isOn raises onValueChanged only when the value actually changes. The handler
            // is therefore also called directly, so the add-friends page is shown even if the
            // toggle was already on.
            toggleList[0].isOn = true;
            OnToggleAddFriends(true);
        }

        private void OnToggleAddFriends(bool isOn)
        {
            addfriendsOb.SetActive(isOn);
            selected_tab[0].SetActive(isOn);
        }

        private void OnToggleList(bool isOn)
        {
            listOb.SetActive(isOn);
            selected_tab[1].SetActive(isOn);
        }

        private void OnToggleTimeLine(bool isOn)
        {
            timelineOb.SetActive(isOn);
            selected_tab[2].SetActive(isOn);
        }

        public void SetScroll()
        {
            curSelfRank = -1;
            List<SocialFriendItemData> viewList = new List<SocialFriendItemData>();
            var friends = GContext.container.Resolve<FriendService>().FriendList;
            for (int i = 0; i < friends.Count; i++)
            {
                // A friend's value packs two numbers as lv * LV_MODELING + infinite-building
                // level. For example, a value of 12 * LV_MODELING + 5 gives lv 12 and
                // infiniteBuildingLevel 5.
                viewList.Add(new SocialFriendItemData()
                {
                    rank = friends[i].rank,
                    lv = friends[i].value / LeadboardData.LV_MODELING,
                    infiniteBuildingLevel = friends[i].value % LeadboardData.LV_MODELING,
                    playFabId = friends[i].playFabId,
                    displayName = friends[i].displayName,
                    avatarUrl = friends[i].avatarUrl,
                });
            }

            empty.SetActive(viewList.Count == 0);

            for (int i = 0; i < viewList.Count; i++)
            {

                // Only the first match counts. selfItem is given the same record so that its
                // OnInit in SetSelfItem has data to draw.
                if (viewList[i].playFabId == GContext.container.Resolve<IUserService>().UserId)
                {
                    curSelfRank = i;
                    selfItem.data = viewList[i];
                    break;
                }

            }
            
            scrollRect.Init<SocialFriendItem, SocialFriendItemData>(itemHigh,item,null,viewList,false);
            
            SetSelfItem();
        }

        
        void SetSelfItem()
        {
            if (curSelfRank >= 0)
            {
                // selfPos is how far the content must scroll up before the bottom of the user's
                // row reaches the viewport's bottom edge. For example, with rows 100 high, the
                // user at index 9 and a viewport 500 high: 900 - 500 + 100 = 500, so the pinned
                // copy shows while the content's y is below 500.
                float selfPos = itemHigh * curSelfRank - scrollRect.viewport.rect.height + itemHigh;
                selfItem.gameObject.SetActive(scrollRect.content.anchoredPosition.y < selfPos);
                selfItem.OnInit();
                // Re-checks visibility on every scroll change, using the selfPos captured above.
                scrollRect.onValueChanged.AddListener((Vector2 v2) =>
                {
                    selfItem.gameObject.SetActive(scrollRect.content.anchoredPosition.y < selfPos);
                });
            }
            else
            {
                selfItem.gameObject.SetActive(false);
            }
        }

        private async void OnEventClick()
        {
            await UIManager.Instance.ShowUI(UITypes.EventReportPopupPanel);  
        }

        private async void OnAddClick()
        {
            await UIManager.Instance.ShowUI(UITypes.FishingSocialFriendSearchPanel);
        }

    }
