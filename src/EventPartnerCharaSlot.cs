/*
 * Shows one partner component's state as a slot: an empty placeholder when unmatched, or, when
 * matched, the partner avatar, a progress bar, the next reward, a red dot and a score-gain label.
 * Awake caches child objects by fixed paths, resolves item data and config tables from the
 * container, and wires the click. Init and Match rely on those cached references. Init binds the
 * component and the shared event context, and Match switches a bound slot to the matched look with
 * zero progress. A click opens the build panel for the component's index when matched, or the
 * invitation panel otherwise.
 */
using System.Threading.Tasks;
using asap.core;
using DG.Tweening;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EventPartnerCharaSlot : MonoBehaviour
{
    private TMP_Text _textScoreAdd;
    private Button _btn;
    private Image _iconHead;
    private Image _bar;
    private RewardItemNew _reward;
    private GameObject _GoHead;
    private GameObject _GoEmpty;
    private GameObject _redPoint;
    private PlayerItemData _playerItemData;
    private EventPartnerData.Component _component;
    private EventPartnerAct.Context _ctx;
    private asap.core.IEventAggregator _eventAggregator;

    private cfg.Tables _tables;

    private void Awake() 
    {
        _btn = GetComponent<Button>();
        _iconHead = transform.Find("head/mask/icon_head").GetComponent<Image>();
        _bar = transform.Find("head/bg_bar/bar").GetComponent<Image>();
        _reward = transform.Find("head/bg_bar/reward").GetComponent<RewardItemNew>();
        _GoHead = transform.Find("head").gameObject;
        _GoEmpty = transform.Find("empty").gameObject;

        _playerItemData = GContext.container.Resolve<PlayerItemData>();
        _redPoint = transform.Find("head/redpoints").gameObject;
        _textScoreAdd = transform.Find("head/text_add").GetComponent<TMP_Text>();

        _tables = GContext.container.Resolve<cfg.Tables>();

        _btn.onClick.AddListener(() => OnClickBtn());
    }

    public void Init(EventPartnerData.Component c) 
    {
        var ctx = EventPartnerAct.Ctx;
        _ctx = ctx;
        _component = c;
        _eventAggregator = ctx.EventAggregator;

        // The fill is set before the matched check, so unmatched slots also carry a bar value
        // behind the hidden head.
        _bar.fillAmount = _component.GetPartialProgress(_component.Score);
        _GoEmpty.SetActive(!_component.IsMatched);
        _GoHead.SetActive(_component.IsMatched);

        if (!_component.IsMatched)
        {
            return;
        }
        // SetComponent on the component runs only for partners that are not robots.
        if (!_component.IsPartnerRobot) 
        {
            c.SetComponent(_component.PartnerId);
        }

        GContext.container.Resolve<IUIService>().SetHeadImage(_iconHead, _component.PartnerAvatarUrl);
        // The next reward is shown only while the display stage is below the last StagePoint
        // index; with 4 stage points, stages 0 to 2 show it and stage 3 keeps the previous reward.
        // Both branches hide the count text.
        if (_component.DisplayStageProgress < 
            _tables.TbEventPartnerMain[_component.RedirectID].StagePoint.Count - 1)
        {
            // Taking [0] requires the drop to resolve to at least one item.
            _reward.SetData(_playerItemData.GetItemDataByDropId(_component.GetNextRewardId(_component.Score), -1)[0]);
            _reward.text_num.gameObject.SetActive(false);
        }
        else
        {
            _reward.text_num.gameObject.SetActive(false);
        }
        // Below max score, the red dot means the current bar segment is full. At max score, the
        // reward counts as received once LastProgressReceived reaches 5; at 4, the dot stays on
        // and the reward is not marked received.
        if (_component.Score < _component.MaxScore)
        {
            _redPoint.SetActive(_bar.fillAmount >= 1f);
        }
        else 
        {
            _reward.SetReceived(_component.LastProgressReceived >= 5);
            _redPoint.SetActive(_component.LastProgressReceived < 5);
        }

        // A Score of 120 against a ScoreDisplay of 100 shows "+20". An equal or lower score hides
        // the label.
        if (_component.Score > _component.ScoreDisplay) 
        {
            var scoreAdd = _component.Score - _component.ScoreDisplay;
            _textScoreAdd.text = "+" + scoreAdd;
            _textScoreAdd.gameObject.SetActive(true);
        }
        else
        {
            _textScoreAdd.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Uses _component from the last Init, with an empty bar and no red dot.
    /// </summary>
    public void Match() 
    {
        GContext.container.Resolve<IUIService>().
            SetImageSprite(_iconHead, _component.PartnerAvatarUrl);
        _GoEmpty.SetActive(false);
        _GoHead.SetActive(true);
        _bar.fillAmount = 0f;
        _reward.SetData(_playerItemData.GetItemDataByDropId(_component.GetNextRewardId(_component.Score), -1)[0]);
        _reward.text_num.gameObject.SetActive(false);
        _redPoint.SetActive(false);
    }

    private async Task OnClickBtn() 
    {
        if (_component.IsMatched)
        {
            await _ctx.ShowBuildPanel(_component.ComponentIndex);
        }
        else 
        {
            await UIManager.Instance.ShowUI(UITypes.EventPartnerInvitationPanel);
        }
    }
}
