/*
 * Drives one cell of a scrolling list of weapon fetter groups. SetData takes a
 * MagicWeaponFetterInfo and fills four parts of the cell: a nested scroll of MagicWeaponItem
 * cells, a base activation line, one cloned row per resonance level, and the reward button. The
 * entries in LevelDB, ActiveStatus and PrizeStatus line up by offset. LevelDB[0] is the base
 * bonus, checked against ActiveStatus[1]. Level row r shows LevelDB[r + 1], checked against
 * ActiveStatus[r + 2]. The current reward uses LevelDB[CurIndex - 1] with ActiveStatus[CurIndex]
 * and PrizeStatus[CurIndex]. Event handlers wired in OnRegister re-run parts of this refresh from
 * the stored info.
 */
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class MagicWeaponFetterGroupItem : LoopScrollCellItemDelegate
    {
        private MagicWeaponFetterGroupItemComponent component;
        private BaseView view;
        private GameObject itemPrefab;
        /// <summary>
        /// Set by SetData and read by every refresh and event handler. OnRegister and OnUnRegister
        /// also dereference it for HDID, so it must be assigned before registration.
        /// </summary>
        private MagicWeaponFetterInfo info;

        private LoopScrollCellList magicScroll;

        /// <summary>
        /// Cloned resonance level rows, where row r displays LevelDB[r + 1]. SetData adds rows as
        /// needed, and they are destroyed only in OnClear.
        /// </summary>
        private List<GameObject> levelList;

        public MagicWeaponFetterGroupItem(BaseView view, GameObject itemPrefab)
        {
            this.view = view;
            this.itemPrefab = itemPrefab;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new(transform);
            // The nested scroll creates a fresh MagicWeaponItem for each of its cells, and each
            // one shares this view.
            magicScroll = component.magic_weapon_scroll.GetComponent<LoopScrollCellList>();
            magicScroll.SetItemLogicDelegate(() => { return new MagicWeaponItem(view); });
            levelList = new();
            component.reward.OnClickEvent = OnGetFetterReward;
        }

        public override void OnClear()
        {
            // Clears the nested scroll and destroys the cloned level rows, so a reused cell starts
            // with no leftover rows.
            magicScroll.Clear(true);
            for (int i = 0; i < levelList.Count; i++)
            {
                GameObject.Destroy(levelList[i]);
            }
            levelList.Clear();
            base.OnClear();
        }

        public override void OnRegister()
        {
            base.OnRegister();
            Singleton<HDManager>.Ins.RegisterHD(info.HDID, component.reward_hd_img.gameObject);
            Singleton<Event.EventModule>.Ins.WatchEvent(EventId.MagicWeapon_ActiveOk, RefreshActiveStatus);
            Singleton<Event.EventModule>.Ins.WatchEvent(EventId.MagicWeapon_ResonanceUpgradeOk, RefreshLevelStatus);
            Singleton<Event.EventModule>.Ins.WatchEvent(EventId.MagicWeapon_FetterGetRewardOk, RefreshFetterPrize);
            Singleton<Event.EventModule>.Ins.WatchEvent(EventId.View_BagItemChange, OnCostItemChange);
        }

        public override void OnUnRegister()
        {
            Singleton<HDManager>.Ins.ReleaseHD(info.HDID);
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.MagicWeapon_ActiveOk, RefreshActiveStatus);
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.MagicWeapon_ResonanceUpgradeOk, RefreshLevelStatus);
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.MagicWeapon_FetterGetRewardOk, RefreshFetterPrize);
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.View_BagItemChange, OnCostItemChange);
            base.OnUnRegister();
        }

        public override void SetData(object data)
        {
            if (data == null)
                return;
            info = data as MagicWeaponFetterInfo;

            component.fetter_name_txt.text = info.FetterName;

            var list = info.MagicWeaponInfoList;
            // Weapons that can be composed come first, then active ones, then ascending Id.
            // OnCostItemChange applies the same order.
            list = list.OrderByDescending(x => x.IsCanComposeItem).ThenByDescending(x => x.IsActive).ThenBy(x => x.Id).ToList();
            magicScroll.SetDataList(list);

            // LevelDB[0] holds the base activation bonus. When it yields no non-zero attribute,
            // the localized placeholder text is shown instead.
            var str = GetAttributeStr(info.LevelDB[0].ATTR_AttributeStruct);
            if (string.IsNullOrEmpty(str))
            {
                str = Singleton<Lang>.Ins.Get("暂无");
            }
            component.active_txt.text = Singleton<Lang>.Ins.Get("羁绊激活：") + str;


            // Each level entry after the first gets its own row, cloned from the
            // resonance_effect_level template only when the pool is short. For example,
            // LevelDB.Count 4 gives rows 0..2 showing LevelDB[1..3].
            for (int i = 1; i < info.LevelDB.Count; i++)
            {
                if (levelList.Count < i)
                {
                    var level = GameObject.Instantiate(component.resonance_effect_level.gameObject, component.ViewportContent.transform);
                    levelList.Add(level);
                }
                LoadLevelEffect(i - 1, info.LevelDB[i]);
            }
            RefreshActiveStatus();
            RefreshFetterPrize(info.Group);
        }

        /// <summary>
        /// Handles MagicWeapon_FetterGetRewardOk and is also called directly with info.Group. Any
        /// other group number is ignored, so only the matching cell updates. data must be a boxed
        /// int.
        /// </summary>
        private void RefreshFetterPrize(object data)
        {
            if (data == null)
                return;
            if (info.Group != (int)data)
                return;
            ItemBaseDB itemBaseDB = null;
            // Item prizes take precedence over currency prizes; if both are null, itemBaseDB stays
            // null and no prize textures are loaded.
            if (info.LevelDB[info.CurIndex - 1].PRIZE_ItemStruct != null)
            {
                itemBaseDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(info.LevelDB[info.CurIndex - 1].PRIZE_ItemStruct.First().Key);
                component.reward_num_txt.text = info.LevelDB[info.CurIndex - 1].PRIZE_ItemStruct.First().Value.ToString();
            }
            else if (info.LevelDB[info.CurIndex - 1].PRIZE_CurrencyStruct != null)
            {
                itemBaseDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(info.LevelDB[info.CurIndex - 1].PRIZE_CurrencyStruct.First().Key);
                // Currency amounts go through ToNumberStr, while item counts use plain ToString.
                component.reward_num_txt.text = info.LevelDB[info.CurIndex - 1].PRIZE_CurrencyStruct.First().Value.ToNumberStr();
            }
            if (itemBaseDB != null)
            {
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemBaseDB.quality), component.reward.GetComponent<Image>());
                view.LoadTex2d(UIAssetDefine.AtLoadItem + itemBaseDB.icon, component.reward_icon_img);
            }
            // The icon is grayed when the current tier is inactive or already claimed; it stays in
            // color only when the tier is active and unclaimed.
            component.reward_icon_img.Gray(!info.ActiveStatus[info.CurIndex] || (info.ActiveStatus[info.CurIndex] && info.PrizeStatus[info.CurIndex]));

            // The whole reward button hides once the last entry in PrizeStatus is claimed.
            GameObjectUtil.SetActive(component.reward, !info.PrizeStatus[info.PrizeStatus.Count - 1]);
        }

        /// <summary>
        /// Handles MagicWeapon_ActiveOk. ActiveStatus[1] drives the base activation highlight. The
        /// reward is then redrawn, since its gray state depends on ActiveStatus.
        /// </summary>
        private void RefreshActiveStatus()
        {
            GameObjectUtil.SetActive(component.active_high_img, info.ActiveStatus[1]);
            RefreshFetterPrize(info.Group);
        }

        /// <summary>
        /// data is the list of changed bag item ids. Only each weapon's CostIdList[1] is checked,
        /// and the first match re-sorts the nested scroll once so composable weapons move to the
        /// top.
        /// </summary>
        private void OnCostItemChange(object data)
        {
            List<int> dataNew = data as List<int>;
            if (info == null)
                return;
            foreach (var item in info.MagicWeaponInfoList)
            {
                if (dataNew.Contains(item.CostIdList[1]))
                {
                    var list = info.MagicWeaponInfoList;
                    list = list.OrderByDescending(x => x.IsCanComposeItem).ThenByDescending(x => x.IsActive).ThenBy(x => x.Id).ToList();
                    magicScroll.SetDataList(list);
                    break;
                }
            }
        }

        /// <summary>
        /// Handles MagicWeapon_ResonanceUpgradeOk by relabelling every existing row with the same r
        /// to LevelDB[r + 1] mapping that SetData used. No rows are created here.
        /// </summary>
        private void RefreshLevelStatus()
        {
            for (int i = 0; i < levelList.Count; i++)
            {
                LoadLevelEffect(i, info.LevelDB[i + 1]);
            }
            RefreshFetterPrize(info.Group);
        }

        /// <summary>
        /// Click handler for the reward button. The checks run in order: inactive tier first, then
        /// already claimed, and only then is the request sent with the group and CurIndex. No UI
        /// changes here, because RefreshFetterPrize is wired to MagicWeapon_FetterGetRewardOk.
        /// </summary>
        private void OnGetFetterReward()
        {
            if (info.ActiveStatus[info.CurIndex] == false)
            {
                // activeType 1 names the activation reward, and 2 names resonance with its
                // activeParam level. Any other type leaves typeStr empty in the message.
                int type = info.LevelDB[info.CurIndex - 1].activeType;
                string typeStr = string.Empty;
                switch (type)
                {
                    case 1:
                        typeStr = Singleton<Lang>.Ins.Get("羁绊激活奖励");
                        break;
                    case 2:
                        typeStr = $"{Singleton<Lang>.Ins.Get("共鸣")}{info.LevelDB[info.CurIndex - 1].activeParam}";
                        break;
                }
                TipsUtils.OpenTips(string.Format(Singleton<Lang>.Ins.Get("{0}未达成，奖励未可领取"), typeStr));
                return;
            }

            if (info.PrizeStatus[info.CurIndex] == true)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("奖励已领取，请勿重复操作"));
                return;
            }

            BaseRequester<MagicWeaponRequester>.Ins.OnMagicWeaponFetterGetReward(info.Group, info.CurIndex);
        }

        /// <summary>
        /// Fills level row index from db. The row's lock and claimed icons and its text color
        /// follow ActiveStatus[index + 2]; for example, row 0 showing LevelDB[1] uses
        /// ActiveStatus[2].
        /// </summary>
        private void LoadLevelEffect(int index, MagicWeaponFetterDB db)
        {
            var level = levelList[index].transform;
            // The row template must contain children named lock_img, get_img and resonance_txt.
            Image lockImg = level.Find("lock_img").GetComponent<Image>();
            Image getImg = level.Find("get_img").GetComponent<Image>();
            Text txt = level.Find("resonance_txt").GetComponent<Text>();

            txt.text = $"{Singleton<Lang>.Ins.Get("共鸣")}+{db.activeParam}：{GetAttributeStr(db.ATTR_AttributeStruct)}";

            GameObjectUtil.SetActive(lockImg, !info.ActiveStatus[index + 2]);
            GameObjectUtil.SetActive(getImg, info.ActiveStatus[index + 2]);

            GameObjectUtil.SetActive(level, true);

            if (info.ActiveStatus[index + 2])
                txt.color = ColorUtil.HexToColor("e56e33");
            else
                txt.color = ColorUtil.HexToColor("817146");

            // Rows accept raycasts only when LevelDB has more than five entries, that is, more
            // than four rows.
            level.GetComponent<Image>().raycastTarget = info.LevelDB.Count > 5;
        }

        /// <summary>
        /// Joins each non-zero attribute as name+value, separated by a full-width comma. For
        /// example, entries A=10, B=0, C=5 give "A+10，C+5" in AttrUtils formatting. Null or
        /// all-zero input returns an empty string.
        /// </summary>
        private string GetAttributeStr(Dictionary<int, BigInt> attrDic)
        {
            var valueStr = new StringBuilder();
            var count = 0;
            if (attrDic == null)
                return string.Empty;
            foreach (var item in attrDic)
            {
                if (item.Value == 0)
                    continue;
                if (count > 0)
                    valueStr.Append("，");

                valueStr.Append(AttrUtils.GetAttrName(item.Key) + "+" + AttrUtils.GetAttrValueStr(item.Key, item.Value));
                count++;
            }
            return valueStr.ToString();
        }
    }
}
