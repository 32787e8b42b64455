/*
 * Drives a five-slot chat preview. SetChatList binds the slot views from children ChatItem1 to
 * ChatItem5 under chatGroup and caches the sprite table; it must run before AddChatItem or
 * ReFreshChatList. AddChatItem writes slots round-robin by messageCount, moves the written slot to
 * the end, and after a short timer re-lays out the group and sets its position. ReFreshChatList
 * rebuilds every slot from ChatData and resets messageCount. SetAllState, SetActive and Clear are
 * empty virtual hooks.
 */
using System.Collections.Generic;
using UnityEngine;
using HotUpdate;
using UnityEngine.UI;
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    public class ChatViewBase
    {

        protected Transform chatGroup;
        protected RectTransform chatMaskRect;
        protected RectTransform chatGroupRect;
        protected VerticalLayoutGroup chatGroupLayout;
        protected MainChatItemView[] chatlist;
        SPRef spref;
        public ChatViewBase()
        {

        }
        protected void SetChatList()
        {
            // Slots are built only on the first call; later calls only refresh spref.
            if (chatlist == null)
            {

                chatlist = new MainChatItemView[5];
                for (int i = 0; i < 5; i++)
                {
                    // Each slot needs children chatBtn and emojiText, and emojiText's first child
                    // must carry the type Image.
                    var trans = chatGroup.Find("ChatItem" + (i + 1).ToString());
                    var m = new MainChatItemView();
                    m.self = trans.gameObject;
                    m.chatBtn = trans.Find("chatBtn").GetComponent<S3Button>();

                    var msg = trans.Find("emojiText");
                    m.txt = msg.GetComponent<EmojiText>();
                    m.typeimg = msg.GetChild(0).GetComponent<Image>();

                    m.content = msg.GetComponent<ContentSizeFitter>();
                    chatlist[i] = m;
                }
            }
            spref = chatGroup.GetComponent<SPRef>();
        }
        int messageCount = 0;
        public void AddChatItem(ChatItemWT cd)
        {

            // messageCount modulo 5 cycles the slots: the sixth message (count 5) reuses slot 0,
            // which held the first.
            var m = chatlist[messageCount % 5];
            if (!m.self.activeSelf)
            {
                m.self.SetActive(true);
            }
            m.SetTxt(cd.mType, cd.str, cd.cd, AOT.Singleton<WindowManager>.Ins.IsShowed<ChatWindow>());
            m.typeimg.sprite = spref.refSP[cd.spindex];
            // Moving the written slot to the last sibling puts the newest message at the bottom of
            // the vertical layout.
            m.self.transform.SetAsLastSibling();
            m.content.SetLayoutVertical();
            messageCount++;

            // The first message waits 0.3 s and later ones 0.1 s before the group layout is
            // rebuilt.
            Timer.Once(messageCount == 1 ? 0.3f : 0.1f, () =>
            {
                chatGroupLayout.SetLayoutVertical();
                // The y offset is the mask height minus the content height, floored at 8: with a
                // 300 mask and 420 content it is -120, so 8; with 200 content it is 100.
                chatGroupRect.anchoredPosition = new Vector2(-195, Mathf.Max(chatMaskRect.sizeDelta.y - chatGroupLayout.preferredHeight, 8));
            });

        }
        /// <summary>
        /// Rebuilds from ChatData.lastItem, oldest first, from the last five items. Slots beyond
        /// the item count are emptied. Sets messageCount to the number shown, so the next
        /// AddChatItem overwrites the oldest slot or fills an empty one.
        /// </summary>
        public void ReFreshChatList()
        {
            int num = 5;
            SPRef spref = chatGroup.GetComponent<SPRef>();
            List<ChatItemWT> lastItem = ManagedSingleton<ChatData>.Ins.lastItem;
            // Capped at five, the slot count.
            messageCount = Mathf.Min(lastItem.Count, num);
            MainChatItemView item;
            ChatItemWT cw;
            var isShowince = AOT.Singleton<WindowManager>.Ins.IsShowed<ChatWindow>();
            for (int i = 0; i < num; i++)
            {
                item = chatlist[i];
                // Moving slots to the end in index order leaves them ordered 0 to 4, oldest first.
                item.self.transform.SetAsLastSibling();
                if (lastItem.Count > i)
                {
                    // With 8 items messageCount is 5, so slots 0 to 4 take items 3 to 7; with 3
                    // items, slots 0 to 2 take items 0 to 2.
                    cw = lastItem[lastItem.Count - messageCount + i];
                    item.SetTxt(cw.mType, cw.str, cw.cd, isShowince);
                    item.typeimg.sprite = spref.refSP[cw.spindex];
                }
                else
                {
                    item.SetEmpt();
                }
            }

            SetAllState();
        }
        protected virtual void SetAllState()
        {

        }
        public virtual void SetActive(bool active)
        {

        }
        public virtual void Clear()
        {

        }

        protected void OnBtnChat()
        {
            AOT.Singleton<WindowManager>.Ins.Open<ChatWindow>(UIRootType.MainTopUI);
        }
    }
}
