/*
 * Shows the prize list and claim buttons for one chest found in the current SavageLand chapter,
 * and closes once the chest-open event arrives. SwitchView unboxes an ad id from the open data,
 * looks the chest up in the chapter for the current map and, when found, runs Refresh. Refresh
 * rebuilds the prize list through LoadData and sets button states from the shared open-box
 * counters and the ad's remaining views. The claim button sends an open request by group id, and
 * the double-reward button starts the ad for the chest's ad id; both refuse when no opens are
 * left. Prize rows are pooled and reused across refreshes.
 */
using System;
using System.Collections.Generic;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class SavageLandChestPopWindow : DoWindow
    {
        public SavageLandChestPopComponent component;
        /// <summary>
        /// The chest row chosen in SwitchView; Refresh, LoadData and every click handler read it,
        /// so they rely on SwitchView having found a chest first.
        /// </summary>
        private SavageLandChestDB db;
        /// <summary>
        /// Pool of instantiated prize rows, grown on demand in LoadData and never shrunk; surplus
        /// rows are hidden instead.
        /// </summary>
        private List<Transform> prizeItemList = new List<Transform>();
        private GameObject prizeItemObj;
        private const int monthCardType = 2;

        public SavageLandChestPopWindow()
        {
            LoadViewPrefab("SavageLand/SavageLandChestPop.prefab");
        }
        
        protected override void OnInited()
        {
            base.OnInited();
            component = new SavageLandChestPopComponent(Transform);
            // Template row cloned for each prize, found by name under the viewport.
            prizeItemObj = component.viewport.transform.Find("item").gameObject;
            component.close_btn.OnClickEvent = Close;
            component.active_btn.OnClickEvent = OnClickActiveAdvert;
            component.advert_btn.OnClickEvent = OnClickAdvertBtn;
            component.get_btn.OnClickEvent = OnClickGetBtn;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_txt.text = AOT.Singleton<Lang>.Ins.Get("宝箱");
            component.des_txt.text = AOT.Singleton<Lang>.Ins.Get("可能会掉落物品");
            component.advert_btn_txt.text = AOT.Singleton<Lang>.Ins.Get("领取x2");
            component.get_btn_txt.text = AOT.Singleton<Lang>.Ins.Get("领奖");
            component.active_txt.text = AOT.Singleton<Lang>.Ins.Get("超值");
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.SavageLand_Chest_Open,OnChestOpen);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.SavageLand_Chest_Open,OnChestOpen);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // The open data must be a boxed int ad id; the unboxing cast throws on null or on any
            // other type.
            int adId = (int) data;
            SavageLandChapterInfo chapterInfo = ManagedSingleton<SavageLandData>.Ins.GetChapterBySceneId(SceneModule.Ins.MapId);
            
            // If the current map has no chapter, or the chapter has no chest for this id, db and
            // the display keep their previous state.
            if (chapterInfo != null && chapterInfo.chestDb.TryGetValue(adId, out var db))
            {
                this.db = db;
                Refresh();
            }
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.contentPanel.transform as RectTransform);
        }

        private void Refresh()
        {
            LoadData();
            // Opens left today, shared by all chests: max 5 with 2 used gives 3, shown as 3/5.
            int leftCount = ManagedSingleton<SavageLandData>.Ins.OpenBoxMax - ManagedSingleton<SavageLandData>.Ins.OpenBoxCount;
            component.num_txt.text = string.Format(AOT.Singleton<Lang>.Ins.Get("剩余次数：{0}/{1}"), leftCount.ToString(),ManagedSingleton<SavageLandData>.Ins.OpenBoxMax.ToString());

            if (leftCount > 0)
            {
                component.get_btn.SetDefault();
                component.advert_btn.SetDefault();
            }
            else
            {
                component.get_btn.SetGray();
                component.advert_btn.SetGray();
            }
            
            // The ad check runs after the open-count check, so the ad button's final gray or
            // default look follows the ad's remaining views.
            AdvertInfo advertInfo = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(db.adId);
            int count = advertInfo.maxCount - advertInfo.useCount;
            component.advert_btn_txt.text = string.Format("{0}x{1}" ,AOT.Singleton<Lang>.Ins.Get("领取") ,db.adCount);
            component.advert_count_txt.text = string.Format(AOT.Singleton<Lang>.Ins.Get("剩余次数：{0}") ,count.ToString());
            
            if (count > 0)
            {
                component.advert_btn.SetDefault();
            }
            else
            {
                component.advert_btn.SetGray();
            }

            // The active button is hidden on every refresh.
            GameObjectUtil.SetActive(component.active_btn, false);
        }

        private void LoadData()
        {
            List<CommonItemData> list = new List<CommonItemData>();
            
            int index = 0;
            // Scans itemRandom for each {...} group in turn; a group without a closing brace ends
            // the scan.
            while ((index = db.itemRandom.IndexOf('{', index)) != -1)
            {
                int end = db.itemRandom.IndexOf('}', index);
                if (end == -1)
                {
                    break;
                }
                
                var idNumStr = db.itemRandom.Substring(index+1,end - index-1);
                // Splitting on both '_' and '=' makes elements 1 and 3 the id and count: a group
                // a_1001=b_5 gives id 1001 and count 5. A group with fewer than four parts throws.
                string[] idNumArr = idNumStr.Split('_','=');
                list.Add(new CommonItemData(int.Parse(idNumArr[1]),int.Parse(idNumArr[3])));
                index = end + 1;
            }
            
            // Fixed currency prizes are appended after the random items.
            if(db.PRIZE_CurrencyStruct != null)
            {
                foreach (var pair in db.PRIZE_CurrencyStruct)
                {
                    list.Add(new CommonItemData(pair.Key, pair.Value));
                }
            }

            foreach (var item in prizeItemList)
            {
                GameObjectUtil.SetActive(item, false);
            }
            
            for (int i = 0; i <list.Count ; i++)
            {
                // The pool grows only when the list is longer than the rows made so far.
                if (prizeItemList.Count < i + 1)
                {
                    var go = UnityEngine.Object.Instantiate(prizeItemObj, component.content.transform);
                    prizeItemList.Add(go.transform);
                }
                LoadPrizeItem(prizeItemList[i], list[i]);
            }
            // Resets the scroll content to its origin 0.1 s later, after the rebuilt rows are in
            // place.
            Timer.Once(0.1f, () =>
            {
                (component.content.transform as RectTransform).anchoredPosition = Vector2.zero;
            });
        }
        
        private void LoadPrizeItem(Transform transform, CommonItemData itemData)
        {
            GameObjectUtil.SetActive(transform, true);
            Image bg = transform.GetComponent<Image>();
            Image icon = transform.Find("item_icon").GetComponent<Image>();
            Text itemNumTxt = transform.Find("item_num_txt").GetComponent<Text>();
            LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemData.ItemBaseDB.quality),bg);
            LoadTex2d(UIAssetDefine.AtLoadItem + itemData.ItemBaseDB.icon,icon);
            itemNumTxt.text = itemData.GetNumStr();

            transform.GetComponent<S3Button>().OnClickEvent = () =>
            {
                TipsUtils.OpenCommonItemPop(itemData.Id);
            };   
        }

        private void OnClickActiveAdvert()
        {
            SystemId.Open(83);
            Close();
        }

        private void OnClickAdvertBtn()
        {
            // The shared open limit is checked before the ad limit, so an exhausted open count
            // shows only its own tip.
            if (ManagedSingleton<SavageLandData>.Ins.OpenBoxMax - ManagedSingleton<SavageLandData>.Ins.OpenBoxCount <= 0) {
                //今日开宝箱的次数已用完
                TipsUtils.OpenLangTips("今日开宝箱的次数已用完");
                return;
            }

            AdvertInfo advertInfo = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(db.adId);
            if (advertInfo.maxCount - advertInfo.useCount <= 0) {
                TipsUtils.OpenLangTips("广告次数已用完");
                return;
            }
            ManagedSingleton<AdvertModule>.Ins.WatchAdvert(db.adId);
        }

        private void OnClickGetBtn()
        {
            if (ManagedSingleton<SavageLandData>.Ins.OpenBoxMax - ManagedSingleton<SavageLandData>.Ins.OpenBoxCount <= 0) {
                //今日开宝箱的次数已用完
                TipsUtils.OpenLangTips("今日开宝箱的次数已用完");
                return;
            }
            
            // The window stays open until SavageLand_Chest_Open is raised, which OnChestOpen
            // answers by closing.
            BaseRequester<SavageLandRequester>.Ins.SavageLandChestOpen(db.groupId);
        }

        private void OnChestOpen()
        {
            Close();
        }
    }
}
