/*
 * Popup listing the rune summoning odds for each quality stage. It opens on the player's current
 * rune layer, and the left and right buttons step one stage at a time between MinQuality and
 * MaxQuality. Each step sets the stage title, then refills a pool of reusable rows from the
 * matching proto's groups. The proto list is read once at init and indexed directly by curQuality,
 * so stage numbers serve as list indices.
 */
using AOT;
using HotUpdate.UI;
using Proto;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class CallRuneInfoPopWindow:DoWindow
    {
        private CallRuneInfoPopComponent component;
        private GameObject gridItemObj;
        /// <summary>
        /// Rows are added on demand and never destroyed; hidden rows are reused on later pages.
        /// </summary>
        private List<CallRuneInfoItem> pools = new List<CallRuneInfoItem>();

        /// <summary>
        /// Fetched once in OnInited, so later shows reuse the same list.
        /// </summary>
        private List<CallClientProto> protos;
        
        /// <summary>
        /// The stage on display, used both for the BigRuneDB lookup and as the index into protos.
        /// </summary>
        private int curQuality;

        public CallRuneInfoPopWindow()
        {
            LoadViewPrefab("Call/CallRuneInfoPop.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.contentPanel.GetComponent<RectTransform>());
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new CallRuneInfoPopComponent(Transform);
            // Template row that new rows are cloned from into the content area.
            gridItemObj = component.poolView.transform.Find("GridItem").gameObject;
            component.mark.OnClickEvent = Close;
            component.closeBtn.OnClickEvent = Close;

            protos = ManagedSingleton<CallData>.Ins.GetClientProtoByType((int)RandomSummonsType.RandomRune);

            InitBtnEvents();
        }

        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.mark, true);
            // Each show resets to the current rune layer rather than the last stage browsed.
            curQuality = ManagedSingleton<RuneModule>.Ins.Data.Layer;
            Refresh();
        }

        protected override void OnHide()
        {
            GameObjectUtil.SetActive(component.mark, false);
            base.OnHide();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.desText.text = Lang.Ins.Get("符印召唤描述");
            component.titleTxt.text = Lang.Ins.Get("符印召唤概率");
            component.botTxt.text = Lang.Ins.Get("召唤阶段");
        }

        private void InitBtnEvents()
        {
            component.mark.OnClickEvent = Close;
            component.leftBtn.OnClickEvent = ToPreQuality;
            component.rightBtn.OnClickEvent = ToNextQuality;
        }

        protected void Refresh()
        {
            // Hiding an arrow at a bound keeps curQuality within MinQuality..MaxQuality through
            // the buttons.
            if (curQuality >= ManagedSingleton<RuneModule>.Ins.Data.MaxQuality)
            {
                GameObjectUtil.SetActive(component.rightBtn.gameObject, false);
            }
            else
            {
                GameObjectUtil.SetActive(component.rightBtn.gameObject, true);
            }
            if (curQuality <= ManagedSingleton<RuneModule>.Ins.Data.MinQuality)
            {
                GameObjectUtil.SetActive(component.leftBtn.gameObject, false);
            }
            else
            {
                GameObjectUtil.SetActive(component.leftBtn.gameObject, true);
            }
            BigRuneDB db = DB.Get<BigRuneDB>(BigRuneDB.GetId(curQuality));
            // A non-empty DB color is treated as a hex value and wrapped in a rich-text color tag
            // around the name; an empty one shows the plain name.
            if (string.IsNullOrEmpty(db.color))
            {
                component.qualityTxt.text = Lang.Ins.DBGet(db.name);
            }
            else
            {
                component.qualityTxt.text = "<color=#" + db.color + ">" + Lang.Ins.DBGet(db.name) + "</color>";
            }
            LoadData();
        }

        private void LoadData()
        {
            // Indexed directly by stage; for example stage 3 reads protos[3].
            CallClientProto proto = protos[curQuality];
            // Hides every row first so rows left over from a page with more groups stay hidden.
            for (int i = 0; i < pools.Count; i++) {
                pools[i].SetActive(false);
            }
            for (int i = 0; i < proto.Group.Count;i ++) {
                // Example: 4 pooled rows and 6 groups instantiates new rows at i = 4 and i = 5.
                if (i > pools.Count - 1) {
                    CallRuneInfoItem item = new CallRuneInfoItem(GameObject.Instantiate(gridItemObj, component.content.transform).transform);
                    pools.Add(item);
                }
                int quality = proto.Group[i].Quality;
                float weight = proto.Group[i].Weight;
                pools[i].SetData(quality, weight);
            }
            
        }

        private void ToNextQuality()
        {
            curQuality++;
            Refresh();
        }

        private void ToPreQuality()
        {
            curQuality--;
            Refresh();
        }
    }
}
