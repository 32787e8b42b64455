/*
 * Popup that lists summon odds per quality for the current pool level and, when there is one, the
 * next. SwitchView takes a Data object, and LoadData sizes the panel, sets the level labels and
 * fills one row per pool entry. Rows already in the content are reused, and the loaded row prefab
 * is cloned for any extra entries. A null nextPool means the top level: the level shows MAX and
 * the second odds column stays empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play {
    public class CallOddsPopWindow : DoWindow {
        /// <summary>
        /// Arguments for SwitchView. Pool entries are indexed by quality, and nextPool, when set,
        /// must be at least as long as curPool.
        /// </summary>
        public class Data {
            public string titleTxt;
            public string desTxt;
            public int level;
            public float[] curPool;
            public float[] nextPool;
        }
        private CallOddsPopComponent component;
        /// <summary>
        /// Rows kept across openings; the list starts with the children of the content and grows as
        /// needed.
        /// </summary>
        private List<Transform> oddsItems = new List<Transform>();
        private GameObject callOddsItemObj;
        public CallOddsPopWindow() {
            LoadViewPrefab("Call/CallOddsPop.prefab");
            // Row template used when the pool has more entries than there are rows.
            LoadItemPrefab<GameObject>("UI/Call/Item/CallOddsItem.prefab", (asset) => {
                callOddsItemObj = asset;
            });
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas) {
            areas.Add(AreaType.PopArea, component.container.GetComponent<RectTransform>());
        }

        protected override void OnInited() {
            base.OnInited();
            component = new CallOddsPopComponent(Transform);
            foreach (Transform item in component.content.transform)
            {
                oddsItems.Add(item);
            }
            component.mask.OnClickEvent = Close;
            component.close_btn.OnClickEvent = Close;
        }

        public override void SwitchView(int systemId, object data = null) {
            base.SwitchView(systemId, data);
            // data must be a Data instance; otherwise callType is null and the next line throws.
            var callType = data as CallOddsPopWindow.Data;
            component.title_txt.text = callType.titleTxt;
            component.des_txt.text = callType.desTxt;
            LoadData(callType.level, callType.curPool, callType.nextPool);
        }

        protected override void OnShow() {
            base.OnShow();
            GameObjectUtil.SetActive(component.mask, true);
        }

        protected override void OnHide() {
            GameObjectUtil.SetActive(component.mask, false);
            base.OnHide();
        }

        void LoadData(int level, float[] curPool, float[] nextPool) {
            (component.container.transform as RectTransform).sizeDelta = new Vector2(653, 240 + 37 * curPool.Length);
            component.cur_level_txt.text = string.Format(Lang.Ins.Get("当前等级：{0}"), nextPool != null ? level.ToString() : "MAX"); 
            GameObjectUtil.SetActive(component.next_level_txt, nextPool != null);
            if(nextPool != null) {
                component.next_level_txt.text = string.Format(Lang.Ins.Get("下一等级：{0}"), (level + 1).ToString());
            }
            foreach (Transform item in oddsItems) {
                GameObjectUtil.SetActive(item, false);
            }
            // Row i shows quality i.
            for (int i = 0; i < curPool.Length; i++) {
                if (oddsItems.Count < i + 1) {
                    GameObject obj = GameObject.Instantiate(callOddsItemObj, component.content.transform);
                    oddsItems.Add(obj.transform);
                }
                // Stored odds are divided by 10000 and shown with four decimals and a percent
                // sign: 12500 becomes 1.2500%.
                OddsItem(oddsItems[i], i, (curPool[i] / 10000.00f).ToString("0.0000") + "%", nextPool == null ? "" : (nextPool[i] / 10000.00f).ToString("0.0000") + "%");
            }
        }

        void OddsItem(Transform oddsItem, int quality, string odds1, string odds2) {
            GameObjectUtil.SetActive(oddsItem, true);
            Image quality_ima = oddsItem.Find("quality_ima").GetComponent<Image>();
            Text quality_txt = oddsItem.Find("quality_txt").GetComponent<Text>();
            Image odds_bg_ima = oddsItem.Find("odds_bg_ima").GetComponent<Image>();
            Image odds_ima = oddsItem.Find("odds_ima").GetComponent<Image>();
            Text odds_txt1 = oddsItem.Find("odds_txt1").GetComponent<Text>();
            Text odds_txt2 = oddsItem.Find("odds_txt2").GetComponent<Text>();

            LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaPoolImg(quality), quality_ima);
            quality_txt.text = UIConfigure.GetHeroQuaStr(quality);
            LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetCallOddsQuaBgImg(quality), odds_bg_ima);
            LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetCallOddsQuaImg(quality), odds_ima);
            odds_txt1.text = odds1;
            // An empty second value hides the next-level column for that row.
            GameObjectUtil.SetActive(odds_txt2, !string.IsNullOrEmpty(odds2));
            if(!string.IsNullOrEmpty(odds2)) {
                odds_txt2.text = odds2;
            }
        }
    }
}
