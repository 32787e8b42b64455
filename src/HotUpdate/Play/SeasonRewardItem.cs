/*
 * Renders one level row of the season-permit reward list: the level number, a progress bar
 * segment, the free reward in the middle slot and the paid reward in the right slot. SetData
 * receives a SeasonPermitLevelInfo and switches lines and bar variants by its ItemIndex (1
 * leftmost, 3 rightmost). It then sets the bar fill from GetPro and fills both rewards with icons
 * loaded through the owning SeasonPermitWindow. Lock, red-dot and claimed markers compare the
 * row's level with SeasonPermitData's current level, its claim status and HasBuyPermit. Clicking a
 * slot either opens the prize popup or sends a claim request for this level.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using AOT;
using SuperScrollView;

namespace HotUpdate.Play
{
    public class SeasonRewardItem : LoopListViewItem2Delegate
    {
        /// <summary>
        /// Owning window, used here only to load reward textures through its loader.
        /// </summary>
        private SeasonPermitWindow win;
        private SeasonRewardItemComponent component;
        /// <summary>
        /// Row last passed to SetData; both click handlers read it and log an error while it is
        /// null.
        /// </summary>
        private SeasonPermitLevelInfo info;

        public SeasonRewardItem(SeasonPermitWindow win)
        {
            this.win = win;
        }

        public override void Initialize(Transform transform)
        {
            base.Initialize(transform);
            component = new SeasonRewardItemComponent(transform);
            // Handlers are bound once and read whatever info the latest SetData stored, so a click
            // always refers to the level currently shown.
            component.midRewardItem.OnClickEvent = OnClickGetFreeReward;
            component.rightRewardItem.OnClickEvent = OnClickGetPayReward;
        }

        public override void SetData(object data)
        {
            info = data as SeasonPermitLevelInfo;

            SetShowState(info.ItemIndex);
            component.level_Txt.text = info.Level.ToString();

            // The rightmost row has its own bar image; every other row uses taskProgressBar.
            float count = GetPro();
            if (info.ItemIndex == 3) component.taskProgressBarLast.fillAmount = count;
            else component.taskProgressBar.fillAmount = count;

            SetFreeReward(info);
            SetPayReward(info);
        }

        /// <summary>
        /// 计算当前子项进度条的填充比例
        /// </summary>
        private float GetPro()
        {
            // Works in cumulative exp. lastRatio is the player's total exp, info.TotalExp is the
            // total needed to finish this row's level and tempInfoCur.TotalExp is that of the
            // level before. tempRatio is then progress inside this level, and nextRatio is
            // progress inside the next level.
            SeasonPermitLevelInfo tempInfoCur, tempInfoNext;
            float totalRatio = 0, tempRatio = 0, nextRatio = 0, lastRatio = 0;

            // The first 0.566 of a non-left row's bar tracks the last 43.4% of its own level, and
            // anything beyond adds the next level's progress. The leftmost row instead maps its
            // whole level onto that first 0.566.
            float bgGap = 0.566f; //需要与SeasonPermitWindow里的背景切换图片处对应

            tempInfoCur = ManagedSingleton<SeasonPermitData>.Ins.GetLevelInfo(info.Level - 1);
            if (ManagedSingleton<SeasonPermitData>.Ins.Level == 0)
            {
                // At player level 0, the total is just the current Exp.
                lastRatio = ManagedSingleton<SeasonPermitData>.Ins.Exp;
            }
            else
            {
                tempInfoNext = ManagedSingleton<SeasonPermitData>.Ins.GetLevelInfo(ManagedSingleton<SeasonPermitData>.Ins.Level);
                // Otherwise, the total is the TotalExp of the info at the player's level (its Exp
                // when that info is level 0) plus the current Exp.
                lastRatio = (tempInfoNext.Level == 0 ? tempInfoNext.Exp : tempInfoNext.TotalExp) + ManagedSingleton<SeasonPermitData>.Ins.Exp;
            }

            totalRatio = lastRatio / info.TotalExp;
            // Well past this level, beyond 1.566 times its TotalExp, the bar is simply full.
            if (totalRatio > 1 + bgGap)
            {
                return 1;
            }

            // Example: previous TotalExp 100, this level 200 and total 180 give tempRatio 0.8.
            tempRatio = (lastRatio - tempInfoCur.TotalExp) / (info.TotalExp - tempInfoCur.TotalExp);

            if (info.ItemIndex != 3)
            {
                tempInfoNext = ManagedSingleton<SeasonPermitData>.Ins.GetLevelInfo(info.Level + 1);
                nextRatio = (lastRatio - info.TotalExp) / (tempInfoNext.TotalExp - info.TotalExp);
            }

            // The leftmost row scales progress onto the first 0.566, so a total of 100 of 200
            // fills 0.283. Only a total of exactly 1 adds the next level's progress.
            if (info.ItemIndex == 1) //最左边
            {
                if (totalRatio == 1)
                {
                    return bgGap + nextRatio;
                }

                return totalRatio * bgGap;
            }
            else
            {
                // Middle and right rows stay empty until the last 43.4% of their level; a total of
                // 120 within 100..200 gives tempRatio 0.2 and fill 0.
                if (tempRatio < 1 - bgGap)
                {
                    return 0;
                }

                if (totalRatio >= 1)
                {
                    if (info.ItemIndex == 3) //最右边
                    {
                        return 1;
                    }
                    return bgGap + nextRatio;
                }
                else
                {
                    if (info.ItemIndex == 3) //最右边
                    {
                        float allLength = (info.TotalExp - tempInfoCur.TotalExp);
                        float rLength = allLength * (1 - bgGap); //拓展板补位

                        // The rightmost row measures the current Exp, not the cumulative total,
                        // against the same split. With allLength 100, rLength is 43.4, so Exp 80
                        // fills (80 - 43.4) / 56.6, about 0.65.
                        return (ManagedSingleton<SeasonPermitData>.Ins.Exp - rLength ) / (allLength - rLength);
                    }

                    // Continuing the example, tempRatio 0.8 fills 0.8 - 0.434 = 0.366.
                    return tempRatio - (1 - bgGap);
                }
            }
        }

        /// <summary>
        /// 设置左侧奖励
        /// </summary>
        /// <param name="info"></param>
        private void SetFreeReward(SeasonPermitLevelInfo info)
        {
            // An item prize takes priority; only without items is the first currency type shown,
            // with its count from Value[0]. Only the first entry of either list is displayed.
            if (info.FreePrize.Item != null && info.FreePrize.Item.Count > 0)
            {
                Proto.ItemProto prize = info.FreePrize.Item[0];
                var db = ManagedSingleton<BagData>.Ins.GetItemBaseDB(prize.Id);
                if (db == null)
                {
                    LogUtil.LogError($"DB里找不到id={prize.Id}的物品啊");
                }

                // The icon and the quality frame both come from the item base entry of the prize
                // id.
                win.LoadTex2d(UIAssetDefine.AtLoadItem + db.icon, component.midRewardIcon);
                win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(db.quality), component.midRewardItem.image);
                component.midRewardCount_Txt.text = prize.Count.ToString();
            }
            else if (info.FreePrize.Type.Count > 0)
            {
                var db = DB.Get<CurrencyDB>(info.FreePrize.Type[0]);
                if (db == null)
                {
                    LogUtil.LogError($"DB里找不到id={info.FreePrize.Type[0]}的货币啊");
                }

                win.LoadTex2d(UIAssetDefine.AtLoadItem + db.icon, component.midRewardIcon);
                win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(db.quality), component.midRewardItem.image);
                component.midRewardCount_Txt.text = info.FreePrize.Value[0].ToString();
            }

            // Levels above the player's stay masked and locked. The big mask and claimed icon
            // follow the free claim status, and the red dot shows only on reached, unclaimed
            // levels.
            GameObjectUtil.SetActive(component.midRewardGetMask, info.Level > ManagedSingleton<SeasonPermitData>.Ins.Level);
            GameObjectUtil.SetActive(component.midRewardBigMask, ManagedSingleton<SeasonPermitData>.Ins.GetFreeLevelPrizeStatus(info.Level));
            GameObjectUtil.SetActive(component.midRewardHasGetIcon, ManagedSingleton<SeasonPermitData>.Ins.GetFreeLevelPrizeStatus(info.Level));

            GameObjectUtil.SetActive(component.midRewardRewardLock, info.Level > ManagedSingleton<SeasonPermitData>.Ins.Level);
            GameObjectUtil.SetActive(component.midRewardRewardRed, info.Level <= ManagedSingleton<SeasonPermitData>.Ins.Level && !ManagedSingleton<SeasonPermitData>.Ins.GetFreeLevelPrizeStatus(info.Level));
        }

        private void SetPayReward(SeasonPermitLevelInfo info)
        {
            if (info.PayPrize.Item != null && info.PayPrize.Item.Count > 0)
            {
                Proto.ItemProto prize = info.PayPrize.Item[0];
                var db = ManagedSingleton<BagData>.Ins.GetItemBaseDB(prize.Id);
                if (db == null)
                {
                    LogUtil.LogError($"DB里找不到id={prize.Id}的物品啊");
                }

                // The quality label shows only for AddActorItem items; currency prizes always hide
                // it.
                GameObjectUtil.SetActive(component.rightRewardQua_Txt, db.itemType == ItemType.AddActorItem);
                if (db.itemType == ItemType.AddActorItem)
                {
                    component.rightRewardQua_Txt.text = UIConfigure.GetSpriteByQua(db.quality);
                }
                win.LoadTex2d(UIAssetDefine.AtLoadItem + db.icon, component.rightRewardIcon_Ima);
                win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(db.quality), component.rightRewardQua_Ima);
                component.rightRewardCount_Txt.text = prize.Count.ToString();
            }
            else if (info.PayPrize.Type.Count > 0)
            {
                var db = DB.Get<CurrencyDB>(info.PayPrize.Type[0]);
                GameObjectUtil.SetActive(component.rightRewardQua_Txt, false);
                win.LoadTex2d(UIAssetDefine.AtLoadItem + db.icon, component.rightRewardIcon_Ima);
                win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(db.quality), component.rightRewardQua_Ima);
                component.rightRewardCount_Txt.text = info.PayPrize.Value[0].ToString();
            }

            // The second right slot and the search button are always hidden, and the main right
            // slot is always shown.
            GameObjectUtil.SetActive(component.rightRewardItem2, false);
            GameObjectUtil.SetActive(component.search_Btn, false);
            GameObjectUtil.SetActive(component.rightRewardItem, true);
            // Paid slots are also masked and locked until the permit is bought. Their red dot
            // needs the level reached, the permit bought and the paid prize unclaimed.
            GameObjectUtil.SetActive(component.rightRewardGetMask, info.Level > ManagedSingleton<SeasonPermitData>.Ins.Level || !ManagedSingleton<SeasonPermitData>.Ins.HasBuyPermit);
            GameObjectUtil.SetActive(component.rightRewardBigMask, ManagedSingleton<SeasonPermitData>.Ins.GetPayLevelPrizeStatus(info.Level));
            GameObjectUtil.SetActive(component.rightRewardHasGetIcon, ManagedSingleton<SeasonPermitData>.Ins.GetPayLevelPrizeStatus(info.Level));

            GameObjectUtil.SetActive(component.rightRewardLock, info.Level > ManagedSingleton<SeasonPermitData>.Ins.Level || !ManagedSingleton<SeasonPermitData>.Ins.HasBuyPermit);
            GameObjectUtil.SetActive(component.rightRewardRed, info.Level <= ManagedSingleton<SeasonPermitData>.Ins.Level && ManagedSingleton<SeasonPermitData>.Ins.HasBuyPermit && !ManagedSingleton<SeasonPermitData>.Ins.GetPayLevelPrizeStatus(info.Level));
        }

        /// <summary>
        /// 领取免费奖励
        /// </summary>
        private void OnClickGetFreeReward()
        {
            if (info == null)
            {
                LogUtil.LogError("SeasonPermitLevelInfo is null !!!");
                return;
            }

            // itemId stays 0 when the prize has neither items nor currency types; it is used only
            // by the popup.
            int itemId = 0;
            if (info.FreePrize.Item != null && info.FreePrize.Item.Count > 0)
            {
                itemId = info.FreePrize.Item[0].Id;
            }
            else if (info.FreePrize.Type.Count > 0)
            {
                itemId = info.FreePrize.Type[0];
            }

            // Levels not yet reached, or already claimed, only show the prize popup. A reached,
            // unclaimed level sends a claim request, with true marking the free track.
            if (info.Level > ManagedSingleton<SeasonPermitData>.Ins.Level)
            {
                TipsUtils.OpenCommonItemPop(itemId);
                return;
            }

            if (ManagedSingleton<SeasonPermitData>.Ins.GetFreeLevelPrizeStatus(info.Level))
            {
                TipsUtils.OpenCommonItemPop(itemId);
                return;
            }

            BaseRequester<SeasonPermitRequester>.Ins.LivenessLevelPrizeGet(info.Level, true);
        }

        /// <summary>
        /// 领取付费奖励
        /// </summary>
        private void OnClickGetPayReward()
        {
            if (info == null)
            {
                LogUtil.LogError("SeasonPermitLevelInfo is null !!!");
                return;
            }

            int itemId = 0;
            if (info.PayPrize.Item != null && info.PayPrize.Item.Count > 0)
            {
                itemId = info.PayPrize.Item[0].Id;
            }
            else if (info.PayPrize.Type.Count > 0)
            {
                itemId = info.PayPrize.Type[0];
            }

            // Without the permit, a tip comes before the prize popup; this check runs before the
            // level and claimed checks, so it wins over them.
            if (!ManagedSingleton<SeasonPermitData>.Ins.HasBuyPermit)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("未购买季节通行证"));
                TipsUtils.OpenCommonItemPop(itemId);
                return;
            }

            if (info.Level > ManagedSingleton<SeasonPermitData>.Ins.Level)
            {
                TipsUtils.OpenCommonItemPop(itemId);
                return;
            }

            if (ManagedSingleton<SeasonPermitData>.Ins.GetPayLevelPrizeStatus(info.Level))
            {
                TipsUtils.OpenCommonItemPop(itemId);
                return;
            }

            // false selects the paid track of the same claim request.
            BaseRequester<SeasonPermitRequester>.Ins.LivenessLevelPrizeGet(info.Level, false);
        }

        /// <summary>
        /// show is the row's ItemIndex: 1 hides the top line, and 3 hides the bottom line and swaps
        /// in the last-row progress bar.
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
