/*
 * Shows a dungeon-defeat window with a title name and a list of strengthening entries. SwitchView
 * takes a Data object, writes its name and passes its ids to LoadDefaultCom. LoadDefaultCom reuses
 * pooled DungeonStrongWayItem views cloned from a template child found in OnInited, so OnInited
 * must have run first. The list container's height is then set from the entry count, and DoAdapt
 * stretches the light graphic down to the window's bottom edge.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class MainDungeonDefeatWindow : Window
    {
        private MainDungeonDefeatComponent component;
        private GameObject wayItemPrefeb;
        private const float TOP_HEIGHT = 75;
        private const float ITEM_HEIGHT = 100;

        /// <summary>
        /// Pool of entry views; it only grows, and entries beyond the current id count are kept but
        /// hidden.
        /// </summary>
        private List<DungeonStrongWayItem> strongWayItems = new List<DungeonStrongWayItem>();

        public MainDungeonDefeatWindow()
        {
            LoadViewPrefab("Main/MainDungeonDefeat.prefab");
        }

        public class Data
        {
            public string name;
            public int[] ids;
        }

        protected override void OnInited()
        {
            base.OnInited();
            CrossClose = true;
            component = new MainDungeonDefeatComponent(Transform);
            component.mark.OnClickEvent = Close;
            wayItemPrefeb = component.strongWay.transform.Find("StrongWayItem").gameObject;
        }

        protected override void OnRegister()
        {
            base.OnRegister();
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }

        protected override void OnHide()
        {
            base.OnHide();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.quitTxt.text = Lang.Ins.Get("点击任意位置关闭界面");
            component.flag_txt.text = Lang.Ins.Get("闯关失败");
        }
        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
            RectTransform lightRect = component.light.GetComponent<RectTransform>();
            // The height reaches from the light's anchored y down to the bottom: a window height
            // of 1600, an anchored y of -200 and a botHeight of 50 give 800 - 200 + 50 = 650.
            float value = RectTransform.rect.height / 2 + lightRect.anchoredPosition.y + botHeight;
            lightRect.sizeDelta = new Vector2(lightRect.sizeDelta.x, value);
        }

        protected override void OnShow()
        {
            base.OnShow();
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // data must be a Data; any other value makes ddata null and the next line throws a
            // NullReferenceException.
            var ddata = data as Data;
            component.name.text = ddata.name;
            LoadDefaultCom(ddata.ids);
        }

        private void LoadDefaultCom(int[] strongWayIds)
        {
            for (int i = 0; i < strongWayItems.Count; ++i)
            {
                strongWayItems[i].SetActive(false);
            }
            for (int i = 0; i < strongWayIds.Length; ++i)
            {
                // A new clone is made only when the pool is shorter than the id list, so repeated
                // calls with the same count allocate nothing.
                if (strongWayItems.Count <= i)
                {
                    GameObject strongItemObj = GameObject.Instantiate(wayItemPrefeb, component.content.transform, false);
                    strongWayItems.Add(new DungeonStrongWayItem(strongItemObj.transform));
                }
                strongWayItems[i].SetData(strongWayIds[i]);
            }
            var contentRectTransform = component.strongWay.GetComponent<RectTransform>();
            // The height is a fixed header plus one row per id: three ids give 75 + 3 * 100 = 375.
            contentRectTransform.sizeDelta = new Vector2(contentRectTransform.sizeDelta.x, TOP_HEIGHT + strongWayIds.Length * ITEM_HEIGHT);
        }
    }
}
