/*
 * The list, selection and detail logic of the god protect main window. The id list is padded with
 * -1 cells at both ends. curIdIndex is an index into that padded list, and selectedId and GetInfo
 * are derived from it. Selection changes through ScrollToId, used for taps, the preferred id and
 * external calls, and through ListenerScale while dragging; both end in RefreshInfo, which
 * rebuilds the panel from GodProtectAbsData. Buttons check conditions here before sending requests
 * through GodProtectRequester. Watched events refresh only the parts they affect. Cultivation can
 * stop and open GodProtectTipWindow, then resume when that window's confirmation event comes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.Event;
using AOT;
using HotUpdate.UIExtern;
using SuperScrollView;

namespace HotUpdate.Play
{
    public partial class GodProtectWindow
    {
        /// <summary>
        /// Returns -1 while nothing is selected or when curIdIndex points at a padding cell.
        /// </summary>
        private int selectedId => GetIdByIndex(curIdIndex);

        /// <summary>
        /// The asset id loaded into unit, or -1 when there is no model, so the first RefreshModel
        /// call always loads.
        /// </summary>
        private int unitAsset = -1;
        private int curIdIndex = -1;
        private UIUnit unit;

        /// <summary>
        /// The centred cell is drawn at scale 1. Cells one item width or more from the centre are
        /// drawn at 0.8, and cells in between are interpolated.
        /// </summary>
        private const float CURRENT_SCALE = 1f;
        private const float OTHER_SCALE = 0.8f;

        /// <summary>
        /// This many -1 cells go on each side so the first and last real ids can still scroll to
        /// the centre.
        /// </summary>
        private const int EMPTY_COUNT = 1;
        private float itemWidth;
        private float viewportWidth;

        /// <summary>
        /// The padded id list given to the scroll list. An index here is the same as a cell index
        /// and as curIdIndex.
        /// </summary>
        private List<int> lstIds;

        //加载创建Id列表
        private void LoadIdList()
        {
            inited = true;
            if (lstIds != null)
            {
                lstIds.Clear();
                lstIds = null;
            }
            lstIds = GodProtectAbsData.Ins.GetAllId();
            // For example, ids [101, 102, 103] become [-1, 101, 102, 103, -1], which puts 102 at
            // index 2.
            lstIds.InsertRange(0, Enumerable.Repeat(-1, EMPTY_COUNT).ToList());
            lstIds.InsertRange(lstIds.Count, Enumerable.Repeat(-1, EMPTY_COUNT).ToList());
            // The data is bound starting at cell 0 with top alignment; selection is applied later
            // by ScrollToId.
            idScrollList.OnlySetData(lstIds, 0, Alignment.Top);
        }

        //刷新Id列表
        private void RefreshIdList()
        {
            // This only redraws the existing cells and does not reread the ids, so lstIds stays as
            // LoadIdList built it.
            idScrollList.RefreshAllItem();
        }

        //筛选默认选择的列表节点
        //优先级：
        //1.同行神佑
        //2.可升级
        //3.可修炼
        //4.第一个
        private void PriorSelectId()
        {
            // Selection order: the current together god protect; otherwise the first upgradable id
            // in list order, which ends the loop; otherwise the first cultivatable id seen before
            // that point; otherwise the first id. For example, if 101 can be cultivated and 103
            // can be upgraded, 103 is chosen.
            var lst = GodProtectAbsData.Ins.GetAllId();
            var selectId = lst[0];
            if (GodProtectAbsData.Ins.CurTogetherGodProtect != null)
            {
                selectId = GodProtectAbsData.Ins.CurTogetherGodProtect.Id;
            }
            else
            {
                var upgradeId = -1;
                var cultivateId = -1;
                for (int i = 0; i < lst.Count; i++)
                {
                    var id = lst[i];
                    if (GodProtectAbsData.Ins.CheckCanUpgrade(id))
                    {
                        upgradeId = id;
                        break;
                    }
                    else if (cultivateId < 0 && GodProtectAbsData.Ins.CheckCanCultivateUpgrade(id))
                    {
                        cultivateId = id;
                    }
                }
                // Only positive ids count as found, since -1 marks none.
                if (upgradeId > 0)
                {
                    selectId = upgradeId;
                }
                else if (cultivateId > 0)
                {
                    selectId = cultivateId;
                }
            }
            ScrollToId(selectId, 3000);
        }

        //滑动到与Id对应的列表节点
        private void ScrollToId(int id, int speed = 1000, bool isForce = false)
        {
            // The call does nothing for negative ids (which include padding), for ids not in
            // lstIds, and when the id is already current unless isForce is set.
            if (id < 0)
            {
                return;
            }
            var posIndex = lstIds.FindIndex(i => i == id);
            if (posIndex < 0)
            {
                return;
            }
            if (curIdIndex == posIndex && !isForce)
            {
                return;
            }
            // curIdIndex is set before the scroll animation finishes, so the panel shows the
            // target at once and the drag-end snap aims at it.
            idScrollList.SrollToCell(posIndex, speed);
            curIdIndex = posIndex;
            RefreshInfo();
        }

        private void ListenerScale()
        {
            // A content offset of at least half a cell to the right means the list is pulled past
            // its start, and no cell is rescaled or selected.
            var idx = idScrollList.ScrollRect2.Content.anchoredPosition.x;
            if (idx >= itemWidth / 2)
            {
                return;
            }
            // Example: with itemWidth 200 and offset -430, |−430/200| = 2.15 rounds to 2, plus 1
            // gives 3. At offset 0 the result is 1, the index of the first real id after the
            // padding. It is then compared with the loop position i.
            var curIdx = (int)Math.Round(Mathf.Abs(idx / itemWidth), 0) + 1;
            var allCell = idScrollList.GetAllCellItemDelegate();
            for (int i = 0; i < allCell.Count; i++)
            {
                var c = allCell[i] as GodProtectItem;
                idx = c.Transform.GetComponent<RectTransform>().anchoredPosition.x;
                idx += idScrollList.ScrollRect2.Content.anchoredPosition.x;
                // del is the viewport centre. Example: viewport 600 and item 200 give del 300. A
                // cell at 360 is 60 away, so t is 0.3 and the scale is lerp(1, 0.8, 0.3) = 0.94.
                // Cells at 100 or less, or at 500 or more, get 0.8.
                var del = viewportWidth / 2;
                if (idx <= del - itemWidth || idx >= del + itemWidth)
                {
                    c.SetScale(Vector3.one * OTHER_SCALE);
                    continue;
                }
                idx = Mathf.Abs(idx - del);
                var t = idx / itemWidth;
                c.SetScale(Vector3.Lerp(Vector3.one * CURRENT_SCALE, Vector3.one * OTHER_SCALE, t));
                // Only the cell at position curIdx moves the selection, and only when it is a real
                // id and not already current; padding cells are never selected.
                if (i != curIdx || c.Id < 0 || curIdIndex == c.CellIdx)
                {
                    continue;
                }
                curIdIndex = c.CellIdx;
                RefreshInfo();
            }
        }

        public int GetIdByIndex(int index)
        {
            // Out-of-range or missing lists give the same -1 as a padding cell.
            if (lstIds == null || lstIds.Count == 0 || index < 0 || index >= lstIds.Count)
            {
                return -1;
            }
            return lstIds[index];
        }

        private GodProtectInfo GetInfo()
        {
            // This may return null, for example for -1; every caller below except
            // OnClickCultivateBtn and OnLevelChange checks for that.
            return GodProtectAbsData.Ins.GetInfo(selectedId);
        }

        //刷新当前信息
        private void RefreshInfo()
        {
            var info = GetInfo();
            if (info == null)
            {
                // A null info leaves the whole panel as it was.
                return;
            }
            var db = info.GodProtectDB;
            if (info.IsActive)
            {
                var skillDB = info.GodProtectSkillDB;
                component.lv_Txt.text = info.Level.ToString();
                component.skillName_Txt.text = Lang.Ins.DBGet(skillDB.name);
                component.skillDes_Txt.text = TipsUtils.DescribeChange(skillDB.descId, skillDB.describeParam);
                LoadTex2d(UIAssetDefine.AtLoadGodProtect + db.headIcon, component.godHead_Ima);
                // A positive model id shows the 3D model and hides the 2D icon. uiModelPos is
                // split on commas into x, y and z, so "0,-1.5,0" gives (0, -1.5, 0). Without a
                // model, the share icon is shown and any model is released.
                if (db.model > 0)
                {
                    RefreshModel(db.model);
                    var pos = db.uiModelPos.Split(',');
                    SetModelPos(new Vector3(float.Parse(pos[0]), float.Parse(pos[1]), float.Parse(pos[2])));
                    GameObjectUtil.SetActive(component.godIcon_Ima, false);
                }
                else
                {
                    LoadTex2d(UIAssetDefine.AtLoadGodProtect + db.shareIcon, component.godIcon_Ima);
                    ClearModel();
                    GameObjectUtil.SetActive(component.godIcon_Ima, true);
                }
                // At max level the full-level image replaces the cost and the upgrade button, but
                // the cost, cultivate and together refreshes still run.
                bool isMax = info.IsMaxLevel;
                GameObjectUtil.SetActive(component.fullLevel_Ima, isMax);
                GameObjectUtil.SetActive(component.upgradeCost, !isMax);
                GameObjectUtil.SetActive(component.upgrade_Btn, !isMax);
                RefreshUpgradeCost();
                RefreshCultivateBtn();
                RefreshTogetherBtn();

            }
            else
            {
                var unlockCondition = GodProtectAbsData.Ins.GetOpenCondition(info);
                // An integer condition is a task id and shows that task's index. Any other
                // condition is read as "a=b" stage numbers, so "3=12" is shown with 3 and 12.
                if (int.TryParse(unlockCondition, out int unlockId))
                {
                    component.unlock_Txt.text = string.Format(Lang.Ins.Get("解锁条件：完成引导任务{0}开启"), DB.Get<TaskDB>(unlockId).index);
                }
                else
                {
                    var conditionArr = unlockCondition.Split('=');
                    component.unlock_Txt.text = Lang.Ins.Get("解锁条件：通过关卡{0}-{1}", int.Parse(conditionArr[0]), int.Parse(conditionArr[1]));
                }
                // Native size and scale are set in the load callback, so the scale is applied
                // after the image has its loaded size.
                LoadTex2d(UIAssetDefine.AtLoadGodProtect + db.shareBlackIcon, component.godIcon_Ima, () =>
                {
                    component.godIcon_Ima.SetNativeSize();
                    component.godIcon_Ima.transform.localScale = new Vector2(db.shareBlackIconScale, db.shareBlackIconScale);
                });
                ClearModel();
                GameObjectUtil.SetActive(component.godIcon_Ima, true);
            }
            // hD is active when AttempOpen returns true for this info, whether or not it is
            // active.
            GameObjectUtil.SetActive(component.hD, GodProtectAbsData.Ins.AttempOpen(info));
            component.des_Txt.text = Lang.Ins.DBGet(db.openDesc);
            component.name_Txt.text = Lang.Ins.DBGet(db.name).GetVertical();

            LoadTex2d(UIAssetDefine.AtLoadGodProtect + UIConfigure.GetGodProtectWuXingDiBg(info.GodProtectDB.wuxing), component.godQua_Ima);
            UIConfigure.SetWuXingIcon(info.GodProtectDB.wuxing, this, component.qua_Ima);
            // lockGroup and infoGroup are always toggled opposite to each other by IsActive.
            GameObjectUtil.SetActive(component.lockGroup, !info.IsActive);
            GameObjectUtil.SetActive(component.infoGroup, info.IsActive);

            RefreshCoin1();
            RefreshCoin2();
        }

        public void RefreshModel(int asset)
        {
            // The same asset is not loaded twice. An existing unit loads the new asset in place;
            // otherwise a UIUnit is taken from UnitFactory and parented under modelParent.
            if (unitAsset == asset)
            {
                return;
            }
            // unitAsset is recorded before loading, so repeat calls with this asset return early.
            unitAsset = asset;
            if (unit != null)
            {
                unit.LoadUnitMode(asset);
                return;
            }
            unit = UnitFactory.Ins.Take<UIUnit>(15);
            unit.SetParent(component.modelParent.transform);
            unit.LoadUnitMode(unitAsset);
            unit.doShow = true;
            unit.Body.SetActive(true);
        }

        private void SetModelPos(Vector3 pos)
        {
            // Without a unit this does nothing, which is why RefreshInfo calls RefreshModel first.
            if (unit == null)
            {
                return;
            }
            unit.Body.SetPostion(pos);
        }

        private void ClearModel()
        {
            if (unit != null)
            {
                // The unit is released and then returned to UnitFactory. Resetting unitAsset to -1
                // makes the next RefreshModel take a new unit and load again.
                unit.Release();
                UnitFactory.Ins.Recover(unit);
                unit = null;
                unitAsset = -1;
            }
        }

        //刷新升级花费
        private void RefreshUpgradeCost()
        {
            var info = GetInfo();
            if (info == null)
            {
                return;
            }
            var itemId = info.UpgradeCostId;
            var itemDB = BagData.Ins.GetItemBaseDB(itemId);
            LoadTex2d(UIAssetDefine.AtLoadItem + itemDB.icon, component.upgradeCost_Img);
            var have = BagData.Ins.GetBagItemCount(itemId);
            // The cost number turns red when the bag holds less than needed; for example 3 held
            // against 5 needed shows red.
            component.upgradeCost_Txt.color = have >= info.UpgradeCostNum ? Color.white : Color.red;
            component.upgradeCost_Txt.text = info.UpgradeCostNum.ToString();
            // Red dots on the upgrade and cultivate buttons come from CheckUpgrade and
            // CheckCultivate for the current info.
            GameObjectUtil.SetActive(component.Upgrade_BtnHDI, GodProtectAbsData.Ins.CheckUpgrade(info));
            GameObjectUtil.SetActive(component.ShenQi_BtnHDI, GodProtectAbsData.Ins.CheckCultivate(info));
        }

        /// <summary>
        /// The last item ids shown; icons are reloaded only when they change. OnBagItemChange also
        /// uses them to decide which counts to refresh.
        /// </summary>
        private int costId1 = 0;
        private int costId2 = 0;

        //刷新消耗1的信息
        private void RefreshCoin1()
        {
            var info = GetInfo();
            if (info == null)
            {
                return;
            }
            var id = GetInfo().UpgradeCostId;
            if (costId1 != id)
            {
                costId1 = id;
                var itemDB = BagData.Ins.GetItemBaseDB(costId1);
                LoadTex2d(UIAssetDefine.AtLoadItem + itemDB.icon, component.costItem1_Img);
            }
            // The held count is rewritten on every call, even when the icon was kept.
            component.costItem1_Txt.text = BagData.Ins.GetBagItemCount(costId1).ToString();
            GameObjectUtil.SetActive(component.ShenQi_BtnHDI, GodProtectAbsData.Ins.CheckCultivate(info));
        }

        //刷新消耗2的信息
        private void RefreshCoin2()
        {
            var info = GetInfo();
            if (info == null)
            {
                return;
            }
            var id = info.CultivateCostId;
            if (costId2 != id)
            {
                costId2 = id;
                var itemDB = BagData.Ins.GetItemBaseDB(costId2);
                LoadTex2d(UIAssetDefine.AtLoadItem + itemDB.icon, component.costItem2_Img);
            }
            component.costItem2_Txt.text = BagData.Ins.GetBagItemCount(costId2).ToString();
        }

        //升级神佑
        private void OnClickUpgradeBtn()
        {
            var info = GetInfo();
            if (info == null)
            {
                return;
            }
            // Checks run in this order: locked, max level, then item count. The request is sent
            // only if all pass; the panel then updates through God_Protect_Level_Change.
            if (!info.IsActive)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("神佑尚未解锁，无法升级"));
                return;
            }
            if (info.IsMaxLevel)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("当前神佑等级已满级，无需升级"));
                return;
            }
            if (!TipsUtils.CheckItemEnough(info.UpgradeCostId, info.UpgradeCostNum, true, Lang.Ins.Get("{0}不足，无法升级")))
            {
                return;
            }
            BaseRequester<GodProtectRequester>.Ins.Upgrade(info.Id);
        }

        //刷新同行按钮文字
        private void RefreshTogetherBtn()
        {
            var info = GetInfo();
            if (info == null)
            {
                return;
            }

            // Together state is checked per team, using GodProtectAbsData's current TeamId and
            // this id.
            var isTogether = GodProtectAbsData.Ins.CheckTogether(GodProtectAbsData.Ins.TeamId, info.Id);
            component.tongZaiBtn_Txt.text = isTogether ? Lang.Ins.Get("解除同行") : Lang.Ins.Get("同行");
        }

        //同行设置
        private void OnClickTogetherBtn()
        {
            var info = GetInfo();
            if (info == null)
            {
                return;
            }
            var isTogether = GodProtectAbsData.Ins.CheckTogether(GodProtectAbsData.Ins.TeamId, info.Id);
            // The button toggles: it sets together when not together and releases it otherwise.
            // The label updates in OnTogetherChange.
            if (!isTogether)
            {
                BaseRequester<GodProtectRequester>.Ins.SetTogether(info.Id, GodProtectAbsData.Ins.TeamId);
            }
            else
            {
                BaseRequester<GodProtectRequester>.Ins.ReleaseTogether(info.Id, GodProtectAbsData.Ins.TeamId);
            }
        }


        //刷新修炼按钮状态
        private void RefreshCultivateBtn()
        {
            var info = GetInfo();
            if (info == null)
            {
                return;
            }
            // The cultivate button is unlocked only when the god protect is active, system 94 is
            // open (the same id checked by OnClickShenQiBtn and OnSystemFunctionOpen), and
            // CheckCultivateOpenCondition(1) is positive.
            if (info.IsActive && SystemOpener.Ins.IsOpened(94) && info.CheckCultivateOpenCondition(1) > 0)
            {
                GameObjectUtil.SetActive(component.shenQiBtnLock, false);
                component.shenQi_Btn.SetDefault();
            }
            else
            {
                GameObjectUtil.SetActive(component.shenQiBtnLock, true);
                component.shenQi_Btn.SetGray(false);
            }
        }

        //打开神佑修炼界面
        private void OnClickShenQiBtn()
        {
            var info = GetInfo();
            if (info == null)
            {
                return;
            }
            var systemId = 94;
            if (!SystemOpener.Ins.IsOpened(systemId))
            {
                TipsUtils.OpenTips(SystemOpener.Ins.GetUnSystemOpenTip(systemId));
                return;
            }
            // The open state is a "type=num" string: type 1 reports a god protect level and type 2
            // a VIP level. For example, "1=10" shows the level 10 message.
            if (info.CheckCultivateOpenCondition(1) <= 0)
            {
                var parameter = info.GetCultivateOpenState(1).Split('=');
                var type = int.Parse(parameter[0]);
                var num = int.Parse(parameter[1]);
                if (type == 1)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("神佑达到{0}级开启", num));
                    return;
                }
                if (type == 2)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("VIP等级达到{0}级开启", num));
                    return;
                }
            }
            else
            {
                // The cultivate window receives selectedId as its data.
                Singleton<WindowManager>.Ins.Open<GodProtectCultivateWindow>(UIRootType.PopUI, selectedId);
            }
        }

        //打开神佑遗物界面
        private void OnClickRelicBtn()
        {
            SystemId.Open(80, selectedId);
        }

        //打开神佑升级提示界面
        private void OnClickTipBtn()
        {
            // GodProtectUpgradeWindow reads the skill DB and next-level skill DB from the info
            // passed here.
            Singleton<WindowManager>.Ins.Open<GodProtectUpgradeWindow>(UIRootType.PopUI, GetInfo());
        }

        //按下修炼按钮
        private void OnClickCultivateBtn()
        {
            var info = GetInfo();
            // Every path that stops here sends God_Protect_StopConfirmCultivate.
            // isConfirmCultivate is cleared only after the request is sent.
            if (info.CultivateIsAllLock)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("当前词条已全部锁定，无法修炼"));
                Singleton<EventModule>.Ins.TriggerEvent(EventId.God_Protect_StopConfirmCultivate, null, null);
                return;
            }
            if (!TipsUtils.CheckItemEnough(info.CultivateCostId, info.CultivateCostNum, true, Lang.Ins.Get("{0}不足，无法修炼")))
            {
                Singleton<EventModule>.Ins.TriggerEvent(EventId.God_Protect_StopConfirmCultivate, null, null);
                return;
            }
            // Without confirmation, any unlocked entry with quality 4 or more opens
            // GodProtectTipWindow and stops. When IsFastCul is set, every entry is skipped, so no
            // popup appears. Confirming in the popup comes back through OnClickTipConfirmBtn with
            // the flag set to true.
            if (!isConfirmCultivate)
            {
                foreach (var item in info.Attrs)
                {
                    if (info.GetCultivateLockState(item.Key) || GodProtectAbsData.Ins.GetAttrQua(item.Value.Type, item.Value.Value) < 4 || GodProtectAbsData.Ins.IsFastCul)
                    {
                        continue;
                    }
                    Singleton<WindowManager>.Ins.Open<GodProtectTipWindow>(UIRootType.PopUI, null);
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.God_Protect_StopConfirmCultivate, null, null);
                    return;
                }
            }
            BaseRequester<GodProtectRequester>.Ins.Cultivate(selectedId);
            isConfirmCultivate = false;
        }

        /// <summary>
        /// 神佑界面屏蔽等级提示二次弹窗！
        /// </summary>
        private bool isConfirmCultivate = false;
        private void OnClickTipConfirmBtn(object isConfirm)
        {
            // The event payload must be a bool, which GodProtectTipWindow sends as true.
            isConfirmCultivate = (bool)isConfirm;
            OnClickCultivateBtn();
        }

        //按下神佑列表
        public void OnClickGodProtectItem(GodProtectItem item)
        {
            // A tap scrolls at the default speed of 1000 and does nothing if the item is already
            // selected or is padding.
            ScrollToId(item.Id);
        }

        //神佑状态发生变换
        private void OnLevelChange(object d)
        {
            int id = (int)d;
            // Changes to other ids are ignored. When the new level is 1, the list cells are also
            // redrawn.
            if (id == selectedId)
            {
                RefreshInfo();
                RefreshCultivateBtn();
                if (GetInfo().Level == 1)
                {
                    RefreshIdList();
                }
            }
        }

        private void OnTogetherChange(object d)
        {
            // The payload is a team id, and only the current team triggers a refresh.
            int teamId = (int)d;
            if (teamId == GodProtectAbsData.Ins.TeamId)
            {
                RefreshTogetherBtn();
                RefreshIdList();
            }
        }

        //某类神佑修炼词条发生锁定状态变更
        private void OnCultivateLockStateChange(object d)
        {
            int id = (int)d;
            // Integer division by 10 gives the god protect id; for example, 1013 gives 101.
            var godId = id / 10;
            if (godId == selectedId)
            {
                var info = GetInfo();
                GameObjectUtil.SetActive(component.ShenQi_BtnHDI, GodProtectAbsData.Ins.CheckCultivate(info));
                RefreshIdList();
            }
        }

        //道具有变更
        private void OnBagItemChange(object d)
        {
            var list = d as List<int>;
            // Only the first matching cost is refreshed because of the else-if. The list is then
            // rebound on every bag change, starting one cell before curIdIndex; for example,
            // curIdIndex 3 starts at cell 2.
            if (list.Contains(costId1))
            {
                RefreshCoin1();
                RefreshUpgradeCost();
            }
            else if (list.Contains(costId2))
            {
                RefreshCoin2();
                RefreshUpgradeCost();
            }
            idScrollList.OnlySetData(lstIds, curIdIndex - 1, Alignment.Top);
        }

        //系统功能开启
        private void OnSystemFunctionOpen(object d)
        {
            var systemId = (int)d;
            // Only system 94, the one that gates cultivation, changes this window.
            if (systemId == 94)
            {
                RefreshCultivateBtn();
            }
        }

        //按下唤醒按钮
        private void OnClickWakeBtn()
        {
            var info = GetInfo();
            if (info == null)
            {
                return;
            }
            if (info.IsActive)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("当前神佑已解锁，无需唤醒"));
                return;
            }
            // An inactive god protect is woken only when AttempOpen returns true; otherwise a tip
            // is shown and no request is sent.
            if (GodProtectAbsData.Ins.AttempOpen(info))
            {
                BaseRequester<GodProtectRequester>.Ins.OpenGodProtect(info.Id);
            }
            else
            {
                TipsUtils.OpenTips("任务未达标，无法唤醒");
            }
        }
    }
}
