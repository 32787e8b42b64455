/*
 * A scroll cell for one damage stage of a Wuxing dungeon, listing the stage's reward items and its
 * claim state. SetData stores the WuxingPrizeDB row and the matching WuxingInfo, then Refresh lays
 * out the rewards. UpdateStatus derives finished and received flags from the player's best damage
 * and prize status, and these drive the locks, masks, highlight and progress fill. OnRegister and
 * OnUnRegister attach red-dot markers to each reward and listen for the prize-claimed event, which
 * reruns Refresh. Clicking any reward runs the claim checks and sends the claim request.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;

namespace HotUpdate.Play
{
    public class DungeonWuxingStagePrizeItem : LoopScrollCellItemDelegate
    {
        private Image taskProgressBar;
        private Image taskProgressBarLast;
        private GameObject taskProgressLock;
        private GameObject taskProgressLight;
        private GameObject taskProgress;
        private GameObject taskProgressLast;
        private GameObject rewardItem;
        private Transform rewardParent;

        private Text levelTxt;
        private Text hurtTxt;

        private BaseView view;

        private WuxingPrizeDB prizeDb;

        /// <summary>
        /// Both flags are set by UpdateStatus and read by OnBtnGet, so a click acts on the state
        /// from the last refresh.
        /// </summary>
        private bool isFinished;
        private bool isReceived;
        private WuxingInfo wuxingInfo;

        public DungeonWuxingStagePrizeItem(BaseView view)
        {
            this.view = view;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            taskProgressBar = transform.Find("TaskProgress/TaskProgressBar").GetComponent<Image>();
            taskProgressBarLast = transform.Find("TaskProgressLast/TaskProgressBar").GetComponent<Image>();
            taskProgressLock = transform.Find("TaskLock").gameObject;
            taskProgressLight = transform.Find("HighLight").gameObject;
            taskProgress = transform.Find("TaskProgress").gameObject;
            taskProgressLast = transform.Find("TaskProgressLast").gameObject;
            rewardItem = transform.Find("RightGroup/reward_item1").gameObject;
            rewardParent = transform.Find("RightGroup").transform;
            levelTxt = transform.Find("LeftGroup/Level_Txt").GetComponent<Text>();
            hurtTxt = transform.Find("MidGroup/hurt_txt").GetComponent<Text>();
            // The template reward object is the list's first member. Refresh clones more as needed
            // and keeps them for reuse in later refreshes.
            rewardList = new() { rewardItem };
        }

        public override void OnRegister()
        {
            base.OnRegister();
            // Reads prizeDb, so SetData must already have run. Every pooled reward object, hidden
            // extras included, gets a marker keyed by wuxing and level.
            for (int i = 0; i < rewardList.Count; i++)
            {
                GameObject hd = rewardList[i].transform.Find("hd").gameObject;
                Singleton<HDManager>.Ins.RegisterMultHD(HDManager.GetHDID(HDExtraDataKey.Key_Wuxing_Prize, prizeDb.wuxing, prizeDb.level), hd);
            }
            Singleton<EventModule>.Ins.WatchEvent(EventId.Wuxing_Dungeon_Prize_Get_Ok, Refresh);
        }

        public override void OnUnRegister()
        {
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Wuxing_Dungeon_Prize_Get_Ok, Refresh);
            for (int i = 0; i < rewardList.Count; i++)
            {
                GameObject hd = rewardList[i].transform.Find("hd").gameObject;
                // Released with the same key and objects used in OnRegister, so prizeDb must still
                // hold the same row at this point.
                Singleton<HDManager>.Ins.ReleaseMultHD(HDManager.GetHDID(HDExtraDataKey.Key_Wuxing_Prize, prizeDb.wuxing, prizeDb.level), hd);
            }
            base.OnUnRegister();
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            prizeDb = data as WuxingPrizeDB;
            wuxingInfo = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<WuxingDungeonInfo>(DungeonType.Wuxing).GetWuxingInfo(prizeDb.wuxing);
            Refresh();
        }
        System.Collections.Generic.List<GameObject> rewardList;
        private void Refresh()
        {
            levelTxt.text = prizeDb.level.ToString();

            hurtTxt.text = prizeDb.hurt.ToString(2, false);
            // All rewards are hidden first, and LoadPrizeItem shows only as many as this row has.
            // Extras left over from a row with more rewards stay hidden.
            foreach (var item in rewardList)
            {
                GameObjectUtil.SetActive(item, false);
            }
            var i = 0;
            if (prizeDb.PRIZE_ItemStruct != null)
            {
                foreach (var data in prizeDb.PRIZE_ItemStruct)
                {
                    // Example: three reward entries with one pooled object clone two more, and the
                    // list keeps all three afterwards.
                    if (rewardList.Count < i + 1)
                    {
                        GameObject instance = GameObject.Instantiate(rewardItem, rewardParent);
                        rewardList.Add(instance);
                    }
                    LoadPrizeItem(rewardList[i].transform, data.Key, data.Value);
                    i++;
                }
            }
            UpdateStatus();
        }

        private void UpdateStatus()
        {
            // The stage whose level equals PrizeDbList.Count counts as the last one and uses the
            // alternative progress node.
            var lastStage = prizeDb.level == this.wuxingInfo.PrizeDbList.Count;
            GameObjectUtil.SetActive(this.taskProgress, !lastStage);
            GameObjectUtil.SetActive(this.taskProgressLast, lastStage);

            // A stage is finished once the best damage reaches its hurt threshold. PrizeStatus is
            // indexed by the stage level.
            isFinished = wuxingInfo.maxHurt >= prizeDb.hurt;
            isReceived = wuxingInfo.PrizeStatus[prizeDb.level];
            GameObjectUtil.SetActive(taskProgressLock, !isFinished);
            GameObjectUtil.SetActive(taskProgressLight, prizeDb.level == wuxingInfo.level && isFinished);

            foreach (var item in rewardList)
            {
                GameObject bgMask = item.transform.Find("RightRewardGetMask").gameObject;
                GameObject getIcon = item.transform.Find("RightRewardHasGetIcon").gameObject;
                // The lock shows while unfinished, the claimed icon only when finished and
                // claimed, and the dark mask whenever the reward cannot be claimed now, whether
                // locked or already claimed.
                GameObjectUtil.SetActive(item.transform.Find("lock_img").gameObject, !isFinished);
                GameObjectUtil.SetActive(getIcon, isFinished && isReceived);
                GameObjectUtil.SetActive(bgMask, !isFinished || isReceived);
            }
            // The fill follows the current level. For wuxingInfo.level 3, stages 1 and 2 are full,
            // stage 3 uses GetProgressPercent(3), and stages 4 and up are empty.
            if (prizeDb.level < wuxingInfo.level)
            {
                taskProgressBar.fillAmount = 1.0f;
                taskProgressBarLast.fillAmount = 1.0f;
                return;
            }
            if (prizeDb.level == wuxingInfo.level)
            {
                var progressPercent = wuxingInfo.GetProgressPercent(prizeDb.level);
                taskProgressBar.fillAmount = progressPercent;
                taskProgressBarLast.fillAmount = progressPercent;
                return;
            }
            taskProgressBar.fillAmount = 0.0f;
            taskProgressBarLast.fillAmount = 0.0f;
        }

        private void LoadPrizeItem(Transform transform, int itemId, int count)
        {
            Image progressQualityImg = transform.GetComponent<Image>();
            Image progressIconImg = transform.Find("reward_icon_img").GetComponent<Image>();
            Text progressNumTxt = transform.Find("reward_item_num_txt1").GetComponent<Text>();
            GameObject qualityMask = transform.Find("hd").gameObject;
            var item = ManagedSingleton<BagData>.Ins.GetItemBaseDB(itemId);
            view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(item.quality), progressQualityImg);
            view.LoadTex2d(UIAssetDefine.AtLoadItem + item.icon, progressIconImg);
            progressNumTxt.text = count.ToString();
            // Every reward button shares OnBtnGet, which claims the whole stage rather than a
            // single item.
            transform.GetComponent<S3Button>().OnClickEvent = OnBtnGet;
            GameObjectUtil.SetActive(transform, true);
        }

        private void OnBtnGet()
        {
            // Checks run in order: locked, no recorded damage, already claimed. Only when all
            // three pass is the claim request sent with wuxing and level.
            if (!isFinished)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("奖励未解锁，无法领取"));
                return;
            }

            if (this.wuxingInfo.maxHurt <= 0)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("需进行一次{0}副本", wuxingInfo.db.name));
                return;
            }

            if (isReceived)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("奖励已领取"));
                return;
            }

            BaseRequester<WuxingDungeonRequester>.Ins.DungeonPrizeGet(prizeDb.wuxing, prizeDb.level);
        }
    }
}
