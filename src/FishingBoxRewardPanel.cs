/*
 * Shows a list of reward items in rows of four, revealing one item at a time with a scroll to the
 * bottom and a short wait after each. While InitAsync runs, skip is shown and close is hidden. A
 * second skip click sets jump, so the remaining items appear without delays. The data provider's
 * CanSwitchBox stays false from InitAsync until OnClose. Spawned items and rows are kept in lists
 * so OnClose can destroy them all.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using asap.core;
using DG.Tweening;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UnityEngine.EventSystems;
using Sequence = DG.Tweening.Sequence;

public class FishingBoxRewardPanel : BasePanel
{
   #region 数据,字段
   [SerializeField] RewardItemNew rewardItem;
   [SerializeField] Transform tran_rewardParent;
   [SerializeField] GameObject go_row;
   [SerializeField] PanelScroll ps;  //滚动控件
   FishingBoxDataProvier dataProvider;

   [SerializeField] Button btn_close;
   [SerializeField] Button btn_skip;
   public bool IsShow=false;
   /// <summary>
   /// clickCount and jump are reset at the start of each InitAsync, so a skip applies only to the
   /// current reveal.
   /// </summary>
   int clickCount = 0;
   bool jump = false;
   private List<RewardItemNew> rewards = new List<RewardItemNew>();
   private List<GameObject> rows = new List<GameObject>();
   
   #endregion
   void Awake()
   {
      // The close subscription is added to the panel's disposables so it ends with the panel.
      btn_close.OnClickAsObservable().Subscribe(x =>
      {
         OnClose();
      }).AddTo(disposables);
      btn_skip.onClick.AddListener(OnClick);
   }
   /// <summary>
   /// 奖励改为了不放入背包，直接发放新奖励，传入数据改为奖励列表，并且在关闭时销毁所有生成的奖励
   /// </summary>
   public async Task InitAsync(List<ItemData> dropItems)
   {
      clickCount = 0;
      jump = false;
      IsShow = true;
      gameObject.SetActive(true);
      var curRow = tran_rewardParent;
      //奖励数量大于4，一行4个，多余的生成新的一行
      btn_skip.gameObject.SetActive(true);
      btn_close.gameObject.SetActive(false);
      dataProvider = GContext.container.Resolve<FishingBoxDataProvier>();
      dataProvider.CanSwitchBox = false;
      const int maxCount = 4;//一行最大数量
      for (int i = 0; i < dropItems.Count; i++)
      {
         // value is the column within the row: i = 5 gives column 1 of the second row.
         var value = i % maxCount;
         //i为4的倍数时，生成新的一行
         if (value == 0)
         {
            curRow = Instantiate(go_row, this.tran_rewardParent).transform;
            curRow.gameObject.SetActive(true);
            rows.Add(curRow.gameObject);
            
            // The row template's first four children are the slots, and those past the remaining
            // items are hidden. Example: 6 items at i = 4 gives leftCount 2, so only slots 0 and 1
            // stay active.
            int leftCount = dropItems.Count - i;
            for(int j=0;j<maxCount;j++)
            {
               curRow.GetChild(j).gameObject.SetActive(j<leftCount);
            }
         }
         //生成单个奖励预制体
         var data = dropItems[i];
         var rewardTemp = Instantiate(this.rewardItem.gameObject, curRow.GetChild(value)).GetComponent<RewardItemNew>();
         rewardTemp.SetData(data, true, false, false);
         rewardTemp.gameObject.SetActive(true);
         rewardTemp.PlayOpen(false);
         rewards.Add(rewardTemp);
         // After a skip, the remaining items are created in the same frame, with no scrolling or
         // waiting.
         if (jump)
         {
            continue;
         }
         //强制滚动到底部
         await Awaiters.NextFrame;
         //等待0.1秒
         ps.verticalNormalizedPosition = 0;
         await new WaitForSeconds(0.1f);
      }

      //等一帧执行滚动 但此时动画还没完成
      await Awaiters.NextFrame;
      // A final scroll to the bottom, then the skip button is swapped for close, so the panel can
      // only be closed once the reveal ends.
      ps.verticalNormalizedPosition = 0;
      btn_skip.gameObject.SetActive(false);
      btn_close.gameObject.SetActive(true);
   }
   
   void OnClick()
   {
      if (IsShow)
      {
         clickCount++;
         // Only the second click sets jump. Later clicks change nothing.
         if (clickCount == 2)
         {
            jump = true;
         }
      }
   }
   void OnClose()
   {
      //关闭时销毁所有生成的预制体
      rewards.ForEach(x =>
      {
         Destroy(x.gameObject);
      });
      rows.ForEach(x =>
      {
         Destroy(x.gameObject);
      });
      rewards.Clear();
      rows.Clear();

      IsShow = false;
      gameObject.SetActive(false);
      // Allows switching boxes again once the rewards are gone.
      dataProvider.CanSwitchBox=true;
   }
}
