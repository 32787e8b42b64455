/*
 * Runs the chat window: it loads the chat prefab, wraps its widgets in a ChatComponent, and
 * handles channel tabs, the message list, text input and sending. OnInited maps each channel enum
 * value that has a "c_" tab to its toggle and routes toggle changes to OnBtnChannelTab. That
 * method records the channel in ChatData, reloads the list and sets per-channel widgets. OnShow
 * rewires buttons, arranges tabs and reselects the saved channel. OnRegister and OnUnRegister pair
 * event subscriptions. The input text, historyChat and BagItemChatStr's position maps describe one
 * text and are reset together by ClearInputField.
 */
using System;
using System.Collections.Generic;
using AOT;
using Google.Protobuf;
using HotUpdate.Event;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate.UI;
using Spine.Unity;
using DG.Tweening;

namespace HotUpdate.Play
{
    public class ChatWindow : DoWindow
    {
        /// <summary>
        /// Created in OnInited. Every other member reads widgets through it, so nothing may run
        /// before OnInited.
        /// </summary>
        public ChatComponent Component;
        /// <summary>
        /// List view over the Pack ScrollRect. It is cleared and refilled on every channel change.
        /// </summary>
        public ChatPack itemlistpack;
        public InputField inputField;
        /// <summary>
        /// Placeholder button. It is shown while the input is empty, and clicking it focuses the
        /// input.
        /// </summary>
        S3Button inputFieldTxt;
        Image autoPlayStateIMG;
        Transform listPanel;
        /// <summary>
        /// True only while the guild tab is on. It resets to false at the start of every
        /// OnBtnChannelTab call.
        /// </summary>
        bool isSelectGuildTab = false;
        /// <summary>
        /// Input limit checked with GetLength in OnInputChanged, addInputStr and
        /// addBagItemInputStr. BagItemChatStr.Replac has its own literal 100, so the two values
        /// must change together.
        /// </summary>
        private const int maxStrLength = 100;
        /// <summary>
        /// Panel position taken at init, with y raised by the device's bottom notch height. DoOpen
        /// restores it or derives from it.
        /// </summary>
        Vector2 chatPanelPos;
        RectTransform chatContent;
        Transform transform;
        /// <summary>
        /// Holds only channels whose "c_" tab exists under preTabList. Indexing any other channel,
        /// as FreshChannelTabs, OnShow and switchChannelView do, throws KeyNotFoundException.
        /// </summary>
        private Dictionary<ChatEnums.ChatChannelType, ToggleEX> channeltabs = new Dictionary<ChatEnums.ChatChannelType, ToggleEX>();
        /// <summary>
        /// Set by HistoryChatAdd, read by onBtnSend to attach the earlier message and its items,
        /// and nulled by ClearInputField.
        /// </summary>
        private ChatSendInfo historyChat;
        public ChatWindow()
        {
            LoadViewPrefab("Chat/Chat.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            // Must be built before every line below, since they all reach widgets through
            // Component.
            Component = new ChatComponent(Transform);

            chatContent = Component.content.GetComponent<RectTransform>();
            // Adding Device.NotchBotHeight to y keeps the panel above a bottom notch. The saved
            // value is reapplied on every open.
            chatPanelPos = new Vector2(Component.chatPanel.transform.localPosition.x, Component.chatPanel.transform.localPosition.y + Device.NotchBotHeight);
            //界面相关
            Component.mask.GetComponent<PointEvent>().OnClickDownEvent = () =>
            {
                // Pressing anywhere on the mask closes the window.
                Close();
            };

            inputField = Component.inputField.GetComponent<InputField>();            
            if (Device.Platform == DevicePlatform.MobilePlayer)
            {
                //强制禁用手机弹框，如果没有禁用，会导致虚拟键盘 + 手机键盘 同时存在
                inputField.shouldHideMobileInput = true;
            }
            // Same node as Component.placeholder, fetched again to set its click handler.
            inputFieldTxt = inputField.transform.Find("TextArea/Placeholder").GetComponent<S3Button>();
            inputFieldTxt.OnClickEvent = OnInputFieldTxtClcik;
            // Runs the length check on every edit. OnInputChanged may truncate and rewrite the
            // text.
            inputField.onValueChanged.AddListener((string str) => { OnInputChanged(); });
            inputField.onEndEdit.AddListener((string str) =>
            {
                if (string.IsNullOrEmpty(str))
                {
                    // An empty edit brings the placeholder back.
                    GameObjectUtil.SetActive(inputFieldTxt, true);
                }

                GameObjectUtil.SetActive(inputField.textComponent, true);
                // Writes the IsRegex result of the edited string back into both the InputField and
                // its text component.
                inputField.textComponent.text = inputField.text = str.IsRegex();
            });

            // Same object as Component.AutoSoundBtnImgI.
            autoPlayStateIMG = Component.autoSoundBtn.transform.Find("img").GetComponent<Image>();
            listPanel = View.transform.Find("ChatPanel");

            itemlistpack = new ChatPack();
            itemlistpack.Initialize(Component.pack.GetComponent<ScrollRect>());
            // Every scroll checks whether the list is near its newest end, and if so clears the
            // new-message button and count.
            itemlistpack.scroll.onValueChanged.AddListener(onPackScroll);

            // C# gives each foreach iteration its own item variable, so each listener below
            // captures its own channel value.
            foreach (ChatEnums.ChatChannelType item in Enum.GetValues(typeof(ChatEnums.ChatChannelType)))
            {
                Transform channelTrans = Component.preTabList.transform.Find("c_" + item.ToString());
                if (channelTrans != null)
                {
                    channeltabs.Add(item, channelTrans.GetComponent<ToggleEX>());

                    channelTrans.GetComponent<ToggleEX>().onValueChanged.AddListener((bool isOn) =>
                    {
                        // Turning on the private conversation tab also turns on the private list
                        // tab, so both stay highlighted together.
                        if(item == ChatEnums.ChatChannelType.siliao && isOn)
                        {
                            channeltabs[ChatEnums.ChatChannelType.siLiaoGroup].GetComponent<ToggleEX>().isOn = true;
                        }

                        OnBtnChannelTab(isOn, item);
                        //点击有音效
                        ClickSoundUtil.Play(ClickSound.S005);
                    });
                }
            }

            hideQunLiaoGroupView();
            // The group chat header (sub-tab marker, back button and group name) starts hidden
            // until the group chat tab is selected.
            hideQunLiaoView();
            hideChuanYinView();
        }

        private void OnInputFieldTxtClcik()
        {
            // Focuses the field before hiding the placeholder, so typing can start right after the
            // click.
            inputField.ActivateInputField();
            GameObjectUtil.SetActive(inputFieldTxt, false);
        }

        protected override void OnShow()
        {
            base.OnShow();

            //功能按钮添加处理
            OnShowBtnHandel();

            OnSiLiaoInfo();

            FreshChannelTabs();
            // As first sibling, the window's root is drawn before the other children of its
            // parent.
            Component.mTransform.SetAsFirstSibling();

            //筛选出要显示的渠道
            channeltabs[ManagedSingleton<ChatData>.Ins.selChannelType].isOn = true;
            // The listener is called directly so that OnBtnChannelTab refreshes the list and
            // buttons on every show, even when the saved tab was already on.
            channeltabs[ManagedSingleton<ChatData>.Ins.selChannelType].onValueChanged.Invoke(true);
           
            GameObjectUtil.SetActive(inputFieldTxt, true);
            OnActiveInputField();

            if (Device.IsPC)
            {
                // Registered only on PC, matching the removal in OnUnRegister.
                UIController.Ins.AddKeyDownListener(OnKeyDown, true);
            }
        }

        void OnShowBtnHandel()
        {
            // Handlers are assigned with =, not added, so repeated shows do not stack them.
            Component.sendBtn.OnClickEvent = onBtnSend;
            Component.emoBtn.OnClickEvent = onBtnFace;
            Component.autoSoundBtn.OnClickEvent = onBtnAutoPlay;
            Component.setBtn.OnClickEvent = onBtnSet;
            Component.qunLiaoBack.OnClickEvent = onBtnQunLiaoBack;
            Component.clearSiLiao.OnClickEvent = onBtnClearSiLiaoGroup;
            Component.onlySelf.OnClickEvent = onBtnShiJieOnlySelf;
            Component.newMSG.OnClickEvent = onBtnNewMSG;
            Component.hideBtn.OnClickEvent = Close;

            // The tab list root is hidden. Only tabs that FreshChannelTabs moves under
            // showChannels stay visible; tabs left under preTabList are not shown.
            GameObjectUtil.SetActive(Component.preTabList, false);
            GameObjectUtil.SetActive(Component.joinBtn, false);
            GameObjectUtil.SetActive(Component.qunLiaoBack, false);

            GameObjectUtil.SetActive(Component.onlySelf, false);
            GameObjectUtil.SetActive(Component.newMSG, false);
            GameObjectUtil.SetActive(Component.clearSiLiao, false);

            GameObjectUtil.SetActive(Component.qlST, false);
            GameObjectUtil.SetActive(Component.slST, false);
        }

        protected override void DoOpen()
        {
            base.DoOpen();

            // The panel sits at chatPanelPos unless slData.isMain is false and the scene is an
            // instance zone. In that case x becomes 0 and y drops 110 below the saved y.
            if (!ManagedSingleton<ChatData>.Ins.slData.isMain)
            {
                if (!SceneModule.Ins.IsInstanceZones)
                {
                    Component.chatPanel.transform.localPosition = chatPanelPos;
                    return;
                }
                Component.chatPanel.transform.localPosition = new Vector3(0, chatPanelPos.y - 110);
            }
            else
            {
                Component.chatPanel.transform.localPosition = chatPanelPos;
            }
        }

        private void OnKeyDown()
        {
        }

        private void OnSiLiaoInfo()
        {
            // The private tab's red dot follows SLChannelHasNew. The private list is rebuilt only
            // when that list tab is the one selected.
            GameObjectUtil.SetActive(Component.hD, ManagedSingleton<ChatData>.Ins.slData.SLChannelHasNew);
            if (ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.siLiaoGroup)
            {
                RefreshSiLiaoList();
            }
        }

        /// <summary>
        /// Redraws only when the refreshed channel is the one on screen; events for other channels
        /// are ignored.
        /// </summary>
        private void OnChannelRefresh(object obj)
        {
            ChatEnums.ChatChannelType toChannel = (ChatEnums.ChatChannelType)obj;
            if (ManagedSingleton<ChatData>.Ins.selChannelType == toChannel)
            {
                switchChannelView(toChannel);
            }
        }

        private void OnActiveInputField()
        {
            // Only PC gets automatic focus; on other platforms focus waits for a tap on the
            // placeholder.
            if (Device.IsPC)
            {
                inputField.ActivateInputField();
            }
        }

        private void OnKeyBoardHeight(object param)
        {
            DoKeyBoardHeight((int)param);
        }

        /// <summary>
        /// A positive height lifts the layout bottom above the keyboard. A height of zero or less
        /// restores the height that matches the emoji panel's state.
        /// </summary>
        private void DoKeyBoardHeight(int height)
        {
            if (height > 0)
            {
                if (TouchScreenKeyboard.isSupported)
                {
                    Rect area = TouchScreenKeyboard.area;
                    // Uses the keyboard area that Unity reports, not the height passed in, which
                    // only decides which branch runs.
                    float areaHeight = area.height;

                    RectTransform rectTransform = Component.chatMainLayout.GetComponent<RectTransform>();
                    var carvass = rectTransform.GetComponentInParent<CanvasScaler>();
                    float designUIHeight = carvass.GetComponent<RectTransform>().sizeDelta.y;

                    //弹出的实际键盘高度 转换为 等比缩放下的布局高度
                    float convertedHeight = areaHeight * designUIHeight / Screen.height;
                    // Screen pixels are scaled to canvas units. An 800 px keyboard on a 2400 px
                    // screen with a 1334-unit canvas gives 800 × 1334 / 2400 ≈ 444.7, so
                    // offsetMin.y becomes about 459.7.
                    rectTransform.offsetMin = new Vector2(rectTransform.offsetMin.x, convertedHeight + 15);
                }
            }
            else
            {
                //还原布局
                if (!WindowManager.Ins.IsShowed<ChatFaceWindow>())
                {
                    // With no emoji window shown, SetMainLayOutRect(false) gives the full 854
                    // height.
                    SetMainLayOutRect(false);
                }
                else
                {
                    // While shown, the emoji window keeps the shorter layout only in its Showing
                    // or Showed state; other states restore the full height.
                    var state = WindowManager.Ins.GetShowed<ChatFaceWindow>().State;
                    // The emoji panel counts as open while it is showing or shown.
                    SetMainLayOutRect(state == ViewState.Showed || state == ViewState.Showing);
                }
            }
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(CoreEventCode.Keyboard_Height, OnKeyBoardHeight);
            // Any change of the main bottom UI closes this window.
            EventModule.Ins.WatchEvent(EventId.MainBot_Change, Close);
            EventModule.Ins.WatchEvent(EventId.SiLiao_Info, OnSiLiaoInfo);
            EventModule.Ins.WatchEvent(EventId.Channel_Refresh, OnChannelRefresh);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            // The emoji window is closed before the layout reset, so DoKeyBoardHeight(0) can
            // restore the full height.
            WindowManager.Ins.Close<ChatFaceWindow>(true);
            DoKeyBoardHeight(0);
            // Clears the EventSystem selection so no UI element keeps focus after the window goes.
            UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(null);
            // Also clears BagItemChatStr's maps, so recorded link positions do not carry over to
            // the next open.
            ClearInputField();
            inputField.DeactivateInputField();

            // Cancels a caret move still waiting from Timer.FrameOnce, so it does not touch the
            // field after closing.
            Timer.Clear(TimeTextEnd);

            EventModule.Ins.RemoveEvent(CoreEventCode.Keyboard_Height, OnKeyBoardHeight);
            EventModule.Ins.RemoveEvent(EventId.MainBot_Change, Close);
            EventModule.Ins.RemoveEvent(EventId.SiLiao_Info, OnSiLiaoInfo);
            EventModule.Ins.RemoveEvent(EventId.Channel_Refresh, OnChannelRefresh);
            
            if (Device.IsPC)
            {
                //PC 移除监听
                UIController.Ins.RemoveKeyDownListener(OnKeyDown);
            }
        }

        public override bool Destroy()
        {
            return base.Destroy();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            // Each tab has two labels, its own Text and an Image/Text child, and both receive the
            // same localized string. The Image/Text children are found again on every call.
            Component.text.text = Lang.Ins.Get("系统");
            Component.c_xitong.transform.Find("Image/Text").GetComponent<Text>().text = Lang.Ins.Get("系统");
            Component.c_shijieTextT.text = Lang.Ins.Get("世界");
            Component.c_shijie.transform.Find("Image/Text").GetComponent<Text>().text = Lang.Ins.Get("世界");
            Component.c_kuafuTextT.text = Lang.Ins.Get("跨服");
            Component.c_kuafu.transform.Find("Image/Text").GetComponent<Text>().text = Lang.Ins.Get("跨服");
            Component.c_dangqianTextT.text = Lang.Ins.Get("当前");
            Component.c_dangqian.transform.Find("Image/Text").GetComponent<Text>().text = Lang.Ins.Get("当前");
            Component.c_bangpaiTextT.text = Lang.Ins.Get("门派");
            Component.c_bangpai.transform.Find("Image/Text").GetComponent<Text>().text = Lang.Ins.Get("门派");
            Component.c_duiwuTextT.text = Lang.Ins.Get("队伍");
            Component.c_duiwu.transform.Find("Image/Text").GetComponent<Text>().text = Lang.Ins.Get("队伍");
            Component.c_zhaomuTextT.text = Lang.Ins.Get("招募");
            Component.c_zhaomu.transform.Find("Image/Text").GetComponent<Text>().text = Lang.Ins.Get("招募");
            Component.c_siliaoTextT.text = Lang.Ins.Get("私聊1");
            Component.c_siliao.transform.Find("Image/Text").GetComponent<Text>().text = Lang.Ins.Get("私聊1");
            // The private list tab and the private conversation tab share the same label key.
            Component.c_siLiaoGroupTextT.text = Lang.Ins.Get("私聊1");
            Component.c_siLiaoGroup.transform.Find("Image/Text").GetComponent<Text>().text = Lang.Ins.Get("私聊1");
            Component.c_siLiaoGroup.transform.Find("slST/Text").GetComponent<Text>().text = Lang.Ins.Get("私聊1");
            Component.c_qunliaoTextT.text = Lang.Ins.Get("群聊");
            Component.c_qunliao.transform.Find("Image/Text").GetComponent<Text>().text = Lang.Ins.Get("群聊");
            Component.c_qunLiaoGroupTextT.text = Lang.Ins.Get("群聊");
            Component.c_qunLiaoGroup.transform.Find("Image/Text").GetComponent<Text>().text = Lang.Ins.Get("群聊");
            Component.c_qunLiaoGroup.transform.Find("qlST/Text").GetComponent<Text>().text = Lang.Ins.Get("群聊");
            Component.c_chuanyinTextT.text = Lang.Ins.Get("传音");
            Component.c_chuanyin.transform.Find("Image/Text").GetComponent<Text>().text = Lang.Ins.Get("传音");
            Component.SendBtnTextT.text = Lang.Ins.Get("发送");
            Component.EmptyTipsTextT.text = Lang.Ins.Get("当前不能发言,请切换其他频道");
            Component.OnlySelfTextT.text = Lang.Ins.Get("仅显示自己的消息");
            Component.qunLiaoBackTxt.text = Lang.Ins.Get("返回");
            Component.AutoSoundBtnTextT.text = Lang.Ins.Get("自动播放世界语音");
            Component.JoinBtnTextT.text = Lang.Ins.Get("加入门派");
            Component.text.text = Lang.Ins.Get("系统");
            Component.clearSiLiaoTxt.text = Lang.Ins.Get("清空列表");
        }

        void ClearInputField()
        {
            // Both the InputField and its text component are cleared, and the placeholder is shown
            // again.
            inputField.text = string.Empty;
            inputField.textComponent.text = string.Empty;
            GameObjectUtil.SetActive(inputFieldTxt, true);
            historyChat = null;
            // Link position maps are cleared together with the text, so positions always refer to
            // the current field contents.
            BagItemChatStr.Clear();
        }

        void OnInputChanged()
        {
            string str = inputField.text;
            // Over the limit, a tip is shown and the text is cut down with
            // UIConfigure.GetStrLengthNewStr. The return skips the plain write-back below.
            if (str.GetLength() > maxStrLength)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("输入的内容不能大于{0}个字符").Replace("{0}", maxStrLength.ToString()));
                inputField.text = UIConfigure.GetStrLengthNewStr(str, maxStrLength);
                return;
            }
            inputField.text = str;
        }
        void onBtnAutoPlay()
        {
            // SwitchtAutoPlayState returns the channel's new state, which the check image mirrors;
            // the setting is saved right after.
            autoPlayStateIMG.enabled = ManagedSingleton<ChatData>.Ins.SwitchtAutoPlayState(ManagedSingleton<ChatData>.Ins.selChannelType);
            ManagedSingleton<ChatData>.Ins.saveData.SaveSet();
        }

        void onBtnSend()
        {
            // Sending is blocked while a mute end time lies in the future. The tip shows the
            // remaining span between that time and the current server time.
            long shutTime = ManagedSingleton<ChatData>.Ins.GetChatShutTime();
            if (shutTime > 0 && ServerTime.Ins.Time < shutTime)
            {
                var date = TimeUtil.GetDateMs(shutTime);
                var nowDate = TimeUtil.GetDateMs(ServerTime.Ins.Time);
                TimeSpan ts = date - nowDate;
                TipsUtils.OpenTips(Lang.Ins.Get("您已被禁言,禁言剩余时间:") + ts.GetTimeSpanText());
                return;
            }
            if (!ChatWindowUtils.Ins.CheckChatConditon())
            {
                return;
            }

            string sendText = inputField.text;
            if (String.IsNullOrEmpty(sendText.Trim()))
            {
                TipsUtils.OpenTips(Lang.Ins.Get("请输入文字"));
                return;
            }
            // Rejects any text containing "color" in any letter case, because the check compares
            // after ToLower.
            if (sendText.ToLower().IndexOf("color") >= 0)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("不可有非法字符，请重新输入"));
                return;
            }
            // Blocks only when both the login-day and the charge thresholds are unmet, so meeting
            // either one allows sending. With 2 of 3 days and 0 of 6 charged, both tips show and
            // nothing is sent.
            if (GlobalModule.loginDays < RoleUtils.SundryDb.chatLoginDays && GlobalModule.totalChargeRMB < RoleUtils.SundryDb.chatChargeCount)
            {
                if (GlobalModule.loginDays < RoleUtils.SundryDb.chatLoginDays)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("登录{0}天后才可发言", RoleUtils.SundryDb.chatLoginDays));
                }
                if (GlobalModule.totalChargeRMB < RoleUtils.SundryDb.chatChargeCount)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("充值{0}元后才可发言", RoleUtils.SundryDb.chatChargeCount));
                }
                return;
            }
            //!必须字符要替换，否则服务器会阻止发送
            if (sendText.Length > 0)
            {
                // Removes every space, not just the ends: "hi there" is sent as "hithere".
                sendText = sendText.Replace(" ", "");

                // The unfiltered text is kept in ChatData before StringFilter replaces sendText.
                ManagedSingleton<ChatData>.Ins.sourcetext = sendText;
                sendText = StringFilter.DoFilter(sendText);

                ChatSendInfo chatSendInfo = new ChatSendInfo();
                chatSendInfo.content = sendText;
                // A message recalled through HistoryChatAdd carries its original text and, when
                // present, its serialized items.
                if(historyChat != null)
                {
                    chatSendInfo.historyTxt = historyChat.historyTxt;
                    if(historyChat.items != null && historyChat.items.Count > 0)
                    {
                        chatSendInfo.items = historyChat.items;
                    }
                }
                if (ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.shijie ||
                    ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.kuafu ||
                    ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.dangqian ||
                    ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.bangpai ||
                    ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.duiwu ||
                    ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.qunliao || 
                    ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.chuanyin)
                {
                    // Server channels pass the channel's enum value as an int, with -1 as the
                    // second argument.
                    BaseRequester<ChatRequester>.Ins.ReqChat(chatSendInfo, -1, (int)ManagedSingleton<ChatData>.Ins.selChannelType);
                }
                else if (ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.siliao)
                {
                    // With no current chat partner no request goes out, but the interval is still
                    // saved and the input still cleared.
                    if (ManagedSingleton<ChatData>.Ins.slData.curChatPop != null)
                    {
                        BaseRequester<ChatRequester>.Ins.ReqChat(chatSendInfo, -1, -1);
                    }
                }
                else//无接口下的调用处理
                {
                    if (ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.xitong)
                    {
                        // System channel text is added locally, and the early return skips saving
                        // the send interval and clearing the input.
                        ChatResponser.addXiTong(sendText, ChatEnums.ChatViewType.itemTemplateXT);
                        return;
                    }

                    // Any other channel gets a local self-message that is stored in ChatData and
                    // drawn at once, with no server request.
                    ChatItemData mItem = new ChatItemData();
                    mItem.content = sendText;
                    mItem.playerName = GlobalModule.SelfData.Name;
                    mItem.playerRace = GlobalModule.SelfData.race;
                    mItem.itemType = ChatEnums.ChatViewType.self;
                    mItem.audioPath = null;
                    mItem.frameID = GlobalModule.SelfData.frameId;
                    mItem.channel = ManagedSingleton<ChatData>.Ins.selChannelType;
                    ManagedSingleton<ChatData>.Ins.AddItem(mItem);
                    addListItem(mItem);
                }
                // The send interval is recorded per channel before the input is cleared and focus
                // restored.
                ManagedSingleton<ChatData>.Ins.saveData.SaveSendInterval(ManagedSingleton<ChatData>.Ins.selChannelType);
                ClearInputField();
                OnActiveInputField();
            }
        }
        void onBtnSet()
        {
            WindowManager.Ins.Open<SelChanelWindow>(UIRootType.PopUI);
        }
        void onBtnFace()
        {
            // Focus is dropped before the emoji window opens, and the layout then shrinks to fit
            // it.
            inputField.DeactivateInputField();
            WindowManager.Ins.Open<ChatFaceWindow>(UIRootType.NoticeUI);
            SetMainLayOutRect(true);
        }

        public void SetMainLayOutRect(bool isOpenFaceWindow)
        {
            RectTransform rectTransform = Component.chatMainLayout.GetComponent<RectTransform>();
            // Only the height changes: 521 with the emoji panel open, 854 without; the width is
            // kept.
            rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, (isOpenFaceWindow ? 521 : 854));
        }
        void onBtnJoinBangPai()
        {
            string errorDes = "";
            // When the system is not open, IsOpened fills errorDes and that text is shown as the
            // tip.
            if (!SystemOpener.Ins.IsOpened(69, ref errorDes))
            {
                TipsUtils.OpenTips(errorDes);
                return;
            }
            GameObjectUtil.SetActive(Component.joinBtn, false);
            // The chat window closes before the other panel opens.
            WindowManager.Ins.Close<ChatWindow>(true);
            //帮派面板
            SystemId.Open(78);
        }
        void onBtnCreateTeam()
        {
            GameObjectUtil.SetActive(Component.joinBtn, false);
            WindowManager.Ins.Close<ChatWindow>(true);
        }

        void onBtnCreateQunLiaoGroup()
        {
        }
        void OnBtnQunLiaoSet()
        {

        }
        void onBtnQunLiaoGuanli()
        {
            LogUtil.LogError("ChatWindow onBtnQunLiaoGuanli - 暂未开放此功能");
        }
        void onBtnQunLiaoMaskClick()
        {
        }
        void onBtnQunLiaoTuichu()
        {
            LogUtil.LogError("ChatWindow onBtnQunLiaoTuichu - 暂未开放此功能");
        }
        void onBtnQunLiaoBack()
        {
        }
        //恢复数据
        void RefreshSiLiaoList()
        {
            // Setting selChannelType to siLiaoGroup before switchChannelView makes the previous
            // and target channels equal, which forces the list tab to refresh.
            hideSiLiaoView();
            ManagedSingleton<ChatData>.Ins.selChannelType = ChatEnums.ChatChannelType.siLiaoGroup;
            switchChannelView(ChatEnums.ChatChannelType.siLiaoGroup);
        }

        void onBtnClearSiLiaoGroup()
        {
            // Asks the server to delete the private chats, then empties the local lists and
            // new-message flags and redraws the empty list.
            BaseRequester<ChatRequester>.Ins.DeleteSL(true, null);
            ManagedSingleton<ChatData>.Ins.slData.siliaoGroup.Clear();
            ManagedSingleton<ChatData>.Ins.slData.siliao.Clear();
            ManagedSingleton<ChatData>.Ins.slData.SLChannelNewStateClear();
            switchChannelView(ChatEnums.ChatChannelType.siLiaoGroup);
        }

        void onBtnChuanYin()
        {

        }
        void onBtnShiJieOnlySelf()
        {
            // A static flag, so the choice lasts across window instances; the check image follows
            // it.
            ChatUseKeys.isShijieOnlySelf = !ChatUseKeys.isShijieOnlySelf;
            Component.img.enabled = ChatUseKeys.isShijieOnlySelf;
        }

        void onBtnNewMSG()
        {
            // Resets the unread count and hides the button before scrolling with
            // SetScrollPostion(true), the same call used when a message arrives while at the top.
            hideNewMSGBtn();
            itemlistpack.SetScrollPostion(true);
        }
        void onPackScroll(Vector2 p)
        {
            if (isInListTop())
            {
                // When the list is near its newest end, the unread count drops to 0 and the button
                // hides.
                ManagedSingleton<ChatData>.Ins.newMSGNumber = 0;
                GameObjectUtil.SetActive(Component.newMSG, false);
            }
        }

        public void addInputStr(string str)
        {
            string old = inputField.text;
            // Rejects the whole addition instead of truncating it, so the existing text is never
            // cut.
            if (str.GetLength() + old.GetLength() > maxStrLength)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("输入的内容不能大于{0}个字符").Replace("{0}", maxStrLength.ToString()));
                return;
            }
            inputField.text += str;
            OnActiveInputField();
            // The caret moves to the end two frames later through TimeTextEnd.
            Timer.FrameOnce(2, TimeTextEnd);
        }

        public void addBagItemInputStr(string str)
        {
            string old = inputField.text;
            if (str.GetLength() + old.GetLength() > maxStrLength)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("输入的内容不能大于{0}个字符").Replace("{0}", maxStrLength.ToString()));
                return;
            }
            // Replac records the link at old.Length, which is where += puts newStr when the link
            // is new, and returns the display text to append.
            string newStr = BagItemChatStr.Replac(old, str);

            inputField.text += newStr;
            OnActiveInputField();
            Timer.FrameOnce(2, TimeTextEnd);
        }

        public void HistoryChatAdd(ChatItemData chat)
        {
            historyChat = new ChatSendInfo();
            historyChat.historyTxt = chat.content;
            // Each attached item is serialized to protobuf bytes for sending again with the
            // message.
            if (chat.equipAttach != null && chat.equipAttach.Count > 0)
            {
                for (int i = 0, n = chat.equipAttach.Count; i < n; i++)
                {
                    historyChat.items.Add(chat.equipAttach[i].ToByteArray());
                }
            }

            SetInputStr(historyChat.historyTxt);
        }

        public void SetInputStr(string str)
        {
            string old = string.Empty;
            // Runs the text through Replac against an empty string, so any link found is recorded
            // from position 0. Its return value is discarded and the field shows str as given.
            BagItemChatStr.Replac(old, str);

            inputField.text = str;
            Timer.FrameOnce(2, TimeTextEnd);
        }

        void TimeTextEnd()
        {
            // Moves the caret to the end and forces the label to redraw with the new text.
            inputField.MoveTextEnd(true);
            inputField.ForceLabelUpdate();
        }

        public void OnFreshTeamChannel()
        {
            // Only the team tab's buttons depend on team state, so other channels are left alone.
            if (ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.duiwu)
            {
                FreshSelChannelBtns(true);
            }
        }

        public void onQuitTeam()
        {
            if (ChatEnums.ChatChannelType.duiwu == ManagedSingleton<ChatData>.Ins.selChannelType)
            {
                // Leaving a team reloads the team channel's list only when that tab is on screen.
                FreshSelChannelList();
            }
        }

        public void switchChannelView(ChatEnums.ChatChannelType toChannel, string slName = null)
        {
            var preChannelType = ManagedSingleton<ChatData>.Ins.selChannelType;

            //如果是私聊，同时选中私聊列表页签
            if (toChannel == ChatEnums.ChatChannelType.siliao)
            {
                // A private conversation also lights the private list tab, matching the behaviour
                // of the tab listener.
                channeltabs[ChatEnums.ChatChannelType.siLiaoGroup].GetComponent<ToggleEX>().isOn = true;
            }

            // For a different channel, turning the toggle on lets its listener call
            // OnBtnChannelTab.
            channeltabs[toChannel].GetComponent<ToggleEX>().isOn = true;

            //当前和需要切换的频道相同时，需要刷新
            //对于私聊，toChannel==siliao的情况下，由上层处理，记录的当前频道是shijie, 此时preChannelType 也是 shijie, toChannel也是shijie, 需要强制刷新
            if (preChannelType == toChannel || toChannel == ChatEnums.ChatChannelType.siliao)
            {
                OnBtnChannelTab(true, toChannel);
            }
        }

        void OnBtnChannelTab(bool isOn, ChatEnums.ChatChannelType mType)
        {
            // The guild flag clears on every call, including off events, and is set again below
            // only for the guild tab.
            isSelectGuildTab = false;
            if (isOn)
            {
                // The cannot-speak message shows only on the recruiting and system tabs.
                Component.emptyTips.SetActive(mType == ChatEnums.ChatChannelType.zhaomu || mType == ChatEnums.ChatChannelType.xitong);
                if (mType != ChatEnums.ChatChannelType.chuanyin)
                {
                    GameObjectUtil.SetActive(Component.line1, true);
                    RectTransform rectTransform = Component.chatMainLayout.GetComponent<RectTransform>();
                    // Non-whisper channels show line1 and keep the layout top 70 units down; the
                    // whisper channel hides it and uses 15.
                    rectTransform.offsetMax = new Vector2(rectTransform.offsetMax.x, -70);
                }
                else
                {
                    GameObjectUtil.SetActive(Component.line1, false);
                    RectTransform rectTransform = Component.chatMainLayout.GetComponent<RectTransform>();
                    rectTransform.offsetMax = new Vector2(rectTransform.offsetMax.x, -15);
                }

                //门派特殊处理
                if (ChatEnums.ChatChannelType.bangpai == mType)
                {
                    isSelectGuildTab = true;
                    ManagedSingleton<ChatData>.Ins.SetGuildChannelHD(false);
                }
                else
                {
                    inputField.placeholder.GetComponent<Text>().text = Lang.Ins.Get("在此输入文字（50字）");
                }

                // The channel is recorded before the list reload, which reads selChannelType.
                ManagedSingleton<ChatData>.Ins.selChannelType = mType;

                FreshSelChannelList();
                WindowManager.Ins.Close<ChatFaceWindow>(true);
                DoKeyBoardHeight(0);
            }

            // Also runs when isOn is false, without changing selChannelType, so it acts on
            // whatever channel is recorded. Which channel's widgets get hidden then depends on
            // whether the old tab's off callback runs before the new tab's on callback.
            FreshSelChannelBtns(isOn);
        }

        public bool IsGuildTabSelect()
        {
            return isSelectGuildTab;
        }

        public void FreshSelChannelList()
        {
            // The private list anchors its content to the top; every other channel anchors to the
            // bottom.
            chatContent.pivot = ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.siLiaoGroup ? new Vector2(0f, 1f) : Vector2.zero;
            chatContent.anchorMin = ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.siLiaoGroup ? new Vector2(0f, 1f) : Vector2.zero;
            chatContent.anchorMax = ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.siLiaoGroup ? new Vector2(1f, 1f) : new Vector2(1f, 0f);
            itemlistpack.clearAllItem();
            if (ChatEnums.ChatChannelType.qunLiaoGroup == ManagedSingleton<ChatData>.Ins.selChannelType)
            {
                int showNumlimit = -1;
                // With no config row for the channel, showNumlimit stays -1 and every group is
                // taken.
                ChatOpenDB chatOpenDB = DB.Get<ChatOpenDB>((int)ManagedSingleton<ChatData>.Ins.selChannelType);
                if (chatOpenDB != null)
                {
                    showNumlimit = chatOpenDB.showNumlimit;
                }

                List<ChatGroupSimpleInfo> sortList = new List<ChatGroupSimpleInfo>();
                foreach (var item in ManagedSingleton<ChatData>.Ins.qlData.qlGroupDic)
                {
                    sortList.Add(item.Value);
                    // The limit takes the first groups in dictionary order, before the sort runs.
                    if (showNumlimit > 0 && sortList.Count >= showNumlimit)
                    {
                        break;
                    }
                }

                // Groups with no messages move ahead of groups with messages. Groups on the same
                // side compare as equal.
                sortList.SortOn((a, b) =>
                {
                    // The comparison uses message counts: a group with messages compares greater
                    // than a group without.
                    int aMsgNum = ManagedSingleton<ChatData>.Ins.qlData.GetQLGroupMsgNum(a.id);
                    int bMsgNum = ManagedSingleton<ChatData>.Ins.qlData.GetQLGroupMsgNum(b.id);
                    if (aMsgNum > 0 && bMsgNum > 0)
                    {
                        return 0;
                    }
                    else if (aMsgNum > 0)
                    {
                        return 1;
                    }
                    else if (aMsgNum <= 0 && bMsgNum > 0)
                    {
                        return -1;
                    }
                    else
                    {
                        return 0;
                    }
                });

                itemlistpack.addGroupItemList(sortList);
            }
            else
            {
                List<ChatItemData> sourceList = ManagedSingleton<ChatData>.Ins.GetChannelList(ManagedSingleton<ChatData>.Ins.selChannelType);
                ChatOpenDB chatOpenDB = DB.Get<ChatOpenDB>((int)ManagedSingleton<ChatData>.Ins.selChannelType);
                //大于0才执行
                if (sourceList.Count > 0)
                {
                    // With a config row, only the newest showNumlimit messages are kept; without
                    // one, all are shown.
                    if (chatOpenDB != null)
                    {
                        int showNumlimit = chatOpenDB.showNumlimit;
                        if (showNumlimit < sourceList.Count)
                        {
                            List<ChatItemData> sortList = new List<ChatItemData>();
                            // Copies the tail of the list: with 30 messages and a limit of 20,
                            // indexes 10 to 29. A limit of 0 gives an empty list, because the loop
                            // starts at Count.
                            for (int index = sourceList.Count - showNumlimit, n = sourceList.Count; index < n; index++)
                            {
                                sortList.Add(sourceList[index]);
                            }

                            itemlistpack.addItemList(sortList);
                        }
                        else
                        {
                            itemlistpack.addItemList(sourceList);
                        }
                    }
                    else
                    {
                        itemlistpack.addItemList(sourceList);
                    }
                }
            }

            // SetScrollPostion(true) runs even when nothing was added.
            itemlistpack.SetScrollPostion(true);
        }

        public void FreshSelChannelBtns(bool isOn)
        {
            if (ManagedSingleton<ChatData>.Ins.HasAutoPlayStateFunc(ManagedSingleton<ChatData>.Ins.selChannelType))
            {
                // The check image is updated only for channels that support auto-play.
                autoPlayStateIMG.enabled = ManagedSingleton<ChatData>.Ins.GetAutoPlayState(ManagedSingleton<ChatData>.Ins.selChannelType);
            }

            // The input row shows on world, cross-server, current, private and group chat. Guild
            // and team need membership, and every other channel hides it.
            if (ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.shijie ||
                ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.kuafu ||
                ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.dangqian ||
                ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.siliao ||
                ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.qunliao)
            {
                showSendView();
            }
            else if (ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.bangpai)
            {
                //在门派中
                if (ManagedSingleton<GuildInfoData>.Ins.ID != null)
                {
                    showSendView();
                }
                else
                {
                    hideSendView();
                }
            }
            else if (ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.duiwu)
            {
                //在队伍中
                if (ManagedSingleton<TeamData>.Ins.HasTeam)
                {
                    showSendView();
                }
                else
                {
                    hideSendView();
                }
            }
            else
            {
                hideSendView();
            }

            switch (ManagedSingleton<ChatData>.Ins.selChannelType)
            {
                case ChatEnums.ChatChannelType.xitong:
                    // The only-self button follows the system tab's on state.
                    GameObjectUtil.SetActive(Component.onlySelf, isOn);
                        break;
                case ChatEnums.ChatChannelType.chuanyin:
                    if (isOn)
                    {
                        showChuanYinView();
                    }
                    else
                    {
                        hideChuanYinView();
                    }
                    break;
                case ChatEnums.ChatChannelType.bangpai:
                    if (isOn)
                    {
                        //显示
                        if (ManagedSingleton<GuildInfoData>.Ins.ID != null)
                        {
                            GameObjectUtil.SetActive(Component.joinBtn, false);
                        }
                        else
                        {
                            // Without a guild, the join button appears with its label reset and
                            // its click bound to onBtnJoinBangPai.
                            GameObjectUtil.SetActive(Component.joinBtn, true);
                            Component.JoinBtnTextT.text = Lang.Ins.Get("加入门派");
                            Component.joinBtn.GetComponent<S3Button>().OnClickEvent = onBtnJoinBangPai;
                        }
                    }
                    else
                    {
                        //隐藏
                        GameObjectUtil.SetActive(Component.joinBtn, false);
                    }
                    break;
                case ChatEnums.ChatChannelType.duiwu:
                    if (isOn)
                    {
                        //显示
                        GameObjectUtil.SetActive(Component.joinBtn, false);
                    }
                    else
                    {
                        //隐藏
                        GameObjectUtil.SetActive(Component.joinBtn, false);
                    }
                    break;
                case ChatEnums.ChatChannelType.zhaomu:
                    Component.qunLiaoName.text = string.Empty;
                    break;
                case ChatEnums.ChatChannelType.qunliao:
                    if (isOn)
                    {
                        showQunLiaoView();
                    }
                    else
                    {
                        hideQunLiaoView();
                    }
                    break;
                case ChatEnums.ChatChannelType.siliao:
                    if (isOn)
                    {
                        showSiLiaoView();
                    }
                    else
                    {
                        hideSiLiaoView();
                    }
                    break;

                case ChatEnums.ChatChannelType.siLiaoGroup:
                    GameObjectUtil.SetActive(Component.clearSiLiao, isOn);
                    break;
                case ChatEnums.ChatChannelType.qunLiaoGroup:
                    if (isOn)
                    {
                        showQunLiaoGroupView();
                    }
                    else
                    {
                        hideQunLiaoGroupView();
                    }
                    break;
            }

            // Runs after the switch, so the auto-sound button is hidden on every channel whatever
            // the branches above did.
            GameObjectUtil.SetActive(Component.autoSoundBtn, false);
        }

        public void addListItem(ChatItemData data)
        {
            //应该创建在对应的频道聊天中，私聊时接收消息，就只创建在对应的私聊中
            if (ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.siliao &&
                !data.heroid.IsSame(ManagedSingleton<ChatData>.Ins.slData.curChatPop.heroid) &&
                !data.heroid.IsSame(GlobalModule.SelfData.HeroId))
            {
                return;
            }
            itemlistpack.addItem(data);
            ManagedSingleton<ChatData>.Ins.GetAutoPlayState(ManagedSingleton<ChatData>.Ins.selChannelType);

            // isInListTop also hides the button and resets the count when it returns true.
            if (!isInListTop())
            {
                showNewMSGBtn();
                ManagedSingleton<ChatData>.Ins.newMSGNumber++;
                // The label caps at 99, so 150 unread messages still show 99.
                Component.newmsgt.text = string.Format(Lang.Ins.Get("有{0}条新消息︾"), ManagedSingleton<ChatData>.Ins.newMSGNumber > 99 ? 99 : ManagedSingleton<ChatData>.Ins.newMSGNumber);
                itemlistpack.SetScrollPostion(false);
            }
            else
            {
                ManagedSingleton<ChatData>.Ins.newMSGNumber = 0;
                itemlistpack.SetScrollPostion(true);
            }
            Timer.CallLater(() =>
            {
                // Deferred with CallLater; once the pack holds more than 20 items, RemoveItem is
                // called once.
                if (itemlistpack.curItemCount > 20)
                {
                    itemlistpack.RemoveItem();
                }
            });
        }
        /// <summary>
        /// Number of open tabs when the tabs were last sorted. It stays 0 until a call finds at
        /// least one open tab.
        /// </summary>
        private int childCount;
        public void FreshChannelTabs()
        {
            //初始化
            int index = 0;
            List<ToggleEX> getList = new List<ToggleEX>();
            foreach (ChatEnums.ChatChannelType item in Enum.GetValues(typeof(ChatEnums.ChatChannelType)))
            {
                // Only these six channel types are placed here; every other tab stays under the
                // hidden preTabList.
                if (item == ChatEnums.ChatChannelType.xitong || item == ChatEnums.ChatChannelType.shijie ||
                    item == ChatEnums.ChatChannelType.bangpai || item == ChatEnums.ChatChannelType.duiwu ||
                    item == ChatEnums.ChatChannelType.siLiaoGroup || item == ChatEnums.ChatChannelType.zhaomu)
                {
                    ToggleEX channelTransForm = channeltabs[item];
                    //开放的频道放入显示列表，未开放的放入隐藏节点
                    if (ChatDef.isChannelOpen(item, out _))
                    {
                        // SetParent with false keeps local values, so the tab keeps its layout
                        // inside the new parent.
                        channelTransForm.transform.SetParent(Component.showChannels.transform, false);
                        index++;
                        getList.Add(channelTransForm);
                    }
                    else
                    {
                        channelTransForm.transform.SetParent(Component.hideChannels.transform, false);
                    }
                }
            }

            // Sorting happens when no count is stored yet or the open-tab count changed. Four open
            // tabs, then four again, skips the re-sort; five triggers it.
            if (childCount <= 0 || childCount > 0 && childCount != index)
            {
                //数量不对，刷新
                childCount = index;
                //按配置顺序重排激活的页签
                getList.SortOn((a, b) =>
                {
                    // Order comes from ChatUseKeys.windowChatOrder, looked up by each tab's
                    // channel type.
                    var a1 = GetCurChannelType(a);
                    var b1 = GetCurChannelType(b);

                    return ChatUseKeys.windowChatOrder[a1].CompareTo(ChatUseKeys.windowChatOrder[b1]);
                });

                // Sibling index sets display order inside showChannels.
                for (int i = 0; i < getList.Count; i++)
                {
                    getList[i].transform.SetSiblingIndex(i);
                }
            }
        }

        private ChatEnums.ChatChannelType GetCurChannelType(ToggleEX a)
        {
            // Linear reverse lookup over channeltabs. A toggle that is not in the map falls back
            // to dangqian.
            foreach (var item in channeltabs)
            {
                if (item.Value == a)
                {
                    return item.Key;
                }
            }

            return ChatEnums.ChatChannelType.dangqian;
        }
        void showQunLiaoGroupView()
        {
        }

        void hideQunLiaoGroupView()
        {
        }

        void hideQunLiaoView()
        {
            GameObjectUtil.SetActive(Component.qlST, false);
            GameObjectUtil.SetActive(Component.qunLiaoBack, false);
            GameObjectUtil.SetActive(Component.qunLiaoName, false);
        }
        void showQunLiaoView()
        {
            GameObjectUtil.SetActive(Component.qlST, true);
            GameObjectUtil.SetActive(Component.qunLiaoBack, true);
            GameObjectUtil.SetActive(Component.qunLiaoName, true);
            ChatGroupSimpleInfo mCurQLGroup;
            // The group name shows only when curQLGroup is set and still present in qlGroupDic;
            // otherwise it is blank.
            if (ManagedSingleton<ChatData>.Ins.qlData.curQLGroup != null && ManagedSingleton<ChatData>.Ins.qlData.qlGroupDic.TryGetValue(ManagedSingleton<ChatData>.Ins.qlData.curQLGroup, out mCurQLGroup))
            {
                Component.qunLiaoName.text = ManagedSingleton<ChatData>.Ins.qlData.qlGroupDic[ManagedSingleton<ChatData>.Ins.qlData.curQLGroup].name;
            }
            else
            {
                Component.qunLiaoName.text = string.Empty;
            }

            Component.qunLiaoBack.OnClickEvent = onBtnQunLiaoBack;
        }

        /// <summary>
        /// Needs slData.curChatPop to be set, since the header text reads the partner's name.
        /// </summary>
        void showSiLiaoView()
        {
            GameObjectUtil.SetActive(Component.slST, true);
            GameObjectUtil.SetActive(Component.onlySelf, false);
            GameObjectUtil.SetActive(Component.clearSiLiao, false);
            GameObjectUtil.SetActive(Component.qunLiaoBack, true);
            GameObjectUtil.SetActive(Component.qunLiaoName, true);
            // In a private conversation the back button returns to the private list through
            // RefreshSiLiaoList.
            Component.qunLiaoBack.OnClickEvent = RefreshSiLiaoList;
            Component.qunLiaoName.text = string.Format(Lang.Ins.Get("正在和{0}聊天"), ColorUtil.GetColorStr(ManagedSingleton<ChatData>.Ins.slData.curChatPop.playerName, "905e4a"));
        }

        void hideSiLiaoView()
        {
            GameObjectUtil.SetActive(Component.slST, false);
            GameObjectUtil.SetActive(Component.qunLiaoBack, false);
            GameObjectUtil.SetActive(Component.qunLiaoName, false);
        }
        void showChuanYinView()
        {

        }

        void hideChuanYinView()
        {

        }

        void hideSendView()
        {
            GameObjectUtil.SetActive(Component.inputLayout, false);
        }

        void showSendView()
        {
            GameObjectUtil.SetActive(Component.inputLayout, true);

            // Showing the input row also refocuses it on PC.
            OnActiveInputField();
        }

        void hideNewMSGBtn()
        {
            // Resets the unread count along with hiding the button, so the next unseen message
            // starts counting from 1.
            ManagedSingleton<ChatData>.Ins.newMSGNumber = 0;
            GameObjectUtil.SetActive(Component.newMSG, false);
        }

        void showNewMSGBtn()
        {
            if (!Component.newMSG.gameObject.activeSelf)
            {
                GameObjectUtil.SetActive(Component.newMSG, true);
            }
        }

        bool isInListTop()
        {
            // Content y above -110 counts as being at the newest end: y = -50 passes, y = -200
            // does not. Passing also hides the new-message button.
            if (itemlistpack.scroll.content.anchoredPosition.y > -110)
            {
                hideNewMSGBtn();
                return true;
            }
            return false;
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Registers the window's own RectTransform as its main area.
            areas.Add(AreaType.MainArea, RectTransform);
        }
    }
}
