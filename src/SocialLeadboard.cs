/*
 * Shows the global and local leaderboards in one PanelScroll, switched by two toggles. Awake
 * caches references and the starting toggle state. OnEnable subscribes to PFRankDataEvent and
 * draws whichever tab is on, and OnDisable drops the subscription, so rank data arriving while
 * hidden is not drawn. Each rebuild finds the signed-in user in the chosen list and pins a copy of
 * their row while the real row is below the viewport.
 */
using System;
using System.Collections.Generic;
using asap.core;
using Cysharp.Threading.Tasks;
using game;
using GameCore;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


    public class SocialLeadboard : MonoBehaviour
    {

        private List<Toggle> toggleList = new List<Toggle>();

        private List<GameObject> selected_tab = new List<GameObject>();

        private LeadboardData _leadboardData;

        public GameObject item;
        public PanelScroll scrollRect;
        float itemHigh;

        public int curSelfRank;
        SocialLeadboardItem selfItem;

        private IDisposable disposable;

        /// <summary>
        /// Holds the current scroll listener so SetSelfItem can remove it before adding one with a
        /// new position. Without it, listeners would pile up across refreshes and tab switches.
        /// </summary>
        private UnityAction<Vector2> selfItemListener;
        
        private void Awake()
        {
            _leadboardData = GContext.container.Resolve<LeadboardData>();
            scrollRect = transform.Find("rank/ScrollView").GetComponent<PanelScroll>();
            item = transform.Find("rank/ScrollView/Viewport/Content/Item").gameObject;
            selfItem = transform.Find("rank/ScrollView/Viewport/Item").GetComponent<SocialLeadboardItem>();
            
            for (int i = 1; i <= 2; i++)
            {
                toggleList.Add(transform.Find(string.Format("tab/text_tab{0}", i)).GetComponent<Toggle>());

                selected_tab.Add(transform.Find(string.Format("tab/selected_tab{0}", i)).gameObject);
            }

            itemHigh = item.GetComponent<RectTransform>().sizeDelta.y;

            // These run before Start attaches the handlers, so they set the initial tab without
            // starting a rebuild.
            toggleList[0].isOn = true;
            toggleList[1].isOn = false;
            scrollRect.loop = false;
        }

        private void Start()
        {
            // Unity calls OnEnable before the first Start, so the first draw comes from OnEnable's
            // direct call rather than from these handlers.
            toggleList[0].onValueChanged.AddListener(Global);
            toggleList[1].onValueChanged.AddListener(Locals);
        }

        private void OnEnable()
        {
            disposable = GContext.OnEvent<PFRankDataEvent>().Subscribe((data) =>
            {
                // An event refreshes only the list whose tab is showing: global data for the
                // global tab, local data for the local tab.
                if (!data.isLocal && toggleList[0].isOn)
                {
                    SetScroll();
                }
                else if(data.isLocal && toggleList[1].isOn)
                {
                    SetLocalScroll();
                }
            });
            
            selected_tab[0].SetActive(toggleList[0].isOn);
            selected_tab[1].SetActive(toggleList[1].isOn);
            if (toggleList[0].isOn)
            {
                Global(true);
            }
            else
            {
                Locals(true);
            }
        }
        
        private void SetScroll()
        {
            curSelfRank = -1;
            // curSelfRank becomes the index within LeadboardDataList, and only the first match is
            // used.
            for (int i = 0; i < _leadboardData.LeadboardDataList.Count; i++)
            {

                if (_leadboardData.LeadboardDataList[i].playFabId ==
                    GContext.container.Resolve<IUserService>().UserId)
                {
                    curSelfRank = i;
                    selfItem.data = _leadboardData.LeadboardDataList[i];
                    break;
                }
            }
            
            scrollRect.Init<SocialLeadboardItem, LeadboardItemData>(itemHigh,item,null,_leadboardData.LeadboardDataList);
            SetSelfItem();
        }
        
        void SetSelfItem()
        {
            if (selfItemListener != null)
            {
                scrollRect.onValueChanged.RemoveListener(selfItemListener);
                selfItemListener = null;
            }
            if (curSelfRank >= 0)
            {
                // Uses the same measure as the friend list. For example, rows 100 high, index 9
                // and a viewport 500 high give 500, so the pinned copy shows while the content's y
                // is under 500.
                float selfPos = itemHigh * curSelfRank - scrollRect.viewport.rect.height + itemHigh;
                selfItem.gameObject.SetActive(scrollRect.content.anchoredPosition.y < selfPos);
                selfItem.OnInit();
                selfItemListener = (Vector2 v2) =>
                {
                    selfItem.gameObject.SetActive(scrollRect.content.anchoredPosition.y < selfPos);
                };
                scrollRect.onValueChanged.AddListener(selfItemListener);
            }
            else
            {
                selfItem.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Turning a tab off only clears its marker; the toggle that turns on rebuilds the list.
        /// </summary>
        void Global(bool isOn)
        {
            selected_tab[0].SetActive(isOn);
            if (isOn)
            {
                SetScroll();
            }
        }

        void Locals(bool isOn)
        {
            selected_tab[1].SetActive(isOn);
            if (isOn)
            {
                SetLocalScroll();
            }
        }

        private void SetLocalScroll()
        {
            // Mirrors SetScroll, but over the continent list.
            curSelfRank = -1;
            for (int i = 0; i < _leadboardData.LeadboardContinentDataList.Count; i++)
            {

                if (_leadboardData.LeadboardContinentDataList[i].playFabId ==
                    GContext.container.Resolve<IUserService>().UserId)
                {
                    curSelfRank = i;
                    selfItem.data = _leadboardData.LeadboardContinentDataList[i];
                    break;
                }
            }
            
            scrollRect.Init<SocialLeadboardItem, LeadboardItemData>(itemHigh,item,null,_leadboardData.LeadboardContinentDataList);
            SetSelfItem();
        }
        
        private void OnDisable()
        {
            disposable?.Dispose();
            disposable = null;
        }
    }
