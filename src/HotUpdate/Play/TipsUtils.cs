/*
 * Turns gameplay checks and data-table lookups into UI popups: toast and wait tips, confirm
 * dialogs, item and player info windows, and reward, sweep, victory and defeat screens. Most
 * methods pack their arguments into a window's Data object and pass it to UIController,
 * WindowManager or ViewManager on a chosen UIRootType layer. Reward and upgrade screens are
 * deferred: they go through QueueWindowModule and/or OpenBlinkMask, and the real window opens only
 * when the queued or mask callback runs. Item checks read counts from the BagData and
 * GuildInfoData singletons and, on a shortage, fall through to OpenCommonItemLackTips. The
 * DescribeChange overloads fill {n} placeholders in description text and return an empty string
 * when a supplied value has no slot.
 */
using System.Collections.Generic;
using Proto;
using AOT;
using HotUpdate.UI;
using UnityEngine;

namespace HotUpdate.Play
{
    public static class TipsUtils
    {

        /// <summary>
        /// Looked up through Lang on every get rather than cached, so it always follows the
        /// language currently loaded.
        /// </summary>
        public static string TipRewardTitleString
        {
            get
            {
                return Lang.Ins.Get("恭喜获得");
            }
        }

        //打开等待提示
        public static void OpenWaitTip(string str = "")
        {
            // Shows WaitTipView on the AfficheUI layer with str as its argument. Nothing here
            // closes it, so each caller must pair this with CloseWaitTip once its wait ends.
            UIController.Ins.OpenView<WaitTipView>(UIRootType.AfficheUI, str, true);

        }

        //关闭等待提示
        public static void CloseWaitTip()
        {
            // Closes by view type, without reference to which OpenWaitTip call opened the view.
            UIController.Ins.CloseView<WaitTipView>();
        }

        /// <summary>
        /// 打开提示信息
        /// </summary>
        public static void OpenTips(string str)
        {
            // Shows str on the Tip layer exactly as given, so callers pass text that is already
            // localized, as OpenStrLengthTips and OpenCommonItemLackTips do.
            UIController.Ins.OpenView<PopStrView>(UIRootType.Tip, str, true);
        }

        /// <summary>
        /// 服务器错误信息记录日志
        /// </summary>
        public static void ServerErrorCodeOpenTips(string str,int code)
        {
            // Only writes an error log that joins str and code, for example "text，ErrorCode=3". No
            // view is opened, so the player sees nothing from this call.
            AOT.LogUtil.LogError($"{str}，ErrorCode={code}");
        }
        
        /// <summary>
        /// 打开输入字符串上限提示
        /// </summary>
        public static void OpenStrLengthTips(int length)
        {
            // The localized template carries a {0} slot that receives length; passing 20 shows the
            // template with 20 in place of {0}.
            OpenTips(string.Format(Lang.Ins.Get("输入的内容不能大于{0}个字符"),length));
        }

        /// <summary>
        /// 字符串替换，该方法专门处理描述文字的特殊数字状态，s
        /// </summary>
        public static string DescribeChange(List<string> strs, string str,int descriID = -1)
        {
            //这个判断一定要在提供的描述信息需要替换的大字符小于提供的数值的时候进行跳过
            //i本来就有不需要替换的时候
            for (int i = 0; i < strs.Count; i++)
            {
                //注意这个判断逻辑
                if (!str.Contains("{" + i + "}") && !string.IsNullOrEmpty(strs[i]))
                {
                    // Validation before formatting: each non-empty value at index i needs a
                    // matching {i} in str, while a null or empty value may have no slot. For
                    // example, with str holding only {0}, strs ["5", ""] passes, but ["5", "8"]
                    // fails here and logs descriID.
                    AOT.LogUtil.LogError("这个技能信息错误了,"+descriID);
                    // The method returns an empty string instead of a half-filled one, so the
                    // caller shows blank text for a description that failed the check.
                    return "";
                }                
            }
            // Counts 1 to 6 go to string.Format with that many arguments. Any other count,
            // including 0 or 7 and more, returns str untouched, so its {n} slots stay visible. If
            // str holds a slot beyond the values given, for example {2} with only two values,
            // string.Format throws a FormatException.
            switch (strs.Count)
            {
                case 1:
                    // Example: str "Deal {0} damage" with strs ["150"] gives "Deal 150 damage".
                    return string.Format(str, strs[0]);
                case 2:
                    return string.Format(str, strs[0], strs[1]);
                case 3:
                    return string.Format(str, strs[0], strs[1], strs[2]);
                case 4:
                    return string.Format(str, strs[0], strs[1], strs[2], strs[3]);
                case 5:
                    return string.Format(str, strs[0], strs[1], strs[2], strs[3], strs[4]);
                case 6:
                    return string.Format(str, strs[0], strs[1], strs[2], strs[3], strs[4], strs[5]);
                default:
                    return str;
            }
        }


        /// <summary>
        /// 价位描述技能DB专用，如果jsp中有变量要设置可以用自定义数组中添加元素
        /// </summary>
        /// <param name="descriID">描述的ID</param>
        /// <param name="strs">自定义变量数组</param>
        public static string DescribeChange(int descriID = -1, params string[] strs)
        {
            // The default -1 is used only when the caller gives no id. A missing row returns an
            // empty string without logging, unlike the placeholder check below.
            SkillDescribeDB db = DB.Get<SkillDescribeDB>(descriID);
            if (db == null)
            {
                return string.Empty;
            }
            // The row's describe field is a key. Lang.DBGet turns it into the localized template
            // that the values are formatted into.
            string a = Lang.Ins.DBGet(db.describe);
            // This is the same rule as the list overload: a non-empty value with no matching {i}
            // slot in the localized text logs descriID and returns an empty string.
            for (var i = 0; i < strs.Length; i++)
            {
                //注意这个判断逻辑
                if (!a.Contains("{" + i + "}") && !string.IsNullOrEmpty(strs[i]))
                {
                    AOT.LogUtil.LogError("这个技能信息错误了,"+descriID);
                    return "";
                }                
            }
            // Because the values are params, the method can be called with only an id. Zero values
            // reach the default branch and return the localized text unformatted.
            switch (strs.Length)
            {
                case 1:
                    return string.Format(a, strs[0]);
                case 2:
                    return string.Format(a, strs[0], strs[1]);
                case 3:
                    return string.Format(a, strs[0], strs[1], strs[2]);
                case 4:
                    return string.Format(a, strs[0], strs[1], strs[2], strs[3]);
                case 5:
                    return string.Format(a, strs[0], strs[1], strs[2], strs[3],strs[4]);
                case 6:
                    return string.Format(a, strs[0], strs[1], strs[2], strs[3], strs[4], strs[5]);
                default:
                    return a;

            }
        }

        /// <summary>
        /// The db parameter is never read; only the key decides the text.
        /// </summary>
        public static void OpenLangTips(string key, ItemBaseDB db = null)
        {
            string txt = Lang.Ins.Get(key);
            if (string.IsNullOrEmpty(txt))
            {
                // A key with no localized text, or an empty one, shows nothing rather than an
                // empty tip.
                return;
            }
            UIController.Ins.OpenView<PopStrView>(UIRootType.Tip, txt, true);
        }

        public static void OpenPopView(string content, System.Action confirm, System.Action cancel = null, string con = "确定", string can = "取消", string title = "提示", bool closeBtn = true)
        {
            // Builds a two-button confirm dialog: confirm goes to okAC and cancel to cancelAC,
            // with con and can as the button labels. The default labels and title are passed as
            // literal strings, not looked up through Lang here.
            UIController.Ins.OpenWindow<PopConfirmWindow>(UIRootType.AfficheUI, new PopConfirmWindow.Data() { popType = PopType.Double, title = title, des = content, okAC = confirm, cancelAC = cancel, confirmTxt = con, cancelTxt = can, closeBtn = closeBtn });
        }

        public static void OpenPopSimpleView(string content, System.Action confirm, string title = "提示", string con = "确定", bool closeBtn = true, UIRootType root = UIRootType.AfficheUI)
        {
            // In the single-button variant, the one action and its label go into cancelAC and
            // cancelTxt, while okAC and confirmTxt are left unset. root lets callers open it on a
            // layer other than AfficheUI.
            UIController.Ins.OpenWindow<PopConfirmWindow>(root, new PopConfirmWindow.Data() { popType = PopType.Simple, title = title, des = content, cancelAC = confirm, cancelTxt = con, closeBtn = closeBtn });
        }

        public static void OpenPopWithCountDownWindow(PopWithCountDownWindow.Data data, UIRootType root = UIRootType.AfficheUI)
        {
            // The caller builds the data, and it is passed straight through without changes.
            UIController.Ins.OpenWindow<PopWithCountDownWindow>(root, data);
        }

        public static void OpenCommonRulePop(int ruleDescribeId, System.Action closeAc = null)
        {
            // Both title and content come from the RuleDescribeDB row, with its name and describe
            // keys localized through DBGet. The row is used without a null check, so
            // ruleDescribeId must exist in the table. closeAc is forwarded as the window's close
            // callback.
            RuleDescribeDB db = DB.Get<RuleDescribeDB>(ruleDescribeId);
            WindowManager.Ins.Open<ContentPopWindow>(UIRootType.PopUI, new ContentPopWindow.Data()
            {
                title = Lang.Ins.DBGet(db.name),
                content = Lang.Ins.DBGet(db.describe),
            }, closeAC: closeAc);
        }

        /// <summary>
        /// 通用的物品查看
        /// </summary>
        public static void OpenCommonItemPop(int itemId, System.Action cancleCallback = null)
        {
            // Chooses the window by item type. Equip and ImmortalStone get their own tip windows,
            // and MagicWeaponFragment opens nothing. Most other types go to BagPropTipPop or
            // ItemPopWindow depending on label. Card items with suitType -1 follow the same label
            // rule. The types named in the exclusion list, together with Card items of any other
            // suitType, open ContrastTipsWindows.
            ItemBaseDB itemDb = ManagedSingleton<BagData>.Ins.GetItemBaseDB(itemId);
            // The id and type are recorded on DebugData before any window opens. This reads
            // itemType, so itemDb must not be null at this point.
            DebugData.ItemID = itemId;
            DebugData.ItemType = (int)itemDb.itemType;
            if (itemDb.itemType == ItemType.Equip)   //装备类型特殊弹窗
            {
                // A new ItemEntity is built from the id alone and marked Showed, so the tip
                // displays the item with a background rather than a bag slot's state.
                var item = new ItemEntity(itemId);
                item.stashType = StashType.Showed; //带背景
                WindowManager.Ins.Open<NewEquipTipWindow>(UIRootType.PopUI, new NewEquipTipWindow.Data() { itemData = item, cancleCallback = cancleCallback });
            }
            else if(itemDb.itemType == ItemType.ImmortalStone) //符石道具
            {
                var item = new ItemEntity(itemId);
                item.stashType = StashType.Showed; //带背景
                WindowManager.Ins.Open<NewStoneTipWindow>(UIRootType.PopUI, new NewStoneTipWindow.Data() { itemData = item, cancleCallback = cancleCallback });

            }
            else if (itemDb.itemType == ItemType.MagicWeaponFragment)
            {
            }
            else if (itemDb != null && itemDb.itemType != ItemType.AddEquipItem
                && itemDb.itemType != ItemType.PetItem
                && itemDb.itemType != ItemType.AddActorItem
                && itemDb.itemType != ItemType.Card
                && itemDb.itemType != ItemType.AddFrameItem
                && itemDb.itemType != ItemType.WeaponSpirit
                && itemDb.itemType != ItemType.AddTitleItem
                && itemDb.itemType != ItemType.MagicWeapon
                )
            {
                // Label -1 opens BagPropTipPop on PopUI with a fresh ItemEntity. Any other label
                // opens ItemPopWindow on AfficheUI with only the id.
                if (itemDb.label == -1)
                {
                    ManagedSingleton<BagData>.Ins.GetBagItemCount(itemDb.id);
                    //没得到过的奇遇显示奇遇专用的描述
                    ItemEntity item = new ItemEntity(itemDb.id);
                    WindowManager.Ins.Open<BagPropTipPop>(UIRootType.PopUI, new BagPropTipPop.Data() { itemData = item, cancleCallback = cancleCallback});
                }
                else
                    WindowManager.Ins.Open<ItemPopWindow>(UIRootType.AfficheUI, itemId);
            }
            else if(itemDb.itemType == ItemType.Card && (itemDb as CardDB).suitType == -1)
            {
                // This split is the same as the one above, reached only for Card items whose
                // CardDB.suitType is -1. If a Card row is not a CardDB, the as-cast yields null
                // and reading suitType throws.
                if (itemDb.label == -1)
                {
                    ManagedSingleton<BagData>.Ins.GetBagItemCount(itemDb.id);
                    //没得到过的奇遇显示奇遇专用的描述
                    ItemEntity item = new ItemEntity(itemDb.id);
                    WindowManager.Ins.Open<BagPropTipPop>(UIRootType.PopUI, new BagPropTipPop.Data() { itemData = item, cancleCallback = cancleCallback });
                }
                else
                    WindowManager.Ins.Open<ItemPopWindow>(UIRootType.AfficheUI, itemId);
            }
            else
            {
                // Reached for the excluded types (AddEquipItem, PetItem, AddActorItem,
                // AddFrameItem, WeaponSpirit, AddTitleItem, MagicWeapon) and for Card items with
                // another suitType. The window opens through ViewManager rather than
                // WindowManager.
                ViewManager.Ins.Open<ContrastTipsWindows>(UIRootType.AfficheUI, new ContrastTipsWindows.Data() { itemId = itemId, cancleCallback = cancleCallback });
            }
        }

        public static void OpenCommonAdvertPop(string title, int prizeId, int prizeNum, 
            AdvertInfo info, int dungeonOp, int layer = -1)
        {
            // Packs the reward, advert info and dungeon op into AdvertisingPop's data. layer stays
            // -1 when the caller does not give one.
            WindowManager.Ins.Open<AdvertisingPop>(UIRootType.PopUI, new AdvertisingPop.Data()
            {
                text = title,
                prizeId = prizeId,
                prizeNum = prizeNum,
                advertInfo = info,
                dungeonOp = dungeonOp,
                layer = layer
            });
        }

        public static void OpenBuyItemPop(int itemID, long num, string titleTxt, string tipsTxt1, string tipsTxt2)
        {
            // Opens on the Top layer. The icon is read from GetItemBaseDB(itemID) at the moment
            // the window opens, so itemID must have an item row.
            WindowManager.Ins.Open<PopCostBuyWindow>(UIRootType.Top, new PopCostBuyWindow.Data()
            {
                titleTxt = titleTxt,
                tipsTxt1 = tipsTxt1,
                tipsTxt2 = tipsTxt2,
                itemID = itemID,
                num = num,
                icon = ManagedSingleton<BagData>.Ins.GetItemBaseDB(itemID).icon
            });
        }
        
        public static void OpenPopOddsPoolView(string titleTxt, string desTxt, string columnTxt, List<float[]> pools, int curLevel = -1)
        {
            // pools is handed over by reference, so changing the list afterwards also changes what
            // the window holds. curLevel -1 is forwarded when no current level is given.
            WindowManager.Ins.Open<PopOddsPoolWindow>(UIRootType.PopUI, new PopOddsPoolWindow.Data()
            {
                titleTxt = titleTxt,
                desTxt = desTxt,
                columnTxt = columnTxt,
                pools = pools,
                curLevel = curLevel
            });
        }

        public static void OpenCallOddsPopView(string titleTxt, string desTxt, int level, float[] curPool, float[] nextPool)
        {
            // Passes level and both odds arrays straight into the window data on PopUI.
            WindowManager.Ins.Open<CallOddsPopWindow>(UIRootType.PopUI, new CallOddsPopWindow.Data()
            {
                titleTxt = titleTxt,
                desTxt = desTxt,
                level = level,
                curPool = curPool,
                nextPool = nextPool
            });
        }

        public static void OpenCallUpgradeWin(int type)
        {
            // The level and both pools for type are fetched now, before the mask opens. The window
            // therefore shows the values from this call, even though it is created later in the
            // callback.
            ManagedSingleton<CallData>.Ins.GetOddsPoolsData(type, out int level, out float[] curPool, out float[] nextPool);
            // The upgrade window is created only inside the blink mask's callback, on the Top
            // layer.
            OpenBlinkMask(() =>
            { 
                WindowManager.Ins.Open<CallUpgradeWindow>(UIRootType.Top, new CallUpgradeWindow.Data()
                {
                    level = level,
                    curPool = curPool,
                    nextPool = nextPool
                });
            });
            
        }

        public static void OpenGiftSelectPopView(BaseView view, Transform transform, List<CommonItemData> itemDatas, System.Action<CommonItemData> selectAC, System.Action closeAC = null)
        {
            // view and transform are forwarded for the window's own use. selectAC receives the
            // chosen CommonItemData, and closeAC may be null.
            WindowManager.Ins.Open<PopGiftSelectWindow>(UIRootType.PopUI, new PopGiftSelectWindow.Data() { view = view, transform = transform, itemDatas = itemDatas, selectAC = selectAC, closeAC = closeAC });
        }

        public static void OpenCommonPrizeWindow(string titleTxt, List<CommonItemData> itemDatas)
        {
            // There are two deferrals: QueueWindowModule decides when this callback runs, then the
            // blink mask opens, and only the mask's callback creates the window. itemDatas is
            // captured by reference, so adding to the list before then changes what is shown.
            QueueWindowModule.Ins.OpenWindowByQueue<CommonPrizeWindow>(()=> {
                OpenBlinkMask(()=> {


                    WindowManager.Ins.Open<CommonPrizeWindow>(UIRootType.Top, new CommonPrizeWindow.Data()
                    {
                        title = titleTxt,
                        itemData = itemDatas
                    });
                });
            });
        }
        public static void OpenFastKillPrizeWindow(string titleTxt, string tip, string des, List<CommonItemData> itemDatas)
        {
            // Follows the same queue, then mask, then open chain as OpenCommonPrizeWindow, with
            // tip and des added to the data.
            QueueWindowModule.Ins.OpenWindowByQueue<FastKillPrizeWindow>(() => {
                OpenBlinkMask(() => {
                                                         

                                                                WindowManager.Ins.Open<FastKillPrizeWindow>(UIRootType.Top, new FastKillPrizeWindow.Data()
                                                                {
                                                                    title = titleTxt,
                                                                    tip = tip,
                                                                    des = des,
                                                                    itemData = itemDatas
                                                                });
                });
            });
        }

        /// <summary>Opens the common defeat window (below) for a system id named as a UITop.</summary>
        public static void OpenDungeonDefeatWindow(UITop systemId, int type, string name, int[] strongWayIds) =>
            OpenDungeonDefeatWindow((int)systemId, type, name, strongWayIds);

        /// <summary>
        /// 打开通用的挑战失败界面
        /// </summary>
        /// <param name="systemId">系统ID</param>
        /// <param name="type">类型</param>
        /// <param name="name">名称</param>
        /// <param name="strongWayIds">变强的途径，为null则显示默认的</param>
        public static void OpenDungeonDefeatWindow(int systemId,int type,string name,int[] strongWayIds)
        {
            // systemId is passed as an extra first argument to Open, on the UI layer. The UITop
            // overload casts its value to int and arrives here. strongWayIds is stored even when
            // null.
            WindowManager.Ins.Open<DungeonDefeatWindow>(systemId, UIRootType.UI, new DungeonDefeatWindow.Data()
            {
                type = type,
                name = name,
                strongWayIds = strongWayIds
            });
        }

        public static void OpenCommonPrizePopWindow(string titleTxt, List<string> prize)
        {
            // The prize entries are plain strings handed to the window as they are.
            WindowManager.Ins.Open<CommonPrizePopWindow>(UIRootType.PopUI, new CommonPrizePopWindow.Data()
            {
                titleTxt = titleTxt,
                prizes = prize
            });
        }

        public static void OpenCommonAttributeOverviewPopWindow(string titleTxt, Dictionary<int, BigInt> attributeList)
        {
            // attributeList maps int keys to BigInt values and is passed as given, without
            // copying.
            WindowManager.Ins.Open<AttributeOverviewPopView>(UIRootType.PopUI, new AttributeOverviewPopView.Data() { title = titleTxt, attributes = attributeList });
        }

        /// <summary>
        /// 是否需要代金券
        /// </summary>
        public static void OpenVoucherPopWindow(int buyType, int buyId, int rmb,int itemId, System.Action buyAc)
        {
            // The voucher cost is rmb times GlobalModule.voucherRato, rounded up. For example,
            // with a ratio of 0.5, rmb 6 gives 3 and rmb 1 gives 0.5, which rounds up to 1.
            int needItemAmount = Mathf.CeilToInt(rmb * GlobalModule.voucherRato);
            // The voucher window opens only when the cost is positive and the player holds at
            // least that many vouchers. Otherwise the purchase goes ahead at once, so a zero cost
            // or a shortage of vouchers skips the prompt.
            if (ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.Voucher) >= needItemAmount && needItemAmount > 0)
            { 
                WindowManager.Ins.Open<PopVoucherWindow>(UIRootType.PopUI, new PopVoucherWindow.Data()
                {
                    buyType = buyType,
                    buyId = buyId,
                    RMB = rmb,
                    itemId = itemId,
                    buyAC = buyAc
                });
            }
            else
            { 
                // A null buyAc does nothing on this path.
                buyAc?.Invoke();
            }
        }

        /// <summary>
        /// 检查道具是否足够
        /// </summary>
        /// <param name="itemId">道具ID</param>
        /// <param name="needCount">需要消耗的数量</param>
        /// <param name="openTips">不足是否需要显示提示，true = 需要弹</param>
        /// <returns>true = 足够，false = 不足够</returns>
        public static bool CheckItemEnough(int itemId, long needCount, bool openTips = true, string tips = "")
        {
            // Item id 4 is checked against GuildCost from GuildInfoData instead of against any bag
            // count.
            if (itemId == 4)
            {
                if(ManagedSingleton<GuildInfoData>.Ins.GuildCost >= needCount)
                {
                    return true;
                }
            }
            else if(ManagedSingleton<BagData>.Ins.IsCurrency(itemId))
            {
                // Currency ids compare against BagData.GetValues. Every other id compares against
                // the bag item count below.
                if(ManagedSingleton<BagData>.Ins.GetValues(itemId) >= needCount)
                {
                     return true;
                }
            }
            else
            {
                if (ManagedSingleton<BagData>.Ins.GetBagItemCount(itemId) >= needCount)
                {
                    return true;
                }
            }

            // Every branch that does not return true ends up here. With openTips set, the lack tip
            // uses tips as a format template when the item has no lack window.
            if (openTips)
            {
                OpenCommonItemLackTips(itemId, tips);
            }
            return false;
        }

        /// <summary>
        /// 检查道具是否足够
        /// </summary>
        /// <param name="itemId">道具ID</param>
        /// <param name="needCount">需要消耗的数量</param>
        /// <param name="openTips">不足是否需要显示提示，true = 需要弹</param>
        /// <returns>true = 足够，false = 不足够</returns>
        public static bool CheckItemEnough(int itemId, BigInt needCount, bool openTips = true,string tips = "")
        {
            // This overload follows the same three sources in the same order as the long overload;
            // only the type of needCount differs.
            if (itemId == 4)
            {
                if (ManagedSingleton<GuildInfoData>.Ins.GuildCost >= needCount)
                {
                    return true;
                }
            }
            else if (ManagedSingleton<BagData>.Ins.IsCurrency(itemId))
            {
                if (ManagedSingleton<BagData>.Ins.GetValues(itemId) >= needCount)
                {
                    return true;
                }
            }
            else
            {
                if (ManagedSingleton<BagData>.Ins.GetBagItemCount(itemId) >= needCount)
                {
                    return true;
                }
            }

            if (openTips)
            {
                OpenCommonItemLackTips(itemId, tips);
            }
            return false;
        }

        /// <summary>
        /// 通用的道具缺失提示方法，根据配置可以前往预期的场景
        /// </summary>
        public static void OpenCommonItemLackTips(ItemBaseDB db, string tips = "")
        {
            // db must not be null, because its id and type are written to DebugData before
            // anything else.
            DebugData.ItemID = db.id;
            DebugData.ItemType = (int)db.itemType;
            // Items flagged isOpenLackTips open CommonItemLockWindow with the row itself.
            // Otherwise tips is a format template whose {0} receives the item's localized name. An
            // empty tips shows nothing.
            if (db.isOpenLackTips)
            {
                WindowManager.Ins.Open<CommonItemLockWindow>(UIRootType.AfficheUI, db);
            }
            else if(!string.IsNullOrEmpty(tips))
            {
                OpenTips(string.Format(tips, Lang.Ins.DBGet(db.name)));
            }
        }

        /// <summary>
        /// 通用的道具缺失提示方法，根据配置可以前往预期的场景
        /// </summary>
        public static void OpenCommonItemLackTips(int itemId, string tips = "")
        {
            // Resolves the row from BagData and delegates. Both CheckItemEnough overloads reach
            // the lack tip through this path.
            OpenCommonItemLackTips(ManagedSingleton<BagData>.Ins.GetItemBaseDB(itemId), tips);
        }

        /// <summary>
        /// 打开副本成功界面
        /// </summary>
        public static void OpenDungeonVictoryWindow(int systemId, IDungeonInfo dungeonInfo, 
            int type, int level, System.Action nextAC = null, System.Action aganstAC = null)
        {
            // systemId goes to Open ahead of the layer, as in the defeat window. nextAC and
            // aganstAC may be null and are stored as given.
            WindowManager.Ins.Open<DungeonVictoryWindow>(systemId, UIRootType.UI, new DungeonVictoryWindow.Data()
            {
                dungeonInfo = dungeonInfo,
                type = type,
                level = level,
                nextAC = nextAC,
                aganstAC = aganstAC,
            });
        }

        /// <summary>
        /// 打开副本扫荡界面
        /// </summary>
        public static void OpensDungeonSweepWindow(string name, int times, int free, int maxAdd, int challengTimes, 
    int challengeMax, int costId, int costNum, List<CommonItemData> itemDatas, System.Action aganstAC)
        {
            // The sweep window opens from the blink mask callback on PopUI. The counts and cost
            // fields are copied from the arguments, and challengTimes is stored as challengeTimes.
            OpenBlinkMask(() =>
            { 
                WindowManager.Ins.Open<DungeonSweepWindow>(UIRootType.PopUI, new DungeonSweepWindow.Data()
                {
                    name = name,
                    times = times,
                    free = free,
                    maxAdd = maxAdd,
                    challengeTimes = challengTimes,
                    challengeMax = challengeMax,
                    costId = costId,
                    costNum = costNum,
                    prizeList = itemDatas,
                    aganstAC = aganstAC,
                });
            });
        }

        /// <summary>
        /// 打开扫荡结果界面：只有名字和奖励（没有次数和消耗，比如组队副本扫荡）
        /// </summary>
        public static void OpensDungeonSweepWindow(string name, List<CommonItemData> prizeProto)
        {
            // Only name and prizeList are set, so every count, cost and callback field in the Data
            // keeps its default value.
            OpenBlinkMask(() =>
            {
                WindowManager.Ins.Open<DungeonSweepWindow>(UIRootType.PopUI, new DungeonSweepWindow.Data()
                {
                    name = name,
                    prizeList = prizeProto,
                });
            });
        }
        /// <summary>
        /// 打开通用的结算界面
        /// </summary>
        public static void OpenCommonPrizeWindow(string titleTxt, PrizeProto prizeProto)
        {
            // Converts the PrizeProto with CommonUtil.GetPrizeItemData, then takes the queued and
            // masked path of the list overload.
            OpenCommonPrizeWindow(titleTxt, CommonUtil.GetPrizeItemData(prizeProto));
        }

        /// <summary>
        /// 全屏闪光遮罩
        /// </summary>
        public static void OpenBlinkMask(System.Action callback = null)
        {
            // callback is handed to BlinkMaskWindow as its open argument. Helpers in this class
            // rely on that callback being invoked to create their real windows.
            ViewManager.Ins.Open<BlinkMaskWindow>(UIRootType.Top, callback);
        }

        public static void OpenUpgradeWindow(ListParam param)
        {
            // param is queued through the static CommonResultPopWindow.AddToShow before the window
            // opens, which is why the Open call below carries no data of its own.
            CommonResultPopWindow.AddToShow(param);

            WindowManager.Ins.Open<CommonResultPopWindow>(UIRootType.UI);
        }

        #region OpenPalyerPop
        /// <summary>
        /// 打开排行榜玩家的角色信息
        /// </summary>
        public static void OpenPalyerPop(RankingBaseInfo info)
        {
            // Viewing your own entry opens nothing. A player counts as yourself only when Id,
            // PlatformId and ServerId all match SelfData's HeroId.
            if (info.HeroId.Id == GlobalModule.SelfData.HeroId.Id &&
                info.HeroId.PlatformId == GlobalModule.SelfData.HeroId.PlatformId &&
                info.HeroId.ServerId == GlobalModule.SelfData.HeroId.ServerId)
                return;

            // The ranking fields are copied across, and every popup opened this way offers add
            // friend, view info and send message as its operates.
            var data = new PopRoleInfoWindow.Data
            {
                heroId = info.HeroId,
                frameId = info.FrameId,
                headId = info.HeadId,
                level = info.Level,
                name = info.Name,
                guildName = info.GuildName,
                vip = info.VipLv,
                mainDungeonLayer = info.MainDungeonLayer,
                mainDungeonWave = info.MainDungeonWave,
                awaken = info.TitleId,
                wearTitle = info.WearTitle,
                operates = new List<int>() { (int)FriendOperateType.AddFriend,
                (int)FriendOperateType.ViewInfo, (int)FriendOperateType.SendMsg, },
            };
            // FriendOperate is called only after operates is filled and before the window opens,
            // so it sees the full operate list.
            data.FriendOperate();
            WindowManager.Ins.Open<PopRoleInfoWindow>(UIRootType.AfficheUI, data);
        }

        /// <summary>
        /// 打开外部玩家的角色信息
        /// </summary>
        public static void OpenPalyerPop(HeroProfileProto info)
        {
            // The proto carries the id in encoded form. Decode fills a new HeroId, which is then
            // used both for the self check and for the window.
            HeroId heroId = new HeroId();
            heroId.Decode(info.Id);

            if (heroId.Id == GlobalModule.SelfData.HeroId.Id &&
                heroId.PlatformId == GlobalModule.SelfData.HeroId.PlatformId &&
                heroId.ServerId == GlobalModule.SelfData.HeroId.ServerId)
                return;

            // The name and guild name arrive as byte strings in the proto, so they are converted
            // with ToStringUtf8 before being stored.
            var data = new PopRoleInfoWindow.Data
            {
                heroId = heroId,
                frameId = info.FrameID,
                headId = info.HeadID,
                level = info.Level,
                name = info.Name.ToStringUtf8(),
                guildName = info.GuildName.ToStringUtf8(),
                vip = info.VipLevel,
                mainDungeonLayer = info.MainDungeonLayer,
                mainDungeonWave = info.MainDungeonWave,
                awaken = info.TitleID,
                wearTitle = info.WearTitle,
                operates = new List<int>() { (int)FriendOperateType.AddFriend,
                (int)FriendOperateType.ViewInfo, (int)FriendOperateType.SendMsg, },
            };
            data.FriendOperate();
            WindowManager.Ins.Open<PopRoleInfoWindow>(UIRootType.AfficheUI, data);
        }

        /// <summary>
        /// 打开 新服冲榜玩家 角色信息
        /// </summary>
        public static void OpenPalyerPop(HighRecommend info)
        {
            if (info.heroid.Id == GlobalModule.SelfData.HeroId.Id &&
                info.heroid.PlatformId == GlobalModule.SelfData.HeroId.PlatformId &&
                info.heroid.ServerId == GlobalModule.SelfData.HeroId.ServerId)
                return;

            // This source has no dungeon layer, wave or worn title, so those Data fields keep
            // their default values.
            var data = new PopRoleInfoWindow.Data
            {
                heroId = info.heroid,
                frameId = info.FramId,
                headId = info.headId,
                level = info.level,
                name = info.name,
                guildName = info.guildName,
                vip = info.VipLv,
                awaken = info.titleId,
                operates = new List<int>() { (int)FriendOperateType.AddFriend,
                (int)FriendOperateType.ViewInfo, (int)FriendOperateType.SendMsg, },
            };
            data.FriendOperate();
            WindowManager.Ins.Open<PopRoleInfoWindow>(UIRootType.AfficheUI, data);
        }

        /// <summary>
        /// 打开 玩家Id玩家 角色信息
        /// </summary>
        public static void OpenPalyerPop(ConquerInfo info)
        {
            if (info.heroId.Id == GlobalModule.SelfData.HeroId.Id &&
                info.heroId.PlatformId == GlobalModule.SelfData.HeroId.PlatformId &&
                info.heroId.ServerId == GlobalModule.SelfData.HeroId.ServerId)
                return;

            // This matches the HighRecommend overload, except that wearTitle is filled from
            // WearId. Dungeon layer and wave still keep their defaults.
            var data = new PopRoleInfoWindow.Data
            {
                heroId = info.heroId,
                frameId = info.FramId,
                headId = info.headId,
                level = info.level,
                name = info.name,
                guildName = info.guildName,
                vip = info.VipLv,
                wearTitle = info.WearId,
                awaken = info.titleId,
                operates = new List<int>() { (int)FriendOperateType.AddFriend,
                (int)FriendOperateType.ViewInfo, (int)FriendOperateType.SendMsg, },
            };
            data.FriendOperate();
            WindowManager.Ins.Open<PopRoleInfoWindow>(UIRootType.AfficheUI, data);
        }
        #endregion


        #region 副本错误状态
        /// <summary>
        /// Maps dungeon error codes 0 to 18 to fixed log messages. Nothing here is shown to the
        /// player, only logged.
        /// </summary>
        public static void DungeonErrTips(int errType)
        {
            switch (errType)
            {
                case 0:
                    AOT.LogUtil.LogError("目标场景非法");
                    break;
                case 1:
                    AOT.LogUtil.LogError("等级不够");
                    break;
                case 2:
                    AOT.LogUtil.LogError("已在副本中");
                    break;
                case 3:
                    AOT.LogUtil.LogError("任务未完成");
                    break;
                case 4:
                    AOT.LogUtil.LogError("体力不够");
                    break;
                case 5:
                    AOT.LogUtil.LogError("剧情副本前置场景条件不满足（包括进入高难度场景要求低难度场景3星）");
                    break;
                case 6:
                    AOT.LogUtil.LogError("禁地副本要求的剧情副本条件不满足");
                    break;
                case 7:
                    AOT.LogUtil.LogError("禁地副本上一级还没过关");
                    break;
                case 8:
                    AOT.LogUtil.LogError("禁地副本没有进入次数了");
                    break;
                case 9:
                    AOT.LogUtil.LogError("护送中");
                    break;
                case 10:
                    AOT.LogUtil.LogError("没有设置目标场景");
                    break;
                case 11:
                    AOT.LogUtil.LogError("竞技场匹配中");
                    break;
                case 12:
                    AOT.LogUtil.LogError("在队伍中");
                    break;
                case 13:
                    AOT.LogUtil.LogError("道具不足");
                    break;
                case 14:
                    AOT.LogUtil.LogError("竞技场3v3匹配中");
                    break;
                case 15:
                    AOT.LogUtil.LogError("不是组队副本场景");
                    break;
                case 16:
                    AOT.LogUtil.LogError("今日已达到挑战上限");
                    break;
                case 17:
                    AOT.LogUtil.LogError("快速匹配组队副本中");
                    break;
                case 18:
                    AOT.LogUtil.LogError("切换场景中");
                    break;
                default:
                    // Any code outside 0 to 18, including negatives, ends up here and logs the
                    // number itself.
                    AOT.LogUtil.LogError($"未定义的错误类型: {errType}");
                    break;
            }
        }
        #endregion

    }
}
