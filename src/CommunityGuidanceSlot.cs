/*
 * Shows one community link with an optional one-time reward and handles its button. Init finds
 * child widgets by path, copies the context, derives a per-slot footprint flag and renders the
 * reward. A click opens the link and logs an analytics event. If a reward is still claimable, the
 * click also grants the drop, publishes ShowData, records the footprint and re-renders, which
 * hides the reward.
 */
using cfg;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using asap.core;
using asap;
using game;

public class CommunityGuidanceSlot : MonoBehaviour
{
    private Button _btnGo;
    private GameObject _goReward;
    private Image _iconReward;
    private TMP_Text _textRewardCount;
    private PlayerItemData _playerItemData;
    private TbDrop _tbDrop;
    private TbItem _tbItem;
    
    private string _url;
    private int _dropId;
    private IFootPrintService _footPrintService;
    private EFootPrint _footPrintRewardClaim;
    
    private string _name;
    
    /// <summary>
    /// Claimable only while the event data reports the join-us panel as open, the drop id is
    /// nonzero and this slot's footprint flag has not been recorded.
    /// </summary>
    private bool HasRewardToClaim
    {
        get
        {
            var isOpen = GContext.container.Resolve<FishingEventData>().IsJoinUsPanelOpen;
            var ret = isOpen && _dropId != 0 && !_footPrintService.HasFootPrint(_footPrintRewardClaim);
            return ret;
        }
    }
    
    public void Init(CommunityGuidancePanel.CommunityGuidanceCtx ctx)
    {
        _btnGo = transform.Find("btn_go/btn_green").GetComponent<Button>();
        _goReward = transform.Find("reward").gameObject;
        _iconReward = transform.Find("reward/p_icon").GetComponent<Image>();
        _textRewardCount = transform.Find("reward/p_text_num").GetComponent<TMP_Text>();
        _url = ctx.Url;
        _dropId = ctx.DropId;
        _playerItemData = ctx.PlayerItemData;
        _tbDrop = ctx.TableDrop;
        _tbItem = ctx.TableItem;
        _footPrintService = ctx.FootPrintService;
        // One bit per position, so Index 3 gives flag 8. Distinct positive flags come only from
        // Index 0 to 30, because 1 << 31 is negative and C# masks int shift counts to 5 bits.
        _footPrintRewardClaim = (EFootPrint)(1 << ctx.Index);
        // SetRewardPresentation is async void, so Init carries on and returns before the icon has
        // loaded.
        SetRewardPresentation();
        _btnGo.onClick.AddListener(OnClickGo);
        _name = ctx.Name;
    }

    private void OnClickGo()
    {
        Application.OpenURL(_url);
        using (GEvent e = GEvent.GameEvent("join_us"))
        {
            // Logged before claiming, so unclaimed_reward reports the state at the moment of the
            // click.
            e.AddContent("unclaimed_reward", HasRewardToClaim ? 1 : 0)
             .AddContent("click_position", _name);
        }

        if (!HasRewardToClaim)
        {
            return;
        }

        _playerItemData.AddItemByDrop(_dropId);
        var showData = new ShowData();
        GContext.Publish(showData);
        // Recording the footprint before re-rendering makes HasRewardToClaim false. The next
        // render then hides the reward, and later clicks only open the link.
        _footPrintService.UpdateFootPrint(_footPrintRewardClaim);
        SetRewardPresentation();
    }

    private async void SetRewardPresentation()
    {
        if (!HasRewardToClaim)
        {
            _goReward.SetActive(false);
            return;
        }

        // Only the first entry of the drop's item and count lists is shown. For counts [5, 1], the
        // first item's icon and 5 are displayed.
        var drop = _tbDrop[_dropId].DropList;
        await GContext.container.Resolve<IUIService>().SetImageSprite(_iconReward, _tbItem[drop.DropIDList[0]].Icon);
        _textRewardCount.text = drop.DropCountList[0].ToString();
        // Activated only after the sprite request has completed.
        _goReward.SetActive(true);
    }
}
