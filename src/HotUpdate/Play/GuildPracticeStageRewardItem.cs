/*
 * Drives one row of the guild practice stage reward list: a level, a damage threshold, a reward
 * slot and a progress bar that fills by how far guild practice damage has reached toward this row.
 * Initialize caches child widgets by path and looks up the shown reward popup. SetData stores a
 * TrainRoomSectionPrizeDB, Refresh draws the reward, and UpdateStaus derives the finished, claimed
 * and highlighted states from GuildPracticeData. OnRegister and OnUnRegister pair an event watch
 * with an HDManager registration keyed by the row's level, and a claim event for the same level
 * runs UpdateStaus again.
 */
using System;
using System.Collections.Generic;
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace  HotUpdate.Play
{
    public class GuildPracticeStageRewardItem : LoopScrollCellItemDelegate
    {
        /// <summary>
        /// There are two bars; only one of TaskProgress and TaskProgressLast is visible at a time,
        /// and both always get the same fill.
        /// </summary>
        private Image taskProgressBar;
        private Image taskProgressBarLast;
        private Image rewardItem1Mask;
        private Image rewardItem2Mask;
        private Image rewardItem1Get;
        private Image rewardItem2Get;
        private Image rewardItem1Icon;
        private Image rewardItem2Icon;
        private Image hd1;
        private Image hd2;
        private Image lock1;
        private Image lock2;
        private Image taskProgressLock;
        private Image taskProgressLight;
        private Text levelTxt;

        private Text hurtTxt;

        private Text rewardItem1NumTxt;
        private Text rewardItem2NumTxt;
        private S3Button rewardItem1;
        private S3Button rewardItem2;
        private GameObject taskProgress;
        private GameObject taskProgressLast;
        TrainRoomSectionPrizeDB prizeDb;
        GuildPracticeStageRewardPop win;
        /// <summary>
        /// Set by UpdateStaus and read by OnBtnGet, so a claim is only sent after a status pass has
        /// marked the row finished.
        /// </summary>
        private bool isFinished = false;

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            // Each child is found by a fixed path under the row, so these paths must match the
            // row's hierarchy.
            taskProgressBar = transform.Find("TaskProgress/TaskProgressBar").GetComponent<Image>();
            taskProgressBarLast = transform.Find("TaskProgressLast/TaskProgressBar").GetComponent<Image>();
            taskProgressLock = transform.Find("TaskLock").GetComponent<Image>();
            taskProgressLight = transform.Find("HighLight").GetComponent<Image>();
            rewardItem1 = transform.Find("RightGroup/reward_item1").GetComponent<S3Button>();
            rewardItem2 = transform.Find("RightGroup/reward_item2").GetComponent<S3Button>();
            rewardItem1Mask = transform.Find("RightGroup/reward_item1/RightRewardGetMask").GetComponent<Image>();
            rewardItem2Mask = transform.Find("RightGroup/reward_item2/RightRewardGetMask").GetComponent<Image>();
            rewardItem1Get = transform.Find("RightGroup/reward_item1/RightRewardHasGetIcon").GetComponent<Image>();
            rewardItem2Get = transform.Find("RightGroup/reward_item2/RightRewardHasGetIcon").GetComponent<Image>();
            rewardItem1Icon = transform.Find("RightGroup/reward_item1/reward_icon_img").GetComponent<Image>();
            rewardItem2Icon = transform.Find("RightGroup/reward_item2/reward_icon_img").GetComponent<Image>();
            hd1 = transform.Find("RightGroup/reward_item1/hd").GetComponent<Image>();
            hd2 = transform.Find("RightGroup/reward_item2/hd").GetComponent<Image>();
            lock1 = transform.Find("RightGroup/reward_item1/lock_img").GetComponent<Image>();
            lock2 = transform.Find("RightGroup/reward_item2/lock_img").GetComponent<Image>();

            levelTxt = transform.Find("LeftGroup/Level_Txt").GetComponent<Text>();
            hurtTxt = transform.Find("MidGroup/hurt_txt").GetComponent<Text>();
            rewardItem1NumTxt = transform.Find("RightGroup/reward_item1/reward_item_num_txt1").GetComponent<Text>();
            rewardItem2NumTxt = transform.Find("RightGroup/reward_item2/reward_item_num_txt2").GetComponent<Text>();
            taskProgress = transform.Find("TaskProgress").gameObject;
            taskProgressLast = transform.Find("TaskProgressLast").gameObject;
            // Both reward slots share one handler, which claims the row's level whichever slot is
            // clicked.
            rewardItem1.OnClickEvent = OnBtnGet;
            rewardItem2.OnClickEvent = OnBtnGet;
            // GetShowed returns the popup only if it is shown; win is null otherwise, and Refresh
            // then skips the LoadTex2d calls.
            win = Singleton<WindowManager>.Ins.GetShowed<GuildPracticeStageRewardPop>();
        }
        public override void SetData(object data)
        {
            base.SetData(data);
            prizeDb = data as TrainRoomSectionPrizeDB;
            Refresh();
        }

        public override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.Guild_Practice_Section_Prize_Get_Ok, OnRewardGet);
            // The id is built from prizeDb.level, so SetData must run before OnRegister, and
            // OnUnRegister must build the same id to release it.
            HDManager.Ins.RegisterHD(HDManager.GetHDID(105, (long)prizeDb.level), hd1.gameObject);
        }

        public override void OnUnRegister()
        {
            base.OnUnRegister();
            // Removing the watch keeps a recycled cell from reacting to claims for a level it no
            // longer shows.
            EventModule.Ins.RemoveEvent(EventId.Guild_Practice_Section_Prize_Get_Ok, OnRewardGet);
            HDManager.Ins.ReleaseHD(HDManager.GetHDID(105, (long)prizeDb.level), hd1.gameObject);
        }
        

        List<CommonItemData> prizeList = new List<CommonItemData>();
        void Refresh()
        {
            levelTxt.text = string.Format("{0}", prizeDb.level);
            hurtTxt.text = prizeDb.hurt.ToString(2);
            
            int index = 0;
            // Only the first item entry is drawn into slot 1; later entries only advance index,
            // and currencies are not shown.
            if (prizeDb.PRIZE_ItemStruct != null)
            {
                foreach (var item in prizeDb.PRIZE_ItemStruct)
                {
                    if (index == 0)//right
                    {
                        // The icon and quality frame are loaded only when win was found.
                        win?.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(item.Key).icon, rewardItem1Icon);
                        win?.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(ManagedSingleton<BagData>.Ins.GetItemBaseDB(item.Key).quality), rewardItem1.GetComponent<Image>());
                        rewardItem1NumTxt.text = item.Value.ToString();
                    }
                    index++;
                }
                     
            }
            // Slot 2 is always hidden.
            GameObjectUtil.SetActive(rewardItem2.gameObject, false);

            UpdateStaus();
        }
        void UpdateStaus()
        {
            // The row whose level equals the number of section prizes is the last one and uses the
            // TaskProgressLast bar.
            if (prizeDb.level == ManagedSingleton<GuildPracticeData>.Ins.SectionPrizeList.Count)
            {
                GameObjectUtil.SetActive(taskProgress, false);
                GameObjectUtil.SetActive(taskProgressLast, true);
            }
            else
            {
                GameObjectUtil.SetActive(taskProgress, true);
                GameObjectUtil.SetActive(taskProgressLast, false);
            }
            // Levels below CurLevel are complete with full bars. The current level takes its fill
            // from GetPro and counts as finished only when TrainRoomHurt is strictly above this
            // threshold. Later levels stay empty and locked.
            if (prizeDb.level < ManagedSingleton<GuildPracticeData>.Ins.CurLevel)
            {
                isFinished = true;
                taskProgressBar.fillAmount = 1;
                taskProgressBarLast.fillAmount = 1;
            }
            else if (prizeDb.level == ManagedSingleton<GuildPracticeData>.Ins.CurLevel)
            {
                float progress = GetPro();
                taskProgressBar.fillAmount =  progress;
                taskProgressBarLast.fillAmount =  progress;
                if (prizeDb.hurt < ManagedSingleton<GuildPracticeData>.Ins.TrainRoomHurt)
                {
                    isFinished = true;
                }
                else
                {
                    isFinished = false;
                }
            }
            else
            {
                isFinished = false;
                taskProgressBar.fillAmount = 0;
                taskProgressBarLast.fillAmount =  0;
            }

            bool isGet = ManagedSingleton<GuildPracticeData>.Ins.GetStagePrizeStatus(prizeDb.level);

            // Claimed icons show only on levels below CurLevel, except on the last row, where slot
            // 1's claimed icon shows whenever the reward is claimed.
            GameObjectUtil.SetActive(rewardItem1Get.gameObject, (isGet) && prizeDb.level < ManagedSingleton<GuildPracticeData>.Ins.CurLevel);
            GameObjectUtil.SetActive(rewardItem2Get.gameObject, (isGet) && prizeDb.level < ManagedSingleton<GuildPracticeData>.Ins.CurLevel);
            if (prizeDb.level == ManagedSingleton<GuildPracticeData>.Ins.SectionPrizeList.Count & isGet)
            {
                GameObjectUtil.SetActive(rewardItem1Get.gameObject, true);
            }

            // Locks depend on isFinished alone.
            GameObjectUtil.SetActive(taskProgressLock.gameObject, !isFinished);
            GameObjectUtil.SetActive(lock1.gameObject, !isFinished);
            GameObjectUtil.SetActive(lock2.gameObject, !isFinished);

            // Masks are lifted only when the reward can be claimed, meaning finished but not yet
            // claimed.
            if (isFinished && !isGet)
            {
                GameObjectUtil.SetActive(rewardItem1Mask.gameObject, false);
                GameObjectUtil.SetActive(rewardItem2Mask.gameObject, false);
            }
            else
            {
                GameObjectUtil.SetActive(rewardItem1Mask.gameObject, true);
                GameObjectUtil.SetActive(rewardItem2Mask.gameObject, true);
            }

            var curFinishLevel = ManagedSingleton<GuildPracticeData>.Ins.CurFinishLevel;
            // The highlight marks the row at CurFinishLevel, and only once it is finished.
            if (prizeDb.level == curFinishLevel && isFinished)
            {
                GameObjectUtil.SetActive(taskProgressLight.gameObject, true);
            }
            else
            {
                GameObjectUtil.SetActive(taskProgressLight.gameObject, false);
            }
        }

        /// <summary>
        /// Returns the fill for the current level's bar. 0.56 of the bar is reserved for reaching
        /// this row's threshold, and the rest shows progress toward the next row.
        /// </summary>
        float GetPro()
        {
            float hpPro = 0f;
            float prePro = 0f;
            float stageProgress = 0f;
            BigInt preLevelHurt = new BigInt(0);
            float preLevelProgress = .56f;
            BigInt hurt = ManagedSingleton<GuildPracticeData>.Ins.TrainRoomHurt.Clone();
            // ToLong makes hpPro a whole number: 0 below this threshold, 1 from one to under two
            // times it, and anything higher returns a full bar on the next line.
            hpPro = (hurt/prizeDb.hurt).ToLong();
            if(hpPro > 1 + preLevelProgress) return 1;
            
            
            // Level 1 has no earlier threshold, so its span starts at 0; other levels take the
            // hurt of the SectionPrizeList entry at index level minus 1.
            if (prizeDb.level - 1 == 0)
            {
                preLevelHurt = new BigInt(0);
            }
            else
            {
                preLevelHurt = ManagedSingleton<GuildPracticeData>.Ins.SectionPrizeList[prizeDb.level - 1].hurt;
            }
            // stageProgress is the share of the span from the previous threshold to this one that
            // damage has covered.
            stageProgress = (float)BigInt.DividerToDouble((hurt-preLevelHurt).Clone(), (prizeDb.hurt-preLevelHurt).Clone());
            // prePro is the share covered of the span from this threshold to the entry at index
            // level plus 1, and it stays 0 for the last level.
            if (prizeDb.level != ManagedSingleton<GuildPracticeData>.Ins.SectionPrizeList.Count)
            {
                TrainRoomSectionPrizeDB nextPrize = ManagedSingleton<GuildPracticeData>.Ins.SectionPrizeList[prizeDb.level + 1];
                prePro = (float)BigInt.DividerToDouble((ManagedSingleton<GuildPracticeData>.Ins.TrainRoomHurt-prizeDb.hurt).Clone(), (nextPrize.hurt-prizeDb.hurt).Clone());
            }
            // Level 1 returns 0.56 plus prePro once its threshold is reached, and 0 below it
            // because hpPro is then 0.
            if (prizeDb.level == 1)//第一档特殊处理
            {
                if (hpPro == 1)
                {
                    return preLevelProgress + prePro;
                }
                else
                {
                    return hpPro * preLevelProgress;
                }
            }
            else
            {
                // Below 0.44 of the span the bar stays empty, and past it the remainder maps onto
                // the bar. For example, with a previous threshold of 1000, this threshold 2000 and
                // damage 1800, stageProgress is 0.8, hpPro is 0, and the result is 0.8 - 0.44 =
                // 0.36.
                if (stageProgress < 1 - preLevelProgress)
                {
                    return 0;
                }
                else
                {
                    if (hpPro >= 1)
                    {
                        // Level 100 counts as full once its threshold is reached.
                        if (prizeDb.level == 100)
                        {
                            return 1;
                        }
                        return preLevelProgress + prePro;
                    }
                    else
                    {
                        if (prizeDb.level == 100)
                        {
                            // Below its threshold, level 100 stretches the part of the span past
                            // 0.44 over the whole bar; with the same numbers, (1800 - 1000 - 440)
                            // / (1000 - 440) is about 0.64.
                            BigInt hurtdislat = (prizeDb.hurt - preLevelHurt);
                            BigInt displat = hurtdislat * (double)(1-preLevelProgress);
                            return (float)BigInt.DividerToDouble((ManagedSingleton<GuildPracticeData>.Ins.TrainRoomHurt.Clone() - preLevelHurt - displat), (hurtdislat - displat));
                        }
                        return (stageProgress - (1 - preLevelProgress));
                    }
                }
            }
        }

        void OnBtnGet()
        {
            // Checks run in this order: not finished, no practice run yet (trainRoomUseTimes 0 or
            // less), already claimed; each one shows a tip and stops.
            if (!isFinished)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("奖励未解锁，无法领取"));
                return;
            }
            if (ManagedSingleton<GuildPracticeData>.Ins.trainRoomUseTimes <= 0)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("需进行一次练功房副本"));
                return;
            }
            if (ManagedSingleton<GuildPracticeData>.Ins.GetStagePrizeStatus(prizeDb.level))
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("奖励已领取"));
                return;
            }
            // The request carries only this row's level; the row redraws when the claim event
            // arrives, not here.
            BaseRequester<GuildPracticeRequester>.Ins.OnTrainRoomSectionPrizeGet(new List<int> { prizeDb.level });
        }

        void OnRewardGet(object data)
        {
            // The payload is the claimed level as a boxed int. Every row receives the same event,
            // so null payloads and other levels are ignored.
            if (data == null)
            {
                return;
            }

            int level = (int) data;
            if (level != prizeDb.level)
            {
                return;
            }
            // Only the status is redrawn; the reward icon and number stay as Refresh set them.
            UpdateStaus();
        }
    }
}
