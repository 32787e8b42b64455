/*
 * Fills a reward tooltip with one slot per reward item, moves it onto the tapped button and shows
 * it; its close button destroys the tooltip through the UI manager.
 */
using System.Collections.Generic;
using cfg;
using DG.Tweening;
using GameCore;
using UnityEngine;
using UnityEngine.UI;

namespace game
{
    public class EventPotionRewardTips : MonoBehaviour
    {
		[SerializeField] private GameObject rewardEmptyGo1;
		[SerializeField] private GameObject rewardEmptyGo2;
		[SerializeField] private GameObject[] rewardGos;
		[SerializeField] private RewardItemNew[] rewards;
        [SerializeField] private Button btnClose;
        [SerializeField] private GameObject tipGo;

        public void Awake()
        {
            // Stays hidden until Init fills and places it.
            tipGo.SetActive(false);
            btnClose.onClick.AddListener(() =>
            {
                GameCore.UIManager.Instance.DestroyUI(UITypes.EventPotionRewardTips, 0);
            });
        }

        public void Init(List<ItemData> items, Transform btnTransform = null)
        {
	        // One reward turns on both empty placeholders and shows only the first slot; two or
	        // more hide the placeholders and show one slot per item. An empty list leaves the
	        // slots as they were.
	        if (items.Count == 1)
	        {
				rewardEmptyGo1.SetActive(true);
				rewardEmptyGo2.SetActive(true);
				rewardGos[0].SetActive(true);
                for (int i = 1; i < rewardGos.Length; i++)
                {
                    rewardGos[i].SetActive(false);
                }
				ItemData reward1 = items[0];
				rewards[0].SetData(reward1, true, false, false);
			}
			else if (items.Count > 1)
			{
				rewardEmptyGo1.SetActive(false);
				rewardEmptyGo2.SetActive(false);
				// Only as many items as there are slot objects are shown, e.g. 5 items with 3
				// slots show the first 3 and hide none.
				for (int i = 0; i < rewardGos.Length; i++)
				{
					rewardGos[i].SetActive(i < items.Count);
                    if (i < items.Count)
                    {
                        rewards[i].SetData(items[i], true, false, false);
					}
				}
			}  
            // Without a button the tip keeps its prefab position.
            if(btnTransform) tipGo.transform.position = btnTransform.position;
            tipGo.SetActive(true);
        }
    }
}
