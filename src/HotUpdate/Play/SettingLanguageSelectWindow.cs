/*
 * Shows the selectable languages in a looping scroll list, with the current language setting
 * passed as the selected entry. Cells are created as SettingLanguateItem through the list's item
 * delegate, and clicking the mask closes the window. Closing broadcasts Setting_LanguageSelected
 * with the stored language. While registered, the window answers that event by redrawing every
 * item and closing.
 */
using Google.Protobuf;
using System.Collections.Generic;
using HotUpdate.Event;
using TransformCom = UnityEngine.Transform;
using LayoutCom = UnityEngine.UI.LayoutGroup;
using RectCom = UnityEngine.RectTransform;
using GameObjectCom = UnityEngine.GameObject;
using VertCom = UnityEngine.UI.VerticalLayoutGroup;
using HoriCom = UnityEngine.UI.HorizontalLayoutGroup;
using SizeFilterCom = UnityEngine.UI.ContentSizeFitter;
using GridCom = UnityEngine.UI.GridLayoutGroup;


namespace HotUpdate.Play
{
    public class SettingLanguageSelectWindow : Window
    {
        private SettingLanguageSelectComponent component;
        private UIExtern.LoopScrollCellList languageList;

        private Dictionary<int, LanguageDB> LangData = new Dictionary<int, LanguageDB>();

        public SettingLanguageSelectWindow()
        {
            // The prefab is loaded in the constructor, before OnInited builds the component
            // wrapper from this.Transform.
            LoadViewPrefab("Setting/SettingLanguageSelect.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();

            component = new SettingLanguageSelectComponent(this.Transform);
            languageList = component.languageList.GetComponent<HotUpdate.UIExtern.LoopScrollCellList>();
            // Each cell the scroll list needs gets a new SettingLanguateItem from this delegate.
            languageList.SetItemLogicDelegate(delegate { return new SettingLanguateItem(); });
            component.mask.OnClickEvent = Close;
        }

        protected override void OnShow()
        {
            base.OnShow();

            // The list data is set again on every show, so the current language setting is read
            // fresh each time the window opens.
            InitCom();
        }

        protected override void Close()
        {
            // The event carries the language stored in SettingData at the moment of closing.
            EventModule.Ins.TriggerEvent(EventId.Setting_LanguageSelected, null, ManagedSingleton<SettingData>.Ins.GetInt(SettingType.Language));
            base.Close();
        }

        protected override void OnRegister()
        {
            base.OnRegister();

            EventModule.Ins.WatchEvent(EventId.Setting_LanguageSelected, RefreshLanguageList);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();

            // Removing the same delegate on unregister stops a closed window from reacting to
            // later language events.
            EventModule.Ins.RemoveEvent(EventId.Setting_LanguageSelected, RefreshLanguageList);
        }

        private void InitCom()
        {
            LangData = DB.GetAll<LanguageDB>();

            int curLanguage = ManagedSingleton<SettingData>.Ins.GetInt(SettingType.Language);
            List<LanguageDB> curList = new List<LanguageDB>();

            for(int i = 0; i < LangData.Count; i++)
            {
                curList.Add(LangData[i]);
            }

            // The list is filled from SettingData.LanguageList, with curLanguage as the selected
            // value and the view aligned to the top.
            languageList.OnlySetData(ManagedSingleton<SettingData>.Ins.LanguageList, curLanguage, HotUpdate.UIExtern.Alignment.Top);
        }

        private void RefreshLanguageList()
        {
            languageList.RefreshAllItem();

            Close();
        }
    }
}
