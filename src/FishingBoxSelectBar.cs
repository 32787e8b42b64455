/*
 * Builds one slot for each child of tran_bar, mapping child i to box ID firstFishingBoxID + i. It
 * keeps each slot's selection marker and count in step with the data provider through GContext
 * events. Clicking a slot stores the selected ID and publishes ChangeSelectedFishingBoxEvent,
 * which updates the markers. Count changes and box openings refresh every slot from the provider.
 * A FlyingFishingBox event flies an icon to the reward box's slot and adds one to its count on
 * arrival. OnDestroy disposes all subscriptions.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using GameCore;
using asap.core;

public class FishingBoxSelectBar : MonoBehaviour
{
   //盒子父节点
   [SerializeField] Transform tran_bar;
   FishingBoxDataProvier _dataProvider;
   private List<FishingBoxSlot> slots = new List<FishingBoxSlot>();
   
   protected CompositeDisposable disposables = new CompositeDisposable();
   void Awake()
   {
      _dataProvider = GContext.container.Resolve<FishingBoxDataProvier>();
      int startId = FishingBoxDataProvier.firstFishingBoxID;
      int curId = _dataProvider.CurSelectedID;
      
      for (int i = 0; i < tran_bar.childCount; i++)
      {
         var tran = tran_bar.GetChild(i);
         var fishingBox=new FishingBoxSlot(tran);
         // Child order sets the ID, so the third child gets startId + 2.
         fishingBox.Init(startId+i,_dataProvider.GetBoxCount(startId+i),curId);

         tran.GetComponent<Button>().OnClickAsObservable().Subscribe(x =>
         {
            OnSelectFishingBox(fishingBox);
         }).AddTo(disposables);
         
         // This subscription is made once per child. With N slots, each selection event runs
         // OnChangeSelectedBox N times, and every run sets all slots the same way.
         GContext.OnEvent<ChangeSelectedFishingBoxEvent>().Subscribe(x =>
         {
            OnChangeSelectedBox(x);
         }).AddTo(disposables);
         slots.Add(fishingBox);
      }
      
      GContext.OnEvent<FlyingFishingBox>().Subscribe(x =>
      {
         OnGetBoxReward(x);
      }).AddTo(disposables);
      GContext.OnEvent<ChangeFishingBoxCountEvent>().Subscribe(x =>
      {
         OnChangeFishingBoxCount(x);
      }).AddTo(disposables);
      GContext.OnEvent<OpenFishingBoxEvent>().Subscribe(x =>
      {
         ReInit();
      }).AddTo(disposables);
   }

   void Start()
   {
      
   }

   void OnDestroy()
   {
      disposables.Dispose();
   }
   
   void ReInit()
   {
      var curId = _dataProvider.CurSelectedID;
      foreach (var box in slots)
      {
         box.SetState(curId);
         box.SetCount(_dataProvider.GetBoxCount(box.ItemID));
      }
   }
   
   private void OnChangeSelectedBox(ChangeSelectedFishingBoxEvent data)
   {
      foreach (var box in slots)
      {
         box.SetState(data.ItemID);
      }
   }

   void OnSelectFishingBox(FishingBoxSlot box)
   {
      _dataProvider.CurSelectedID = box.ItemID;
      
      GContext.Publish(new ChangeSelectedFishingBoxEvent()
      {
         ItemID = box.ItemID
      });
   }
   
   void OnChangeFishingBoxCount(ChangeFishingBoxCountEvent data)
   {
      ReInit();
   }
   
   private void OnGetBoxReward(FlyingFishingBox box)
   {
      // If no slot has the reward box's ID, the flying box is not moved and nothing is counted.
      var targetBox = slots.FirstOrDefault(x => x.ItemID == _dataProvider.GetBoxRewardID());
      if (targetBox != null)
      {
         box.DoFly(targetBox.Tran.position,_dataProvider.GetBoxRewardIcon());
         // The handler is attached right after DoFly starts the 0.7 s move, before the move can
         // finish.
         box.ArriveAction += (() =>
         {
            OnFlyingBoxArrived(targetBox);
         });
      }
   }

   void OnFlyingBoxArrived(FishingBoxSlot slot)
   {
      // The count is raised locally without reading the provider. The next ReInit replaces it with
      // the provider's value.
      slot.AddCount(1);
      slot.TriggerVFX();
   }
   
   
   public class FishingBoxSlot
   {
      public Transform Tran;
      public int ItemID;
      TMP_Text txt_count;
      GameObject go_redPoint;
      GameObject go_selected;
      GameObject go_vfx;
      public int curCount = 0;
      public FishingBoxSlot(Transform tran)
      {
         Tran = tran;
         // A slot needs children named "redpoint", "text_num", "selected" and
         // "fx_fishingbox_boxgetinglight". If one is missing, construction throws.
         go_redPoint = tran.Find("redpoint").gameObject;
         txt_count = tran.Find("text_num").GetComponent<TMP_Text>();
         go_selected = tran.Find("selected").gameObject;
         go_vfx= Tran.Find("fx_fishingbox_boxgetinglight").gameObject;

      }
      public void Init(int itemID, int count,int selectedID = -1)
      {
         ItemID = itemID;
         curCount = count;
         txt_count.text = "x" + count;
         go_redPoint.SetActive(count > 0);
         
         go_selected.SetActive(ItemID == selectedID);
      }
      
      public void SetState(int itemID)
      {
         //设置选中状态等
         go_selected.SetActive(ItemID == itemID);
      }
      
      /// <summary>
      /// Called without an argument, the slot shows "x-1" and hides the red point.
      /// </summary>
      public void SetCount(int count = -1)
      {
         curCount = count;
         txt_count.text = "x" + count;
         go_redPoint.SetActive(count > 0);
      }
      
      public void AddCount(int value)
      {
         curCount += value;
         txt_count.text =  "x" + curCount;
         go_redPoint.SetActive(curCount > 0);
      }

      /// <summary>
      /// flag counts TriggerVFX calls still waiting, so only the last one to finish hides the
      /// effect. Triggers at 0 s and 0.5 s leave flag at 1 at 1.0 s, and it reaches 0 at 1.5 s.
      /// </summary>
      private int flag = 0;
      public async void TriggerVFX()
      {
         // Turning the effect off and on restarts it even while it is already showing.
         go_vfx.SetActive(false);
         go_vfx.SetActive(true);
         flag++;
         await new WaitForSeconds(1);
         if (--flag == 0 && go_vfx != null)
         {
            go_vfx.SetActive(false);
         }
      }
      
   }
} 
