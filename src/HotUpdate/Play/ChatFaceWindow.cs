/*
 * Runs a chat side panel with six toggle tabs: face codes, bag items, saved phrases, input
 * history, bubbles and photo frames. Each tab has its own loop-scroll list, registered by FaceType
 * in scrollLoopObjDic. A tab handler sets curtype, SetCurLoopList shows only that list, and
 * SetList fills it. Clicking an item usually sends text to the shown ChatWindow or asks the server
 * to change the bubble. OnRegister selects the face tab and watches role events that refill the
 * bubble list. OnUnRegister resets curtype, empties every list and removes those watches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AOT;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using HotUpdate.UIExtern.Emoji;

namespace HotUpdate.Play
{
    public class ChatFaceWindow : DoWindow
    {
        /// <summary>
        /// Component is created in OnInited. Every handler below reads it, so none can run before
        /// initialisation.
        /// </summary>
        private ChatFaceComponent Component = null;
        /// <summary>
        /// 用语输入框
        /// </summary>
        private InputField usefulInput = null;
        private Transform currEditUsful;

        /// <summary>
        /// This is the rect of the press-down area that closes the window. SetMaskState repositions
        /// it.
        /// </summary>
        RectTransform pointEventRect;
        // 面板原点
        Vector2 panelPos;
        
        /// <summary>
        /// The horizontal anchored offset that SetMaskState gives the close area.
        /// </summary>
        private float DoAdaptX = 110.0f;

        public ChatFaceWindow()
        {
            // The constructor only registers the prefab path. Widgets are bound later in OnInited,
            // once the view exists.
            LoadViewPrefab("Chat/ChatFace.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
        }

        Transform transform;

        protected override void OnShow()
        {
            base.OnShow();
        }

        protected override void OnHide()
        {
            base.OnHide();
        }

        protected override void OnInited()
        {
            base.OnInited();
            Component = new ChatFaceComponent(Transform);

            usefulInput = Component.usefulInput.GetComponent<InputField>();
            // Every typed character passes through onInputAC before it is added to the field.
            usefulInput.onValidateInput = onInputAC;
            GameObjectUtil.SetActive(usefulInput, false);

            // Pressing down anywhere on this area closes the whole window.
            Component.pointEvent.GetComponent<PointEvent>().OnClickDownEvent = Close;
            pointEventRect = Component.pointEvent.GetComponent<RectTransform>();

            Component.b1.GetComponent<ToggleEX>().onValueChanged.AddListener(OnBtnChatFace);
            Component.b2.GetComponent<ToggleEX>().onValueChanged.AddListener(onBtnPack);
            Component.b3.GetComponent<ToggleEX>().onValueChanged.AddListener(onBtnUseful);
            Component.b4.GetComponent<ToggleEX>().onValueChanged.AddListener(onBtnInpuHistory);
            Component.b5.GetComponent<ToggleEX>().onValueChanged.AddListener(onBtnBubble);
            Component.b6.GetComponent<ToggleEX>().onValueChanged.AddListener(onBtnPhotoFrame);

            // Dictionary.Add throws on a duplicate key, so this registration must run only once
            // per window instance.
            scrollLoopObjDic.Add(FaceType.emo, Component.chatFaceLoopList.GetComponent<NormalLoopScrollCellList>());
            scrollLoopObjDic.Add(FaceType.pack, Component.bagEquipLoopList.GetComponent<NormalLoopScrollCellList>());
            scrollLoopObjDic.Add(FaceType.useful, Component.usefulLoopList.GetComponent<NormalLoopScrollCellList>());
            scrollLoopObjDic.Add(FaceType.hist, Component.historyLoopList.GetComponent<NormalLoopScrollCellList>());
            scrollLoopObjDic.Add(FaceType.bubble, Component.bubbleLoopList.GetComponent<NormalLoopScrollCellList>());
            scrollLoopObjDic.Add(FaceType.photoframe, Component.photoFrameLoopList.GetComponent<NormalLoopScrollCellList>());

            // Each list gets a factory that builds its item logic. For example, face cells get a
            // FactLoopItem, which onbtnChatFaceItem later casts back from cellItem.delegater.
            Component.chatFaceLoopList.GetComponent<NormalLoopScrollCellList>().SetItemLogicDelegate(()=> { return new FactLoopItem(); });
            Component.bagEquipLoopList.GetComponent<NormalLoopScrollCellList>().SetItemLogicDelegate(() => { return new ChatBagLoopItem(); });
            Component.usefulLoopList.GetComponent<NormalLoopScrollCellList>().SetItemLogicDelegate(() => { return new UsefulLoopItem(); });
            Component.historyLoopList.GetComponent<NormalLoopScrollCellList>().SetItemLogicDelegate(() => { return new HistoryLoopItem(); });
            Component.bubbleLoopList.GetComponent<NormalLoopScrollCellList>().SetItemLogicDelegate(() => { return new BubbleLoopItem(); });
            Component.photoFrameLoopList.GetComponent<NormalLoopScrollCellList>().SetItemLogicDelegate(() => { return new PhotoFrameLoopItem(); });
            Component.moreBubble.OnClickEvent = () =>
            {
                SystemId.Open(SystemId.BUBBLE_MAIN);
            };
            // 进入游戏可以安卓导航条有50左右高度
            panelPos = new Vector2(Component.panel.transform.localPosition.x, Component.panel.transform.localPosition.y + Device.NotchBotHeight);
            
        }

        /// <summary>
        /// The mask placement is set before the tab is selected.
        /// </summary>
        protected override void OnRegister()
        {
            base.OnRegister();
            SetMaskState(true);

            // Setting isOn to true does not raise onValueChanged when the toggle is already on, so
            // the handler is invoked by hand to make sure the face list is shown and filled.
            var tog = Component.b1.GetComponent<ToggleEX>();
            if (tog.isOn)
            {
                tog.onValueChanged.Invoke(true);
            }
            else
            {
                tog.isOn = true;
            }
            // These events call SetBubbleLoopList directly, so the bubble list data is refilled
            // even while another tab is visible.
            Singleton<EventModule>.Ins.WatchEvent(EventId.RoleBase_UpdateOk, SetBubbleLoopList);
            Singleton<EventModule>.Ins.WatchEvent(EventId.RoleBase_HeadChange, SetBubbleLoopList);
        }

        protected override void OnUnRegister()
        {
            // Turning b1 off runs OnBtnChatFace(false), which only shows its unselected image.
            Component.b1.GetComponent<ToggleEX>().isOn = false;
            Singleton<WindowManager>.Ins.GetShowed<ChatWindow>()?.SetMainLayOutRect(false);
            // curtype becomes bubble rather than emo, so the emo selection on the next OnRegister
            // is not skipped by the same-tab check.
            this.curtype = FaceType.bubble;
            ClearGrid();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.RoleBase_UpdateOk, SetBubbleLoopList);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.RoleBase_HeadChange, SetBubbleLoopList);
            base.OnUnRegister();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            // Both localized labels are turned into vertical text with GetVertical before display.
            Component.MoreBubbleTextT.text = StringExtensions.GetVertical(Singleton<Lang>.Ins.Get("查看更多气泡"));
            Component.text.text = StringExtensions.GetVertical(Singleton<Lang>.Ins.Get("查看更多相框"));
            return;
        }

        protected override void DoOpen()
        {
            base.DoOpen();
            // For a non-main chat the panel sits 110 units below the stored origin. For example,
            // with panelPos.y 50 it is placed at y -60, while the main chat uses panelPos
            // unchanged.
            if (!ManagedSingleton<ChatData>.Ins.slData.isMain)
            {
                Component.panel.transform.localPosition = new Vector3(panelPos.x, panelPos.y - 110.0f, 0);
                
            }
            else
            {
                Component.panel.transform.localPosition = panelPos;
            }
            
        }

        protected override void OnCloseAnim(Action onEnd)
        {
            // There is no close animation. The completion callback runs at once.
            onEnd();
        }

        /// <summary>
        /// ----表情
        /// </summary>
        /// <param name="isOn"></param>
        private void OnBtnChatFace(bool isOn)
        {
            // Every tab handler follows this pattern. When the tab turns off, it shows the tab's
            // unselected image and returns. When it turns on, it hides that image, returns early
            // if the tab is already current, and otherwise switches curtype, shows the matching
            // list and fills it.
            if (isOn) { GameObjectUtil.SetActive(Component.img, false);}
            else { GameObjectUtil.SetActive(Component.img, true); return; }
            if (curtype == FaceType.emo) return;
            curtype = FaceType.emo;

            SetCurLoopList();
            SetList();
        }
        /// <summary>
        /// 设置当前类型对应的列表数据
        /// </summary>
        void SetList()
        {
            switch (curtype)
            {
                // A curtype without a case leaves the lists unfilled.
                case FaceType.emo:      SetChatFaceLoopList();  break;
                case FaceType.pack:     SetBagLoopList();       break;
                case FaceType.useful:   SetUsefulLoopList();    break;
                case FaceType.hist:     SetHistoryLoopList();   break;
                case FaceType.bubble:   SetBubbleLoopList();    break;
                case FaceType.photoframe: SetPhotoFrameLoopList(); break;
                default: break;
            }
        }
        /// <summary>
        /// 聊天表情 列表  先点聊天表情就要用到 这里先赋值数据在上面
        /// </summary>
        private void SetChatFaceLoopList()
        {
            Component.chatFaceLoopList.GetComponent<NormalLoopScrollCellList>().SetItemClickCallback(onbtnChatFaceItem);

            List<ChatFaceDB> cfgs = new List<ChatFaceDB>();
            List<ChatFaceDB> tmpcfgs = ManagedSingleton<ChatData>.Ins.otherData.GetChatFaceDbCfgs();
            for (int i = 0; i < tmpcfgs.Count; i++) // 跳过上上签和下下签的表情
            {
                var cfg = tmpcfgs[i];
                // Ids 6 and 24 are dropped, along with every id whose last digit is 8. For
                // example, 8, 18 and 108 are removed and 7 is kept.
                if (cfg.id != 6 && cfg.id != 24 && cfg.id % 10 != 8) cfgs.Add(cfg);
            }

            Component.chatFaceLoopList.GetComponent<NormalLoopScrollCellList>().SetDataList(cfgs);
        }
        /// <summary>
        /// 背包列表
        /// </summary>
        private void SetBagLoopList()
        {
            Component.bagEquipLoopList.GetComponent<NormalLoopScrollCellList>().SetItemClickCallback(onBagItemClick,false);
            var datas = ManagedSingleton<BagData>.Ins.GetChatBagList();
            Component.bagEquipLoopList.GetComponent<NormalLoopScrollCellList>().SetDataList(datas);
        }
        /// <summary>
        /// 用语列表
        /// </summary>
        private void SetUsefulLoopList()
        {
            Component.usefulLoopList.GetComponent<NormalLoopScrollCellList>().SetItemClickCallback(onBtnUsefulItem);
            // A new List copies only the container, so the rows point at the same phrase objects
            // that onBtnUsefulItem edits and saves.
            var datas = new List<UseFulItem>(ManagedSingleton<ChatData>.Ins.otherData.useful);
            Component.usefulLoopList.GetComponent<NormalLoopScrollCellList>().SetDataList(datas);
        }

        /// <summary>
        /// 输入历史列表
        /// </summary>
        private void SetHistoryLoopList()
        {
            Component.historyLoopList.GetComponent<NormalLoopScrollCellList>().SetItemClickCallback(onBtnInpuHistoryItem);
            // The history list is filled from the player's own saved messages, copied into a new
            // container in the same way.
            var datas = new List<ChatItemData>(ManagedSingleton<ChatData>.Ins.saveData.selfList);
            Component.historyLoopList.GetComponent<NormalLoopScrollCellList>().SetDataList(datas);
        }


        /// <summary>
        /// 气泡列表
        /// </summary>
        private void SetBubbleLoopList()
        {
            Component.bubbleLoopList.GetComponent<NormalLoopScrollCellList>().SetItemClickCallback(onBtnBubbleItem);
            var datas = ManagedSingleton<PhotoFrameData>.Ins.GetAllActiveBubbleDb();
            Component.bubbleLoopList.GetComponent<NormalLoopScrollCellList>().SetDataList(datas);
            // 设置选中当前
            int index = -1;
            // The player's current bubble is located in the active list by id so it can be marked
            // selected. For example, a match on the third entry gives index 2. If it is not found,
            // no selection is set.
            for (int i = 0, iMax = datas.Count; i < iMax; i++)
            {
                if (datas[i].id == GlobalModule.SelfData.bubbleId)
                {
                    index = i;
                    break;
                }
            }
            if (index > -1)
            {
                Component.bubbleLoopList.GetComponent<NormalLoopScrollCellList>().SetSelectedId(index);
            }
        }

        /// <summary>
        /// 相框列表
        /// </summary>
        private void SetPhotoFrameLoopList()
        {
        }

        private void onBtnPack(bool isOn)
        {
            if (isOn) { GameObjectUtil.SetActive(Component.b2ImgI, false); }
            else { GameObjectUtil.SetActive(Component.b2ImgI, true); return; }
            if (isOn == false) return;
            if (curtype == FaceType.pack) return;

            curtype = FaceType.pack;
            SetCurLoopList();
            SetList();

        }

        private void onBtnUseful(bool isOn)
        {
            if (isOn) { GameObjectUtil.SetActive(Component.b3ImgI, false); }
            else { GameObjectUtil.SetActive(Component.b3ImgI, true); return; }
            if (curtype == FaceType.useful) return;
            curtype = FaceType.useful;
            SetCurLoopList();
            SetList();
        }

        private void onBtnInpuHistory(bool isOn)
        {
            if (isOn) { GameObjectUtil.SetActive(Component.b4ImgI, false); }
            else { GameObjectUtil.SetActive(Component.b4ImgI, true); return; }
            if (curtype == FaceType.hist) return;
            curtype = FaceType.hist;
            SetCurLoopList();
            SetList();
        }

        private void onBtnBubble(bool isOn)
        {
            // The bubble tab also shows the more-bubble button while it is on and hides it when it
            // turns off.
            if (isOn) { GameObjectUtil.SetActive(Component.b5ImgI, false); GameObjectUtil.SetActive(Component.moreBubble, true); }
            else { GameObjectUtil.SetActive(Component.b5ImgI, true); GameObjectUtil.SetActive(Component.moreBubble, false); return; }
            if (curtype == FaceType.bubble) return;
            curtype = FaceType.bubble;

            SetCurLoopList();
            SetList();

        }
        private void onBtnPhotoFrame(bool isOn)
        {
            if (isOn) { GameObjectUtil.SetActive(Component.b6ImgI, false); }
            else { GameObjectUtil.SetActive(Component.b6ImgI, true); return; }
            if (curtype == FaceType.photoframe) return;
            curtype = FaceType.photoframe;

            SetCurLoopList();
            SetList();
        }


        /// <summary>
        /// Every call places the close area at (DoAdaptX, 0), whatever state is passed.
        /// </summary>
        public void SetMaskState(bool state)
        {
            pointEventRect.anchoredPosition = new Vector2(DoAdaptX, 0);
        }
        void onBagItemClick(LoopScrollCellItem cellItem)
        {
            SetMaskState(false);
            var itemInfo = cellItem.Data as ItemEntity;
            // The link text is built from the localized item name, the quality colour, the literal
            // 2 and the bag slot index, then appended to the ChatWindow input.
            string str = EmojiDefine.GetLink(
                    Singleton<Lang>.Ins.DBGet(itemInfo.itemBaseDB.name),
                    ItemDef.getQualityColor(itemInfo.itemBaseDB),
                    2,
                    itemInfo.idx
                );
            Singleton<WindowManager>.Ins.GetShowed<ChatWindow>().addBagItemInputStr(str);
        }

        private void onbtnChatFaceItem(LoopScrollCellItem cellItem)
        {
            SetMaskState(false);
            // The face record comes from the cell's FactLoopItem logic. Its id is formatted into
            // the face code inserted into the chat input.
            var itemInfo = (cellItem.delegater as FactLoopItem).Data as ChatFaceDB;
            Singleton<WindowManager>.Ins.GetShowed<ChatWindow>()?.addInputStr(ChatDef.castEmoShowFormat(itemInfo.id));
        }

        

        /// <summary>
        /// 用语效果  编辑和保存
        /// </summary>
        /// <param name="cellItem"></param>
        private void onBtnUsefulItem(LoopScrollCellItem cellItem)
        {
            var trans = cellItem.transform;

            // The other row's label is restored to the localized edit text before this row is
            // handled.
            if (currEditUsful != null && currEditUsful != trans)
            {
                var tmp = currEditUsful.Find("bg/t").GetComponent<Text>();
                tmp.text = Singleton<Lang>.Ins.Get("编辑");
                currEditUsful = null;
            }

            var txt = trans.Find("bg/t").GetComponent<Text>();
            // The row's GameObject name is parsed as an int and used as its index into the saved
            // phrase list, so row names must match list positions.
            var index = (trans.name).ToInt();
            var data = ManagedSingleton<ChatData>.Ins.otherData.useful[index];
            var btntext = trans.Find("newBtn/t").GetComponent<Text>();
            var usefulinput = trans.Find("UsefulInput").GetComponent<InputField>();
            // The button label works as the row's mode. When it reads the localized save text, the
            // input is written back to the row and the phrase data and saved. Otherwise the input
            // opens with the current text for editing.
            if (btntext.text == Singleton<Lang>.Ins.Get("保存"))
            {
                // 保存
                txt.text = usefulinput.text;
                data.str = txt.text;
                data.Save();
                GameObjectUtil.SetActive(usefulinput, false);
                btntext.text = Singleton<Lang>.Ins.Get("编辑");
            }
            else
            {
                // 编辑
                GameObjectUtil.SetActive(usefulinput, true);
                btntext.text = Singleton<Lang>.Ins.Get("保存");
                usefulinput.text = txt.text;
            }

            // In both modes the row text is copied into the chat input. While editing starts, that
            // is the text from before the edit.
            Singleton<WindowManager>.Ins.GetShowed<ChatWindow>()?.SetInputStr(txt.text);
            
           
        }

        private void onBtnInpuHistoryItem(LoopScrollCellItem cellItem)
        {
            SetMaskState(false);
            // The history entry is passed to ChatWindow as a full ChatItemData, not as a plain
            // string.
            var itemStr = (ChatItemData)cellItem.Data;
            Singleton<WindowManager>.Ins.GetShowed<ChatWindow>()?.HistoryChatAdd(itemStr);
        }

        /// <summary>
        /// 气泡效果
        /// </summary>
        /// <param name="cellItem"></param>
        private void onBtnBubbleItem(LoopScrollCellItem cellItem)
        {
            SetMaskState(false);
            var itemId = (cellItem.Data as BubbleDB).id;
            GameObjectUtil.SetActive(Component.moreBubble, true);

            // The server request is sent only when the picked bubble differs from the current one.
            // The list re-marks its selection when the watched role events fire.
            if (GlobalModule.SelfData.bubbleId != itemId)
            {
                BaseRequester<CosmeticRequester>.Ins.OnUsePhoto(DecorationType.Bubble, itemId);
            }
        }

        /// <summary>
        /// 相框效果
        /// </summary>
        /// <param name="cellItem"></param>
        private void onBtnPhotoFrameItem(LoopScrollCellItem cellItem)
        {
            SetMaskState(false);
            var itemId = (cellItem.Data as PhotoFrameDB).id;
        }

        private void onBtnMoreBubble()
        {
            Singleton<WindowManager>.Ins.Close<ChatFaceWindow>();
            Singleton<WindowManager>.Ins.Close<ChatWindow>();
        }

        private void onBtnMorePhoto()
        {
            Singleton<WindowManager>.Ins.Close<ChatFaceWindow>();
            Singleton<WindowManager>.Ins.Close<ChatWindow>();
        }

        #region --字符输入限制--
        //*注：平台问题可能无法限制 emoji表情*？
        char onInputAC(String text, int charIndex, char addedChar)
        {
            // When the field's length has already reached characterLimit, an error is logged. The
            // character is always returned unchanged, so only the field's own limit applies.
            if (usefulInput.text.Length == usefulInput.characterLimit)
            { LogUtil.LogError("ChatFaceWindow onInputAC - 已超过最大字符限制"); }
            return addedChar;
        }

        #endregion

        #region --列表控制--
        /// <summary>
        /// This dictionary is filled once in OnInited. SetCurLoopList and ClearGrid walk it to show
        /// or empty the tab lists.
        /// </summary>
        private Dictionary<FaceType, NormalLoopScrollCellList> scrollLoopObjDic = new Dictionary<FaceType, NormalLoopScrollCellList>();
        /// <summary>
        /// The tab handlers return early when curtype already equals their type, so the starting
        /// value must differ from emo, which OnRegister selects first.
        /// </summary>
        private FaceType curtype = FaceType.photoframe;//初始值必须给个不对的值

        void SetCurLoopList()
        {
            foreach (var kv in scrollLoopObjDic)
            {
                // Only the list whose key equals curtype stays active. If curtype has no entry,
                // every list is hidden.
                if (kv.Key == curtype)
                {
                    GameObjectUtil.SetActive(kv.Value, true);
                }
                else
                {
                    GameObjectUtil.SetActive(kv.Value, false);
                }
            }
        }
        private void ClearGrid()
        {
            foreach (var kv in scrollLoopObjDic)
            {
                // Every list is emptied on unregister, and the next tab switch fills the visible
                // one again.
                kv.Value.Clear();
            }
            currEditUsful = null;
        }
        #endregion

        #region--装扮控制
        /// <summary>
        /// 刷新气泡列表
        /// </summary>

        public void RefreshBubbleList()
        {
            // An outside refresh only takes effect while the bubble tab is current, because it is
            // skipped otherwise.
            if (curtype == FaceType.bubble)
            {
                SetBubbleLoopList();
            }
        }

        /// <summary>
        /// 刷新相框列表
        /// </summary>
        public void RefreshPhotoFrameList()
        {
            if (curtype == FaceType.photoframe)
            {
                SetPhotoFrameLoopList();
            }
        }
        #endregion
    }
}
