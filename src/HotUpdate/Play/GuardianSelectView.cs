/*
 * Shows the upgrade pane for the window's current pet. The player picks how many cost items to
 * spend, sees the projected experience on a slider, the rewards scaled by that count and the
 * attribute bonus now and at the next level, then sends the upgrade request. inputValue holds the
 * chosen count, costdata holds the cost item and bag counts, and curRewards holds the scaled
 * reward list. Every count change calls GetRefashData and then Refresh, in that order, because
 * Refresh reads the costdata and curRewards that GetRefashData builds. When the upgrade succeeds,
 * the pet data is fetched again, and the reward popup opens only for a request this view sent.
 */
using System.Collections.Generic;
using DG.Tweening;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play {
    public class GuardianSelectView : UIView {
        private GuardianSelectComponent component;
        private NormalLoopScrollCellList rolePack;
        private GuildGuardianMainWindow win;
        private Dictionary<int, int> rewards;
        private Slider Slider;
        private Text progresstxt;
        private InputField input;
        /// <summary>
        /// The count to spend; every handler that changes it keeps it at 1 or more.
        /// </summary>
        private int inputValue;
        /// <summary>
        /// Set when this view sends an upgrade request, so OnUpgradeOk shows the reward popup and
        /// resets the count only for that request.
        /// </summary>
        private bool OnUping;
        private Text period;
        private CostData costdata;
        public int ShowType { get; private set; }
        /// <summary>
        /// Used as the count when bagCount is negative and the long bag count is larger than the
        /// limit.
        /// </summary>
        private int MAXVALUE = 99999999;

        private GuardianDB NextDB;
        private Sequence attrUpSequence;
        private GuardianInfo curPet;
        private List<RewardsData> curRewards;
        public GuardianSelectView() {
            LoadViewPrefab("Guild/GuildGuardian/GuardianSelect.prefab");
        }

        public override bool Destroy() {
            // Returns true only when the base destroy succeeds.
            if(base.Destroy()) {
                return true;
            }
            return false;
        }
        protected override void DoAdapt(float topHeight, float botHeight) {
            // The heights passed in are ignored, and the base adapts with zero top and bottom
            // heights.
            base.DoAdapt(0f, 0f);
        }
        protected override void OnInited() {
            base.OnInited();

            component = new GuardianSelectComponent(this.Transform);

            curRewards = new List<RewardsData>();
            Slider = component.soundSlider.GetComponent<Slider>();
            progresstxt = component.progressTxt.GetComponent<Text>();
            period = component.lvTxt.GetComponent<Text>();
            rolePack = component.rewarditem_List.GetComponent<NormalLoopScrollCellList>();

            input = component.input_txt.GetComponent<InputField>();
            // A typed value is checked only when editing ends, in onInputClick.
            input.onEndEdit.AddListener(onInputClick);
            component.costMax_btn.GetComponent<S3Button>().OnClickEvent = OnClickMax;
            (component.costAdd_btn as S3PressButton).OnPressEvent = OnClickAdd;
            (component.costjian_btn as S3PressButton).OnPressEvent = OnClickDec;
            component.do_btn.GetComponent<S3Button>().OnClickEvent = OnClickUp;
            component.recordsbg_btn.GetComponent<S3Button>().OnClickEvent = OsnOpenRank;
            component.costbg_img.GetComponent<S3Button>().OnClickEvent = OnCostTip;
            rolePack.SetItemLogicDelegate(() => {
                GuardianSelectItem item = new GuardianSelectItem(this);
                return item;
            });
            // Tapping a reward cell opens the item tip for that reward's id.
            rolePack.SetItemClickCallback(OnRankItemClick);

        }

       




        public override void SwitchView(int systemId, object data = null) {
            base.SwitchView(systemId, data);
            
            component.costmax_txt.text = AOT.Singleton<Lang>.Ins.Get("最大");
            // Only a non-null payload rebinds the window and pet; the pet always comes from the
            // window's CurPet.
            if(data != null) {
                    this.win = data as GuildGuardianMainWindow;
                    this.curPet = this.win.CurPet;
                    GetRefashData(curPet);
                    Refresh(curPet);

            }
        }

        protected override void OnRegister() {
            base.OnRegister();

            AOT.Singleton<Event.EventModule>.Ins.WatchEvent(EventId.GUILD_PET_UPGRADE_OK, OnUpgradeOk);
            AOT.Singleton<Event.EventModule>.Ins.WatchEvent(EventId.GUILD_PET_UPGRADE_ERR, OnUpgradeErr);
            AOT.Singleton<Event.EventModule>.Ins.WatchEvent(EventId.GUILD_CHOOSE_PET_OK, OnChoosePet);


        }

        protected override void OnUnRegister() {
            base.OnUnRegister();

            AOT.Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.GUILD_PET_UPGRADE_OK, OnUpgradeOk);
            AOT.Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.GUILD_PET_UPGRADE_ERR, OnUpgradeErr);
            AOT.Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.GUILD_CHOOSE_PET_OK, OnChoosePet);
        }

        private void OnRankItemClick(LoopScrollCellItem item) {
            RewardsData data = item.Data as RewardsData;
         
            if(data != null) {
                TipsUtils.OpenCommonItemPop(data.id);
            }
        }
        protected override void OnHide() {
            base.OnHide();
            // The count itself is not reset here; OnShow sets it back to 1.
            curRewards.Clear();
            costdata = null;
            NextDB = null;
            OnUping = false;
            rolePack.Clear();
        }
        protected override void OnRegisterHD() {
            base.OnRegisterHD();
        }
        protected override void OnUnRegisterHD() {
            base.OnUnRegisterHD();
        }

        protected override void OnShow() {
            base.OnShow();
            this.RectTransform.offsetMin = Vector2.zero;
            this.RectTransform.offsetMax = Vector2.zero;

            component.record_txt.text = AOT.Singleton<Lang>.Ins.Get("培养记录");
            component.reward_txt.text = AOT.Singleton<Lang>.Ins.Get("培养奖励");
            component.do_txt.text = AOT.Singleton<Lang>.Ins.Get("培养");
            inputValue = 1;
            InitView();
        }

        private void GetRefashData(GuardianInfo info) {
            if(rewards == null) {
                rewards = new Dictionary<int, int>();
            }
            rewards.Clear();
            curRewards.Clear();
            // Reward counts are scaled by the current count: a reward of 20 with a count of 3 is
            // shown as 60.
            if(info.db.PRIZE_CurrencyStruct != null) {
                foreach(KeyValuePair<int, BigInt> kv in info.db.PRIZE_CurrencyStruct) {
                    rewards.Add(kv.Key, kv.Value.ToInt());
                    RewardsData item = new RewardsData();
                    item.id = kv.Key;
                    item.count = kv.Value.ToInt() * inputValue;
                    item.type = ItemType.Currency;
                    curRewards.Add(item);
                }

            }
            if(info.db.PRIZE_ItemStruct != null) {
                foreach(KeyValuePair<int, int> kv in info.db.PRIZE_ItemStruct) {
                    rewards.Add(kv.Key, kv.Value);
                    RewardsData item = new RewardsData();
                    item.id = kv.Key;
                    item.count = kv.Value * inputValue;
                    item.type = ItemType.CommonItem;
                    curRewards.Add(item);
                }

            }
            
            // COST_item is parsed as the cost item id followed by the amount needed per upgrade.
            int[] ints= curPet.db.COST_item.ToIntArr();
            int id = ints[0];
            int count = ints[1];
            ComitemDB db = DB.Get<ComitemDB>(id);
            if(costdata == null) {
                costdata = new CostData();
            }
            costdata.id = db.id;
            costdata.icon = db.icon;
            // maxCount is the bag count with negative values turned into 0.
            costdata.maxCount= ManagedSingleton<BagData>.Ins.GetBagItemCount(id) > 0 ? ManagedSingleton<BagData>.Ins.GetBagItemCount(id) : 0;
            costdata.bagCount = ManagedSingleton<BagData>.Ins.GetBagItemCount(id);
            // bigintCount keeps the full long count, which the handlers compare against when the
            // int bagCount is negative.
            costdata.bigintCount = new BigInt(ManagedSingleton<BagData>.Ins.GetBagItemCountToLong(id));
            costdata.costCount = count;
        }

        private void InitView() {
            ShowType = 0;
        }
        /// <summary>
        /// Clamps a typed count. For example, if 10 upgrades reach max level, the bag holds 6 and
        /// the player types 15, num becomes 10 and then 6. A typed 0 or a negative value becomes 1.
        /// </summary>
        private void onInputClick(string txt) {
            int maxValue = ManagedSingleton<GuildGuardianData>.Ins.GetNumToMaxLevel(curPet);
           int num = txt.ToInt();
            if(num > maxValue) num = maxValue;
            if(costdata.bagCount> 0 && num > costdata.bagCount) {

                inputValue = costdata.bagCount;
            }
            else if(costdata.bagCount<0 && num<costdata.bigintCount && num>0) {
                inputValue = num;
            } else if(num<=0) {
                inputValue = 1;
            } else {
                inputValue = num;
            }
            inputValue = inputValue < 1 ? 1 : inputValue;
            GetRefashData(curPet);
            Refresh(curPet);
        }
        private void SetDoBtnGray() {
            if(costdata.bagCount == 0) {
                component.do_btn.SetGray(false);
            } else {
                component.do_btn.GetComponent<Image>().material = null;
            }
            // The cost text turns red when the bag holds none of the cost item.
            component.text.color = costdata.bagCount == 0 ? Color.red : Color.black;
        }
        /// <summary>
        /// Chooses the largest usable count. With a bag of 4 and a max of 10 the count is 4; with a
        /// bag of 20 and a max of 10 it is 10. An empty bag gives 0, which the later check raises
        /// to 1.
        /// </summary>
        private void OnClickMax() {
            int maxValue = ManagedSingleton<GuildGuardianData>.Ins.GetNumToMaxLevel(curPet);
            if(costdata.bagCount >= 0 && maxValue >= costdata.bagCount) {
                inputValue = costdata.bagCount;
            } else if(costdata.bagCount > 0 && maxValue < costdata.bagCount) {
                inputValue = maxValue;
            }else if(costdata.bagCount < 0 && maxValue < costdata.bigintCount) {
                inputValue = maxValue;
            }else if(costdata.bagCount < 0 && maxValue > costdata.bigintCount) {
                inputValue = MAXVALUE;
            }
            if(inputValue <= 0) {
                inputValue = 1;
            }
                GetRefashData(curPet);
                Refresh(curPet);
        }
       
        private void OnClickAdd() {
           int maxValue = ManagedSingleton<GuildGuardianData>.Ins.GetNumToMaxLevel(curPet);
            // The increment is clamped to 1–9999999 first. Going past the number of upgrades
            // needed for max level undoes the step, shows a tip and forces the add button up, then
            // returns without a refresh.
            inputValue = LayerClamp(++inputValue);

            if(inputValue>maxValue) {
                inputValue--;
                TipsUtils.OpenTips(AOT.Singleton<Lang>.Ins.Get("已达最大所需数量"));
                (component.costAdd_btn as S3PressButton).ForcePressUp();
                return;
            } else {
                // The count is capped at the bag count: with 5 in the bag, a count of 6 becomes 5.
                if(costdata.bagCount >= 0 && inputValue > costdata.bagCount) {

                    inputValue = costdata.bagCount;
                }
                else if(costdata.bagCount < 0 && inputValue > costdata.bigintCount) {
                    inputValue = MAXVALUE;
                
                }
                if(inputValue <= 0) {
                    inputValue = 1;
                }
            }

            GetRefashData(curPet);
            Refresh(curPet);
        }
        private void OnClickDec() {
            // Decreasing from 1 stays at 1.
            inputValue = LayerClamp(--inputValue);
            if(inputValue <= 0) {
                inputValue = 1;
            }

            GetRefashData(curPet);
            Refresh(curPet);
        }

        private int LayerClamp(int layer) {
            return Mathf.Clamp(layer, 1, 9999999);
        }



        private void Setcost(GuardianInfo actor) {
            int[] ints = actor.db.COST_item.ToIntArr();
            int id = ints[0];
            ComitemDB db = DB.Get<ComitemDB>(id);
            win.refashTopCost(id, db.icon, ManagedSingleton<BagData>.Ins.GetBagItemCountToLong(id).ToString());
        }


        /// <summary>
        /// Scans every GuardianDB row for the same type at one level higher. Null means the pet is
        /// at its last level, which Refresh shows as Max.
        /// </summary>
        private void GetNextDB() {
            NextDB = null;
            foreach(GuardianDB db in DB.GetAll<GuardianDB>().Values) {
                if(db.type == curPet.type && db.level == curPet.level + 1) {
                    NextDB = db;
                    break;
                }
            }
        }


        private void Refresh(GuardianInfo actor) {

            Setcost(actor);
            GetNextDB();
            input.text = inputValue.ToString();

            // Projected fill after spending: with expAdd 10, exp 30, maxExp 100 and a count of 4,
            // the fill is (40 + 30) / 100 = 0.7. A larger count can give more than 1, which the
            // Slider clamps to its maximum.
            component.soundSliderDi.GetComponent<Slider>().value = (float)(inputValue* actor.db.expAdd + actor.exp) / (float)actor.db.maxExp;

            period.text = AOT.Singleton<Lang>.Ins.DBGet(actor.db.levelName);
            if(NextDB != null) {
                // The text shows the current experience, not the projected value.
                progresstxt.text = string.Format("{0}/{1}", actor.exp, actor.db.maxExp);
            } else {
                progresstxt.text = "Max";
            }

            LoadTex2d(UIAssetDefine.AtLoadItem + costdata.icon, component.costicon_img);
            string attr = AOT.Singleton<Lang>.Ins.Get("门派成员");
            string color = GetColorStr(actor);
            if(NextDB != null) {
                // Builds a label, the colored attribute name, the current bonus (the stored value
                // divided by 100, so 250 shows as 2.5%) and the gain to the next level in
                // parentheses. An empty attribute table counts as a bonus of 0.
                component.addstats_txt.text = attr + string.Format(color, AttrUtils.GetAttrNameByConfig(actor.db.attrId)) +
                AOT.Singleton<Lang>.Ins.Get("加成") + (actor.db.ATTR_AttributeStruct1.Count == 0 ? 0 : actor.db.ATTR_AttributeStruct1[actor.db.attrId] / 100f) + "%" + "(" + ColorUtil.GetColorStr(string.Format("+{0}%", (NextDB.ATTR_AttributeStruct1[NextDB.attrId] - (actor.db.ATTR_AttributeStruct1.Count == 0 ? 0 : actor.db.ATTR_AttributeStruct1[actor.db.attrId])) / 100f), "34e621") + ")";
            } else {
                component.addstats_txt.text = attr + string.Format(color, AttrUtils.GetAttrNameByConfig(actor.db.attrId)) +
                AOT.Singleton<Lang>.Ins.Get("加成") + (actor.db.ATTR_AttributeStruct1[actor.db.attrId] / 100f) + "%" + "(" + ColorUtil.GetColorStr("Max", "34e621") + ")";
            }
            if(NextDB != null) {
                // This slider shows current progress and is full at max level.
                Slider.value = (float)actor.exp / (float)actor.db.maxExp;
            } else {
                Slider.value = 1;
            }

            rolePack.SetDataList(curRewards);
            SetDoBtnGray();
            
        }
        private string GetColorStr(GuardianInfo actor) {
            string result = null;

            // Types 0 to 4 each pick a color format, and any other type returns null.
            switch(actor.db.type+1) {
                case 1:
                    result = "<color=#f9c923>{0}</color>";
                    break;
                case 2:
                    result = "<color=#34e621>{0}</color>";
                    break;
                case 4:
                    result = "<color=#2db6f5>{0}</color>";
                    break;
                case 5:
                    result = "<color=#ee341b>{0}</color>";
                    break;
                case 3:
                    result = "<color=#cd9061>{0}</color>";
                    break;
            }
            return result;
        }
        private void OnClickUp() {
            // Nothing is sent at max level. Otherwise the request goes out when the count fits
            // within either the int or the long bag count, and OnUping marks it as pending.
            if(curPet.level == ManagedSingleton<GuildGuardianData>.Ins.GetMaxLevel(curPet.type)) {
                TipsUtils.OpenTips(AOT.Singleton<Lang>.Ins.Get("当前守护兽已满级，无法继续培养"));
                return;
            }
            if(inputValue<=costdata.bagCount || (long)inputValue<= costdata.bigintCount) {
                BaseRequester<GuildRequester>.Ins.OnGuildToPETUP(curPet.db.type, inputValue);
                OnUping = true;
            } else {
                TipsUtils.OpenCommonItemLackTips(costdata.id,AOT.Singleton<Lang>.Ins.Get("{0}不足，无法培养"));
            }
        }

        private void OsnOpenRank() {
            AOT.Singleton<WindowManager>.Ins.Open<GuardianRankWindow>();
        }
        private void OnCostTip() {
            if(costdata != null) {
                TipsUtils.OpenCommonItemPop(costdata.id);
            }
        }

        private void OnUpgradeOk() {
            // The pet data is fetched again after the server confirms the upgrade.
            curPet = ManagedSingleton<GuildGuardianData>.Ins.GetRefashInfo(curPet);
            if(OnUping) {
                // The reward list is built before the count is reset, so its amounts are
                // multiplied by the count just spent.
                TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, GetRewardSlist());
                inputValue = 1;
                OnUping = false;
            }
            

            input.text = inputValue.ToString();
            GetRefashData(curPet);
            Refresh(curPet);

            
        }

        private List<CommonItemData> GetRewardSlist() {
            List<CommonItemData> slist = new List<CommonItemData>();

            if(curPet.db.PRIZE_CurrencyStruct != null) {
                foreach(KeyValuePair<int, BigInt> kv in curPet.db.PRIZE_CurrencyStruct) {

                    // Each reward amount is multiplied by the current count.
                    slist.Add(new CommonItemData(kv.Key, kv.Value * inputValue, false));

                }
            }
            if(curPet.db.PRIZE_ItemStruct != null) {
                foreach(KeyValuePair<int, int> kv in curPet.db.PRIZE_ItemStruct) {
                    slist.Add(new CommonItemData(kv.Key, kv.Value * inputValue, false));

                }
            }

            return slist;

        }

        private void OnUpgradeErr() {
        }

        /// <summary>
        /// A new pet from the event payload starts with a count of 1.
        /// </summary>
        private void OnChoosePet(object data) {
            if(data != null) {
                curPet = data as GuardianInfo;
                inputValue = 1;
                GetRefashData(curPet);
                Refresh(curPet);
            }
        }

        /// <summary>
        /// Holds the cost item and its counts: bagCount is the int count, bigintCount the long
        /// count, maxCount is never negative, and costCount is the amount needed per upgrade.
        /// </summary>
        public class CostData {
            public int id;
            public string icon;
            public int maxCount;
            public int costCount;
            public int bagCount;
            public BigInt bigintCount;
        }
    }


    /// <summary>
    /// Data for one reward cell; count is already multiplied by the chosen count.
    /// </summary>
    public class RewardsData {
        public int id;
        public int count;
        public ItemType type;
    }


}
