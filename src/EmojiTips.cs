/*
 * Builds an emoji picker. Awake hides the "emoji1" child as a template. Start clones it once per
 * club emoji table row and sets each clone's icon from the row's Frame. Clicking a clone sends
 * that Frame through the chat service and hides the panel; the close button only hides it.
 */
using asap.core;
using cfg;
using game;
using UnityEngine;
using UnityEngine.UI;

public class EmojiTips : MonoBehaviour
{
    private GameObject item;
    private Button btn_close;
    private IChatService chatService;

    private void Awake()
    {
        chatService = GContext.container.Resolve<IChatService>();

        btn_close = transform.Find("btn_close").GetComponent<Button>();

        item = transform.Find("emoji1").gameObject;
        // The template stays hidden, so only the clones built in Start appear.
        item.SetActive(false);
    }

    private void Start()
    {
        btn_close.onClick.AddListener(OnClose);

        var emojiList = GContext.container.Resolve<Tables>().TbClubEmoji.DataList;
        var uiService = GContext.container.Resolve<IUIService>();
        foreach (var emoji in emojiList)
        {
            var itemObj = Instantiate(item, transform);
            itemObj.SetActive(true);
            var iconImg = itemObj.transform.Find("icon").GetComponent<Image>();
            uiService.SetImageSprite(iconImg, emoji.Frame, BasePanel.PanelName);

            var item_btn = itemObj.GetComponent<Button>();
            item_btn.onClick.AddListener(() =>
            {
                OnClick(emoji.Frame);
            });
        }
    }

    private void OnClick(string icon)
    {
        chatService.SendEmoji(icon);
        OnClose();
    }

    private void OnClose()
    {
        gameObject.SetActive(false);
    }
}
