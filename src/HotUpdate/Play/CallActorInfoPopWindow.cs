/*
 * Shows a pop-up of summon probabilities for one call type. SwitchView passes the type, and
 * FlushPool looks up that type's groups in CallData, sorts them from highest to lowest quality and
 * fills one PetPoolCell per group. Group cells and the item rows inside them are pooled: existing
 * ones are hidden first and reused by index, and new copies are cloned from template objects in
 * the prefab only when a list is shorter than the data. The mark is shown and hidden along with
 * the window, and clicking it or the close button closes the window.
 */
using System.Collections.Generic;
using System.Linq;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
using AOT;

namespace HotUpdate.Play
{
    public class CallActorInfoPopWindow : DoWindow
    {
        private CallActorInfoPopComponent component;
        private LoopScrollCellList cellList;
        
        /// <summary>
        /// Group cells created so far. Index i shows the i-th group after sorting, and cells past
        /// the current group count are hidden rather than destroyed.
        /// </summary>
        private List<PetPoolCell> pools = new List<PetPoolCell>();
        private GameObject poolCell;
        private RectTransform poolContent;
        public CallActorInfoPopWindow()
        {
            LoadViewPrefab("Call/CallActorInfoPop.prefab");
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new CallActorInfoPopComponent(Transform);
            // The cell template is looked up once here and FlushPool clones it, so OnInited must
            // run before any SwitchView with data.
            poolCell = component.poolView.transform.Find("cell").gameObject;
            poolContent = component.poolContent.GetComponent<RectTransform>();
            component.mark.OnClickEvent = Close;
            component.closeBtn.OnClickEvent = Close;
        }

        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.mark, true);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // Data is unboxed as an int call type. A null data argument leaves the previous list
            // on screen.
            if (data!=null)
            {
                FlushPool((int)data);
            }
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            // Reuses the same localized text as the group titles with its full-width colon
            // stripped.
            component.nameTxt.text = Lang.Ins.Get("古神召唤概率：").Replace("：","");
        }

        protected void FlushPool(int type)
        {
            CallClientData callClientData = ManagedSingleton<CallData>.Ins.GetCallClientDataByType(type);
            int rectHeight = 0;
            // Copies the proto group list so the sort below reorders only this local list, not the
            // one held by the proto.
            List<Proto.CallGroupProto> group = new List<Proto.CallGroupProto>(callClientData.proto.Group);
            // Sorts descending by quality, so groups with qualities 5, 3 and 4 come out as 5, 4,
            // 3.
            group.SortOn(((a, b) => b.Quality.CompareTo(a.Quality)));
            for (int i = 0; i < pools.Count; i++)
            {
                pools[i].SetActive(false);
            }
            for (int i = 0; i < group.Count; i++)
            {
                // Grows the pool one cell at a time. With 3 cells and 5 groups, cells 3 and 4 are
                // instantiated on this pass and kept for later calls.
                if (i>pools.Count-1)
                {
                    PetPoolCell petPoolCell = new PetPoolCell(Object.Instantiate(poolCell,poolContent).transform);
                    pools.Add(petPoolCell);
                }
                pools[i].SetActive(true);
                pools[i].Flush(group[i].Quality, new List<Proto.CallPoolProto>(group[i].Pool), group[i].Weight,
                     ref rectHeight);
            }
            // Forces the layout rebuild 0.05 seconds later, so the rebuild runs after the cells
            // activated and filled above.
            Timer.Once(0.05f,()=>
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(component.poolContent.GetComponent<RectTransform>());
            });
          
        }

        protected override void OnHide()
        {
            GameObjectUtil.SetActive(component.mark, false);
            base.OnHide();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Registers the content panel as the pop-up area for the window framework.
            areas.Add(AreaType.PopArea, component.contentPanel.GetComponent<RectTransform>());
        }

        /// <summary>
        /// One quality group row: a title with the group's percentage and quality, plus a grid of
        /// items cloned from the gridItem template into content.
        /// </summary>
        class PetPoolCell
        {
            private Transform transform;
            private Text poolTxt;
            private Text quaTxt;
            private Text text;
            private Image quaIma;
            private GameObject content;
            private GameObject cellItemPre;
            private RectTransform rect;
            private CallActorInfoPopWindow win;
            /// <summary>
            /// Item rows reused across Flush calls, the same way the outer pools list is reused.
            /// </summary>
            private List<CallActorInfoItem> cellItemList = new List<CallActorInfoItem>();
            

            public PetPoolCell(Transform tf)
            {
                transform = tf;
                poolTxt = tf.Find("Title/text/pool").GetComponent<Text>();
                quaTxt = tf.Find("Title/Quality/QuaTxt").GetComponent<Text>();
                text = tf.Find("Title/text").GetComponent<Text>();
                quaIma = tf.Find("Title/Quality").GetComponent<Image>();
                cellItemPre = transform.Find("gridItem").gameObject;
                content = transform.Find("content").gameObject;
                rect = tf.GetComponent<RectTransform>();
                // Resolved through WindowManager at construction. Flush loads the quality image
                // through this reference, so cells are expected to be built while this window is
                // showing.
                win = Singleton<WindowManager>.Ins.GetShowed<CallActorInfoPopWindow>();
            }

            public void SetActive(bool active)
            {
                GameObjectUtil.SetActive(transform.gameObject,active);
            }
            
            public void Flush(int quality,List<Proto.CallPoolProto> pool,int weight,ref int rectHeight)
            {
                for (int i = 0; i < cellItemList.Count; i++)
                {
                    GameObjectUtil.SetActive(cellItemList[i].transform.gameObject,false);
                }
                // Weight is shown in hundredths of a percent: 2500 becomes 25% and 50 becomes
                // 0.5%.
                poolTxt.text = $"{weight*0.01f}%";
                quaTxt.text = UIConfigure.GetHeroQuaStr(quality);
                text.text = Lang.Ins.Get("古神召唤概率：");
                // The image path is the common asset prefix plus the quality-specific pool image
                // name.
                win.LoadTex2d(UIAssetDefine.AtLoadCommon+UIConfigure.GetQuaPoolImg(quality),quaIma);
                for (int i = 0; i < cellItemList.Count; i++)
                {
                    GameObjectUtil.SetActive(cellItemList[i].transform.gameObject,false);
                }
                // Each pool entry fills the row at the same index, and SetData receives only the
                // entry's Id.
                for (int i = 0; i < pool.Count; i++)
                {
                    if (cellItemList.Count<=i)
                    {
                        CallActorInfoItem item = new CallActorInfoItem(Object.Instantiate(cellItemPre,content.transform).transform);
                        cellItemList.Add(item);
                    }
                    GameObjectUtil.SetActive(cellItemList[i].transform.gameObject, true);
                    cellItemList[i].SetData(pool[i].Id);
                }
            }
        }
    }
}
