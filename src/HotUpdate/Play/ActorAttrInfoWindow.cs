/*
 * Shows a popup for the main team's three slots: each header cell gets that slot's power and race
 * icon, and a scrolling list gets one row per attribute with a value for each slot. The
 * constructor loads the view and the row prefab. OnInited wraps the view and wires closing. Every
 * OnShow rebuilds the contents from the ActorData singleton, reusing and growing a pool of rows.
 * OnShow and OnInitArea both read the component created in OnInited, and new rows need the row
 * prefab's load callback to have run.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class ActorAttrInfoWindow : DoWindow
    {
        private ActorAttrInfoComponent component;
        /// <summary>
        /// Pool of rows kept across shows; it only grows and is never shrunk here.
        /// </summary>
        private List<ActorAttrInfoItem> attrInfoItem = new List<ActorAttrInfoItem>();
        /// <summary>
        /// Assigned in the load callback; the Instantiate in OnShow uses it when a new row is
        /// needed.
        /// </summary>
        private GameObject attrItemObj;

        public ActorAttrInfoWindow()
        {
            LoadViewPrefab("Actor/ActorAttrInfo.prefab");
            LoadItemPrefab<GameObject>("UI/Actor/Item/ActorAttrItem.prefab", (asset) =>
            {
                attrItemObj = asset;
            });
        }

        protected override void OnInited()
        {
            base.OnInited();

            // Every later member reads fields of this component, so it must exist before OnShow or
            // OnInitArea runs.
            component = new(Transform);
            component.close_Btn.OnClickEvent = Close;
            component.mask.OnClickEvent = Close;
        }

        protected override void OnShow()
        {
            base.OnShow();

            GameObjectUtil.SetActive(component.mask, true);

            // A header cell is shown only when both the team entry and its attribute entry are
            // non-null; otherwise it is hidden, so values from an earlier show are not left
            // visible.
            if (ManagedSingleton<ActorData>.Ins.MainTeam[0] != null && ManagedSingleton<ActorData>.Ins.MainTeamAttr[0] != null)
            {
                GameObjectUtil.SetActive(component.attrInfoCell1, true);
                component.powerValue1.text = ManagedSingleton<ActorData>.Ins.MainTeamAttr[0].power.ToString(2); ;
                UIConfigure.SetRaceIcon(ManagedSingleton<ActorData>.Ins.MainTeam[0].db.race, this, component.raceIma1);
            }
            else
            {
                GameObjectUtil.SetActive(component.attrInfoCell1, false);
            }
            if (ManagedSingleton<ActorData>.Ins.MainTeam[1] != null && ManagedSingleton<ActorData>.Ins.MainTeamAttr[1] != null)
            {
                GameObjectUtil.SetActive(component.attrInfoCell2, true);
                component.powerValue2.text = ManagedSingleton<ActorData>.Ins.MainTeamAttr[1].power.ToString(2); ;
                UIConfigure.SetRaceIcon(ManagedSingleton<ActorData>.Ins.MainTeam[1].db.race, this, component.raceIma2);
            }
            else
            {
                GameObjectUtil.SetActive(component.attrInfoCell2, false);
            }
            if (ManagedSingleton<ActorData>.Ins.MainTeam[2] != null && ManagedSingleton<ActorData>.Ins.MainTeamAttr[2] != null)
            {
                GameObjectUtil.SetActive(component.attrInfoCell3, true);
                component.powerValue3.text = ManagedSingleton<ActorData>.Ins.MainTeamAttr[2].power.ToString(2); ;
                UIConfigure.SetRaceIcon(ManagedSingleton<ActorData>.Ins.MainTeam[2].db.race, this, component.raceIma3);
            }
            else
            {
                GameObjectUtil.SetActive(component.attrInfoCell3, false);
            }

            // Hide every pooled row first, so that rows beyond the current attribute count stay
            // hidden if the list is shorter than on an earlier show.
            foreach (var item in attrInfoItem)
            {
                item.SetActive(false);
            }
            var attrs = RoleUtils.GetRoleShowAttrs();
            for (int i = 0; i < attrs.Count; i++)
            {
                // A row is created only when index i has none yet; with 5 pooled rows and 8
                // attributes, rows for i = 5, 6 and 7 are instantiated and added.
                if (attrInfoItem.Count < i + 1)
                {
                    var obj = Object.Instantiate(attrItemObj, component.content.transform);
                    attrInfoItem.Add(new(obj.transform));
                }

                string attrName = AttrUtils.GetAttrName(attrs[i]);

                string actorValueStr = SlotAttrValueStr(0, attrs[i]);

                string petValue1Str = SlotAttrValueStr(1, attrs[i]);

                string petValue2Str = SlotAttrValueStr(2, attrs[i]);
                attrInfoItem[i].SetActive(true);
                attrInfoItem[i].SetData(attrName, actorValueStr, petValue1Str, petValue2Str);
            }

            // Deferred by one frame, this puts the list content back at anchored position zero
            // each time the window is shown.
            Timer.FrameOnce(1, () =>
            {
                (component.content.transform as RectTransform).anchoredPosition = Vector2.zero;
            });
        }

        /// <summary>
        /// One slot's value for the attribute row. This checks both MainTeam and MainTeamAttr,
        /// like the header check in OnShow; a member whose attribute entry is null shows an
        /// empty value.
        /// </summary>
        private static string SlotAttrValueStr(int slot, int attr)
        {
            ActorData actorData = ManagedSingleton<ActorData>.Ins;
            return actorData.MainTeam[slot] != null && actorData.MainTeamAttr[slot] != null ? $"{actorData.MainTeamAttr[slot].attrData.GetAttrValueStr(attr, true)}" : "";
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // The container's RectTransform is registered as this window's PopArea.
            areas.Add(AreaType.PopArea, component.container.GetComponent<RectTransform>());
        }

        protected override void OnHide()
        {
            // The mask is hidden before the base hide runs, the reverse of OnShow, which shows it
            // after the base call.
            GameObjectUtil.SetActive(component.mask, false);
            base.OnHide();
        }
    }
}
