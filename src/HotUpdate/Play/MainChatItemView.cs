/*
 * One chat preview slot. SetTxt shows the text with the item data as userCustom, re-lays it out,
 * copies the text's size to the slot root, and points the button at a handler that opens
 * ChatWindow on this slot's channel. SetEmpt hides only the text.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    public class MainChatItemView
    {
        public GameObject self;
        public EmojiText txt;
        public Image typeimg;
        public ContentSizeFitter content;
        public ChatEnums.ChatChannelType chatType;
        public S3Button chatBtn;

        public void SetTxt(ChatEnums.ChatChannelType mType, string str, ChatItemData cd, bool updateGeometry)
        {
            chatType = mType;

            if (!txt.gameObject.activeSelf)
            {
                GameObjectUtil.SetActive(txt, true);
            }
            txt.text = str;
            txt.userCustom = cd;
            // Geometry runs only when the caller passes true, which ChatViewBase does while
            // ChatWindow is shown.
            if (updateGeometry) txt.Geometry();
            content.SetLayoutVertical();

            // Copied after layout so the slot matches the fitted text height.
            self.GetComponent<RectTransform>().sizeDelta = txt.GetComponent<RectTransform>().sizeDelta;
            // Assigning rather than adding keeps one handler per slot across repeated calls.
            chatBtn.GetComponent<S3Button>().OnClickEvent = OnOpenChatWindow;
        }
        private void OnOpenChatWindow()
        {
            // ChatWindow may not exist before it is opened, so the channel is switched in the
            // open callback.
            AOT.Singleton<WindowManager>.Ins.Open<ChatWindow>(UIRootType.MainTopUI, null,
                view => (view as ChatWindow).switchChannelView(chatType, null));
        }
        public void SetEmpt()
        {
            GameObjectUtil.SetActive(txt, false);
        }
    }
}
