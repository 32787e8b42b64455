/*
 * Shows the current encounter in a popup. The window reads the active EncounterInfo from
 * EncounterData and fills in the title, description, button label and prize rows, plus a boss
 * model for non-chest types. A one-second countdown closes the window once the end time passes.
 * The action button branches by encounter type into a call request, a team dungeon entry or an
 * advert. For the free-chest type the prize pool is a fixed set of slot wrappers, and a
 * FreeChestStart event spins the selector onto the won slot before the prize is shown and the
 * encounter is ended.
 */
using System;
using System.Collections.Generic;
using AOT;
using DG.Tweening;
using HotUpdate;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class EncounterWindow : DoWindow
    {
        /// <summary>
        /// UI references built in OnInited; every other method reads widgets through this, so
        /// nothing that touches it may run before OnInited.
        /// </summary>
        private EncounterComponent component;
        /// <summary>
        /// Encounter being shown; it is re-read from EncounterData on show and on each Refresh, and
        /// may be null, in which case Refresh and OnStartEncounter return early.
        /// </summary>
        private EncounterInfo CurInfo;
        /// <summary>
        /// Remaining time, recomputed on each tick as end time minus server time.
        /// </summary>
        private long countDown;
        /// <summary>
        /// Template for prize rows; set by the prefab load callback in the constructor and cloned
        /// by LoadOtherPrize when the pool must grow.
        /// </summary>
        private GameObject itemObj;
        
        /// <summary>
        /// Pool of prize rows that only grows; rows beyond the current prize count are hidden
        /// rather than destroyed.
        /// </summary>
        private List<EncounterPrizeItem> prizeItems;
        
        /// <summary>
        /// One wrapper per child already placed under prizeContent, so the prefab fixes its length
        /// and LoadFreeChestPrize loops over it.
        /// </summary>
        private List<EncounterFreeChestItem> freeChestList;
        
        /// <summary>
        /// Boss model; null when none is loaded, reused by OnShowBossRes and handed back to the
        /// factory by UnLoadModel.
        /// </summary>
        private UIUnit unit;
        

        public EncounterWindow()
        {
            LoadViewPrefab("Encounter/Encounter.prefab");
            
            // The asset arrives through this callback, so itemObj stays null until it fires.
            LoadItemPrefab<GameObject>("UI/Encounter/EncounterPrizeItem.prefab", (asset =>
            {
                itemObj = asset;
            }));
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Reads component, which is only created in OnInited, so this depends on OnInited
            // having run first.
            areas.Add(AreaType.PopArea,component.mainArea.GetComponent<RectTransform>());
        }
        
        protected override void OnInited()
        {
            base.OnInited();
            
            component = new EncounterComponent(Transform);

            prizeItems = new List<EncounterPrizeItem>();
            freeChestList = new List<EncounterFreeChestItem>();
            
            // Wraps each existing child in order, so slot i is later paired with PrizeList[i].
            for (int i = 0;  i < component.prizeContent.transform.childCount; i++)
            {
                freeChestList.Add(new EncounterFreeChestItem(component.prizeContent.transform.GetChild(i), this));
            }
            
            BindBtn();
        }

        protected override void OnShow()
        {
            base.OnShow();
            
            GameObjectUtil.SetActive(component.blackMask, true);
            
            // With no encounter a tip is shown, but Refresh is still called and returns at once,
            // leaving the widgets as they were.
            CurInfo = ManagedSingleton<EncounterData>.Ins.GetCurInfo();
            if (CurInfo == null)
            {
                TipsUtils.OpenTips("暂时没有奇遇");
            }
            Refresh();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // StartRotate receives the event payload as the quality of the won prize. Each handler
            // watched here is removed with the same delegate in OnUnRegister.
            Singleton<EventModule>.Ins.WatchEvent(EventId.Encounter_AdventureInfoGet, Refresh);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Encounter_FreeChestStart, StartRotate);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Encounter_AdventureEnd, Close);
        }

        protected override void OnUnRegister()
        {
            // Drops the item data held by each pooled row before the events are removed.
            foreach (var VARIABLE in prizeItems)
            {
                VARIABLE.Clear();
            }
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Encounter_AdventureInfoGet, Refresh);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Encounter_FreeChestStart, StartRotate);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Encounter_AdventureEnd, Close);
            base.OnUnRegister();
        }

        protected override void OnHide()
        {
            GameObjectUtil.SetActive(component.blackMask, false);
            
            // Stops the countdown, so OnTimerUpdate cannot call Close on a hidden window.
            Timer.Clear(OnTimerUpdate);
            
            // Hands the boss unit back to the factory; the next show takes a fresh one.
            UnLoadModel();
            base.OnHide();
        }

        private void BindBtn()
        {
            component.closeBtn.OnClickEvent = Close;
            // Clicking the background mask closes the window, just as the close button does.
            component.blackMask.OnClickEvent = Close;
            component.gotoBtn.OnClickEvent = OnStartEncounter;
        }

        private void OnStartEncounter()
        {
            if (CurInfo == null)
            {
                return;
            }
            // Free chest only sends a call request here; the spin itself runs in StartRotate when
            // the FreeChestStart event fires.
            if (CurInfo.Type == EncounterType.FreeChest)
            {
                BaseRequester<CallRequester>.Ins.OnCall(6, 1);
                return;
            }

            if (CurInfo.Type == EncounterType.JiuLi || CurInfo.Type == EncounterType.MoneyMouse)
            {
                // Goes through the team check, passing the adventure start request as the callback
                // to run.
                ManagedSingleton<TeamData>.Ins.EnterDungeonChestHasTeam(BaseRequester<EncounterRequester>.Ins.OnAdventureStart);
                return;
            }

            // Every other type, AdvertChest included, looks up the advert by the encounter's adId
            // and plays it.
            AdvertInfo adInfo = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(CurInfo.Db.adId);
            ManagedSingleton<AdvertModule>.Ins.WatchAdvert(adInfo.id);
        }

        private void Refresh()
        {
            CurInfo = ManagedSingleton<EncounterData>.Ins.GetCurInfo();
            if (CurInfo == null)
            {
                return;
            }
            // Type values start at 1, so type 1 uses IconBgList[0], type 2 uses IconBgList[1], and
            // so on.
            LoadTex2dAndSetNative(UIAssetDefine.AtLoadEncounter+ManagedSingleton<EncounterData>.Ins.IconBgList[(int)CurInfo.Type-1],component.icon);
            component.descTxt.text = Singleton<Lang>.Ins.DBGet(CurInfo.Db.des);
            component.titleTxt.text = Singleton<Lang>.Ins.DBGet(CurInfo.Db.name);
            // One label for free chest, another for advert chest, and a third for every other
            // type.
            component.gotoTxt.text = CurInfo.Type == EncounterType.FreeChest
                ? Singleton<Lang>.Ins.Get("开始抽奖")
                : CurInfo.Type == EncounterType.AdvertChest
                    ? Singleton<Lang>.Ins.Get("立即领取")
                    : Singleton<Lang>.Ins.Get("立即前往");
            component.tipTxt.text = CurInfo.Type == EncounterType.JiuLi
                ? Singleton<Lang>.Ins.Get("有几率获得以下奖励")
                : Singleton<Lang>.Ins.Get("奖励内容");

            
            RefreshLayout(CurInfo.Type == EncounterType.JiuLi);
            
            GameObjectUtil.SetActive(component.adIcon.gameObject, CurInfo.Type == EncounterType.AdvertChest);

            // Width is measured by SetDesWidth after a 0.01 s timer delay rather than inside this
            // call.
            Timer.Once(0.01f,SetDesWidth);
            
            LoadPrize();
            OnShowBossRes();
            // Draws the countdown at once, then Clear runs before Loop so that a repeated Refresh,
            // for example from the info event, re-registers the same one-second callback instead
            // of adding to it.
            OnTimerUpdate();
            
            Timer.Clear(OnTimerUpdate);
            Timer.Loop(1f,OnTimerUpdate);
        }

        private void OnShowBossRes()
        {
            // Chest types show no boss, and any loaded model is left as it is.
            if (CurInfo.Type == EncounterType.AdvertChest || CurInfo.Type == EncounterType.FreeChest)
            {
                return;
            }
            // The boss model comes from the base monster template of the encounter's dungeon.
            MonsterTemplateDB monsterTempleteDB = DB.Get<MonsterTemplateDB>(CurInfo.DungeonInfo.Db.BaseMonsterID);
            // An existing unit only swaps its model, keeping its parent and position.
            if (unit != null)
            {
                unit.LoadUnitMode(monsterTempleteDB.asset);
                return;
            }

            // On first use a unit is taken from the factory, parented under bossPane, and its body
            // placed 140 units below the pane origin.
            unit = Singleton<UnitFactory>.Ins.Take<UIUnit>(3);
            unit.SetParent(component.bossPane.transform);
            unit.LoadUnitMode(monsterTempleteDB.asset);
            unit.doShow = true;
            unit.Body.SetPostion(new Vector3(0, -140, 0));
            unit.Body.SetActive(true);
        }
        
        private void UnLoadModel()
        {
            if (unit != null)
            {
                unit.Release();
                Singleton<UnitFactory>.Ins.Recover(unit);
                // Cleared so that OnShowBossRes takes a new unit next time.
                unit = null;
            }
        }

        private void LoadPrize()
        {
            // Free chest shows the draw pool; every other type shows the prize group and tip
            // background instead.
            GameObjectUtil.SetActive(component.prizeGroup,CurInfo.Type != EncounterType.FreeChest);
            GameObjectUtil.SetActive(component.tipBg,CurInfo.Type != EncounterType.FreeChest);
            GameObjectUtil.SetActive(component.drawPrizePool,CurInfo.Type == EncounterType.FreeChest);
            // Types not listed here leave the prize content untouched.
            switch (CurInfo.Type)
            {
                case EncounterType.JiuLi:
                    LoadOtherPrize();
                    break;
                case EncounterType.MoneyMouse:
                    LoadOtherPrize();
                    break;
                case EncounterType.AdvertChest:
                    LoadOtherPrize();
                    break;
                case EncounterType.FreeChest:
                    LoadFreeChestPrize();
                    break;
            }
        }

        private void LoadOtherPrize()
        {
            var data = CurInfo.PrizeList;
            // Hides every pooled row first, so rows past the new prize count stay hidden.
            foreach (var VARIABLE in prizeItems)
            {
                VARIABLE.SetActive(false);
            }

            for (int i = 0;  i < data.Count; i++)
            {
                // True when row i does not exist yet: with 3 pooled rows and 5 prizes, rows 4 and
                // 5 are cloned; with 2 prizes the third row stays hidden.
                if (prizeItems.Count < i+1)
                {
                    GameObject o = GameObject.Instantiate(itemObj, component.content.transform,false);
                    prizeItems.Add(new EncounterPrizeItem(o.transform, this));
                }
                prizeItems[i].SetActive(true);
                prizeItems[i].SetData(data[i]);
            }
        }

        private void LoadFreeChestPrize()
        {
            var data = CurInfo.PrizeList;
            // Loops over the slots, not the prizes, pairing slot i with PrizeList[i]; Reset first
            // blanks the quality texts left by earlier data.
            for (int i = 0; i < freeChestList.Count; i++)
            {
                freeChestList[i].Reset();
                freeChestList[i].SetData(data[i]);
            }
        }

        private void RefreshLayout(bool flag)
        {
            // Refresh passes true only for JiuLi, which gets width 270; other types get 205, with
            // height 31 in both.
            if (flag)
            {
                component.tipBg.GetComponent<RectTransform>().sizeDelta = new Vector2(270,31);
            }
            else
            {
                component.tipBg.GetComponent<RectTransform>().sizeDelta = new Vector2(205,31);
            }
        }
        
        private void SetDesWidth()
        {
            Text text = component.descTxt;
            TextGenerator generator = text.cachedTextGenerator;
            // Measures the preferred width of the localized description using the text's own
            // settings with no size limit.
            TextGenerationSettings set = text.GetGenerationSettings(Vector2.zero);
            float width = generator.GetPreferredWidth(Singleton<Lang>.Ins.DBGet(CurInfo.Db.des), set);
            RectTransform rect = component.descTxt.GetComponent<RectTransform>();
            // A 380-wide text makes the fitter size the field to its preferred width. A 700-wide
            // text turns the fitter off and pins the width at 520, keeping the current height.
            if (width < 520)
            {
                component.descTxt.GetComponent<ContentSizeFitter>().horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
            }
            else
            {
                component.descTxt.GetComponent<ContentSizeFitter>().horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
                rect.sizeDelta = new Vector2(520, rect.sizeDelta.y);
            }
        }

        private void OnTimerUpdate()
        {
            // The difference is integer-divided by 1000 before formatting, so 90500 becomes 90.
            countDown = CurInfo.EndTime - Singleton<ServerTime>.Ins.Time;
            component.timeTxt.text = TimeUtil.TransTimeSecondIntToString(countDown/1000);
            
            // At zero or below, the label is forced to zeros, the loop is stopped and the window
            // closes.
            if (countDown <= 0)
            {
                component.timeTxt.text = "00:00:00";
                Timer.Clear(OnTimerUpdate);
                Close();
            }
        }

        private void StartRotate(object data)
        {
            // The payload is unboxed straight to int, so the event must carry a boxed int.
            int quality = (int)data;
            var index = CurInfo.GetPrizeIndexByQuality(quality);
            // The int overload of Random.Range excludes the max, so r is 15, 16 or 17 full turns.
            // With r = 16 and index = 2, the angle is 5760 + 90 = 5850 degrees.
            int r = UnityEngine.Random.Range(15, 18);
            float angle = 360 * r + 45 * index;

            // Rotates to the negative angle over 5 seconds; FastBeyond360 lets every full turn
            // play out instead of taking the shortest path.
            component.selectedBg.transform.DOLocalRotate(new Vector3(0, 0, -angle), 5, RotateMode.FastBeyond360).SetEase(Ease.InOutCirc).OnComplete(() =>
            {
                var title = TipsUtils.TipRewardTitleString;
                var list = new List<CommonItemData>();
                list.Add(CurInfo.PrizeList[index]);
                TipsUtils.OpenCommonPrizeWindow(title,list);
                
                ManagedSingleton<EncounterData>.Ins.ReSetEncounter();
                Singleton<EventModule>.Ins.TriggerEvent(EventId.Encounter_FreeChestEnd,null);
                Singleton<EventModule>.Ins.TriggerEvent(EventId.Encounter_AdventureEnd,null);
                
                Close();
            });
        }
    }

    /// <summary>
    /// Binds one free-chest slot to child widgets found by name, shows a prize's quality frame,
    /// icon, count and quality text, and opens the item popup for that prize on click.
    /// </summary>
    public class EncounterFreeChestItem
    {
        private Image quaImg;
        private Image icon;
        private Text numTxt;
        private Text quaTxt1;
        private Text quaTxt2;

        private EncounterWindow view;
        private CommonItemData itemData;
        
        public EncounterFreeChestItem(Transform transform, EncounterWindow view)
        {
            this.view = view;
            quaImg = transform.GetComponent<Image>();
            icon = transform.Find("prizeIcon").GetComponent<Image>();
            numTxt = transform.Find("prizeNumTxt").GetComponent<Text>();
            quaTxt1 = transform.Find("qua1Txt").GetComponent<Text>();
            quaTxt2 = transform.Find("qua2Txt").GetComponent<Text>();
            transform.GetComponent<S3Button>().OnClickEvent = OpenItemPop;
        }

        public void Reset()
        {
            // Both texts are blanked because SetData writes at most one of them.
            quaTxt1.text = "";
            quaTxt2.text = "";
        }

        public void SetData(object data)
        {
            // The data is cast with as, so anything other than a CommonItemData leaves itemData
            // null.
            itemData = data as CommonItemData;
            ItemBaseDB db = itemData.ItemBaseDB;
            view.LoadTex2d(UIAssetDefine.AtLoadCommon + (UIConfigure.GetQuaImg(db.quality)),quaImg);
            view.LoadTex2d(UIAssetDefine.AtLoadItem + (db.icon),icon);
            numTxt.text = itemData.GetNumStr();
            // Actor items show a quality sprite in quaTxt1; equip and pet items show the level and
            // quality of their linked record in quaTxt2; other types leave both blank.
            if (db.itemType == ItemType.AddActorItem)
            {
                quaTxt1.text = UIConfigure.GetSpriteByQua(db.quality);
            }
            else if (db.itemType == ItemType.AddEquipItem)
            {
                var equipItemDb = db as AddEquipItemDB;
                var equipDb = DB.Get<EquipDB>(equipItemDb.equipId);
                quaTxt2.text = UIConfigure.NumToSprite(equipDb.jieLevel, equipDb.quality);
            }
            else if (db.itemType == ItemType.PetItem)
            {
                var petItemDb = db as PetUpgradeItemDB;
                var petDb = DB.Get<PetDB>(petItemDb.petId);
                quaTxt2.text = UIConfigure.NumToSprite(petDb.jieLevel, petDb.quality);
            }
        }
        
        private void OpenItemPop()
        {
            // Uses the item stored by the last SetData.
            TipsUtils.OpenCommonItemPop(itemData.Id);
        }
    }
    
    /// <summary>
    /// Prize row that shows either a real item or a "rate=quality" chance entry, and opens the item
    /// popup on click only when it holds a real item.
    /// </summary>
    public class EncounterPrizeItem
    {

        private EncounterPrizeItemComponent componet;
        private EncounterWindow view;
        private CommonItemData itemData;
        
        public EncounterPrizeItem(Transform transform, EncounterWindow view)
        {
            this.view = view;
            componet = new EncounterPrizeItemComponent(transform);
            transform.GetComponent<S3Button>().OnClickEvent = OpenCommonItemPop;
            itemData = null;
        }

        public void Clear()
        {
            itemData = null;
        }

        public void SetData(object data)
        {
            // String prizes are two ints split on '='. For example, "2500=4" shows "25%" in the
            // colour of quality 4 with an empty icon, and a rate of 1250 shows 12.5%.
            if (data is string)
            {
                string s = data.ToString();
                float rate = StringExtensions.ToIntArr(s,'=')[0];
                int quality = StringExtensions.ToIntArr(s,'=')[1];
                componet.prizeNumTxt.text = $"<color=#{UIConfigure.GetQualityColor(quality)}>{rate/100f}%</color>";
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + (UIConfigure.GetQuaSquareImg(quality)),componet.mTransform.GetComponent<Image>());
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + ("empty.png"),componet.prizeIcon);
                componet.quaTxt.text = UIConfigure.GetSpriteByQua(quality);
                // No item is held, so clicks on this row do nothing.
                itemData = null;
            }
            else if (data is CommonItemData)
            {
                itemData = data as CommonItemData;
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + (UIConfigure.GetQuaSquareImg(itemData.ItemBaseDB.quality)),componet.mTransform.GetComponent<Image>());
                view.LoadTex2d(UIAssetDefine.AtLoadItem + (itemData.ItemBaseDB.icon),componet.prizeIcon);
                componet.prizeNumTxt.text = itemData.GetNumStr();
                componet.quaTxt.text = "";
            }
        }

        public void SetActive(bool active)
        {
            GameObjectUtil.SetActive(componet.mTransform,active);
        }
        
        private void OpenCommonItemPop()
        {
            if (itemData != null)
            {
                TipsUtils.OpenCommonItemPop(itemData.Id);
            }
        }
    }
}
