/*
 * Popup that lets the player pick a guild totem. OnShow lists every GangtotemDB row as a toggle,
 * reusing toggles from earlier shows and cloning the hidden template for extra rows, and turns on
 * the toggle that matches the guild's current TotemID. Toggle listeners store the chosen id in
 * curTotemId, and the confirm button sends it through GuildRequester and closes the popup.
 */
using AOT;
using HotUpdate.UIExtern;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class GuildTotemSelectPopWindow : DoWindow
    {
        private GuildTotemSelectPopComponent component;
        private ToggleGroupEX toggleGroup;
        /// <summary>
        /// Pool index i is reused for the i-th totem row on each show.
        /// </summary>
        List<ToggleEX> totemItems = new List<ToggleEX>();
        private int curTotemId;
        public GuildTotemSelectPopWindow()
        {
            LoadViewPrefab("Guild/GuildInfo/GuildTotemSelectPop.prefab");
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new GuildTotemSelectPopComponent(Transform);
            toggleGroup = component.totemGroup.GetComponent<ToggleGroupEX>();
            // The template stays hidden; only clones are shown, through SetActive in OnShow.
            GameObjectUtil.SetActive(component.totemItem, false);
            component.closeBtn.OnClickEvent = Close;
            component.mark.OnClickEvent = Close;
            component.confirmBtn.OnClickEvent = OnBtnConfirm;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.confirmTxt.text = Singleton<Lang>.Ins.Get("选择");
            component.titleTxt.text = Singleton<Lang>.Ins.Get("门派旗帜");
        }

        protected override void OnShow()
        {
            base.OnShow();
            var totems = DB.GetAll<GangtotemDB>().Values.ToList();
            //旗帜
            foreach (var vo in totemItems)
            {
                GameObjectUtil.SetActive(vo.gameObject, false);
            }
            for (var i = 0; i < totems.Count; i++)
            {
                var totemData = totems[i];
                if (totemItems.Count < i + 1)
                {
                    // A new toggle joins the group and gets a listener bound to this row's id. The
                    // listener is added only at creation, so a reused toggle keeps the id it was
                    // first built with.
                    ToggleEX toggle = GameObject.Instantiate(component.totemItem, component.content.transform).GetComponent<ToggleEX>();
                    toggle.group = toggleGroup;
                    toggle.onValueChanged.AddListener((isOn) => {
                        OnValueChanged(totemData.id, isOn);
                    });
                    toggleGroup.childs.Add(toggle);
                    totemItems.Add(toggle);
                }
                GameObjectUtil.SetActive(totemItems[i], true);
                // Only the toggle whose id equals the guild's current TotemID is turned on.
                totemItems[i].isOn = totemData.id == ManagedSingleton<GuildInfoData>.Ins.TotemID;
                LoadTex2d(UIAssetDefine.AtLoadGuild + totemData.flag, totemItems[i].transform.Find("TotemIma").GetComponent<Image>());
                LoadTex2d(UIAssetDefine.AtLoadGuild + totemData.icon, totemItems[i].transform.Find("TotemLoge").GetComponent<Image>());
            }
        }

        private void OnBtnConfirm()
        {
            // curTotemId starts at 0 and changes only when a toggle turns on.
            BaseRequester<GuildRequester>.Ins.OnGuildTotemModify(curTotemId);
            Close();
        }

        private void OnValueChanged(int i, bool isOn)
        {
            if (isOn)
            {
                curTotemId = i;
            }
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // contentPanel is registered as this window's pop area.
            areas.Add(AreaType.PopArea, component.contentPanel.GetComponent<RectTransform>());
        }
    }
}
