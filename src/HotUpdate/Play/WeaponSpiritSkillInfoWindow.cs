/*
 * Shows the passive effects of one weapon spirit's current star record as a vertical chain of
 * blocks joined by arrows. Above them is a header naming the bound actor when there is one.
 * SwitchView takes the ItemEntity and calls Refresh. The prefab's first skill block and arrow
 * serve as templates: Refresh hides everything pooled in skillList and arrowList, then reuses or
 * clones entries as needed. Clones are kept and only hidden between refreshes.
 */
using System;
using System.Collections.Generic;
using AOT;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class WeaponSpiritSkillInfoWindow:DoWindow
    {
        private WeaponSpiritSkillInfoComponent component;

        private ItemEntity info;

        /// <summary>
        /// Pool of skill blocks. Entry 0 is the prefab's own block, and later entries are clones
        /// under component.content.
        /// </summary>
        private List<Transform> skillList;

        /// <summary>
        /// Pool of arrows. Arrow k sits between block k and block k+1.
        /// </summary>
        private List<Image> arrowList;

        public WeaponSpiritSkillInfoWindow()
        {
            LoadViewPrefab("WeaponSpirit/WeaponSpiritSkillInfo.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.contentPanel.GetComponent<RectTransform>());
        }

        public override void SwitchView(int systemId, object data = null)
        {
            if (data == null)
                return;
            
            // data is read with as, so a value of another type leaves info null.
            info = data as ItemEntity;
            Refresh();
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new WeaponSpiritSkillInfoComponent(Transform);
            
            component.close_btn.OnClickEvent = Close;
            component.mark.OnClickEvent = Close;
            
            skillList = new List<Transform>();
            arrowList = new List<Image>();
            skillList.Add(component.skill_info.transform);
            arrowList.Add(component.arrow_img);
        }

        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.mark,true);
        }

        protected override void OnHide()
        {
            base.OnHide();
            GameObjectUtil.SetActive(component.mark,false);
        }

        private void Refresh()
        {
            foreach (var item in skillList)
            {
                GameObjectUtil.SetActive(item,false);
            }

            foreach (var item in arrowList)
            {
                GameObjectUtil.SetActive(item,false);
            }
            
            var weaponSpiritDB = info.itemBaseDB as WeaponSpiritDB;
            WeaponSpiritStarDB cur_starDB = ManagedSingleton<WeaponSpiritData>.Ins.GetStarDBByGroupAndLevel(weaponSpiritDB.starGroup, info.weaponSpiritProto.Star);
            // Each '_'-separated passiveEffect entry produces one block, and the part of the entry
            // before its first '=' is the level that block shows.
            var allStarPassiveEffect = cur_starDB.passiveEffect.Split('_');
            // An empty describeParam becomes an empty array rather than Split's single empty
            // element, so every description below then falls back to plain text.
            var allParamStr = cur_starDB.describeParam.Length == 0 ? new string[0] : cur_starDB.describeParam.Split('=');
            
            for (int i = 0; i < allStarPassiveEffect.Length; i++)
            {
                // Every block after the first shows arrow i-1. For example, three entries give
                // blocks 0 to 2 and arrows 0 and 1, and an arrow is cloned only while the pool
                // holds fewer than i.
                if (i != 0)
                {
                    if (arrowList.Count < i)
                    {
                        arrowList.Add(UnityEngine.Object.Instantiate(component.arrow_img, component.content.transform));
                    }
                    GameObjectUtil.SetActive(arrowList[i - 1],true);
                }

                if (skillList.Count < i + 1)
                {
                    var skill_pre = UnityEngine.Object.Instantiate(component.skill_info, component.content.transform);
                    skillList.Add(skill_pre.transform);
                }
                GameObjectUtil.SetActive(skillList[i],true);

                // These lookups rely on the child paths inside the block prefab; if a child is
                // renamed, Find returns null.
                var title = skillList[i].Find("title_txt").GetComponent<Text>();
                var levelTxt = skillList[i].Find("WeaponSpiritItem/level_bg_img/level_txt").GetComponent<Text>();
                var depText = skillList[i].Find("skill_group/des_txt").GetComponent<Text>();
                var quaImg = skillList[i].Find("WeaponSpiritItem/qua_img").GetComponent<Image>();
                var iconImg = skillList[i].Find("WeaponSpiritItem/icon_img").GetComponent<Image>();

                var skillGroup = skillList[i].Find("skill_group").transform;
                // Description ids are separated by '=' and come from the same star record for
                // every block, so each block lists the same descriptions and only the chosen
                // parameter differs.
                int[] describeIds = cur_starDB.describe.ToIntArr('=');
                for (int j = 0; j < skillGroup.childCount; j++)
                {
                    GameObjectUtil.SetActive(skillGroup.GetChild(j), false);
                }
                for (int j = 0; j < describeIds.Length; j++)
                {
                    SkillDescribeDB describeDB = DB.Get<SkillDescribeDB>(describeIds[j]);
                    if (describeDB != null)
                    {
                        // Description lines are pooled as children of skill_group and cloned from
                        // des_txt until child j exists.
                        while (skillGroup.childCount < j + 1)
                        {
                            var skillText = UnityEngine.Object.Instantiate(depText, skillGroup);
                            GameObjectUtil.SetActive(skillText, false);
                        }

                        GameObjectUtil.SetActive(skillGroup.GetChild(j), true);
                        //这里取巧了，数组已经与describeId 一一对应，如果没配置说明是固定数值
                        if (allParamStr.Length < j + 1)
                        {
                            skillGroup.GetChild(j).GetComponent<Text>().text = Lang.Ins.DBGet(describeDB.describe);
                        }
                        else
                        {
                            // The j-th '='-separated parameter group is split by '_', and the
                            // value is picked by block index i. For example, describeParam
                            // "10_20=5_8" gives ["10","20"] for j 0, and block 1 uses "20".
                            string[] _allParamStr = cur_starDB.describeParam.Split('=')[j].Split('_');
                            // The lazy pattern matches an opening color tag that directly precedes
                            // "{", so the localized color before each placeholder becomes the
                            // fixed orange before string.Format inserts the single value.
                            string _colorStrReplacePattern = "<color.*?>{";
                            skillGroup.GetChild(j).GetComponent<Text>().text = string.Format(System.Text.RegularExpressions.Regex.Replace(Lang.Ins.DBGet(describeDB.describe), _colorStrReplacePattern, "<color=#ff8e32>{"), _allParamStr[i]); 
                        }
                    }
                }
                
                title.text = Lang.Ins.Get("武魂{0}级", allStarPassiveEffect[i].Split('=')[0]);
                // The title color follows quality through GetColorByQuality, while the frame image
                // comes from UIConfigure for the same quality.
                title.color = ColorUtil.HexToColor(GetColorByQuality(weaponSpiritDB.actorQuality));
                levelTxt.text = allStarPassiveEffect[i].Split('=')[0];
                LoadTex2d(UIAssetDefine.AtLoadCommon+UIConfigure.GetQuaHexagonImg(weaponSpiritDB.actorQuality), quaImg);
                LoadTex2d(UIAssetDefine.AtLoadItem + weaponSpiritDB.icon, iconImg);
            }

            //标题
            var actorLimitDB = DB.Get<ActorDB>(weaponSpiritDB.actorLimit);
            // A spirit whose actorLimit matches an ActorDB row gets a header naming that actor;
            // any other spirit gets the generic effect header.
            if (actorLimitDB != null)
            {
                component.ContentPanelTitle_txtT.text = Lang.Ins.Get("[{0}]专属效果", Lang.Ins.DBGet(actorLimitDB.name));
            }
            else
            {
                component.ContentPanelTitle_txtT.text = Lang.Ins.Get("武魂效果");
            }
        }

        //白 绿 蓝 紫 金 红
        private string GetColorByQuality(int quality)
        {
            // Returns hex digits without '#', in the form ColorUtil.HexToColor receives them.
            // Qualities outside 0 to 5 fall back to the same color as quality 0.
            switch (quality)
            {
                case 0: //白
                    return "decfb4";
                case 1: //绿
                    return "36dc4a";
                case 2: //蓝
                    return "6ba9f2";
                case 3: //紫
                    return "c28efe";
                case 4: //金
                    return "f39c2b";
                case 5: //红
                    return "f15353";
                default:
                    return "decfb4";
            }
        }
    }
}
