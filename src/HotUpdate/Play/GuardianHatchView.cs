/*
 * Shows the stat items, level title and top-bar cost for the guardian window's current pet.
 * SwitchView takes the owning window from its data, then LoadTrainGrp builds or reuses one item
 * per stat and RefreshTrainStage writes the title and cost. A GUILD_CHOOSE_PET_OK event repeats
 * those two steps. A TRAIN_STAGE_UPGRADE event feeds the items fresh data and flips them one after
 * another. Items are cloned from a template child under the content node and kept in trainItems,
 * so later pets reuse them instead of cloning again.
 */
using System.Collections.Generic;
using DG.Tweening;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play {
    public class GuardianHatchView : UIView {
        public UIUnit Unit { get => unit; set => unit = value; }
        private GuardianHatchComponent component;
        private List<GuardianHatchItem> trainItems;
        private GameObject hatchItemObj;
        private UIUnit unit;
        private Sequence showSequence;
        private float[] effectParam;
        private GuildGuardianMainWindow win;
        public GuardianHatchView() {
            LoadViewPrefab("Guild/GuildGuardian/GuardianHatch.prefab");
        }
        protected override void OnInited() {
            component = new GuardianHatchComponent(this.Transform);
            trainItems = new List<GuardianHatchItem>();
            // The template is found once by child name, and LoadTrainGrp clones it under the same
            // content parent.
            hatchItemObj = component.content.transform.Find("GuardianHatchItem").gameObject;
            effectParam = RoleUtils.GetTrainParam();
        }

        public override void SwitchView(int systemId, object data) {
            base.SwitchView(systemId, data);
            // A null payload keeps the window already held; LoadTrainGrp and RefreshTrainStage
            // both read win.CurPet, so win must be set by the first call.
            if (data != null) {
                win = data as GuildGuardianMainWindow;
            }
            LoadTrainGrp();
            RefreshTrainStage();
        }
        protected override void OnRegister() {
            AOT.Singleton<Event.EventModule>.Ins.WatchEvent(EventId.TRAIN_UPGRADE_OK, OnUpgradeOk);
            AOT.Singleton<Event.EventModule>.Ins.WatchEvent(EventId.TRAIN_STAGE_UPGRADE, OnStageUpgrade);
            AOT.Singleton<Event.EventModule>.Ins.WatchEvent(EventId.GUILD_CHOOSE_PET_OK, OnChoosePet);

        }
        protected override void OnUnRegister() {
            AOT.Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.TRAIN_UPGRADE_OK, OnUpgradeOk);
            AOT.Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.TRAIN_STAGE_UPGRADE, OnStageUpgrade);
            AOT.Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.GUILD_CHOOSE_PET_OK, OnChoosePet);
            // Items are cleared here but stay in the list, so the next SwitchView reuses them
            // rather than cloning again.
            for(int i = 0; i < trainItems.Count; i++) {
                trainItems[i].OnClear();
            }
        }
        public override bool Destroy() {
            showSequence?.Kill();
            return base.Destroy();
        }
        protected override void OnFixedLanguage() {
            base.OnFixedLanguage();
        }
        protected override void DoAdapt(float topHeight, float botHeight) {
            base.DoAdapt(topHeight, botHeight);
        }
        protected override void OnShow() {
            base.OnShow();
            // Zeroing both offsets makes the view fill its parent's anchor rect, and the content
            // is moved back to the origin on each show.
            this.RectTransform.offsetMin = Vector2.zero;
            this.RectTransform.offsetMax = Vector2.zero;
            GameObjectUtil.SetActive(this.Transform.gameObject, true);
            component.content.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        }
        protected override void OnHide() {
            GameObjectUtil.SetActive(this.Transform.gameObject, false);
        }
        private void Setcost() {

          // COST_item is parsed to an int array whose first element is the cost item id; the bag
          // count is sent to the top bar as text from its long value.
          int[] ints= win.CurPet.stats[0].db.COST_item.ToIntArr();
          int id = ints[0];
          ComitemDB db = DB.Get<ComitemDB>(id);
          win.refashTopCost(id,db.icon,ManagedSingleton<BagData>.Ins.GetBagItemCountToLong(id).ToString());
        }
        private void RefreshTrainStage() {
            Setcost();
            component.titleTxt.text = AOT.Singleton<Lang>.Ins.DBGet(win.CurPet.db.levelName);

        }
        /// <summary>
        /// Items are created only when there are more stats than existing items, so clones are
        /// reused across guardians. Surplus items from a guardian with more stats are hidden
        /// here.
        /// </summary>
        private void LoadTrainGrp() {
            Stats[] trainInfos = win.CurPet.stats;
            for(int i = 0; i < trainInfos.Length; i++) {
                // Index i has no item yet when Count is less than i + 1; with 3 items and 5 stats,
                // items 3 and 4 are cloned.
                if(trainItems.Count < i + 1) {
                    GameObject clone = GameObject.Instantiate(hatchItemObj, component.content.transform, false);
                    trainItems.Add(new GuardianHatchItem(clone.transform, this,win));
                }
                trainItems[i].SetActive(true);
                trainItems[i].SetData(trainInfos[i],unit);
            }
            for(int i = trainInfos.Length; i < trainItems.Count; i++) {
                trainItems[i].SetActive(false);
            }
        }
        private void OnUpgradeOk() {
        }
        private void OnStageUpgrade() {
            RefreshTrainStage();


            // This data comes from TrainData, not from win.CurPet.stats, and is matched to the
            // items by position.
            List<Play.TrainInfo> trainInfos = ManagedSingleton<TrainData>.Ins.GetAllTrainInfo();
            for(int i = 0; i < trainItems.Count; i++) {
                GuardianHatchItem item = trainItems[i];
                item.SetData(trainInfos[i], unit);
                // The delay grows by 0.2 s per item, so item 0 flips at once and item 3 after 0.6
                // s; the local item is captured so each callback flips its own item.
                Timer.Once(0.2f * i, () => {
                    item.DoOverturn();
                });
            }
        }
        private void OnChoosePet(object data) {
            LoadTrainGrp();
            RefreshTrainStage();
        }
    }
}
