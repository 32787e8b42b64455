/*
 * Shows the event potion reward popup with its reward layout and, on claim, either leaves at once
 * or first asks for the queued rewards to be shown and waits for the reward panel to close. The
 * queued count is read from the CurRewardQCount object right after it is published, so it holds
 * whatever a handler wrote into it. Exit drops the close subscription, publishes the camera close
 * and the move back to FishingAct, then destroys this panel.
 */
using System.Collections.Generic;
using asap.core;
using cfg;
using GameCore;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

namespace game
{
    public class EventPotionRewardPopupPanel : MonoBehaviour
    {
        [SerializeField] private Button btnNormal;

        [SerializeField] private GameObject rewardRoot;
        [SerializeField] private ShootingRewardLayout normalRewardLayout;
        private System.IDisposable disposable;

        public void Init(List<ItemData> rewardItems, bool isFinalStage = false)
        {
            btnNormal.onClick.AddListener(OnClickClaim);
            rewardRoot.SetActive(true);
            normalRewardLayout.SetRewards(rewardItems, true);
        }

        void OnClickClaim()
        {
            CurRewardQCount curRewardQCount = new CurRewardQCount();
            GContext.Publish(curRewardQCount);
            if (curRewardQCount.count <= 0)
            {
                Exit();
                return;
            }

            // Disposing any earlier subscription keeps repeated clicks from stacking close
            // handlers.
            disposable?.Dispose();
            disposable = GContext.OnEvent<RewardPanelClose>()
                .Subscribe(OnRewardPanelClose);
            GContext.Publish(new ShowData());
        }
        
        private void OnRewardPanelClose(RewardPanelClose rewardPanelClose)
        {
            Exit();
        }

        private void Exit()
        {
            disposable?.Dispose();
            disposable = null;
            FishingPotionAct.Publish(new EventPotionCloseCameraData(), null);
            GContext.Publish(new UnloadActToNextAct("FishingAct", null, 0.5f));
            UIManager.Instance.DestroyUI(UITypes.EventPotionRewardPopupPanel, 0);
        }
    }
}
