/*
 * Shows the add-friend screen: the player's invitation code with copy and share buttons, and one
 * scroll list of incoming friend requests followed by recommended players. On enable, InitDefault
 * fills m_InvitedDataList and the recommended list from FriendService. While they are still fresh,
 * it uses the recommended entries cached in PlayerPrefs. CombineData merges both sections into
 * m_DataList, which the scroller reads through the IEnhancedScrollerDelegate methods. Accept,
 * ignore and invite actions remove an entry at once and start a FriendAddPanelBackendOperation
 * whose callback can put the entry back, and cell views can freeze vertical scrolling for a time
 * that Update counts down.
 */
using asap.core;
using DG.Tweening;
using cfg;
using EnhancedUI.EnhancedScroller;
using Newtonsoft.Json;
using PlayFab;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace game
{
    public class FishingFriendAddPanel : BasePanel, IEnhancedScrollerDelegate
    {
        private Button btn_invite;
        private GameObject icon_gift_invite;
        private GameObject empty;
        private GameObject loading;
        private Button btn_add;
        private TMP_Text text_code;
        private Button btn_copy;
        private Button btn_share;
        private EnhancedScroller scroller;

        public FriendInvitedItemTitleBar invitedItemTitleBar;
        public FriendInvitedItem invitedItem;

        public FriendRecommendedItemTitleBar recommendedItemTitleBar;
        public FriendRecommendedItem recommendedItem;

        /// <summary>
        /// Rows the scroller shows, in display order; it is rebuilt from m_InvitedDataList and the
        /// recommended list rather than edited directly. Type 1 is the requests title bar, 2 a
        /// request, 3 the recommended title bar, and any other value a recommended player.
        /// </summary>
        private List<FriendAddItemData> m_DataList = new List<FriendAddItemData>();
        /// <summary>
        /// Incoming requests with their title bar as the first entry; these are the same objects
        /// that are placed in m_DataList.
        /// </summary>
        private List<FriendAddItemData> m_InvitedDataList = new List<FriendAddItemData>();
        private List<FriendAddPanelBackendOperation> m_BackendOperationList = new List<FriendAddPanelBackendOperation>();

        /// <summary>
        /// Recommended entries plus their expiry time; this is the object serialized to and from
        /// the PlayerPrefs key FRLDK, and IsExpire replaces it with the stored copy.
        /// </summary>
        private FriendRecommendedListData m_RecommendedListData = null;
        /// <summary>
        /// Pending operations per section; the Resume callbacks restore an entry only when a
        /// matching operation is still registered in the matching list.
        /// </summary>
        private List<FriendAddPanelBackendOperation> m_RecommendedBackendOperationList = new List<FriendAddPanelBackendOperation>();
        private List<FriendAddPanelBackendOperation> m_InvitedBackendOperationList = new List<FriendAddPanelBackendOperation>();

        /// <summary>
        /// Page number passed to GetHomePage; OnEnable resets it to 0.
        /// </summary>
        private int m_PageNo = 0;

        /// <summary>
        /// Native sharing adapter, created on the first share click.
        /// </summary>
        private UnityNative.Sharing.IUnityNativeSharing adapter;

        /// <summary>
        /// Seconds left before vertical scrolling is turned back on; 0 means no lock is counting
        /// down.
        /// </summary>
        private float m_LockScrollViewCumulativeTime;

        /// <summary>
        /// Rebuilds both sections. When the cached recommendations have expired, GetHomePage
        /// returns requests and fresh recommendations together; otherwise only GetInvitedList is
        /// fetched and the cached recommended entries are appended. An empty reply, a parse failure
        /// or a Code of 0 or less ends with the empty view.
        /// </summary>
        private async System.Threading.Tasks.Task InitDefault()
        {
            m_DataList.Clear();
            m_InvitedDataList.Clear();
            if (m_RecommendedListData != null && m_RecommendedListData.RecommendedList != null)
            {
                // Clearing the in-memory copy keeps stale rows out; IsExpire then reloads the
                // stored copy if one exists.
                m_RecommendedListData.RecommendedList.Clear();
            }

            // 检查缓存过期时间
            if (IsExpire())
            {
                // 获取游戏好友请求列表 
                string homePageResult = await GContext.container.Resolve<FriendService>().GetHomePage(GContext.container.Resolve<IUserService>().UserId, m_PageNo);

                // An empty reply or a JSON parse failure clears m_DataList, hides the scroller,
                // shows the empty panel and returns early.
                bool bResut = true;
                if (string.IsNullOrEmpty(homePageResult))
                {
                    bResut = false;
                }

                GetHomePageResp resp = null;
                if (bResut)
                {
                    try
                    {
                        resp = JsonConvert.DeserializeObject<GetHomePageResp>(homePageResult);
                    }
                    catch (Exception)
                    {
                        bResut = false;
                    }
                }

                m_DataList.Clear();
                if (!bResut)
                {
                    this.scroller.gameObject.SetActive(false);
                    empty.SetActive(true);
                    return;
                }
                // Only a positive Code is read; any other value leaves m_DataList empty, so the
                // empty view is shown below.
                if (resp.Code > 0)
                {
                    // 解析数据
                    List<BFriendInfo> list = new List<BFriendInfo>();
                    if (resp.Friends != null)
                    {
                        // Each friend arrives as its own JSON string and is deserialized
                        // separately; empty strings are skipped, and
                        // FriendHelper.FixBFriendInfoData adjusts each entry before it is listed.
                        foreach (string js in resp.Friends)
                        {
                            if (!string.IsNullOrEmpty(js))
                            {
                                BFriendInfo mgElement = JsonConvert.DeserializeObject<BFriendInfo>(js);
                                FriendHelper.FixBFriendInfoData(mgElement);
                                list.Add(mgElement);
                            }
                        }
                    }

                    // The title bar is added only when there is at least one request, so the
                    // section never starts as a bare header. Example: two requests A and B give
                    // m_InvitedDataList [title, A, B].
                    if (list.Count > 0)
                    {
                        FriendAddItemData itemData = new FriendAddItemData { Type = 1, FriendInfo = null, Extra = 0 };
                        m_InvitedDataList.Add(itemData);
                        m_DataList.Add(itemData);
                        foreach (BFriendInfo mgData in list)
                        {
                            FriendAddItemData data = new FriendAddItemData { Type = 2, FriendInfo = mgData, Extra = 0 };
                            m_DataList.Add(data);
                            m_InvitedDataList.Add(data);
                        }
                    }

                    if (resp.RecommendedList != null && resp.RecommendedList.Length > 0)
                    {
                        // 解析数据
                        if (m_RecommendedListData != null && m_RecommendedListData.RecommendedList != null)
                        {
                            m_RecommendedListData.RecommendedList.Clear();
                        }
                        // A new object replaces the loaded one, so each fresh fetch also gets a
                        // fresh expiry time.
                        m_RecommendedListData = new FriendRecommendedListData();
                        m_RecommendedListData.RecommendedList = new List<FriendAddItemData>();
                        // 推荐数据设置3天过期时间
                        m_RecommendedListData.ExpirationDate = DateTime.Now.AddDays(3);


                        // The recommended section also starts with its own title bar (Type 3); its
                        // rows wrap the BFriendInfo objects from the reply as they are.
                        FriendAddItemData itemData = new FriendAddItemData { Type = 3, FriendInfo = null, Extra = 0 };
                        m_RecommendedListData.RecommendedList.Add(itemData);
                        m_DataList.Add(itemData);
                        foreach (BFriendInfo mgData in resp.RecommendedList)
                        {
                            FriendAddItemData data = new FriendAddItemData { Type = 4, FriendInfo = mgData, Extra = 0 };
                            m_RecommendedListData.RecommendedList.Add(data);
                            m_DataList.Add(data);
                        }

                        // Writes the new list and its three-day expiry to PlayerPrefs, so an
                        // InitDefault within that time takes the cached branch.
                        SyncRecommendedListData();
                    }
                }
                // Reload only when there is something to show; otherwise hide the scroller and
                // show the empty panel.
                if (m_DataList.Count > 0)
                {
                    this.scroller.gameObject.SetActive(true);
                    empty.SetActive(false);
                    scroller.ReloadData();
                }
                else
                {
                    this.scroller.gameObject.SetActive(false);
                    empty.SetActive(true);
                }
            }
            else
            {
                // 获取游戏好友请求列表 
                string invitedListResult = await GContext.container.Resolve<FriendService>().GetInvitedList();

                // Same reply handling as the home-page branch, but this reply carries only
                // incoming requests.
                bool bResut = true;
                if (string.IsNullOrEmpty(invitedListResult))
                {
                    bResut = false;
                }

                GetInvitedListResp resp = null;
                if (bResut)
                {
                    try
                    {
                        resp = JsonConvert.DeserializeObject<GetInvitedListResp>(invitedListResult);
                    }
                    catch (Exception)
                    {
                        bResut = false;
                    }
                }

                m_DataList.Clear();
                if (!bResut)
                {
                    this.scroller.gameObject.SetActive(false);
                    empty.SetActive(true);
                    return;
                }
                if (resp.Code > 0)
                {
                    // 解析数据
                    List<BFriendInfo> list = new List<BFriendInfo>();
                    if (resp.Friends != null)
                    {
                        foreach (string js in resp.Friends)
                        {
                            if (!string.IsNullOrEmpty(js))
                            {
                                BFriendInfo mgElement = JsonConvert.DeserializeObject<BFriendInfo>(js);
                                FriendHelper.FixBFriendInfoData(mgElement);
                                list.Add(mgElement);
                            }
                        }
                    }

                    if (list.Count > 0)
                    {
                        FriendAddItemData itemData = new FriendAddItemData { Type = 1, FriendInfo = null, Extra = 0 };
                        m_InvitedDataList.Add(itemData);
                        m_DataList.Add(itemData);
                        foreach (BFriendInfo mgData in list)
                        {
                            FriendAddItemData data = new FriendAddItemData { Type = 2, FriendInfo = mgData, Extra = 0 };
                            m_DataList.Add(data);
                            m_InvitedDataList.Add(data);
                        }
                    }

                    // Recommended rows come from the copy IsExpire loaded from PlayerPrefs, title
                    // bar included, so no new recommendations are fetched until the cache expires.
                    if (m_RecommendedListData != null && m_RecommendedListData.RecommendedList != null)
                    {
                        m_DataList.AddRange(m_RecommendedListData.RecommendedList.ToArray());
                    }
                }
                if (m_DataList.Count > 0)
                {
                    this.scroller.gameObject.SetActive(true);
                    scroller.ReloadData();
                    empty.SetActive(false);
                }
                else
                {
                    this.scroller.gameObject.SetActive(false);
                    empty.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Returns true when the key FRLDK is missing, holds an empty string, deserializes to null,
        /// or has an ExpirationDate that is now or earlier. As a side effect it replaces
        /// m_RecommendedListData with the stored copy whenever deserialization gives an object, and
        /// InitDefault's cached branch depends on that.
        /// </summary>
        public bool IsExpire()
        {
            if (!PlayerPrefs.HasKey("FRLDK"))
            {
                return true;
            }

            string tmp = PlayerPrefs.GetString("FRLDK");
            if (string.IsNullOrEmpty(tmp))
            {
                return true;
            }

            m_RecommendedListData = JsonConvert.DeserializeObject<FriendRecommendedListData>(tmp);
            if (m_RecommendedListData == null)
            {
                return true;
            }

            // 检查缓存的推荐列表是否过期
            if (DateTime.Now < m_RecommendedListData.ExpirationDate)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Saves m_RecommendedListData as JSON under FRLDK so the cache matches what the list
        /// shows.
        /// </summary>
        public void SyncRecommendedListData()
        {
            lock (m_RecommendedListData)
            {
                if (m_RecommendedListData == null)
                {
                    if (PlayerPrefs.HasKey("FRLDK"))
                    {
                        PlayerPrefs.DeleteKey("FRLDK");
                    }
                    return;
                }

                PlayerPrefs.SetString("FRLDK", JsonConvert.SerializeObject(m_RecommendedListData));
            }

        }

        /// <summary>
        /// Registers the operation before starting it so ResumeRecommendedData can find it later,
        /// then removes the player from the list at once without waiting for the backend.
        /// </summary>
        public void StartRecommendedInvite(FriendAddItemData data)
        {
            FriendAddPanelBackendOperation backendOperation = new FriendAddPanelBackendOperation();
            m_RecommendedBackendOperationList.Add(backendOperation);

            backendOperation.StartRecommendedInvite(this, data, ResumeRecommendedData);
            RemoveRecommendedData(data);
        }

        /// <summary>
        /// Callback that puts a removed recommended player back. It acts only when a registered
        /// operation whose Data has the same PlayFabId is found; that operation is then dropped, so
        /// each registered operation restores its player at most once.
        /// </summary>
        public void ResumeRecommendedData(FriendAddItemData data)
        {
            if (data == null)
            {
                return;
            }

            if (m_RecommendedBackendOperationList == null || m_RecommendedBackendOperationList.Count < 1)
            {
                return;
            }

            bool bBackendOperation = false;
            // Searching from the end lets RemoveAt run inside the loop; break stops after the
            // first match.
            for (int i = m_RecommendedBackendOperationList.Count - 1; i >= 0; i--)
            {
                FriendAddPanelBackendOperation backendOperation = m_RecommendedBackendOperationList[i];
                if (backendOperation != null && backendOperation.Data != null && backendOperation.Data.EqualsPlayFabId(data))
                {
                    bBackendOperation = true;
                    m_RecommendedBackendOperationList.RemoveAt(i);
                    break;
                }
            }
            if (!bBackendOperation)
            {
                return;
            }

            if (m_RecommendedListData == null || m_RecommendedListData.RecommendedList == null)
            {
                return;
            }

            // The player is appended after the existing rows, not at its former position.
            m_RecommendedListData.RecommendedList.Add(data);

            CombineData();

            // The red point stays on while the requests section holds any entry, title bar
            // included.
            RedPointManager.Instance.SetRedPointState("Home.Social.Friend.Add", m_InvitedDataList.Count > 0);

        }
        /// <summary>
        /// Removes every entry with the player's PlayFabId from both sections, drops a title bar
        /// left alone in its section, saves the recommended cache and redraws. It is also the click
        /// callback for recommended cells.
        /// </summary>
        public void RemoveRecommendedData(FriendAddItemData data)
        {
            if (m_RecommendedListData == null || m_RecommendedListData.RecommendedList == null)
            {
                return;
            }

            lock (m_RecommendedListData.RecommendedList)
            {
                // Matching uses EqualsPlayFabId, so passing a title bar (FriendInfo null) matches
                // every other entry whose FriendInfo is null.
                for (int i = m_InvitedDataList.Count - 1; i >= 0; i--)
                {
                    if (m_InvitedDataList[i].EqualsPlayFabId(data))
                    {
                        m_InvitedDataList.RemoveAt(i);
                    }
                }
                for (int i = m_RecommendedListData.RecommendedList.Count - 1; i >= 0; i--)
                {
                    if (m_RecommendedListData.RecommendedList[i].EqualsPlayFabId(data))
                    {
                        m_RecommendedListData.RecommendedList.RemoveAt(i);
                    }
                }
                // When at most one entry is left, only Type 1 entries are removed, so a header is
                // not kept without rows. Example: [title, A] minus A leaves [title], which becomes
                // [].
                if (m_InvitedDataList.Count <= 1)
                {
                    for (int i = m_InvitedDataList.Count - 1; i >= 0; i--)
                    {
                        if (m_InvitedDataList[i].Type == 1)
                        {
                            m_InvitedDataList.RemoveAt(i);
                        }
                    }
                }
                // Same rule for the recommended section's Type 3 title bar.
                if (m_RecommendedListData.RecommendedList.Count <= 1)
                {
                    for (int i = m_RecommendedListData.RecommendedList.Count - 1; i >= 0; i--)
                    {
                        if (m_RecommendedListData.RecommendedList[i].Type == 3)
                        {
                            m_RecommendedListData.RecommendedList.RemoveAt(i);
                        }
                    }
                }
            }

            SyncRecommendedListData();

            CombineData();

            RedPointManager.Instance.SetRedPointState("Home.Social.Friend.Add", m_InvitedDataList.Count > 0);

        }

        /// <summary>
        /// Same pattern as StartRecommendedInvite, for accepting a request; ResumeInvitedData can
        /// restore it through the operation registered here.
        /// </summary>
        public void StartInvitedAccept(FriendAddItemData data)
        {
            FriendAddPanelBackendOperation backendOperation = new FriendAddPanelBackendOperation();
            m_InvitedBackendOperationList.Add(backendOperation);

            backendOperation.StartInvitedAccept(this, data, ResumeInvitedData);
            RemoveInvitedData(data);
        }

        /// <summary>
        /// Ignoring a request also removes it right away and passes ResumeInvitedData as the
        /// callback.
        /// </summary>
        public void StartInvitedIgnore(FriendAddItemData data)
        {
            FriendAddPanelBackendOperation backendOperation = new FriendAddPanelBackendOperation();
            m_RecommendedBackendOperationList.Add(backendOperation);

            backendOperation.StartInvitedIgnore(this, data, ResumeInvitedData);
            RemoveInvitedData(data);
        }

        /// <summary>
        /// Counterpart of ResumeRecommendedData for requests: it searches only
        /// m_InvitedBackendOperationList and appends the restored request to the end of
        /// m_InvitedDataList.
        /// </summary>
        public void ResumeInvitedData(FriendAddItemData data)
        {
            if (data == null)
            {
                return;
            }

            if (m_InvitedBackendOperationList == null || m_InvitedBackendOperationList.Count < 1)
            {
                return;
            }

            bool bBackendOperation = false;
            for (int i = m_InvitedBackendOperationList.Count - 1; i >= 0; i--)
            {
                FriendAddPanelBackendOperation backendOperation = m_InvitedBackendOperationList[i];
                if (backendOperation != null && backendOperation.Data != null && backendOperation.Data.EqualsPlayFabId(data))
                {
                    bBackendOperation = true;
                    m_InvitedBackendOperationList.RemoveAt(i);
                    break;
                }
            }
            if (!bBackendOperation)
            {
                return;
            }

            if (m_InvitedDataList == null)
            {
                return;
            }

            m_InvitedDataList.Add(data);

            CombineData();

            RedPointManager.Instance.SetRedPointState("Home.Social.Friend.Add", m_InvitedDataList.Count > 0);

        }
        /// <summary>
        /// Removes every entry with the player's PlayFabId from both sections, empties any section
        /// left with one entry or fewer, and redraws. It then calls
        /// FriendService.GetInvitedListCount and updates the red point. It is also the click
        /// callback for request cells.
        /// </summary>
        public void RemoveInvitedData(FriendAddItemData data)
        {
            if (m_InvitedDataList == null )
            {
                return;
            }

            lock (m_InvitedDataList)
            {
                for (int i = m_InvitedDataList.Count - 1; i >= 0; i--)
                {
                    if (m_InvitedDataList[i].EqualsPlayFabId(data))
                    {
                        m_InvitedDataList.RemoveAt(i);
                    }
                }
                // The player is taken out of the recommended section too, so it does not stay
                // listed there after being handled as a request.
                if (m_RecommendedListData != null && m_RecommendedListData.RecommendedList != null)
                {
                    for (int i = m_RecommendedListData.RecommendedList.Count - 1; i >= 0; i--)
                    {
                        if (m_RecommendedListData.RecommendedList[i].EqualsPlayFabId(data))
                        {
                            m_RecommendedListData.RecommendedList.RemoveAt(i);
                        }
                    }
                }
                // Unlike RemoveRecommendedData, this clears the whole list whatever the remaining
                // entry is. Example: [title, A] minus A leaves [title], which is cleared.
                if (m_InvitedDataList.Count <= 1)
                {
                    m_InvitedDataList.Clear();
                }
                if (m_RecommendedListData != null && m_RecommendedListData.RecommendedList != null && m_RecommendedListData.RecommendedList.Count <= 1)
                {
                    m_RecommendedListData.RecommendedList.Clear();
                }
            }

            CombineData();

            GContext.container.Resolve<FriendService>().GetInvitedListCount();

            RedPointManager.Instance.SetRedPointState("Home.Social.Friend.Add", m_InvitedDataList.Count > 0);

        }
        /// <summary>
        /// Rebuilds m_DataList with requests first and recommendations second. A section is taken
        /// only when it has more than one entry, meaning a title bar plus at least one row. The
        /// scroller is then redrawn.
        /// </summary>
        public void CombineData()
        {
            lock (m_DataList)
            {
                m_DataList.Clear();

                if (m_InvitedDataList != null && m_InvitedDataList.Count > 1)
                {
                    m_DataList.AddRange(m_InvitedDataList.ToArray());
                }
                if (m_RecommendedListData != null && m_RecommendedListData.RecommendedList != null)
                {
                    if (m_RecommendedListData.RecommendedList.Count > 1)
                    {
                        m_DataList.AddRange(m_RecommendedListData.RecommendedList.ToArray());
                    }
                }
            }

            if (m_DataList.Count > 0)
            {
                this.scroller.gameObject.SetActive(true);
                empty.SetActive(false);

                // ReloadData sets its own scroll position, so the old ScrollPosition is saved and
                // restored to keep the list from jumping after a row is removed.
                float originalPosition = this.scroller.ScrollPosition;
                scroller.ReloadData();
                this.scroller.ScrollPosition = originalPosition;
            }
            else
            {
                this.scroller.gameObject.SetActive(false);
                empty.SetActive(true); 
            }
        }

        /// <summary>
        /// Counts the scroll lock down by the frame time. Example: a 0.25 s lock with 0.1 s frames
        /// leaves 0.15, then 0.05, then -0.05, which is set to 0 and unlocks scrolling; while the
        /// value stays 0 neither branch runs.
        /// </summary>
        private void UpdateLockAction(float deltaTime)
        {
            if (m_LockScrollViewCumulativeTime > 0)
            {
                m_LockScrollViewCumulativeTime -= deltaTime;
            }
            if (m_LockScrollViewCumulativeTime < 0)
            {
                m_LockScrollViewCumulativeTime = 0;
                UnlockScrollView();
            }
        }

        /// <summary>
        /// Copies the shown invitation code to the system clipboard and confirms with a localized
        /// toast.
        /// </summary>
        private void OnBtnCopyClick()
        {
            GUIUtility.systemCopyBuffer = text_code.text;
            ToastPanel.Show(GameCore.LocalizationMgr.GetText("UI_ToastPanel_25")); 
        }

        private void OnClickInviteLink()
        {
            if (adapter == null)
            {
                this.adapter = UnityNative.Sharing.UnityNativeSharing.Create();
            }
            {
                // The shared text is a localized format string filled with the invitation code
                // shown on screen.
                string txt = GameCore.LocalizationMgr.GetFormatTextValue("UI_FishingSocialPanel_45", text_code.text);
                adapter.ShareText(txt, true, "Select App To Share With");
            }
        }

        private string GetInvitationCodeByPlayFabID()
        {
            // FriendService derives the code from the current user's id.
            return GContext.container.Resolve<FriendService>().GetInvitationCodeByPlayFabID(GContext.container.Resolve<IUserService>().UserId);
        }

        /// <summary>
        /// 开始锁定滚动
        /// </summary>
        /// <param name="lockTime"></param>
        public void StartLockScrollView(float lockTime)
        {
            // 开始锁定滚动
            m_LockScrollViewCumulativeTime = lockTime;
            // A new call replaces any time left instead of adding to it.
            LockScrollView();
        }
        /// <summary>
        /// 锁定滚动
        /// </summary>
        private void LockScrollView()
        {
            if (scroller == null || scroller.ScrollRect == null)
            {
                return;
            }
            // Only vertical scrolling is switched off; UnlockScrollView turns it back on when the
            // timer runs out.
            if (scroller.ScrollRect.vertical)
            {
                scroller.ScrollRect.vertical = false;
            }
        }
        /// <summary>
        /// 解锁滚动
        /// </summary>
        private void UnlockScrollView()
        {
            if (scroller == null || scroller.ScrollRect == null)
            {
                return;
            }
            if (!scroller.ScrollRect.vertical)
            {
                scroller.ScrollRect.vertical = true;
            }
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            // The row count comes straight from m_DataList, so the list must be rebuilt before
            // each ReloadData.
            return m_DataList.Count;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Title bars (Types 1 and 3) are 72 units tall and player rows 150; any other Type is
            // sized as a recommended row.
            if (m_DataList[dataIndex].Type == 1)
            {
                return 72f;
            }
            else if (m_DataList[dataIndex].Type == 2)
            {
                return 150f;
            }
            else if (m_DataList[dataIndex].Type == 3)
            {
                return 72f;
            }
            else
            {
                return 150f;
            }
        }

        /// <summary>
        /// Picks the prefab by Type and binds the row; request rows get RemoveInvitedData as their
        /// callback and recommended rows get RemoveRecommendedData. Player rows are named with both
        /// indexes, for example "[Invited Item] 0-3".
        /// </summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            FriendAddItem item;
            if (m_DataList[dataIndex].Type == 1)
            {
                item = scroller.GetCellView(invitedItemTitleBar) as FriendInvitedItemTitleBar;
                item.name = "[Invited Title Bar]";
                item.SetData(this, m_DataList[dataIndex], RemoveInvitedData);
            }
            else if (m_DataList[dataIndex].Type == 2)
            {
                item = scroller.GetCellView(invitedItem) as FriendInvitedItem;
                item.name = "[Invited Item] " + cellIndex + "-" + dataIndex;
                item.SetData(this, m_DataList[dataIndex], RemoveInvitedData);
            }
            else if (m_DataList[dataIndex].Type == 3)
            {
                item = scroller.GetCellView(recommendedItemTitleBar) as FriendRecommendedItemTitleBar;
                item.name = "[Recommended Title Bar]";
                item.SetData(this, m_DataList[dataIndex], RemoveRecommendedData);
            }
            else
            {
                item = scroller.GetCellView(recommendedItem) as FriendRecommendedItem;
                item.name = "[Recommended Item] " + cellIndex + "-" + dataIndex;
                item.SetData(this, m_DataList[dataIndex], RemoveRecommendedData);
            }
             
            return item;
        }

        private void Awake()
        {
            // Finds children by fixed hierarchy paths, wires the buttons and sets the code text.
            // Unity runs Awake before the first OnEnable, so loading and scroller are set before
            // InitDefault uses them.
            loading = transform.Find("loading").gameObject;

            empty = transform.Find("add").gameObject;
            empty.SetActive(false);
            btn_add = transform.Find("friendcode/btn_search").GetComponent<Button>();

            icon_gift_invite = transform.Find("btn_invite/btn_green/Ani_Container/p_text/icon").gameObject;
            btn_invite = transform.Find("btn_invite/btn_green").GetComponent<Button>();
            btn_invite.onClick.AddListener(OnInviteClick);
            btn_add.onClick.AddListener(OnAddClick);

            btn_share = transform.Find("friendcode/btn_share").GetComponent<Button>();
            btn_share.onClick.AddListener(OnClickInviteLink);

            text_code = transform.Find("friendcode/text_code").GetComponent<TMP_Text>();
            btn_copy = transform.Find("friendcode/btn_copy").GetComponent<Button>();
            btn_copy.onClick.AddListener(OnBtnCopyClick);

            text_code.text = GetInvitationCodeByPlayFabID();

            scroller = transform.Find("list/ScrollView").GetComponent<EnhancedScroller>();
            // The panel itself supplies row count, sizes and views to the scroller.
            scroller.Delegate = this;

            m_RecommendedBackendOperationList.Clear();
            m_InvitedBackendOperationList.Clear();

        }
         
        /// <summary>
        /// Shows the gift icon on the invite button while the stored reward count is below the
        /// number of TbInvite rows. A value that fails to parse counts as 0, so the icon shows;
        /// with no stored value the icon keeps its current state.
        /// </summary>
        private void ShowGiftIcon()
        {
            var datas = GContext.container.Resolve<Tables>().TbInvite.DataList;
            string value = PlayFabMgr.Instance.GetLocalData("InviteLinkRewardCount");
            if (value != null)
            {
                int.TryParse(value, out int left);
                icon_gift_invite.SetActive(left < datas.Count);
            }
        }

        private void OnInviteClick()
        {
            GameCore.UIManager.Instance.ShowUI(UITypes.FishingSocialInviteFriendsPopupPanel);
        }

        private async void OnAddClick()
        {
            await GameCore.UIManager.Instance.ShowUI(UITypes.FishingSocialFriendSearchPanel);
        }

        private async void OnEnable()
        {
            // Each time the panel is shown it starts again from page 0, and the loading indicator
            // stays up until InitDefault finishes.
            m_PageNo = 0;
            ShowGiftIcon();
            if (empty != null)
            {
                empty.SetActive(false);
            }
            loading.SetActive(true);
            await InitDefault();
            loading.SetActive(false);
        }

        private void Update()
        {
            // Drives the scroll-lock timer every frame.
            UpdateLockAction(Time.deltaTime);
        }

        protected override void OnDestroy()
        {
            // Each pending operation is cleared before both lists are emptied and the base cleanup
            // runs.
            foreach (var item in m_RecommendedBackendOperationList)
            {
                item.Clear();
            }
            m_RecommendedBackendOperationList.Clear();
            foreach (var item in m_InvitedBackendOperationList)
            {
                item.Clear();
            }
            m_InvitedBackendOperationList.Clear();
            base.OnDestroy();
        }
    }
}
