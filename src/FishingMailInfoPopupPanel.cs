/*
 * Displays one in-game mail in a popup. SetData fills the title, body, sender and reward slots and
 * stores a refresh callback. The receive and delete buttons call the mail service, and closing
 * runs the callback before destroying the popup. SetData uses the references found in Awake, so
 * Awake must run first.
 */
using System.Linq;
using asap.core;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FishingMailInfoPopupPanel : MonoBehaviour
{
    private Button btn_close;
    private Button btn_mask;
    private TMP_Text text_title;
    private TMP_Text text_content;
    private TMP_Text text_end;
    private RewardItemNew[] rewardSlots;
    private Button btn_receive;
    private Button btn_delete;
    private GameMail _mail;
    private IInGameMailService _mailService;
    [SerializeField]
    private RectTransform mailBody;
    [SerializeField]
    private RectTransform rewardRect;
    private PlayerItemData _playerItemData;

    void Awake()
    {
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        btn_mask = transform.Find("mask").GetComponent<Button>();
        text_title = transform.Find("root/text_title").GetComponent<TMP_Text>();
        text_content = transform.Find("root/ScrollView/Viewport/Content/text_content").GetComponent<TMP_Text>();
        text_end = transform.Find("root/ScrollView/Viewport/Content/text_end").GetComponent<TMP_Text>();

        // Every RewardItemNew under root/reward becomes a slot; their count caps how many rewards
        // one mail can show.
        rewardSlots = transform.Find("root/reward").GetComponentsInChildren<RewardItemNew>();
        btn_receive = transform.Find("root/btn_receive/btn_green").GetComponent<Button>();
        btn_delete = transform.Find("root/btn_delete/btn_green").GetComponent<Button>();
        _mailService = asap.core.GContext.container.Resolve<IInGameMailService>();
        _playerItemData = asap.core.GContext.container.Resolve<PlayerItemData>();
    }

    void Start()
    {
        btn_close.onClick.AddListener(OnClickClose);
        btn_mask.onClick.AddListener(OnClickClose);
        btn_receive.onClick.AddListener(OnClickReceive);
        btn_delete.onClick.AddListener(OnClickDelete);
    }

    System.Action refreshMailList;
    public void SetData(GameMail mail, System.Action refreshMailList)
    {
        this.refreshMailList = refreshMailList;
        _mail = mail;
        text_title.text = _mail.Title;
        text_content.text = _mail.Content;
        text_end.text = _mail.From;
        // All slots are hidden first, so slots beyond the drop list stay off.
        for (int i = 0; i < rewardSlots.Length; i++)
        {
            rewardSlots[i].gameObject.SetActive(false);
        }
        if (mail.HasDrops)
        {
            var val = _playerItemData.GetItemDataByDropList(mail.DropIds.ToList());
            for (int i = 0; i < rewardSlots.Length; i++)
            {
                // Rewards beyond the slot count are not shown; e.g. 5 drops with 4 slots show only
                // the first four.
                if (i < val.Count)
                {
                    rewardSlots[i].SetData(val[i], true,false,false);
                }
            }
        }
        else
        {
            // With no drops, the body grows by the reward area's height to fill its place, and the
            // reward area is hidden.
            Vector2 size = new Vector2(mailBody.rect.width, mailBody.rect.height + rewardRect.rect.height);
            mailBody.sizeDelta = size;
            rewardRect.gameObject.SetActive(false);
        }

        SetState();
    }

    void SetState()
    {
        // Exactly one button is visible: delete when HasReward is true, receive otherwise.
        btn_delete.transform.parent.gameObject.SetActive(_mail.HasReward);
        btn_receive.transform.parent.gameObject.SetActive(!_mail.HasReward);
    }

    async void OnClickDelete()
    {
        // Closes only when the service reports success; on failure the popup stays open.
        if (await _mailService.DelMail(_mail))
        {
            OnClickClose();
        }
    }

    async void OnClickReceive()
    {
        // The same key is passed to HideWaitingBlock, so the two strings must stay identical.
        UIManager.ShowWaitingBlock(nameof(FishingMailInfoPopupPanel)+"::"+nameof(OnClickReceive));
        // The block is hidden even if TakeReward throws.
        try
        {
            if (await _mailService.TakeReward(_mail))
            {
                // The buttons are recomputed from _mail after a successful claim.
                SetState();
            }
        }
        finally
        {
            UIManager.HideWaitingBlock(nameof(FishingMailInfoPopupPanel) + "::" + nameof(OnClickReceive));
        }
    }

    void OnClickClose()
    {
        // Runs before the popup is destroyed so the list can refresh; null-safe if SetData was
        // never called.
        refreshMailList?.Invoke();
        UIManager.Instance.DestroyUI(UITypes.FishingMailInfoPopupPanel);
    }
}
