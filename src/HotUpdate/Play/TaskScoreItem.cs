/*
 * One score milestone slot in the daily task view. SetData binds a TargetScoreInfo, hooks the
 * score prize event and draws the reward. Refresh uses the current score to show the slot as
 * locked, claimable or claimed. Each SetData adds an event hook that only OnClear removes. A click
 * sends a claim only when the milestone is reached and not yet claimed; otherwise it shows a tip
 * and the item popup.
 */
using HotUpdate.Event;
using Proto;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
  public class TaskScoreItem
  {
    private TaskScoreItemComponent component;
    private TaskMainWindow win;
    private TargetScoreInfo scoreInfo;

    public TaskScoreItem(Transform transform)
    {
      component = new TaskScoreItemComponent(transform);
      component.mTransform.GetComponent<UIExtern.S3Button>().OnClickEvent = OnBtnGet;
      // The window is used for texture loading and as the parent of the reward fly effect.
      win = WindowManager.Ins.Get<TaskMainWindow>();

    }

    public void OnClear()
    {
      RemoveEvent();
    }

    public void SetData(TargetScoreInfo scoreInfo)
    {
      this.scoreInfo = scoreInfo;
      RegisterEvent();

      LoadCom();
      Refresh();
    }

    private void LoadCom()
    {
      ItemBaseDB itemBaseDb = BagData.Ins.GetItemBaseDB(scoreInfo.itemData.Id);

      win.LoadTex2d(UIAssetDefine.AtLoadItem + itemBaseDb.icon, component.itemIcon);
      win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaImg(itemBaseDb.quality), component.mTransform.GetComponent<Image>());
      component.itemNum.text = scoreInfo.itemData.GetNumStr();

      component.txt.text = string.Format("{0}", scoreInfo.db.needScore);
    }

    public void Refresh()
    {
      // Below needScore the slot is locked, with the mask on and no claim marks. At or above it,
      // status true shows the get mark and the mask, and status false shows the red dot.
      if (scoreInfo.db.needScore > TaskDailyData.Ins.Score)
      {
        component.lockIma.SetActive(true);
        component.mask.SetActive(true);
        component.get.SetActive(false);
        component.hD.SetActive(false);
      }
      else
      {
        component.lockIma.SetActive(false);
        component.get.SetActive(scoreInfo.status);
        component.mask.SetActive(scoreInfo.status);
        component.hD.SetActive(!scoreInfo.status);
      }

    }

    private void RegisterEvent()
    {
      EventModule.Ins.WatchEvent(EventId.Target_ScorePrizeGet, OnTaskPrizeGet);
    }

    private void RemoveEvent()
    {
      EventModule.Ins.RemoveEvent(EventId.Target_ScorePrizeGet, OnTaskPrizeGet);
    }

    private void OnBtnGet()
    {
      if (scoreInfo.status)
      {
        TipsUtils.OpenTips(Lang.Ins.Get("已领取奖励"));
        OnOpenItemPop();
        return;
      }
      if (scoreInfo.db.needScore > TaskDailyData.Ins.Score)
      {
        TipsUtils.OpenTips(Lang.Ins.Get("已完成任务数量未达到"));
        OnOpenItemPop();
        return;
      }

      TargetDailyRequester.Ins.OnTargetScorePrizeGet(scoreInfo.id);
    }
    private void OnOpenItemPop()
    {
      TipsUtils.OpenCommonItemPop(scoreInfo.itemData.Id);
    }
    private void OnTaskPrizeGet(object data)
    {
      // The event data is the claimed milestone's int id. Only the matching slot refreshes and
      // plays the effect.
      if ((int)data == scoreInfo.id)
      {
        Refresh();

        PlayEffect();
      }
    }
    private void PlayEffect()
    {
      RewardFlyEffectMgr.Ins.PlayEffect(scoreInfo.itemData.Id, component.itemIcon.transform.position, Vector2.zero,
        scoreInfo.itemData.Id, win.Transform.parent);
    }
  }
}
