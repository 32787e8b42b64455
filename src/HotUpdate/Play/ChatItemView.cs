/*
 * Builds and refreshes one row of the chat list from a cloned prefab. The constructor caches child
 * components by path, with the lookups chosen by view type. Then freshView fills them from a
 * ChatItemData, or freshQlGroupView fills them from a ChatGroupSimpleInfo for group-chat rows.
 * getHeight reads the resized bg rect afterwards, so it only reports a useful row height after a
 * refresh has laid out the content. Static factories clone templates from the showing ChatWindow,
 * Restore parks a row under the hide layer, and Destory frees it. Click handlers on the head, bg
 * and close button update ChatData singletons and switch the window's channel view.
 */
using System.Text;
using AOT;
using UnityEngine;
using UnityEngine.UI;
using static HotUpdate.Play.ChatRequester;

namespace HotUpdate.Play
{
    public class ChatItemView
    {
        /// <summary>
        /// Vertical anchored position given to the content text of self and itemType 0 message rows
        /// in freshView.
        /// </summary>
        public const float contentY = -58f;
        /// <summary>
        /// Set by freshView and read by getHeight and the click handlers; its itemType, not
        /// viewtype, picks the layout branch during a refresh.
        /// </summary>
        public ChatItemData data;
        /// <summary>
        /// Set only by freshQlGroupView; onBtnBG reads its id when the group-chat channel is
        /// selected.
        /// </summary>
        public ChatGroupSimpleInfo groupData;
        public RectTransform view;
        public UIExtern.ContentSizeFiltterEX contentSizeFilter;
        public Text content;
        public Text name;
        public Text titleTxt;
        public Image headIcon;
        public Image titleImg;
        public RectTransform bg;
        public Image bgimg;
        /// <summary>
        /// Fetched from bg like bgimg, so both fields name the same Image; bubble textures replace
        /// the bg sprite.
        /// </summary>
        public Image bubble;
        public Image frame;
        public Image HD;
        /// <summary>
        /// Showing ChatWindow used to load textures; freshView fetches it again on every call,
        /// while freshQlGroupView fetches it only when it is still null.
        /// </summary>
        public ChatWindow chatw;
        public Text time;
        public Text vipTxt;
        public Image vipIcon;
        public ChatEnums.ChatViewType viewtype;
        public UIExtern.S3Button headbg;
        public Image headSign;
        public Text xTText;
        public Text passTxt;
        public Text awakenTxt;

        private RectTransform nameHonour;
        private Text gotoTxt;
        private Image titleIcon;
        private Text numberTxt;
        private UIExtern.S3Button slGroupDel;
        private UIExtern.TextOutline outLine;

        /// <summary>
        /// Looks up children by fixed path names under the cloned prefab. Lookups written with ?.
        /// leave the field null when the child is absent, while the others throw if the path is
        /// missing, so each prefab must contain those children for its view type. The XT branch
        /// sets only headSign and xTText, leaving name, time and nameHonour null.
        /// </summary>
        public ChatItemView(Transform view, ChatEnums.ChatViewType t)
        {
            this.view = view as RectTransform;
            viewtype = t;
            bg = view.Find("bg") as RectTransform;
            bgimg = bg.GetComponent<Image>();
            var t1 = view.Find("icon");
            if (t1 != null)
            {
                headIcon = t1.GetComponent<Image>();
                var click = t1.gameObject.GetComponent<UIExtern.S3Button>();
                if (click != null)
                {
                    click.OnClickEvent = OnBtnHead;
                }
            }
            var t2 = view.Find("cback");
            if (t2 != null)
            {
                content = t2.GetComponent<Text>();
                contentSizeFilter = content.GetComponent<UIExtern.ContentSizeFiltterEX>();
            }
            var t3 = view.Find("titleImg");
            if (t3 != null)
            {
                titleImg = t3.GetComponent<Image>();
                titleTxt = t3.transform.Find("titleTxt").GetComponent<Text>();
            }
            if (viewtype == ChatEnums.ChatViewType.itemTemplateXT)
            {
                headSign = bg.Find("head").GetComponent<Image>();
                xTText = view.Find("XTText").GetComponent<Text>();
            }
            else
            {
                name = view.Find("nameHonour/name").GetComponent<Text>();
                bubble = bg.GetComponent<Image>();
                frame = view.Find("frame")?.GetComponent<Image>();
                time = view.Find("time")?.GetComponent<Text>();
                vipTxt = view.Find("nameHonour/VipIcon/VipTxt")?.GetComponent<Text>();
                vipIcon = view.Find("nameHonour/VipIcon")?.GetComponent<Image>();
                passTxt = view.Find("nameHonour/Pass/PassTxt")?.GetComponent<Text>();
                nameHonour = view.Find("nameHonour").GetComponent<RectTransform>();
                awakenTxt = view.Find("nameHonour/AwakenTxt").GetComponent<Text>();
                // Private group rows replace the earlier cback lookup with the text under
                // emoji/cback, and wire the close button to delete that conversation.
                if (viewtype == ChatEnums.ChatViewType.siliaoGroup)
                {
                    t2 = view.Find("emoji/cback");
                    numberTxt = view.Find("number").GetComponent<Text>();
                    slGroupDel = view.Find("close").GetComponent<UIExtern.S3Button>();
                    slGroupDel.OnClickEvent = onBtnDelSiLiao;
                    content = t2.GetComponent<Text>();
                    contentSizeFilter = content.GetComponent<UIExtern.ContentSizeFiltterEX>();
                }
                // t2 still refers to the cback transform here, so the outline comes from the
                // content text that freshView recolours for broadcasts.
                if (viewtype == ChatEnums.ChatViewType.systemBroad
                    || viewtype == ChatEnums.ChatViewType.systemBroadSelf)
                {
                    titleIcon = view.Find("titleIcon")?.GetComponent<Image>();
                    gotoTxt = view.Find("gotoTxt")?.GetComponent<Text>();
                    outLine = t2.GetComponent<UIExtern.TextOutline>();
                }
                if (viewtype == ChatEnums.ChatViewType.itemTemplateZM)
                {
                    gotoTxt = view.Find("join")?.GetComponent<Text>();
                }
            }
            // The red-dot image is optional; the group-row branches of freshView and
            // freshQlGroupView toggle it.
            var t4 = view.Find("HD");
            if (t4 != null)
            {
                HD = t4.GetComponent<Image>();
            }
        }

        /// <summary>
        /// Height depends on data.itemType, so data must be set. For rows sized from bg, the bg
        /// offset y is negative, and subtracting it adds the gap. For example, a bg height of 100
        /// and an offset of -30 give 100 + 30 + 10 = 140. Group rows use fixed heights, and
        /// unlisted types fall back to 10.
        /// </summary>
        public float getHeight()
        {
            if (
                data.itemType == 0 || data.itemType == ChatEnums.ChatViewType.self ||
                data.itemType == ChatEnums.ChatViewType.itemTemplateTS ||
                data.itemType == ChatEnums.ChatViewType.itemTemplateXT
            )
            {
                return bg.sizeDelta.y - bg.anchoredPosition.y + 10;
            }
            if (data.itemType == ChatEnums.ChatViewType.siliaoGroup)
            {
                return 117;
            }
            if (data.itemType == ChatEnums.ChatViewType.qunliaoGroup)
            {
                return 80;
            }
            if (
                data.itemType == ChatEnums.ChatViewType.systemBroad
                || data.itemType == ChatEnums.ChatViewType.systemBroadSelf)
            {
                return bg.sizeDelta.y + 60;
            }
            if (
                data.itemType == ChatEnums.ChatViewType.itemTemplateZM
                || data.itemType == ChatEnums.ChatViewType.itemTemplateZMSelf
                )
            {
                return bg.sizeDelta.y + 30;
            }
            return 10;
        }

        /// <summary>
        /// Order matters here. The XT branch returns before the final nameHonour rebuild, because
        /// nameHonour is never assigned for XT rows. Other rows first fill the shared header (head,
        /// frame, name, VIP, awaken and title), then lay out the body by itemType.
        /// </summary>
        public void freshView(ChatItemData d)
        {
            data = d;
            chatw = AOT.Singleton<WindowManager>.Ins.GetShowed<ChatWindow>();
            // Content text is set before any layout pass so the size filter measures it; broadcast
            // and team-mountain rows overwrite it with a formatted description later.
            content.text = data.content;
            if (viewtype == ChatEnums.ChatViewType.itemTemplateXT)
            {
                // The channel indexes a table that supplies the icon, the name key and the colour
                // of the channel tag.
                ChatUseKeys.MainViewChatStrc strc = ChatUseKeys.ChatTypeImgPath[data.channel];
                chatw?.LoadTex2d(UIAssetDefine.AtLoadMainIcon + strc.icon, headSign, null);
                xTText.text = Singleton<Lang>.Ins.Get(strc.name);
                xTText.color = ColorUtil.HexToColor(strc.color);
                contentSizeFilter.SetLayoutHorizontal();
                contentSizeFilter.SetLayoutVertical();
                // The filter resizes the content rect first, then bg wraps it with padding:
                // content of 200 by 40 gives a bg of 265 by 65.
                bg.sizeDelta = content.rectTransform.sizeDelta + new Vector2(65, 25);
                return;
            }
            else
            {
                chatw?.LoadTex2d(UIConfigure.GetHeadIcon(data.headID, true), headIcon);
                passTxt.text = $"{data.mainDungeonLayer}-{data.mainDungeonWave}";
                // The frame stays hidden unless frameID is positive, and its texture is loaded
                // only in that case.
                GameObjectUtil.SetActive(frame, data.frameID > 0);
                if (data.frameID > 0)
                {
                    chatw?.LoadTex2d(UIConfigure.GetHeadFrameIcon(data.frameID), frame);
                }
                name.text = data.playerName;
                vipTxt.text = $"{data.vipLevel}";
                chatw.LoadTex2d(ManagedSingleton<VipData>.Ins.GetVipIcon(data.vipLevel), vipIcon);

                // An awaken value of -1 or lower hides the awaken title; 0 and above show its
                // name.
                bool isAwaken = data.awaken > -1;
                GameObjectUtil.SetActive(awakenTxt, isAwaken);
                if (isAwaken)
                {
                    awakenTxt.text = UIConfigure.GetAwakenTitleName(data.awaken);
                }

                // A wearTitle of 0 hides the title badge. Any other id is looked up in the title
                // table for the icon, the localised name and the outline colour.
                if (data.wearTitle != 0)
                {
                    GameObjectUtil.SetActive(titleImg, true);
                    TitleDB titleDB = DB.Get<TitleDB>(data.wearTitle);
                    chatw.LoadTex2d(UIAssetDefine.AtLoadTitle + titleDB.icon, titleImg);
                    titleTxt.text = Singleton<Lang>.Ins.DBGet(titleDB.colorname);
                    titleTxt.GetComponent<UIExtern.TextOutline>().ModifyOutlineColor(
                        ColorUtil.HexToColor(titleDB.OutLineColor));
                }
                else
                {
                    GameObjectUtil.SetActive(titleImg, false);
                }
                if (data.itemType == ChatEnums.ChatViewType.systemBroad
                    || data.itemType == ChatEnums.ChatViewType.systemBroadSelf)
                {
                    // The raw content is converted to integers with '=' as separator, and its
                    // first entry selects the broadcast table row.
                    int[] tempContent = data.content.ToIntArr('=');
                    ChatSystemBroadDB db = ManagedSingleton<ChatData>.Ins.GetchatSystemBroadDb(tempContent[0]);
                    // The local bg here is a string array, not the bg field: texture name, text
                    // colour and outline colour, in the order used below.
                    string[] bg = UIExtern.Emoji.EmojiDefine.GetSystemBroadBubble(db.bubble);
                    chatw?.LoadTex2d(UIAssetDefine.AtLoadChat + bg[0] + ".png", bubble, null);
                    content.color = ColorUtil.HexToColor(bg[1]);
                    outLine.ModifyOutlineColor(ColorUtil.HexToColor(bg[2]));
                    // Without an icon, the text gets the wider max width of 430 and systemBroad
                    // rows start at x 94. With an icon, the width narrows to 320 and the start
                    // shifts to x 200. Self broadcast rows stay at x -455 in both cases.
                    if (string.IsNullOrEmpty(db.icon))
                    {
                        GameObjectUtil.SetActive(titleIcon, false);
                        contentSizeFilter.maxX = 430;
                        if (data.itemType == ChatEnums.ChatViewType.systemBroad)
                        {
                            content.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(94, -60);
                        }
                        else
                        {
                            content.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-455, -60);
                        }
                    }
                    else
                    {
                        GameObjectUtil.SetActive(titleIcon, true);
                        chatw?.LoadTex2d("AtLoad/" + db.icon + ".png", titleIcon);
                        contentSizeFilter.maxX = 320;
                        if (data.itemType == ChatEnums.ChatViewType.systemBroad)
                        {
                            content.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(200, -60);
                        }
                        else
                        {
                            content.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-455, -60);
                        }                        
                    }
                    // The description replaces the raw numeric content before the layout pass, so
                    // the filter measures the text that is displayed.
                    content.text = ManagedSingleton<ChatData>.Ins.GetSystemBoardDes(data, db);
                    contentSizeFilter.SetLayoutHorizontal();
                    contentSizeFilter.SetLayoutVertical();
                    // With no goto description the link text is hidden; otherwise it becomes a
                    // link built from the localised description and gotoParam.
                    if (string.IsNullOrEmpty(db.gotoDesc))
                    {
                        GameObjectUtil.SetActive(gotoTxt, false);
                    }
                    else
                    {
                        GameObjectUtil.SetActive(gotoTxt, true);
                        // gotoParam is split on '=' with at least three parts expected. For
                        // example, "3=shop=7" passes "shop" as text, while parts 0 and 2 go
                        // through ToInt.
                        string[] tempGotoParam = db.gotoParam.Split("=");
                        gotoTxt.text = UIExtern.Emoji.EmojiDefine.GetLink(
                            Singleton<Lang>.Ins.DBGet(db.gotoDesc),
                            tempGotoParam[1],
                            tempGotoParam[0].ToInt(),
                            tempGotoParam[2].ToInt());
                    }
                }
                else if (data.itemType == ChatEnums.ChatViewType.itemTemplateZM
                    || data.itemType == ChatEnums.ChatViewType.itemTemplateZMSelf
                    )
                {
                    // Team-mountain rows use content entries 0, 1 and 3: the broadcast row, the
                    // scene id that picks the mountain layer, and a value placed in the
                    // description.
                    int[] tempContent = data.content.ToIntArr('=');
                    ChatSystemBroadDB db = ManagedSingleton<ChatData>.Ins.GetchatSystemBroadDb(tempContent[0]);
                    TeamMountainDB tempMountainDB = ManagedSingleton<TeamData>.Ins.GetLayerDBBySceneId(tempContent[1]);
                    content.text = string.Format(Singleton<Lang>.Ins.DBGet(db.desc), Singleton<Lang>.Ins.DBGet(tempMountainDB.StageName), tempMountainDB.stage, tempContent[3],3);
                    if (gotoTxt != numberTxt)
                    {
                        string[] tempGotoParam = db.gotoParam.Split("=");
                        // This link receives the whole raw content string as its last argument
                        // instead of a parsed integer.
                        gotoTxt.text = UIExtern.Emoji.EmojiDefine.GetLink(
                            Singleton<Lang>.Ins.DBGet(db.gotoDesc),
                            tempGotoParam[1],
                            tempGotoParam[0].ToInt(),
                            data.content);
                    }
                }
                else
                {
                    // Chat and group rows measure the content here, before bg is sized from it
                    // below.
                    contentSizeFilter.SetLayoutHorizontal();
                    contentSizeFilter.SetLayoutVertical();
                    if (data.itemType == ChatEnums.ChatViewType.siliaoGroup)
                    {
                        // The unread count and the red dot come from the row data, and clicking bg
                        // opens that private conversation.
                        numberTxt.text = data.getSiLiaoGroupNum().ToString();
                        GameObjectUtil.SetActive(HD, data.siLiaoGroupHasNew());
                        bg.GetComponent<UIExtern.S3Button>().OnClickEvent = onBtnBG;
                    }
                    else
                    {
                        // Builds the bubble texture path. With a bubbleId above 0, the bubble
                        // table supplies the text colour, and its icon name is appended as it is.
                        // Otherwise "1.png" is appended when the sender's heroid matches the
                        // player's own, and "0.png" when it does not.
                        StringBuilder stringBuilder = new StringBuilder();
                        stringBuilder.Append(UIAssetDefine.AtLoadBubble);
                        if (data.bubbleId > 0)
                        {
                            BubbleDB db = DB.Get<BubbleDB>(data.bubbleId);
                            content.color = ColorUtil.HexToColor(db.textColor);
                            stringBuilder.Append(db.icon);
                        }
                        else
                        {
                            int result = GlobalModule.SelfData.HeroId.IsSame(data.heroid) ? 1 : 0;
                            stringBuilder.Append(result);
                            stringBuilder.Append(".png");
                        }
                        chatw?.LoadTex2d(stringBuilder.ToString(), bubble);
                        // itemType 0 places bg at x 55 and every other type at x -55; content x
                        // follows the same split at 86 and -86.
                        bg.anchoredPosition = data.itemType == 0
                            ? new Vector2(55f, -30f)
                            : new Vector2(-55f, -30f);
                        if (data.itemType == ChatEnums.ChatViewType.self || data.itemType == 0)
                        {
                            float contentX = data.itemType == ChatEnums.ChatViewType.self ? -86 : 86;
                            //内容位置 XY
                            content.rectTransform.anchoredPosition = new Vector2(contentX, contentY);
                        }
                        // bg adds 65 by 50 of padding to the measured content: content of 300 by
                        // 60 gives 365 by 110, which getHeight turns into 110 + 30 + 10 = 150.
                        bg.sizeDelta = content.rectTransform.sizeDelta + new Vector2(65, 50);
                        // In the system channel, bg takes the content size with no padding.
                        if (ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.xitong)
                        {
                            bg.sizeDelta = content.rectTransform.sizeDelta;
                        }
                    }
                    // While the private channel is selected, refreshing a row clears its
                    // new-message state straight away.
                    if (ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.siliao)
                    {
                        ManagedSingleton<ChatData>.Ins.slData.SLGroupNewStateClear(data);
                    }
                }
            }
            // Forces the name, VIP and awaken layout to rebuild immediately, so positions follow
            // the new texts without waiting for the next layout pass.
            LayoutRebuilder.ForceRebuildLayoutImmediate(nameHonour);
        }

        /// <summary>
        /// Does nothing when heroid is null or equals the player's own id. Otherwise it reads the
        /// hero's saved info from saveData instead of the row data, and opens the role popup with
        /// operate codes 0 and 1. FriendOperate runs on the popup data before the window opens.
        /// </summary>
        private void OnBtnHead()
        {
            if (data.heroid != null)
            {
                if(data.heroid.IsSame(GlobalModule.SelfData.HeroId))
                {
                    return;
                }
                ChatItemData info = ManagedSingleton<ChatData>.Ins.saveData.GetHeroNewInfo(data.heroid);

                PopRoleInfoWindow.Data pdata = new PopRoleInfoWindow.Data() {
                    heroId = info.heroid,
                    frameId = info.frameID,
                    headId = info.headID,
                    level = info.heroLevel,
                    name = info.playerName,
                    guildName = info.guildName,
                    vip = info.vipLevel,
                    mainDungeonLayer = info.mainDungeonLayer,
                    mainDungeonWave = info.mainDungeonWave,
                    awaken = info.awaken,
                    wearTitle = info.wearTitle,
                    operates = new System.Collections.Generic.List<int> { 0, 1 },
                };
                pdata.FriendOperate();
                AOT.Singleton<WindowManager>.Ins.Open<PopRoleInfoWindow>(UIRootType.AfficheUI, pdata);
            }
        }
        /// <summary>
        /// The selected channel is checked before the row type, so in the group-chat channel this
        /// always uses groupData. curQLGroup is set first because ClearQLGroupMsg reads it back
        /// after the members request and the view switch.
        /// </summary>
        private void onBtnBG()
        {
            if (ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.qunLiaoGroup)
            {
                ManagedSingleton<ChatData>.Ins.qlData.curQLGroup = groupData.id;
                BaseRequester<ChatRequester>.Ins.GetChatQunMembers(groupData.id);
                AOT.Singleton<WindowManager>.Ins.GetShowed<ChatWindow>().switchChannelView(ChatEnums.ChatChannelType.qunliao);
                ManagedSingleton<ChatData>.Ins.qlData.ClearQLGroupMsg(ManagedSingleton<ChatData>.Ins.qlData.curQLGroup);
            }
            else if (data.itemType == ChatEnums.ChatViewType.siliaoGroup)
            {
                // For a private row, the new state is cleared, the target is set, the channel
                // badge is rechecked and the unread count is reset before switching to the private
                // channel view.
                ManagedSingleton<ChatData>.Ins.slData.SLGroupNewStateClear(data);
                ManagedSingleton<ChatData>.Ins.slData.SetSiliaoID(data);
                ManagedSingleton<ChatData>.Ins.slData.SLChannelNewStateCheck();
                data.setSiLiaoGroupNum(0);
                AOT.Singleton<WindowManager>.Ins.GetShowed<ChatWindow>().switchChannelView(ChatEnums.ChatChannelType.siliao);
            }
        }
        /// <summary>
        /// Valid only on private group rows; any other itemType throws. It sends the delete request
        /// and removes the row from both the list and the heroid-keyed map. It then rechecks the
        /// channel badge and refreshes the list only if a ChatWindow is showing.
        /// </summary>
        private void onBtnDelSiLiao() {
            if (data.itemType != ChatEnums.ChatViewType.siliaoGroup) { throw new System.Exception("err type35123"); }
            BaseRequester<ChatRequester>.Ins.DeleteSL(false, data.heroid);
            ManagedSingleton<ChatData>.Ins.slData.siliaoGroup.Remove(data);            
            ManagedSingleton<ChatData>.Ins.slData.siliao.Remove(data.heroid);
            ManagedSingleton<ChatData>.Ins.slData.SLChannelNewStateCheck();
            AOT.Singleton<WindowManager>.Ins.GetShowed<ChatWindow>()?.FreshSelChannelList();
        }
        /// <summary>
        /// Fills a group-chat row from ChatGroupSimpleInfo without touching data, and gives bg a
        /// fixed size and texture. The preview is the last speaker's name plus the message
        /// converted for emoji display. A message over 10 characters is cut: a 14-character message
        /// shows its first 10 characters followed by "...".
        /// </summary>
        public void freshQlGroupView(ChatGroupSimpleInfo d)
        {
            groupData = d;
            if (chatw == null) { chatw = AOT.Singleton<WindowManager>.Ins.GetShowed<ChatWindow>(); }
            bg.sizeDelta = new Vector2(433.16f, 78.88f);
            chatw.LoadTex2d(UIAssetDefine.AtLoadChat + "di_siliao.png", bgimg);
            string contentStr = string.Empty;
            if (!string.IsNullOrEmpty(d.lastTalkName))
            {
                string tempLastContent = ChatDef.castEmoShowFormat(d.lastContent);
                if (tempLastContent.Length > 10)
                {
                    tempLastContent = tempLastContent.Substring(0, 10) + "...";
                }
                contentStr = d.lastTalkName + ": " + tempLastContent;
                // A lastTime of 0 or less shows no time, and a group with no last speaker also
                // clears the time and hides the content text below.
                time.text = d.lastTime > 0 ? TimeUtil.GetLastTime(d.lastTime) : "";
            }
            else
            {
                contentStr = string.Empty;
                time.text = string.Empty;
            }
            // The member count sits three spaces after the group name, followed by a localised
            // unit text.
            name.text = d.name + "   " + d.count.ToString() + Singleton<Lang>.Ins.Get("人");
            int numChatQunNew = 0;
            // The red dot shows only when the group has a positive new-message count; groups
            // missing from the map hide it.
            if (ManagedSingleton<ChatData>.Ins.qlData.qlNewMsg.TryGetValue(d.id, out numChatQunNew))
            {
                GameObjectUtil.SetActive(HD, numChatQunNew > 0 ? true : false);
            }
            else
            {
                GameObjectUtil.SetActive(HD, false);
            }
            bg.GetComponent<UIExtern.S3Button>().OnClickEvent = onBtnBG;
            if (string.IsNullOrEmpty(contentStr))
            {
                GameObjectUtil.SetActive(content, false);
            }
            else
            {
                GameObjectUtil.SetActive(content, true);
                content.text = contentStr;
            }
        }

        /// <summary>
        /// Each factory clones a template held by the showing ChatWindow and passes the view type
        /// that picks the constructor branch, so a ChatWindow must be showing when it is called.
        /// </summary>
        public static ChatItemView Create()
        {
            return new ChatItemView(
                Object.Instantiate(AOT.Singleton<WindowManager>.Ins.GetShowed<ChatWindow>().Component.itemTemplate).transform
                , ChatEnums.ChatViewType.other);
        }
        public static ChatItemView CreateSelf()
        {
            return new ChatItemView(
                Object.Instantiate(AOT.Singleton<WindowManager>.Ins.GetShowed<ChatWindow>().Component.itemTemplate1).transform
                , ChatEnums.ChatViewType.self);
        }
        public static ChatItemView CreateSL()
        {
            return new ChatItemView(
                Object.Instantiate(AOT.Singleton<WindowManager>.Ins.GetShowed<ChatWindow>().Component.itemTemplateSL).transform
                , ChatEnums.ChatViewType.siliaoGroup);
        }
        public static ChatItemView CreateQL()
        {
            return new ChatItemView(
                Object.Instantiate(AOT.Singleton<WindowManager>.Ins.GetShowed<ChatWindow>().Component.itemTemplateQL).transform
                , ChatEnums.ChatViewType.qunliaoGroup);
        }
        public static ChatItemView CreateTS()
        {
            return new ChatItemView(
                Object.Instantiate(AOT.Singleton<WindowManager>.Ins.GetShowed<ChatWindow>().Component.itemTemplateTS).transform
                , ChatEnums.ChatViewType.itemTemplateTS);
        }
        public static ChatItemView CreateXT()
        {
            return new ChatItemView(
                Object.Instantiate(AOT.Singleton<WindowManager>.Ins.GetShowed<ChatWindow>().Component.itemTemplateXT).transform
                , ChatEnums.ChatViewType.itemTemplateXT);
        }
        public static ChatItemView CreateSystemBroad()
        {
            return new ChatItemView(
                Object.Instantiate(AOT.Singleton<WindowManager>.Ins.GetShowed<ChatWindow>().Component.itemTemplateBroad).transform,
                ChatEnums.ChatViewType.systemBroad);
        }
        /// <summary>
        /// Templates that are not held as fields on the component are found by child name under
        /// pack, and the view type passed here is systemBroad.
        /// </summary>
        public static ChatItemView CreateSystemBroadSelf()
        {
            return new ChatItemView(
                Object.Instantiate(
                    AOT.Singleton<WindowManager>.Ins.GetShowed<ChatWindow>().Component.pack.transform.Find("itemTemplateBroad1").gameObject).transform,
                ChatEnums.ChatViewType.systemBroad);
        }
        public static ChatItemView CreateZM()
        {
            return new ChatItemView(
                Object.Instantiate(
                    AOT.Singleton<WindowManager>.Ins.GetShowed<ChatWindow>().Component.pack.transform.Find("itemTemplateZM").gameObject).transform,
                ChatEnums.ChatViewType.itemTemplateZM);
        }
        public static ChatItemView CreateZMSelf()
        {
            return new ChatItemView(
                Object.Instantiate(
                    AOT.Singleton<WindowManager>.Ins.GetShowed<ChatWindow>().Component.pack.transform.Find("itemTemplateZM1").gameObject).transform,
                ChatEnums.ChatViewType.itemTemplateZMSelf);
        }

        /// <summary>
        /// Reparents the row to the hide layer without keeping its world position, leaving the
        /// GameObject alive so the row can be shown again.
        /// </summary>
        public static void Restore(ChatItemView c)
        {
            c.view.SetParent(Container.HideLayer, false);
        }

        /// <summary>
        /// Destroys the row's GameObject when view is set; the ChatItemView object itself remains
        /// with whoever still references it.
        /// </summary>
        public static void Destory(ChatItemView c)
        {
            if (c.view != null)
            {
                Object.Destroy(c.view.gameObject);
            }
        }
    }
}
