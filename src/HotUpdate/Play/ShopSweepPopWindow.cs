/*
 * Shows the purchase pop-up for the month card of type 2. OnShow fetches that card's info from
 * MonthCardData, and LoadPackData fills the title, one-off reward, privilege lines, daily rewards,
 * price and VIP exp. Privilege lines are pooled GameObjects whose first entry is the prefab's own
 * template text, while daily rewards reuse the existing children of rewardGroup. The buy button
 * opens a confirmation pop-up, then pays through the SDK or sends a direct activation request. The
 * window closes when a month-card activation event reports this card's type.
 */
using System.Collections.Generic;
using System.Text;
using AOT;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace HotUpdate.Play
{
    /// <summary>
    /// OnInited must have run before OnShow, because every method below reads component and
    /// privilegeText.
    /// </summary>
    public class ShopSweepPopWindow : DoWindow
    {
        //窗口对象
        private ShopSweepPopComponent component;
        //备注：暂时写死月卡类型
        private const int monthCardType = 2;
        //窗体数据
        private MonthCardInfo info;
        //特权模板预加载
        private GameObject privilegeText;
        /// <summary>
        /// Pool of privilege text objects. Index 0 is the template from the prefab, so it is reused
        /// rather than cloned.
        /// </summary>
        private List<GameObject> PrivilegeList = new List<GameObject>();
        /// <summary>
        /// 构造函数
        /// </summary>
        public ShopSweepPopWindow()
        {
            //ui加载
            LoadViewPrefab("Shop/ShopSweepPop.prefab");
        }

        /// <summary>
        /// 窗体初始化
        /// </summary>
        protected override void OnInited()
        {
            base.OnInited();

            //窗口属性
            component = new ShopSweepPopComponent(Transform);

            //关闭按钮
            component.closeBtn.OnClickEvent = Close;
            component.costBtn.OnClickEvent = OnCommodityBuy;
            // Both the close button and the background mask close the window.
            component.mask.OnClickEvent = Close;
            privilegeText = component.privilege_Txt.gameObject;
            // The template text doubles as the first pooled line and as the source for every
            // clone.
            PrivilegeList.Add(privilegeText);
        }

        /// <summary>
        /// 多语言响应
        /// </summary>
        protected override void OnFixedLanguage()
        {
            //重载完成多语言刷新
            base.OnFixedLanguage();

            component.text1.text = Singleton<Lang>.Ins.Get("啊，重新进入副本太无聊了！/n都是已经通过的地方...");
            component.text2.text = Singleton<Lang>.Ins.Get("使用这个扫荡的话~");
            component.text3.text = Singleton<Lang>.Ins.Get("就可以获得已通过副本的奖励了!");
            component.daily_Txt.text = Singleton<Lang>.Ins.Get("每日可获得");
            component.instance_txt.text = Singleton<Lang>.Ins.Get("购买立得：");
        }

        /// <summary>
        /// 事件注册
        /// </summary>
        protected override void OnRegister()
        {
            //事件注册
            base.OnRegister();
            // Paired with the RemoveEvent call in OnUnRegister, so the handler is only watched
            // while the window is registered.
            Singleton<EventModule>.Ins.WatchEvent(EventId.MonthCard_ActiveOk, OnMonthCardActive);
        }

        /// <summary>
        /// 事件解除
        /// </summary>
        protected override void OnUnRegister()
        {
            //事件解除
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.MonthCard_ActiveOk, OnMonthCardActive);
        }

        /// <summary>
        /// 窗体显示
        /// </summary>
        protected override void OnShow()
        {
            base.OnShow();

            //刷新数据
            info = ManagedSingleton<MonthCardData>.Ins.GetInfo(monthCardType);
            // Info is read again on every show, so changes to the card since the last show are
            // picked up.
            LoadPackData();
        }

        /// <summary>
        /// 加载商品信息
        /// </summary>
        private void LoadPackData()
        {
            //自定义修改文本
            StringBuilder stringBuilder = new StringBuilder();
            // A localized name containing '(' is split at that character. The text before it is
            // kept as is, and the text after it is wrapped in size 30 markup; for example, Card(30
            // days) becomes Card<size=30>(30 days)</size>. Only the first two pieces are used.
            if (Singleton<Lang>.Ins.DBGet(info.Db.name).Split('(', System.StringSplitOptions.None).Length > 1)
            {
                stringBuilder.Append(Singleton<Lang>.Ins.DBGet(info.Db.name).Split('(', System.StringSplitOptions.None)[0]);
                stringBuilder.Append("<size=30>(");
                stringBuilder.Append(Singleton<Lang>.Ins.DBGet(info.Db.name).Split('(', System.StringSplitOptions.None)[1]);
                stringBuilder.Append("</size>");
            }
            else
            {
                stringBuilder.Append(Singleton<Lang>.Ins.DBGet(info.Db.name));
            }
            component.title_Txt.text = stringBuilder.ToString();
            // Row 1 of TextColorList supplies the outline colour in column 0, and the daily and
            // reward text colour in column 1.
            component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(ManagedSingleton<MonthCardData>.Ins.TextColorList[1, 0]));
            component.daily_Txt.color = ColorUtil.HexToColor(ManagedSingleton<MonthCardData>.Ins.TextColorList[1, 1]);
            // Only the first buy reward is shown, with its icon looked up from the bag config by
            // item id.
            component.reward_Txt.text = info.BuyRewardList[0].GetNumStr();
            component.reward_Txt.color = ColorUtil.HexToColor(ManagedSingleton<MonthCardData>.Ins.TextColorList[1, 1]);
            ItemBaseDB cfg = ManagedSingleton<BagData>.Ins.GetItemBaseDB(info.BuyRewardList[0].Id);
            LoadTex2d(UIAssetDefine.AtLoadItem + cfg.icon, component.reward_Ima);

            //加载箭头装饰物
            LoadTex2dAndSetNative(UIAssetDefine.AtLoadShop + ManagedSingleton<MonthCardData>.Ins.DianIconList[1, 0], component.instance_Dot);
            // Row 1 of DianIconList supplies the dot icons: column 0 for the instant and privilege
            // dots, and column 1 for the remaining dot.
            LoadTex2dAndSetNative(UIAssetDefine.AtLoadShop + ManagedSingleton<MonthCardData>.Ins.DianIconList[1, 0], component.Privilege_TxtDotI);
            LoadTex2dAndSetNative(UIAssetDefine.AtLoadShop + ManagedSingleton<MonthCardData>.Ins.DianIconList[1, 1], component.dot);
            // All pooled lines are hidden first, so lines beyond the card's privilege count stay
            // hidden.
            foreach (GameObject item in PrivilegeList)
            {
                //隐藏预制体备份
                GameObjectUtil.SetActive(item, false);
            }
            for (int i = 0; i < info.PrivilegeList.Count; i++)
            {
                //预制体不够实例化一个,存列表
                if (i >= PrivilegeList.Count)
                {
                    // New clones go under privilege_Grp and get their dot icon once, when they are
                    // created.
                    GameObject privilege = Object.Instantiate(privilegeText, component.privilege_Grp.transform);
                    LoadTex2dAndSetNative(UIAssetDefine.AtLoadShop + ManagedSingleton<MonthCardData>.Ins.DianIconList[1, 0], privilege.GetComponentInChildren<Image>());
                    PrivilegeList.Add(privilege);
                }
                PrivilegeList[i].SetActive(true);
                // Texts are assigned by index, so line i always shows privilege i of the current
                // card.
                PrivilegeList[i].GetComponent<Text>().text = info.PrivilegeList[i];
            }
            //刷新每日奖励
            RefreshDailyReward();
            //设置金额
            component.costBtnTxt.text = $"￥{info.Db.rmb}";
            component.expValue.text = $"+{info.Db.rmb * GlobalModule.rmb2VipExp}";

            //加载vip图标
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(18).icon, component.expIcon);
            Singleton<BackstageModule>.Ins.Goodslog(1, info.Id, info.Db.name, info.Db.rmb, 1);
        }

        /// <summary>
        /// 刷新每日奖励
        /// </summary>
        public void RefreshDailyReward()
        {
            // Reward slots are the existing children of rewardGroup, and none are created here.
            // With 3 children and 2 rewards the third slot is hidden; with 2 children and 3
            // rewards the third reward is not shown.
            List<GameObject> rewardList = FunctionExtensions.GetAllChild(component.rewardGroup);
            for (int i = 0; i < rewardList.Count; i++)
            {
                if (i >= info.DailyRewardList.Count)
                {
                    GameObjectUtil.SetActive(rewardList[i], false);
                    continue;
                }
                CommonItemData itemData = info.DailyRewardList[i];
                // Each slot needs children named Count_Txt and Icon, and its own Image is used as
                // the quality background.
                Text countTxt = rewardList[i].transform.Find("Count_Txt").GetComponent<Text>();
                Image iconImg = rewardList[i].transform.Find("Icon").GetComponent<Image>();
                Image iconBg = rewardList[i].transform.GetComponent<Image>();
                countTxt.text = itemData.GetNumStr();
                ItemBaseDB itemConfig = ManagedSingleton<BagData>.Ins.GetItemBaseDB(itemData.Id);
                LoadTex2d(UIAssetDefine.AtLoadItem + itemConfig.icon, iconImg);
                // The background sprite comes from the item's quality through
                // UIConfigure.GetQuaSquareImg.
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemConfig.quality), iconBg);
                GameObjectUtil.SetActive(rewardList[i], true);
            }
        }

        /// <summary>
        /// 商品购买
        /// </summary>
        private void OnCommodityBuy()
        {
            //提示
            TipsUtils.OpenVoucherPopWindow(1, info.Id, info.Db.rmb, 0, () =>
            {
                // Runs only when the player confirms in the voucher pop-up.
                OnBuyContinue();
            });
        }

        /// <summary>
        /// 继续购买
        /// </summary>
        private void OnBuyContinue()
        {
            //sdk购买商品
            if (!SDKHandler.Pay(info.Db.rmb, 1, info.Id, "", info.Db.name))
            {
                //非sdk购买
                BaseRequester<MonthCardRequester>.Ins.Active(info.Id);
            }
            // If SDKHandler.Pay returns false, the card is activated through a direct request;
            // this log call, with final argument 2, follows either way.
            Singleton<BackstageModule>.Ins.Goodslog(1, info.Id, info.Db.name, info.Db.rmb, 2);
        }

        /// <summary>
        /// 激活月卡返回
        /// </summary>
        private void OnMonthCardActive(object data)
        {
            // The event data must be an int card type, and only activation of this window's card
            // type closes it.
            if ((int)data == info.Db.type)
            {
                Close();
            }
        }

        /// <summary>
        /// Area节点
        /// </summary>
        /// <param name="areas">Area容器</param>
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Registers the content panel as the pop area, which the base window uses for
            // placement.
            areas.Add(AreaType.PopArea, component.contentPanel.GetComponent<RectTransform>());
        }
    }
}
