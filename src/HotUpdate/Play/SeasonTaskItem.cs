/*
 * Renders one season-permit task row and claims its exp reward. SetData fills the title,
 * description, progress text and bar, and reward amount from the task's Db entry, then toggles
 * markers from PrizeStatus and CanGetPrize. The reward click plays a fly effect toward the
 * window's level text and sends a prize request for the task id.
 */
using UnityEngine;
using AOT;
using SuperScrollView;

namespace HotUpdate.Play
{
    /// <summary>
    /// 任务子项
    /// </summary>
    public class SeasonTaskItem : LoopListViewItem2Delegate
    {
        private SeasonTaskItemComponent component;
        private SeasonPermitTaskInfo info;
        private SeasonPermitWindow win;

        public SeasonTaskItem(SeasonPermitWindow window)
        {
            win = window;
        }

        public override void Initialize(Transform transform)
        {
            base.Initialize(transform);
            component = new SeasonTaskItemComponent(transform);
            component.rewardBg.OnClickEvent = OnClickGetReward;
            // The completed label is localized once at initialization, not on every SetData.
            component.hasGetTxt.text = Lang.Ins.Get("已完成");
        }

        public override void SetData(object data)
        {
            info = data as SeasonPermitTaskInfo;

            component.title_Txt.text = Lang.Ins.DBGet(info.Db.title);
            // A description containing "{0}" is localized with targetCount as its argument; any
            // other description is localized as is.
            if (!string.IsNullOrEmpty(info.Db.desc) && info.Db.desc.Contains("{0}"))
            {
                component.desc_Txt.text = Lang.Ins.DBGet(info.Db.desc, info.Db.targetCount);
            }
            else
            {
                component.desc_Txt.text = Lang.Ins.DBGet(info.Db.desc);
            }
            component.progress_Txt.text = $"{info.Progress}/{info.Db.targetCount}";
            // Example: progress 3 of target 5 shows "3/5" and fills the bar to 0.6.
            component.progressBar.fillAmount = (float)info.Progress / (float)info.Db.targetCount;
            component.reward_Txt.text = info.Db.exp.ToString();

            win.LoadTex2d(UIAssetDefine.AtLoadSeasonPermit + info.Db.titleIcon, component.title);
            win.LoadTex2d(UIAssetDefine.AtLoadItem + DB.Get<CurrencyDB>(7).icon, component.reward_Icon);

            // The right mask covers rewards that are claimed or not yet claimable. The other
            // markers show only once the reward is claimed, and hD shows only while it is
            // claimable.
            GameObjectUtil.SetActive(component.rMask, info.PrizeStatus || !info.CanGetPrize);
            GameObjectUtil.SetActive(component.lMask, info.PrizeStatus);
            GameObjectUtil.SetActive(component.hasGetArrow, info.PrizeStatus);
            GameObjectUtil.SetActive(component.hasGetTip, info.PrizeStatus);
            GameObjectUtil.SetActive(component.hD, info.CanGetPrize);
        }

        /// <summary>
        /// 领取任务经验
        /// </summary>
        private void OnClickGetReward()
        {
            if (info == null)
            {
                LogUtil.LogError("SeasonPermitTaskInfo is null !!!");
                return;
            }

            // The fly effect plays only when progress equals the target and the reward is
            // unclaimed, but the request below is sent in every case.
            if (info.Progress == info.Db.targetCount && !info.PrizeStatus)
                Singleton<RewardFlyEffectMgr>.Ins.PlayEffect(
                    ManagedSingleton<BagData>.Ins.GetItemBaseDB(7).id,
                    component.reward_Icon.transform.position,
                    Vector2.zero, info.Db.exp,
                    win.component.leftLv_Txt.transform,
                    FlyTargetType.Badge);

            BaseRequester<SeasonPermitRequester>.Ins.LivenessTaskPrizeGet(info.Id);
        }
    }
}
