/*
 * Shows the guild's current level figures beside the next level's, both read from the GuildlevelDB
 * table with the level in GuildInfoData used as the key. The constructor loads the prefab,
 * OnInited wraps it in the component and wires the close handlers, and every OnShow refills the
 * five rows. At or above the last table level, only the current values show, in green, and the
 * arrows and next-level fields are hidden. Below it, both levels are written and the arrows and
 * next-level fields are shown again. While registered, a Guild_Leave_Ok event closes the window.
 */
using AOT;
using HotUpdate.Event;
using LitJson;
using SuperScrollView;
using System;
using System.Collections.Generic;
using System.Linq;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
using Cysharp.Threading.Tasks;
namespace HotUpdate.Play
{
    public class GuildLevelUpPopWindow : DoWindow
    {
        /// <summary>
        /// Created in OnInited, so every later hook relies on OnInited having run first.
        /// </summary>
        private GuildLevelUpPopComponent component;
        public GuildLevelUpPopWindow()
        {
            LoadViewPrefab("Guild/GuildInfo/GuildLevelUpPop.prefab");
        }
        
        protected override void OnInited()
        {
            base.OnInited();
            component = new GuildLevelUpPopComponent(Transform);
            component.closeBtn.OnClickEvent = Close;
            component.mark.OnClickEvent = Close;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
             component.titleTxt.text = Singleton<Lang>.Ins.Get("门派扩建");
        }
        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.Guild_Leave_Ok, Close);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Guild_Leave_Ok, Close);
        }
        
        protected override void OnShow()
        {
            base.OnShow();
            // Shown here and hidden again in OnHide, so the overlay only exists while the popup is
            // open.
            GameObjectUtil.SetActive(component.mark, true);
            component.text1.text = Singleton<Lang>.Ins.Get("门派等级");
            component.text2.text = Singleton<Lang>.Ins.Get("门派人数上限增加至");
            component.text3.text = Singleton<Lang>.Ins.Get("门派攻击力额外加成");
            component.text4.text = Singleton<Lang>.Ins.Get("签到钻石奖励提升");
            component.text5.text = Singleton<Lang>.Ins.Get("蟠桃酒品质");

            // The table is indexed directly by guild level below, so each level must be present as
            // a key.
            var allDb = DB.GetAll<GuildlevelDB>();
            // The level of the entry enumerated last serves as the cap; Last() throws if the table
            // is empty.
            var maxDbLevel = allDb.Last().Value.level;
            // At the cap there is no Level+1 row to read, so this branch fills only the current
            // values and returns early.
            if (ManagedSingleton<GuildInfoData>.Ins.Level >= maxDbLevel)
            {
                var maxLevelDb = allDb[ManagedSingleton<GuildInfoData>.Ins.Level];
                component.oldValue1.text = $"<color=#377D0A>{maxLevelDb.level}</color>";                
                component.oldValue2.text = $"<color=#377D0A>{maxLevelDb.capacity}</color>";
                component.oldValue3.text = "<color=#377D0A>" + maxLevelDb.ATTR_AttributeStruct.First().Value.ToString(2, true) + "</color>";
                // The float cast keeps the fraction, for example ioi 250 gives "2.5%" rather than
                // "2%".
                component.oldValue4.text = $"<color=#377D0A>{(float)maxLevelDb.ioi/100}%</color>";
                component.oldValue5.text = "<color=#377D0A>" + UIConfigure.GetSpriteByQua(GetMaxQuality(maxLevelDb)) + $"</color>";
                // The window is reused between shows, so the arrows and next-level fields enabled
                // by the other branch must be switched off explicitly here.
                GameObjectUtil.SetActive(component.arrow1, false);
                GameObjectUtil.SetActive(component.arrow2, false);
                GameObjectUtil.SetActive(component.arrow3, false);
                GameObjectUtil.SetActive(component.arrow4, false);
                GameObjectUtil.SetActive(component.arrow5, false);
                GameObjectUtil.SetActive(component.upValue1, false);
                GameObjectUtil.SetActive(component.upValue2, false);
                GameObjectUtil.SetActive(component.upValue3, false);
                GameObjectUtil.SetActive(component.upValue4, false);
                GameObjectUtil.SetActive(component.upValue5, false);
                return;
            }
            var curDb = allDb[ManagedSingleton<GuildInfoData>.Ins.Level];
            // Reads the row keyed Level+1 as the next level; this runs only when Level is below
            // the table's last level.
            var nextDb = allDb[ManagedSingleton<GuildInfoData>.Ins.Level+1];
            component.oldValue1.text = curDb.level.ToString();
            component.upValue1.text = nextDb.level.ToString();
            component.oldValue2.text = curDb.capacity.ToString();
            component.upValue2.text = nextDb.capacity.ToString();
            component.oldValue3.text = curDb.ATTR_AttributeStruct.First().Value.ToString(2, true);
            component.upValue3.text = nextDb.ATTR_AttributeStruct.First().Value.ToString(2, true);
            // Dividing by 100f gives a percentage with decimals, for example ioi 125 shows
            // "1.25%".
            component.oldValue4.text = (curDb.ioi / 100f) + "%";
            component.upValue4.text = (nextDb.ioi / 100f) + "%";
            component.oldValue5.text = UIConfigure.GetSpriteByQua(GetMaxQuality(curDb));
            component.upValue5.text = UIConfigure.GetSpriteByQua(GetMaxQuality((nextDb)));
            // Re-enables what the capped branch may have hidden during an earlier show.
            GameObjectUtil.SetActive(component.arrow1, true);
            GameObjectUtil.SetActive(component.arrow2, true);
            GameObjectUtil.SetActive(component.arrow3, true);
            GameObjectUtil.SetActive(component.arrow4, true);
            GameObjectUtil.SetActive(component.arrow5, true);
            GameObjectUtil.SetActive(component.upValue1, true);
            GameObjectUtil.SetActive(component.upValue2, true);
            GameObjectUtil.SetActive(component.upValue3, true);
            GameObjectUtil.SetActive(component.upValue4, true);
            GameObjectUtil.SetActive(component.upValue5, true);
        }
        protected override void OnHide()
        {
            GameObjectUtil.SetActive(component.mark, false);
            base.OnHide();
        }

        /// <summary>
        /// Splits qualityPool on '_', splits each piece on '=' and keeps the largest second number.
        /// For example "1=30_3=50" yields 30 and 50 and returns 50; it returns 0 when no value
        /// exceeds 0.
        /// </summary>
        private int GetMaxQuality(GuildlevelDB db)
        {
            var maxQuality = 0;
            var str = db.qualityPool.Split('_');
            foreach (var s in str)
            {
                var temp = s.ToIntArr('=')[1];
                if (maxQuality < temp)
                {
                    maxQuality = temp;
                }
            }
            return maxQuality;
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Registers contentPanel as the PopArea rectangle that the base window uses for this
            // popup.
            areas.Add(AreaType.PopArea, component.contentPanel.GetComponent<RectTransform>());
        }
    }
}
