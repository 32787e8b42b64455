/*
 * Runs one friend request against FriendService per call: sending an invite by id, inviting a
 * recommended player, or accepting or ignoring a received invite. Each method awaits the service,
 * parses the JSON reply into a response with a Code, and records a game event holding both ids,
 * the code and an invitation code. It then switches on the code to show a localized toast and, for
 * most outcomes, invoke a callback. The three panel methods store the panel, item data, callback
 * and source type in fields. Clear resets every field so an instance can be reused.
 */
using asap.core;
using GameCore;
using Newtonsoft.Json;
using System;
using UnityEngine;
using UnityEngine.Events;

namespace game
{
    /**
     * 社交俱乐部后台操作
     */
    public class FriendAddPanelBackendOperation
    { 
        /// <summary>
        /// Set by the three panel methods together with m_Data, m_Callback and m_FromType. Clear
        /// resets it to null.
        /// </summary>
        private FishingFriendAddPanel m_Panel;

        /// <summary>
        /// Callback for the panel methods. It receives m_Data as it is when the response arrives,
        /// because it is read after the await rather than captured before it.
        /// </summary>
        public UnityAction<FriendAddItemData> m_Callback;

        private FriendAddItemData m_Data;

        /// <summary>
        /// Records which list started the operation: recommended for StartRecommendedInvite,
        /// invited for accept and ignore, and invalid after Clear.
        /// </summary>
        private FriendAddPanelBackendOperationFromType m_FromType;

        /// <summary>
        /// Read-only view of the item data stored by the last panel method. It is null after Clear
        /// or before any panel method runs.
        /// </summary>
        public FriendAddItemData Data
        {
            get
            {
                return m_Data;
            }
        }

        /// <summary>
        /// Used only by StartInvite. It receives this instance, the target id and a result code
        /// reduced to one of 1, -1, -2 or -3.
        /// </summary>
        public UnityAction<FriendAddPanelBackendOperation, string, int> m_CallbackWithStringAndInt;

        /**
         * 发送邀请
         */
        public async void StartInvite(string playfabID, UnityAction<FriendAddPanelBackendOperation, string, int> Callback)
        {
            // A null or empty reply, or one that parses to null, ends the method silently: no
            // toast, no event and no callback.
            try
            {
                // Stored before the await, so a later StartInvite on the same instance replaces it
                // and receives this call's result too.
                m_CallbackWithStringAndInt = Callback;

                string response = await GContext.container.Resolve<FriendService>().AddFriend(playfabID);
                if (!string.IsNullOrEmpty(response))
                {
                    AddFriendResp addFriendResp = JsonConvert.DeserializeObject<AddFriendResp>(response);
                    if (addFriendResp != null)
                    {
                        // The event is built inside a using block, so it is disposed as soon as
                        // its four fields are added.
                        using (GEvent e = GEvent.GameEvent("friend_send", false))
                        {
                            e.AddContent("playfabid", GContext.container.Resolve<IUserService>().UserId)
                                .AddContent("friendplayfabid", playfabID)
                                .AddContent("code", addFriendResp.Code)
                                .AddContent("friendcode", GContext.container.Resolve<FriendService>().GetInvitationCodeByPlayFabID(playfabID));
                        }
                        // Published for every parsed reply, before the switch, whatever the code
                        // turns out to be.
                        GContext.Publish(new ResetWaitTime() { waitTime = 10f });
                        // Both 1 and 2 count as success and report 1. For example, a reply of
                        // {"Code":2} shows the success toast and invokes the callback with 1.
                        switch (addFriendResp.Code)
                        {
                            case 1:
                            case 2:
                                ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_90")/*邀请成功*/);
                                m_CallbackWithStringAndInt?.Invoke(this, playfabID, 1);
                                break;
                            case -2:
                                ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_91")/*你已经添加过好友*/);
                                m_CallbackWithStringAndInt?.Invoke(this, playfabID, -2);
                                break;
                            case -1:
                                ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_92")/*你已发送过邀请*/);
                                m_CallbackWithStringAndInt?.Invoke(this, playfabID, -1);
                                break;
                            // Codes -3, -4 and -5 all report -3, so the caller cannot tell them
                            // apart.
                            case -5:
                            case -4:
                            case -3:
                                ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_93")/*邀请失败*/);
                                m_CallbackWithStringAndInt?.Invoke(this, playfabID, -3);
                                break;
                            // Any other code also reports -3. For example, Code 0 or 7 shows the
                            // failure toast and passes -3.
                            default:
                                ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_93")/*邀请失败*/);
                                m_CallbackWithStringAndInt?.Invoke(this, playfabID, -3);
                                break;
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                // Any exception is logged with its message and stack trace and then swallowed, so
                // the callback is not invoked for that call.
                string errorInfo = "[FriendAddPanelBackendOperation] StartInvite encountered a fatal problem.";
                Debug.LogError(errorInfo + "-" + e.Message + " \r\n " + e.StackTrace);
            }
        }

        /**
         * 向推荐玩家发送邀请
         */
        public async void StartRecommendedInvite(FishingFriendAddPanel panel, FriendAddItemData data, UnityAction<FriendAddItemData> failCallback)
        {
            // These fields are overwritten on every call, and the switch below reads them only
            // after the await completes.
            m_Panel = panel;
            m_Data = data;
            m_Callback = failCallback;
            m_FromType = FriendAddPanelBackendOperationFromType.FromTypeRecommended;
            // The target id comes from the item data, so data and its FriendInfo must be non-null
            // here.
            string response = await GContext.container.Resolve<FriendService>().AddFriend(m_Data.FriendInfo.PlayFabId);
            if (!string.IsNullOrEmpty(response))
            {
                AddFriendResp addFriendResp = JsonConvert.DeserializeObject<AddFriendResp>(response);
                if (addFriendResp != null)
                { 
                    using (GEvent e = GEvent.GameEvent("friend_send", false))
                    {
                        e.AddContent("playfabid", GContext.container.Resolve<IUserService>().UserId)
                            .AddContent("friendplayfabid", m_Data.FriendInfo.PlayFabId)
                            .AddContent("code", addFriendResp.Code)
                            .AddContent("friendcode", GContext.container.Resolve<FriendService>().GetInvitationCodeByPlayFabID(m_Data.FriendInfo.PlayFabId));
                    }
                    // Success codes only show a toast. The callback named failCallback runs only
                    // for the other codes.
                    switch (addFriendResp.Code)
                    {
                        case 1:
                        case 2:
                            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_90")/*邀请成功*/);
                            break;
                        case -2:
                            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_91")/*你已经添加过好友*/);
                            m_Callback?.Invoke(m_Data);
                            break;
                        case -1:
                            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_92")/*你已发送过邀请*/);
                            m_Callback?.Invoke(m_Data);
                            break;
                        case -5:
                        case -4:
                        case -3:
                            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_93")/*邀请失败*/);
                            m_Callback?.Invoke(m_Data);
                            break;
                        default:
                            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_93")/*邀请失败*/);
                            m_Callback?.Invoke(m_Data);
                            break;
                    }
                }
            }
        }
         
        /**
         * 接受邀请
         */
        public async void StartInvitedAccept(FishingFriendAddPanel panel, FriendAddItemData data, UnityAction<FriendAddItemData> callback)
        {
            m_Panel = panel;
            m_Data = data;
            m_Callback = callback;
            m_FromType = FriendAddPanelBackendOperationFromType.FromTypeInvited;
            // The first argument is 1 here and 2 in StartInvitedIgnore. Both pass the current user
            // first and the inviter second.
            string response = await GContext.container.Resolve<FriendService>().AcceptFriend(1, GContext.container.Resolve<IUserService>().UserId, m_Data.FriendInfo.PlayFabId);
            if (!string.IsNullOrEmpty(response)) 
            {
                AcceptFriendResp addFriendResp = JsonConvert.DeserializeObject<AcceptFriendResp>(response);
                if (addFriendResp != null)
                { 
                    // Unlike the send events, the friendcode field holds the current user's
                    // invitation code, not the inviter's.
                    using (GEvent e = GEvent.GameEvent("friend_request", false))
                    {
                        e.AddContent("playfabid", GContext.container.Resolve<IUserService>().UserId)
                            .AddContent("friendplayfabid", m_Data.FriendInfo.PlayFabId)
                            .AddContent("code", addFriendResp.Code)
                            .AddContent("friendcode", GContext.container.Resolve<FriendService>().GetInvitationCodeByPlayFabID(GContext.container.Resolve<IUserService>().UserId));
                    }
                    // Only an accepted request shows toast 95 and publishes the wait-time reset.
                    // Every other code invokes the callback with the stored data.
                    switch (addFriendResp.Code)
                    {
                        case 1:
                        case 2:
                            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_95"));

                            GContext.Publish(new ResetWaitTime() { waitTime = 10f });
                            break;
                        case -2:
                            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_91")/*你已经添加过好友*/);
                            m_Callback?.Invoke(m_Data);
                            break;
                        case -1:
                            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_92")/*你已发送过邀请*/);
                            m_Callback?.Invoke(m_Data);
                            break;
                        case -5:
                        case -4:
                        case -3:
                            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_93")/*邀请失败*/);
                            m_Callback?.Invoke(m_Data);
                            break;
                        default:
                            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_93")/*邀请失败*/);
                            m_Callback?.Invoke(m_Data);
                            break;
                    }
                }
            }
        }

        /**
         * 忽略邀请
         */
        public async void StartInvitedIgnore(FishingFriendAddPanel panel, FriendAddItemData data, UnityAction<FriendAddItemData> callback)
        {
            m_Panel = panel;
            m_Data = data;
            m_Callback = callback;
            m_FromType = FriendAddPanelBackendOperationFromType.FromTypeInvited;
            // Same call as StartInvitedAccept but with 2 as the first argument. The logged event
            // and non-success handling also match.
            string response = await GContext.container.Resolve<FriendService>().AcceptFriend(2, GContext.container.Resolve<IUserService>().UserId, m_Data.FriendInfo.PlayFabId);
            if (!string.IsNullOrEmpty(response))
            {
                AcceptFriendResp addFriendResp = JsonConvert.DeserializeObject<AcceptFriendResp>(response);
                if (addFriendResp != null)
                {
                    using (GEvent e = GEvent.GameEvent("friend_request", false))
                    {
                        e.AddContent("playfabid", GContext.container.Resolve<IUserService>().UserId)
                            .AddContent("friendplayfabid", m_Data.FriendInfo.PlayFabId)
                            .AddContent("code", addFriendResp.Code)
                            .AddContent("friendcode", GContext.container.Resolve<FriendService>().GetInvitationCodeByPlayFabID(GContext.container.Resolve<IUserService>().UserId));
                    }
                    switch (addFriendResp.Code)
                    {
                        // A successful ignore shows no toast and invokes no callback, so the
                        // caller sees nothing on success.
                        case 1:
                        case 2:
                            break;
                        case -2:
                            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_91")/*你已经添加过好友*/);
                            m_Callback?.Invoke(m_Data);
                            break;
                        case -1:
                            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_92")/*你已发送过邀请*/);
                            m_Callback?.Invoke(m_Data);
                            break;
                        case -5:
                        case -4:
                        case -3:
                            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_93")/*邀请失败*/);
                            m_Callback?.Invoke(m_Data);
                            break;
                        default:
                            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_93")/*邀请失败*/);
                            m_Callback?.Invoke(m_Data);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Resets every field, including the StartInvite callback, so a reused instance keeps no
        /// earlier panel, data or callbacks.
        /// </summary>
        public void Clear()
        {
            m_Panel = null;
            m_Data = null;
            m_Callback = null;
            m_FromType = FriendAddPanelBackendOperationFromType.FromTypeInvalid;
            m_CallbackWithStringAndInt = null;
        }
    }
}
