/*
 * Shows a rank promotion or demotion popup. SetRank activates one of the two roots, binds that
 * root's rank icon and text, and fills them from the given rank config row; the close button and
 * the mask both destroy the popup.
 */
using cfg;
using DG.Tweening;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EventFishingDuelRankChangePopupPanel : BasePanel
{
    private Button closeButton;
    private Button mask;
    private GameObject rankUpPanel;
    private GameObject rankDownPanel;
    private Image icon_rank;
    private TMP_Text text_rank;

    void Awake()
    {
        mask = transform.Find("mask").GetComponent<Button>();
        closeButton = transform.Find("btn_close").GetComponent<Button>();
        rankUpPanel = transform.Find("root_promote").gameObject;
        rankDownPanel = transform.Find("root_demote").gameObject;

        closeButton.onClick.AddListener(ClosePanel);
        mask.onClick.AddListener(ClosePanel);
    }

    /// <summary>
    /// The icon and text are looked up again from the active root on each call, so a second call in
    /// the other direction updates the matching widgets.
    /// </summary>
    public void SetRank(bool isUp, EventSolomain eventSolomain)
    {
        if (isUp)
        {
            rankUpPanel.SetActive(true);
            rankDownPanel.SetActive(false);
            icon_rank = rankUpPanel.transform.Find("icon_rank").GetComponent<Image>();
            text_rank = rankUpPanel.transform.Find("text_rank").GetComponent<TMP_Text>();
        }
        else
        {
            rankUpPanel.SetActive(false);
            rankDownPanel.SetActive(true);
            icon_rank = rankDownPanel.transform.Find("icon_rank").GetComponent<Image>();
            text_rank = rankDownPanel.transform.Find("text_rank").GetComponent<TMP_Text>();
        }

        GContext.container.Resolve<IUIService>().SetImageSprite(icon_rank, eventSolomain.RankIcon);
        text_rank.text = LocalizationMgr.GetText(eventSolomain.RankText_l10n_key);
    }

    private void ClosePanel()
    {
        UIManager.Instance.DestroyUI(UITypes.EventFishingDuelRankChangePopupPanel);
    }
}
