/*
 * Shows monster drops for each post of a SavageLand chapter, with one tab per post. SwitchView
 * takes the chapter, builds the tab row through InitToggle, loads tab 0's drops and switches that
 * tab on. Later tab changes arrive through OnChildSwitch, which reloads the scroll list from the
 * drop table row of the selected post. Toggles are pooled, and OnHide turns every toggle off and
 * resets the selection so the next open starts clean.
 */
using System.Collections.Generic;
using System.Linq;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class SavageLandDropPopWindow : DoWindow
    {
        private SavageLandDropPopComponent component;
        /// <summary>
        /// Toggle pool; it starts with the prefab's own toggle, which is also the clone template.
        /// </summary>
        private List<GameObject> toggles = new List<GameObject>();
        private ToggleGroupEX toggleGroupEX;
        private NormalLoopScrollCellList monsterGroup;
        private SavageLandChapterInfo chapterInfo;
        /// <summary>
        /// Index of the selected post tab; -1 means none, so any tab switched on reloads.
        /// </summary>
        private int curSubId = -1;
        
        public SavageLandDropPopWindow()
        {
            LoadViewPrefab("SavageLand/SavageLandDropPop.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new SavageLandDropPopComponent(Transform);
            monsterGroup = this.component.monsterGroup.GetComponent<NormalLoopScrollCellList>();
            monsterGroup.SetItemLogicDelegate(() => { return new SavageLandDropItem(this); });
            component.mark.OnClickEvent = Close;
            toggles.Add(component.toggleEx);
            toggleGroupEX = component.toggleGroup.GetComponent<ToggleGroupEX>();
            toggleGroupEX.onChildSwitch = OnChildSwitch;
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.container.GetComponent<RectTransform>());
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.quitTxt.text = AOT.Singleton<Lang>.Ins.Get("点击空白区域关闭界面");
        }

        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.mark, true);
        }

        protected override void OnHide()
        {
            base.OnHide();
            curSubId = -1;
            ToggleGroupExtend.SetAllToggleExOff(toggleGroupEX);
            GameObjectUtil.SetActive(component.mark, false);
        }

        private void OnChildSwitch(int index, bool isOn, object d)
        {
            // Ignores a repeat on-signal for the tab already shown; off-signals do nothing.
            if (index == curSubId && isOn)
            {
                return;
            }
            if (isOn)
            {
                curSubId = index;
                LoadDropItem();
            }
        }
        
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (data != null)
            {
                chapterInfo = data as SavageLandChapterInfo;
                // curSubId is set before tab 0 is switched on, so OnChildSwitch's guard treats
                // that tab as already loaded.
                curSubId = 0;
                InitToggle();
                LoadDropItem();
                component.titleTxt.text = AOT.Singleton<Lang>.Ins.DBGet(chapterInfo.db.name);
                toggleGroupEX.childs[curSubId].isOn = true;
            }
        }

        private void LoadDropItem()
        {
            // The drop table row is keyed by the post's id; a null monsterDrop becomes an empty
            // list, and blank entries are dropped.
            List<string> npcs = (DB.Get<SavageLandDropDB>(chapterInfo.posts[curSubId].db.id).monsterDrop ?? Enumerable.Empty<string>()).Where(x => !string.IsNullOrEmpty(x)).ToList();
            monsterGroup.SetDataList(npcs);
        }

        private void InitToggle()
        {
            // The slider spans one tab width: a 600-wide layout with 3 posts gives a 200 x 66
            // slider.
            var layoutRT = component.toggleLayout.GetComponent<RectTransform>();

            //算出slider宽度
            component.slider.GetComponent<RectTransform>().sizeDelta = new Vector2( layoutRT.rect.width / chapterInfo.posts.Count, 66);

            //隐藏所有toggle
            foreach (var sitem in toggles)
            {
                GameObjectUtil.SetActive(sitem, false);
            }
            //刷新toggle
            for (int i = 0; i < chapterInfo.posts.Count; i++)
            {
                // Only newly cloned toggles are added to the group; pooled ones were added when
                // they were created.
                if (toggles.Count < i + 1)
                {
                    var item = GameObject.Instantiate(component.toggleEx, component.toggleLayout.transform);
                    toggles.Add(item);
                    var toggleEx = toggles[i].GetComponent<ToggleEX>();
                    toggleGroupEX.AddChild(toggleEx);//添加子节点toggle
                }
                // Each toggle carries its post index as data.
                toggles[i].GetComponent<ToggleEX>().data = i;
                GameObjectUtil.SetActive(toggles[i], true);
                toggles[i].transform.Find("Txt").GetComponent<UnityEngine.UI.Text>().text = AOT.Singleton<Lang>.Ins.DBGet(chapterInfo.posts[i].db.name) ?? "";
            }
            // Forces the layout to recompute now, so the freshly shown toggles are positioned in
            // this frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(layoutRT);
        }
    }
}
