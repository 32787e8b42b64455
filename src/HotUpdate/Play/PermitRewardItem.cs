/*
 * Draws one row of the permit reward list, with a level label, a free reward slot, a paid reward
 * slot and a progress bar segment. The window creates it once per pooled list item, then calls
 * SetData each time that item is bound to a PermitInfo. SetData loads the two reward icons and
 * counts and then calls RefreshData. RefreshData sets every mask, lock, claimed icon and red dot
 * from three inputs: the row's progress, its claim flags and the HasBuy flag of the permit
 * summary. The window also calls RefreshData alone after progress or dungeon events. Clicks either
 * open an item popup or send a claim request for the row's Index.
 */
using System;
using AOT;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    //战令界面奖励Item
    public class PermitRewardItem : LoopListViewItem2Delegate
    {
        /// <summary>
        /// Wrapper around the row's child views. Initialize creates it, so it is null until then.
        /// </summary>
        PermitRewardItemComponent component;

        /// <summary>
        /// The row's data as set by SetData; a null value makes RefreshData and the click handlers
        /// return early.
        /// </summary>
        PermitInfo permitInfo;
        /// <summary>
        /// The summary for this row's permit type; its HasBuy flag gates the whole paid column.
        /// </summary>
        PermitSummaryInfo summaryInfo;
        /// <summary>
        /// The owning window, used here only to load textures.
        /// </summary>
        private PermitWindow win;
        
        public PermitRewardItem(PermitWindow win)
        {
            this.win = win;
        }

        /// <summary>
        /// Runs once per pooled item, before any SetData, because SetData and RefreshData use
        /// component.
        /// </summary>
        public override void Initialize(Transform transform)
        {
            base.Initialize(transform);
            component = new PermitRewardItemComponent(transform);
            // The middle slot is the free reward and the right slot is the paid one.
            component.midRewardItem.OnClickEvent = OnClickGetFreeReward;
            component.rightRewardItem.OnClickEvent = OnClickGetPayReward;
        }

        /// <summary>
        /// Called from the window's item factory every time this pooled row is shown for an index;
        /// the window sets permitInfo.ItemIndex before calling it.
        /// </summary>
        public override void SetData(object data)
        {
            permitInfo = data as PermitInfo;
            // Fetched again on each bind because pooled rows can be reused across permit types.
            summaryInfo = ManagedSingleton<PermitData>.Ins.GetPermitSummaryInfo(permitInfo.Type);
            component.level_Txt.text = GetTitleName();
            SetFreeReward();
            SetPayReward();
            RefreshData();
        }

        public void RefreshData()
        {
            if (permitInfo == null)
            {
                return;
            }
            // ItemIndex is 1 for the first row, 3 for the last and 2 otherwise, so the row's line
            // pieces join with its neighbours.
            SetShowState(permitInfo.ItemIndex);
            float percent = ManagedSingleton<PermitData>.Ins.GetProgressPercent(permitInfo);
            // Progress below 0.2 draws as an empty bar. For example, 0.15 becomes 0, while 0.2 and
            // 0.6 are drawn unchanged.
            percent = percent < 0.2f ? 0 : percent;
            // The last row fills its own bar, because SetShowState shows taskProgressLast in place
            // of taskProgress when ItemIndex is 3.
            if (permitInfo.ItemIndex == 3)
            {
                component.taskProgressBarLast.fillAmount = percent;
            }
            else
            {
                component.taskProgressBar.fillAmount = percent;
            }
            //免费奖励按钮
            GameObjectUtil.SetActive(component.midRewardGetMask, !ManagedSingleton<PermitData>.Ins.CheckProgressFinish(permitInfo));
            // The claimed icon and the big mask both follow FreePrizeStatus. The red dot needs
            // finished progress and an unclaimed prize.
            GameObjectUtil.SetActive(component.midRewardBigMask, permitInfo.FreePrizeStatus);
            GameObjectUtil.SetActive(component.midRewardHasGetIcon, permitInfo.FreePrizeStatus);
            GameObjectUtil.SetActive(component.midRewardRewardLock, !ManagedSingleton<PermitData>.Ins.CheckProgressFinish(permitInfo));
            GameObjectUtil.SetActive(component.midRewardRewardRed, ManagedSingleton<PermitData>.Ins.CheckProgressFinish(permitInfo) && !permitInfo.FreePrizeStatus);
            // This path hides the second right slot and the search button and always shows the
            // main paid slot.
            GameObjectUtil.SetActive(component.rightRewardItem2, false);
            GameObjectUtil.SetActive(component.search_Btn, false);
            GameObjectUtil.SetActive(component.rightRewardItem, true);
            // The paid slot stays masked and locked unless progress is finished and the pass is
            // bought. For example, a finished row on an unbought pass is locked and has no red
            // dot.
            GameObjectUtil.SetActive(component.rightRewardGetMask, !ManagedSingleton<PermitData>.Ins.CheckProgressFinish(permitInfo) || !summaryInfo.HasBuy);
            GameObjectUtil.SetActive(component.rightRewardBigMask, permitInfo.PayPrizeStatus);
            GameObjectUtil.SetActive(component.rightRewardHasGetIcon, permitInfo.PayPrizeStatus);
            GameObjectUtil.SetActive(component.rightRewardLock, !ManagedSingleton<PermitData>.Ins.CheckProgressFinish(permitInfo) || !summaryInfo.HasBuy);
            // The paid red dot needs all three conditions: finished progress, a bought pass and an
            // unclaimed paid prize.
            GameObjectUtil.SetActive(component.rightRewardRed, ManagedSingleton<PermitData>.Ins.CheckProgressFinish(permitInfo) && summaryInfo.HasBuy && !permitInfo.PayPrizeStatus);
        }

        /// <summary>
        /// Looks up the free prize's item row to get its icon and quality frame. The count text is
        /// set even when the row is missing.
        /// </summary>
        private void SetFreeReward()
        {
            int itemId = permitInfo.freePrizeId;
            int itemCount = permitInfo.freePrizeCount;
            ItemBaseDB itemBaseDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(itemId);
            // A missing item row is logged; the icon lines below are skipped for it.
            if (itemBaseDB == null)
            {
                //策划配置不合法
                LogUtil.LogError("DB里找不到id=" + itemId + "的物品啊");
            }
            else
            {
                win.LoadTex2d(UIAssetDefine.AtLoadItem + itemBaseDB.icon, component.midRewardIcon);
                // The quality value picks a square frame image from the common atlas path.
                win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemBaseDB.quality), component.midRewardItem.image);
            }
            component.midRewardCount_Txt.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(itemId, itemCount);
        }

        /// <summary>
        /// The same steps as SetFreeReward, using the paid prize's id and count and the right
        /// slot's images.
        /// </summary>
        private void SetPayReward()
        {
            int itemId = permitInfo.payPrizeId;
            int itemCount = permitInfo.payPrizeCount;
            ItemBaseDB itemBaseDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(itemId);
            if (itemBaseDB == null)
            {
                //策划配置不合法
                LogUtil.LogError("DB里找不到id=" + itemId + "的物品啊");
            }
            else
            {
                win.LoadTex2d(UIAssetDefine.AtLoadItem + itemBaseDB.icon, component.rightRewardIcon_Ima);
                win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemBaseDB.quality), component.rightRewardQua_Ima);
            }
            component.rightRewardCount_Txt.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(itemId, itemCount);
        }

        /// <summary>
        /// Dungeon rows show "TargetId-ExtraArg[0]". For example, TargetId 3 with ExtraArg[0] of 5
        /// gives "3-5". Other types show TargetCount alone, such as "40".
        /// </summary>
        string GetTitleName()
        {
            if (permitInfo == null)
            {
                return string.Empty;
            }
            if (permitInfo.Type == PermitType.Dungeon)
            {
                return $"{permitInfo.TargetId}-{permitInfo.ExtraArg[0]}";
            }
            return permitInfo.TargetCount.ToString();
        }

        /// <summary>
        /// If progress is unfinished or the free prize is already claimed, a click only opens the
        /// item's info popup. Otherwise it requests the claim.
        /// </summary>
        private void OnClickGetFreeReward()
        {
            if (permitInfo == null || summaryInfo == null)
            {
                LogUtil.LogError("PermitInfo is null !!!");
                return;
            }
            int itemId = permitInfo.freePrizeId;
            int itemCount = permitInfo.freePrizeCount;
            if (!ManagedSingleton<PermitData>.Ins.CheckProgressFinish(permitInfo))
            {
                TipsUtils.OpenCommonItemPop(itemId);
                return;
            }

            if (permitInfo.FreePrizeStatus)
            {
                TipsUtils.OpenCommonItemPop(itemId);
                return;
            }
            
            // The final false selects the free track for the level at permitInfo.Index.
            BaseRequester<PermitRequester>.Ins.GetPassLevelPrize(permitInfo.Type, permitInfo.Index, false);
        }

        /// <summary>
        /// Checked in order: pass not bought, progress unfinished, then already claimed. Each case
        /// opens the item popup, so the claim request goes out only when the pass is bought, the
        /// level is reached and the prize is unclaimed.
        /// </summary>
        private void OnClickGetPayReward()
        {
            if (permitInfo == null || summaryInfo == null)
            {
                LogUtil.LogError("PermitInfo is null !!!");
                return;
            }

            if (!summaryInfo.HasBuy)
            {
                TipsUtils.OpenCommonItemPop(permitInfo.payPrizeId);
                return;
            }
            int itemId = permitInfo.payPrizeId;
            int itemCount = permitInfo.payPrizeCount;
            
            if (!ManagedSingleton<PermitData>.Ins.CheckProgressFinish(permitInfo))
            {
                TipsUtils.OpenCommonItemPop(itemId);
                return;
            }

            if (permitInfo.PayPrizeStatus)
            {
                TipsUtils.OpenCommonItemPop(itemId);
                return;
            }

            // The final true selects the paid track.
            BaseRequester<PermitRequester>.Ins.GetPassLevelPrize(permitInfo.Type, permitInfo.Index, true);
        }

        /// <summary>
        /// 1 (first row) hides the top connector line. 3 (last row) hides the bottom line and swaps
        /// in the last-row progress bar. 2 shows both lines and the normal bar.
        /// </summary>
        public void SetShowState(int show)
        {
            GameObjectUtil.SetActive(component.topLine, show != 1);
            GameObjectUtil.SetActive(component.bottomLine, show != 3);
            GameObjectUtil.SetActive(component.taskProgressLast, show == 3);
            GameObjectUtil.SetActive(component.taskProgress, show != 3);
        }
    }
}
