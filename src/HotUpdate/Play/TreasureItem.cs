/*
 * Drives one reusable cell of the treasure list in TreasureWindow: Initialize finds the cell's
 * widgets once, SetData binds it to a TreasureInfo, moves the HDManager registration to that
 * treasure and redraws, and OnClear drops the registration. Selection and equipped markers are
 * updated separately.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using System;
using AOT;
using HotUpdate.Socket;
using System.Linq;

namespace HotUpdate.Play {
    public class TreasureItem : LoopScrollCellItemDelegate
    {
        private Image bg_img;
        private Image icon_img;
        private GameObject equip_img; //穿戴中
        private GameObject level_bg_img; //等级
        private Text level_txt; //等级
        private GameObject selected_img; //是否选中
        private GameObject HD;
        private TreasureWindow win;
        private TreasureInfo treasureInfo;

        public TreasureItem(TreasureWindow win)
        {
			this.win = win;
		}

        /// <summary>
        /// Must run before SetData, since Refresh uses the references found here; the background
        /// Image is on the cell root itself.
        /// </summary>
        public override void Initialize(LoopScrollCellItem item, Transform transform)
		{
			base.Initialize(item, transform);
			
            bg_img = transform.GetComponent<Image>();
            icon_img = transform.Find("icon_img").GetComponent<Image>();
            equip_img = transform.Find("equip_img").gameObject;
            level_bg_img = transform.Find("level_bg_img").gameObject;
            level_txt = level_bg_img.transform.Find("level_txt").GetComponent<Text>();
            selected_img = transform.Find("selected_img").gameObject;
            HD = transform.Find("HD").gameObject;
        }

        public override void OnClear()
		{
			Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(33, treasureInfo.db.group, treasureInfo.db.id), false);
			base.OnClear();
		}

        /// <summary>
        /// A reused cell releases the previous treasure's HD registration before registering the
        /// new one, so the old id is not left bound to this cell's HD object; the null check covers
        /// the first bind. 33 matches TreasureModule's systemId.
        /// </summary>
        public override void SetData(object data)
		{		
			base.SetData(data);
			if (treasureInfo != null)
			{
				Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(33, treasureInfo.db.group, treasureInfo.db.id), false);
			}
			treasureInfo = data as TreasureInfo;
			Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(33, treasureInfo.db.group, treasureInfo.db.id), HD);
			Refresh();	
		}

        public override void OnSelectedChanged()
		{
			base.OnSelectedChanged();
            GameObjectUtil.SetActive(selected_img, IsSelected);
		}

        //检查当前圣物是否装备
        public void RefreshEquipStatus()
        {
            TreasureInfo[] teamTreasureInfos = ManagedSingleton<TreasureData>.Ins.GetTreasureInfoByTeamId(ManagedSingleton<ActorData>.Ins.MainTeamId);
            GameObjectUtil.SetActive(equip_img, teamTreasureInfos.Contains(treasureInfo));
        }

        private void Refresh()
        {
            win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaHexagonImg(treasureInfo.db.quality), bg_img); //加载圣物icon背景
            // Level 0 is drawn as inactive: both images are grayed and the level badge hidden;
            // level 3 shows normal colors and a badge reading "3".
            bg_img.Gray(treasureInfo.level == 0);
            win.LoadTex2d(UIAssetDefine.AtLoadItem + treasureInfo.db.icon, icon_img); //加载圣物icon
            icon_img.Gray(treasureInfo.level == 0);
            RefreshEquipStatus();

            GameObjectUtil.SetActive(level_bg_img, treasureInfo.level != 0);
            level_txt.text = $"{treasureInfo.level}";  //等级
        }
    }
}
