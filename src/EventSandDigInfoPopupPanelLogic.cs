/*
 * Info popup for the sand-dig event. Awake binds the root, the three reward slots and the close
 * button. Start binds the remaining widgets, wraps the slots as RewardItemNew, hooks the close
 * button and calls UpdateView. Unity runs Awake before Start, so the slot fields Start reads are
 * already set. UpdateView fills each slot from the digging manager's clamp list and the stage
 * reward table. It then shows the activity token's icon and name in the localized info and tip
 * texts. Closing destroys the popup through UIManager.
 */
using System.Collections.Generic;
using GameCore;
using Script.RuntimeScript;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EventSandDigInfoPopupPanelLogic : MonoBehaviour
{
    #region EditorBind

    private TMP_Text text_tips;
    private TMP_Text text_info;
    private Image _ticket;
    private Image _icon1;
    private RectTransform _offset;
    private GameObject _root;
    private RectTransform _reward1;
    private RectTransform _reward2;
    private RectTransform _reward3;
    private Button _close;

    #endregion

    /// <summary>
    /// Slot i shows the reward for AllClamps[i], so the order of this list must match the order in
    /// AllClamps.
    /// </summary>
    private List<RewardItemNew> _clampRewards = new List<RewardItemNew>();

    protected void Start()
    {
        _ticket = transform.Find("root/info1/btn_bubble_task/btn_reward/icon").GetComponent<Image>();
        text_info = transform.Find("root/info1/text_info").GetComponent<TMP_Text>();
        text_tips = transform.Find("root/text_tips").GetComponent<TMP_Text>();
        _icon1 = transform.Find("root/info2/icon1").GetComponent<Image>();

        _clampRewards.Add(_reward1.GetComponent<RewardItemNew>());
        _clampRewards.Add(_reward2.GetComponent<RewardItemNew>());
        _clampRewards.Add(_reward3.GetComponent<RewardItemNew>());

        _close.onClick.AddListener(OnCloseBtn);
        
        UpdateView();
    }

    private void UpdateView()
    {
        var cfg = GContext.Resolve<cfg.Tables>();

        // AllClamps needs at least as many entries as there are slots. When the table has no
        // reward for an id, that slot is left as it was.
        for (int i = 0; i < _clampRewards.Count; i++)
        {
            var _levelIndex = GContext.Resolve<DiggingGameManager>().DataModel.AllClamps[i];
            var cfgReward = cfg.TbDiggingStageReward.Get(_levelIndex);

            if (cfgReward != null)
            {
                var data = GContext.Resolve<GameCore.PlayerItemData>().GetItemDataOne(cfgReward.DropID, 0);
                _clampRewards[i].SetRewardPopupData(data, true);
                // Only the first slot is marked received: slots 0, 1 and 2 get true, false and
                // false.
                _clampRewards[i].SetReceived(i == 0);
            }
        }

        var cfgActivityInit = GContext.Resolve<DiggingGameManager>().DataModel.digActivityConfig;
        // The ticket's item row is found by the activity's TokenID. Its icon fills the ticket
        // image, and its localized name goes into both texts below.
        var cfgActivityTicket = cfg.TbItem[cfgActivityInit.TokenID];

        GContext.Resolve<IUIService>().SetImageSprite(_ticket, cfgActivityTicket.Icon, BasePanel.PanelName);
        GContext.Resolve<IUIService>().SetImageSprite(_icon1, cfgActivityInit.IconInfo, BasePanel.PanelName);
        var name = LocalizationMgr.GetText(cfgActivityTicket.Name_l10n_key);
        // The token name is the only format argument in both localized strings.
        text_info.text = LocalizationMgr.GetFormatTextValue("UI_EventSandDigPanel_4", new object[] { name });

        text_tips.text = LocalizationMgr.GetFormatTextValue("UI_EventSandDigPanel_7", new object[] { name });
    }

    private void OnCloseBtn()
    {
       // Closing destroys the popup instead of hiding it, so a later open builds a new instance
       // that runs Awake and Start again.
       GameCore.UIManager.Instance.DestroyUI(UITypes.EventSandDigInfoPopupPanel);
    }

    /// <summary>
    /// Every path is relative to this panel's transform. The reward and close-button lookups must
    /// succeed before Start uses them.
    /// </summary>
    private void Awake()
    {
        _offset = this.GetCmp<RectTransform>("root");

        _root = this.GetObj("root");
        _reward1 = this.GetCmp<RectTransform>("root/info3/bg_bar/layout_reward/Obj_reward1");
        _reward2 = this.GetCmp<RectTransform>("root/info3/bg_bar/layout_reward/Obj_reward2");
        _reward3 = this.GetCmp<RectTransform>("root/info3/bg_bar/layout_reward/Obj_reward3");
        _close = this.GetCmp<Button>("Btn_close");
    }

    #region 方法

    /// <summary>
    /// 获取组件，是一个T泛型，T是具体的类型名词，如：GetCmp&lt;Button&gt;。
    /// </summary>
    private T GetCmp<T>(string path) where T : Component
    {
        // All lookup helpers pass this object's transform as the base for the relative path.
        return UIScriptBase.UIUtils.GetCmp<T>(base.transform, path);
    }

    /// <summary>
    /// 获取物体。
    /// </summary>
    private GameObject GetObj(string path)
    {
        return UIScriptBase.UIUtils.GetObj(base.transform, path);
    }

    private Transform GetTrans(string path)
    {
        return UIScriptBase.UIUtils.GetTrans(base.transform, path);
    }
    #endregion

    #region 属性

    /// <summary>
    /// Returns the "root" RectTransform cached in Awake, so it is null until Awake has run.
    /// </summary>
    public Transform Root => _offset;

    #endregion
}
