/*
 * Shows a reward popup in either a normal or a final-stage layout. On claim, it publishes a close
 * event carrying the rewards and their screen positions, then destroys itself. Init must run
 * before any claim click, because it wires the buttons and builds that event.
 */
using System.Collections.Generic;
using GameCore;
using static ShootingRangeAct;
using UnityEngine;
using UnityEngine.UI;

public class ShootingRangeFinalRewardPopupPanel : MonoBehaviour
{
    [SerializeField] private Button btnNormal;
    [SerializeField] private Button btnFinal;
    [SerializeField] private GameObject rewardRoot;
    [SerializeField] private GameObject finalRewardRoot;
    
    [SerializeField] private ShootingRewardLayout normalRewardLayout;
    [SerializeField] private ShootingRewardLayout finalRewardLayout;


    private EventRewardPanelClose _panelCloseEvent;
    
    public void Init(List<ItemData> rewardItems, bool isFinalStage = false)
    {
        btnNormal.onClick.AddListener(OnClickClaim);
        btnFinal.onClick.AddListener(OnClickClaim);

        // Only one root is visible, but both layouts are filled so that either one can supply
        // positions later.
        rewardRoot.SetActive(!isFinalStage);
        finalRewardRoot.SetActive(isFinalStage);
        
        normalRewardLayout.SetRewards(rewardItems);
        finalRewardLayout.SetRewards(rewardItems);

         _panelCloseEvent= new EventRewardPanelClose
        {
            Rewards = rewardItems.ToArray(),
            IsFinalStage = isFinalStage
        };
    }
    
    private void OnClickClaim()
    {
        ShootingRangeAct.EventAggregator.Publish(new EventPanelClose());
        // Positions are read at click time, before the destroy below. They come from the final
        // layout only when it is active and enabled, and from the normal layout otherwise.
        _panelCloseEvent.RewardPositionList =  finalRewardLayout.isActiveAndEnabled ? finalRewardLayout.PositionList : normalRewardLayout.PositionList;
        ShootingRangeAct.EventAggregator.Publish(_panelCloseEvent);
        
        UIManager.Instance.DestroyUI(UITypes.ShootingRangeFinalRewardPopup);
    }
}
