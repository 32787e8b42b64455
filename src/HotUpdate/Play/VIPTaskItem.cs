/*
 * Shows one VIP task in a looping scroll list and lets the player claim its reward. SetData stores
 * the VipTaskInfo, and Refersh fills the title, description, progress bar and reward icon from it
 * and its db row. While the cell is registered, two events rerun parts of this: a progress update
 * redraws everything, and a task status update only re-toggles the claimed overlays. Clicking the
 * reward icon sends the claim request and records this cell's index in VipData.
 */
using System;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;


namespace HotUpdate.Play
{
    public class VIPTaskItem : LoopScrollCellItemDelegate
    {
        private Transform transform;
        private UIView win;
        private Text TitleTxt;
        private Text DesTxt;
        private S3Button BgImg;
        private Image StateImg;
        private Text finishTxt;
        private Image LightIma;
        private Text BarNumTxt;
        private Image IconImg;
        private Image HD;
        private Image GouImg;
        private Image DJMaskImg;
        private Image MaskImg;
        private Text NumTxt;
        /// <summary>
        /// Set in SetData and read by Refersh, the event handlers and OnUnRegister, so none of them
        /// may run before the first SetData. The as cast yields null for any other type.
        /// </summary>
        private VipTaskInfo taskInfo;

        public VIPTaskItem(UIView basewin) 
        {
            win = basewin;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            InitCom(transform);
        }

        private void InitCom(Transform transform)
        {
            this.transform = transform;
            TitleTxt = this.transform.Find("TitleTxt").GetComponent<Text>();
            DesTxt = this.transform.Find("DesTxt").GetComponent<Text>();
            BarNumTxt = this.transform.Find("ProgressBar/BarNumTxt").GetComponent<Text>();
            LightIma = this.transform.Find("ProgressBar/LightIma").GetComponent<Image>();

            BgImg = this.transform.Find("Reward_Grp/GoodsItem/IconBg").GetComponent<S3Button>();
            IconImg = this.transform.Find("Reward_Grp/GoodsItem/GoosIcon").GetComponent<Image>();
            MaskImg = this.transform.Find("MaskImg").GetComponent<Image>();
            DJMaskImg = this.transform.Find("DJMaskImg").GetComponent<Image>();
            GouImg = this.transform.Find("GouImg").GetComponent<Image>();
            StateImg = this.transform.Find("StateImg").GetComponent<Image>();
            HD = this.transform.Find("Reward_Grp/HD").GetComponent<Image>();
            NumTxt = this.transform.Find("Reward_Grp/GoodsItem/text").GetComponent<Text>();
            finishTxt = this.transform.Find("StateImg/FinishTxt").GetComponent<Text>();
            BgImg.OnClickEvent = OnClickGetReward;
            // The claimed overlays start hidden. OnUpDataTaskStatu turns them on only for received
            // tasks.
            GameObjectUtil.SetActive(MaskImg, false);
            GameObjectUtil.SetActive(StateImg, false);
            GameObjectUtil.SetActive(GouImg, false);
            finishTxt.text = Singleton<Lang>.Ins.Get("已完成");
        }

        public override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.VIP_GetVipTaskStatu, OnUpDataTaskStatu);
            Singleton<EventModule>.Ins.WatchEvent(EventId.VIP_VipTaskProgressUpdate, OnUpdateTaskProgress);
        }

        public override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<HDManager>.Ins.ReleaseMultHD(taskInfo.HDID, HD.gameObject);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.VIP_GetVipTaskStatu, OnUpDataTaskStatu);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.VIP_VipTaskProgressUpdate, OnUpdateTaskProgress);
        }

        public override void SetData(object info)
        {
            base.SetData(info);
            taskInfo = info as VipTaskInfo;
            Refersh();
        }

        private void OnUpdateTaskProgress()
        {
            Refersh();
        }

        private void Refersh()
        {
            Singleton<HDManager>.Ins.RegisterMultHD(taskInfo.HDID, HD.gameObject);
            TitleTxt.text = Singleton<Lang>.Ins.Get(taskInfo.TaskType == (int)VipTaskType.everyday ? "每日任务" : "主要任务");
            DesTxt.text = taskInfo.des;
            // Both sides are cast to float, so 3 of 5 gives 0.6 rather than the 0 that integer
            // division would give.
            var prgress = (float)taskInfo.Progress / (float)taskInfo.db.TargetCount;
            BarNumTxt.text = $"{taskInfo.Progress}/{taskInfo.db.TargetCount}";
            LightIma.fillAmount = prgress;
            // The lock mask stays while progress is below 1 (for example 0.6) and hides at 5/5 or
            // more.
            GameObjectUtil.SetActive(DJMaskImg, prgress >= 1 ? false : true);
            var prizeItemId = 0;
            var prizeItemNum = 0;
            // Reward source order: an item string in BasePRIZE_item wins. Only when it is empty is
            // a non-zero VIP experience reward shown as the VipExp currency. Otherwise the id
            // stays 0.
            if (!string.IsNullOrEmpty(taskInfo.db.BasePRIZE_item))
            {
                prizeItemId = UIConfigure.ExtractValue(taskInfo.db.BasePRIZE_item, ExtractType.id);
                prizeItemNum = UIConfigure.ExtractValue(taskInfo.db.BasePRIZE_item, ExtractType.num);
            }
            else if (taskInfo.db.BasePRIZE_vip_exp != 0)
            {
                prizeItemId = (int)CurrencyType.VipExp;
                prizeItemNum = taskInfo.db.BasePRIZE_vip_exp;
            }

            // The frame image is picked by the item's quality. With id 0, only the count text is
            // cleared.
            if (prizeItemId != 0)
            {

                win.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(prizeItemId).icon, IconImg);
                win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(ManagedSingleton<BagData>.Ins.GetItemBaseDB(prizeItemId).quality), BgImg.image);
                NumTxt.text = prizeItemNum.ToString();
            }
            else NumTxt.text = "";
            // The task id only fills the handler's parameter; the handler reads taskInfo itself.
            OnUpDataTaskStatu(taskInfo.TaskId);
        }

        private void OnUpDataTaskStatu(object data)
        {
            // All three overlays follow one rule: shown only when Status equals received, hidden
            // for any other status.
            GameObjectUtil.SetActive(MaskImg, taskInfo.Status == (int)VipTaskStatus.received ? true : false);
            GameObjectUtil.SetActive(StateImg, taskInfo.Status == (int)VipTaskStatus.received  ? true : false);
            GameObjectUtil.SetActive(GouImg, taskInfo.Status == (int)VipTaskStatus.received ? true : false);
        }

        private void OnClickGetReward()
        {
            BaseRequester<VipRequester>.Ins.OnGetVipTaskReward(taskInfo.TaskType, taskInfo.TaskId,taskInfo.Group);
            // Records in VipData.CurCellIdx which cell sent the claim request.
            ManagedSingleton<VipData>.Ins.CurCellIdx = CellIdx;
        }

    }
}
