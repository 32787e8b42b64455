/*
 * Shows a popup that lists the blessing attributes of the card-dungeon info fetched from
 * DungeonData with key 18. Initialisation finds a template row under the viewport. Each show hides
 * every pooled row, then reuses or clones one row per BlessAttrs entry in order. Each row gets an
 * icon when BlessIma has one for the key, plus the attribute name and its coloured value. The
 * close button and the mask both close the window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AOT;

namespace HotUpdate.Play
{
    public class DungeonBlessPopWindow : DoWindow
    {
        private DungeonBlessPopComponent component;
        private GameObject blessItemObj;
        /// <summary>
        /// Pool of cloned rows, kept across shows; it only grows.
        /// </summary>
        private List<GameObject> blessItems = new List<GameObject>();
        public DungeonBlessPopWindow()
        {
            LoadViewPrefab("Dungeon/DungeonBlessPop.prefab");
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new DungeonBlessPopComponent(Transform);
            // Template row; its clones are parented to content rather than the viewport.
            blessItemObj = component.viewport.transform.Find("BlessItem").gameObject;
        }
        protected override void OnRegister()
        {
            base.OnRegister();     
            InitBtnEvents();
        }
        protected override void OnShow()
        {            
            LoadView();
        }
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();           
            component.title.text = Singleton<Lang>.Ins.Get("获得的庇护");
        }
        public void InitBtnEvents()
        {
            component.closeBtn.OnClickEvent = Close;
            component.mask.OnClickEvent = Close;
        }
        private void LoadView()
        {
            CardDungeonInfo info = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<CardDungeonInfo>(18);

            // Hiding everything first keeps surplus rows hidden when the list shrinks; with 5
            // pooled rows and 3 attributes, only rows 0 to 2 are shown again.
            foreach(var obj in blessItems)
            {
                GameObjectUtil.SetActive(obj.gameObject, false);
            }
            int i = 0;
            foreach (var config in info.BlessAttrs)
            {
                // Clone only when index i has no pooled row yet.
                if (blessItems.Count < i + 1)
                {
                    var obj = Object.Instantiate(blessItemObj, component.content.transform);
                    blessItems.Add(obj);
                }                                       
                GameObjectUtil.SetActive(blessItems[i], true);
                // Without an icon entry the Image keeps whatever sprite it held from an earlier
                // show or the template.
                if(info.BlessIma.TryGetValue(config.Key,out var icon))
                {
                    LoadTex2d(UIAssetDefine.AtLoadItem + icon,
                        blessItems[i].transform.Find("IconBg/Icon").GetComponent<Image>());
                }                   
                blessItems[i].transform.Find("DesTxt").GetComponent<Text>().text = AttrUtils.GetAttrName(config.Key) + "<color=#FF7200>" + AttrUtils.GetAttrValueStr(config.Key, config.Value) + "</color>";                   
                ++i;
            }
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.container.GetComponent<RectTransform>());                        
        }
    }
}
