/*
 * One cell of the loop task list. SetData stores a TargetLoopInfo, and LoadCom draws the title,
 * cumulative progress, claim count, button state and reward icon. Loop prize and task-change
 * events carry a task id, and only the cell whose id matches redraws; the prize event also plays
 * reward effects. The finish button sends a claim request only when at least one prize is
 * claimable.
 */
using HotUpdate.Event;
using Proto;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class TaskLoopItem : UIExtern.LoopScrollCellItemDelegate
    {
        private TaskLoopItemComponent component;

        private UIExtern.ProcessBar progressBar;

        private TaskMainWindow win;
        private TargetLoopInfo loopInfo;

        public override void Initialize(UIExtern.LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);

            component = new TaskLoopItemComponent(transform);

            component.finshBtn.OnClickEvent = OnBtnTaskFinsh;
            component.itemIconBg.OnClickEvent = OnOpenItemPop;
            progressBar = component.loopProgressBar.GetComponent<UIExtern.ProcessBar>();

            // The window is looked up once, when the cell is initialised, and is used later to
            // load textures and as the effect parent.
            win = WindowManager.Ins.GetShowed<TaskMainWindow>();

            component.txt2.text = Lang.Ins.Get("次");
            component.txt1.text = Lang.Ins.Get("累计");
            component.FinshBtnTxtT.text = Lang.Ins.Get("完成");
        }

        public override void OnClear()
        {
            base.OnClear();

        }
        public override void SetData(object data)
        {
            base.SetData(data);

            loopInfo = data as TargetLoopInfo;
            LoadCom();
        }

        public override void OnRegister()
        {
            EventModule.Ins.WatchEvent(EventId.Target_LoopPrizeGet, OnTaskPrizeGet);
            EventModule.Ins.WatchEvent(EventId.Target_LoopTaskChange, OnTaskChange);
        }

        public override void OnUnRegister()
        {
            EventModule.Ins.RemoveEvent(EventId.Target_LoopPrizeGet, OnTaskPrizeGet);
            EventModule.Ins.RemoveEvent(EventId.Target_LoopTaskChange, OnTaskChange);
        }

        private void OnTaskChange(object data)
        {
            // The event data is unboxed as an int task id.
            if ((int)data == loopInfo.id)
            {
                LoadCom();
            }
        }

        private void OnTaskPrizeGet(object data)
        {
            if ((int)data == loopInfo.id)
            {
                PlayEffect();
                LoadCom();
            }
        }

        private void LoadCom()
        {
            // Progress also counts finished rounds. Progress 2, PrizeCount 1 and targetCount 5
            // give 7, shown as 7/5, and 7 / 5 = 1.4 is passed to the bar.
            int curProgress = loopInfo.proto.Progress + loopInfo.proto.PrizeCount * loopInfo.db.targetCount;
            component.loopTitleTxt.text = Lang.Ins.DBGet(loopInfo.db.taskDesc);

            float prog = ((float)curProgress / (float)loopInfo.db.targetCount);
            progressBar.SetProcess(prog);

            // With PrizeCount of at least one the button gets its default look, matching the check
            // in OnBtnTaskFinsh. Otherwise SetGray is applied.
            if (loopInfo.proto.PrizeCount >= 1)
            {
                component.finshBtn.SetDefault();
            }
            else
            {
                component.finshBtn.SetGray(false);
            }

            component.txt.text = string.Format("{0}/{1}", curProgress, loopInfo.db.targetCount);
            component.countTxt.text = string.Format("{0}", loopInfo.proto.PrizeCount);

            win.LoadTex2d(UIAssetDefine.AtLoadItem + loopInfo.itemData.ItemBaseDB.icon, component.itemIcon);
            win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaImg(loopInfo.itemData.ItemBaseDB.quality), component.itemIconBg.GetComponent<Image>());
            component.itemNum.text = loopInfo.itemData.GetNumStr();
        }

        private void OnBtnTaskFinsh()
        {
            // With no claimable prize, only a not-finished tip is shown and no request is sent.
            if (loopInfo.proto.PrizeCount < 1)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("任务未完成"));
                return;
            }
            TargetDailyRequester.Ins.OnTargetLoopTaskPrizeGet(loopInfo.id);
        }
        private void OnOpenItemPop()
        {
            TipsUtils.OpenCommonItemPop(loopInfo.itemData.Id);
        }
        private void PlayEffect()
        {
            // Flies the reward from the item icon under the window's parent and plays an effect on
            // the task icon.
            RewardFlyEffectMgr.Ins.PlayEffect(1, component.itemIcon.transform.position, Vector2.zero, loopInfo.itemData.Id, win.Transform.parent);
            EffectUtils.PlayEffect(2100008, component.taskIcon.transform);
        }
    }
}
