/*
 * Shows the star-up result for one weapon spirit from the bag. It displays the old and new star
 * counts, an icon and header for the spirit's race or bound actor, and each effect description
 * with the old values and the new ones beside an arrow. SwitchView turns the bag index into an
 * item, calls Refresh, then starts the effect that OnHide releases. Refresh compares two records
 * of the same star group, one for star minus one and one for the current star, so the item is
 * expected to have just gained a star.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using AOT;

namespace HotUpdate.Play
{
    public class WeaponSpiritStarUpWindow:Window
    {
        private WeaponSpiritStarUpComponent component;

        private ItemEntity itemData;

        /// <summary>
        /// Handle of the effect started in PlayEffect, kept so OnHide can release it.
        /// </summary>
        private Effect effect;

        /// <summary>
        /// Pool of effect lines. The prefab's skill_txt is entry 0 and also the template for
        /// clones.
        /// </summary>
        private List<Text> skillItems;
        
        public WeaponSpiritStarUpWindow()
        {
            LoadViewPrefab("WeaponSpirit/WeaponSpiritStarUp.prefab");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            if(data == null)
                return;
            
            // data is a bag index and is cast straight to int.
            int index = (int)data;
            itemData = ManagedSingleton<BagData>.Ins.GetWeaponSpiritByIndex(index);
            Refresh();
            PlayEffect();
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new WeaponSpiritStarUpComponent(this.Transform);
            
            component.mask.OnClickEvent = Close;

            skillItems = new List<Text>();
            skillItems.Add(component.skill_txt);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.closeTxt.text = Lang.Ins.Get("点击空白区域关闭界面");
            component.title_Txt.text = Lang.Ins.Get("升星成功");
        }

        protected override void OnHide()
        {
            base.OnHide();
            effect?.Release();
        }

        private void PlayEffect()
        {
            effect = EffectUtils.PlayEffecting(2100006, component.effectPoint.transform, Vector3.zero);
        }

        private void Refresh()
        {
            // For example, a spirit now at star 4 shows 3, then 4.
            component.star1_Tm.text = (itemData.weaponSpiritProto.Star-1).ToString();
            component.star2_Tm.text = itemData.weaponSpiritProto.Star.ToString();
            
            var weaponSpiritDB = itemData.itemBaseDB as WeaponSpiritDB;
            //显示图标
            var actorLimitDB = DB.Get<ActorDB>(weaponSpiritDB.actorLimit);
            
            // raceLimit holds '='-separated race ids. One id shows that race's icon, several show
            // a shared background, and none leaves the title and image unchanged.
            var  racesLimitDB= weaponSpiritDB.raceLimit.ToIntArr('=');
            if (racesLimitDB.Length==1) //只有一个选择显示对应种族图片
            {
                var rd = DB.Get<RaceDB>(racesLimitDB[0]);
                if (rd != null)
                {
                    component.skill_title_txt.text = Lang.Ins.Get("武魂效果");
                    LoadTex2d(UIAssetDefine.AtLoadCommon + rd.icon, component.race_img);
                }
            }
            else if (racesLimitDB.Length>1)//多个选择显示对应种族图片的背景
            {
                component.skill_title_txt.text = Lang.Ins.Get("武魂效果");
                LoadTex2d(UIAssetDefine.AtLoadCommon + "framebg_wuqidi.png", component.race_img);
            }
            // Checked last, so an actor-bound spirit overrides the race choice with that actor's
            // head icon and exclusive header.
            if (actorLimitDB != null)
            {
                component.skill_title_txt.text = Lang.Ins.Get("[{0}]专属效果", Lang.Ins.DBGet(actorLimitDB.name));
                LoadTex2d(UIAssetDefine.AtLoadHead + actorLimitDB.headIcon, component.race_img);
            }
            GameObjectUtil.SetActive(component.info_btn,false);
            
            //显示效果
            WeaponSpiritStarDB spiritStarDB_pre = ManagedSingleton<WeaponSpiritData>.Ins.GetStarDBByGroupAndLevel(weaponSpiritDB.starGroup, ((itemData.weaponSpiritProto.Star-1)));
            WeaponSpiritStarDB spiritStarDB_last = ManagedSingleton<WeaponSpiritData>.Ins.GetStarDBByGroupAndLevel(weaponSpiritDB.starGroup, itemData.weaponSpiritProto.Star);
            // Description ids come only from the previous star record; the current record supplies
            // just the new values.
            var describeIds = spiritStarDB_pre.describe.ToIntArr('=');
            // Here parameter groups are separated by '_' and values inside a group by '='. Each
            // group supplies the format arguments for one description.
            string[] allPreParamStr = spiritStarDB_pre.describeParam.Split('_');
            string[] allLastParamStr = spiritStarDB_last.describeParam.Split('_');
            StringBuilder sb = new StringBuilder();
            foreach (var item in skillItems)
            {
                GameObjectUtil.SetActive(item, false);
            }
            for (int i = 0; i < describeIds.Length; i++)
            {
                SkillDescribeDB describeDB = DB.Get<SkillDescribeDB>(describeIds[i]);
                if (describeDB != null)
                {
                    // Lines are cloned until index i exists; new clones start hidden and are shown
                    // just below.
                    while (skillItems.Count < i + 1)
                    {
                        var skillText = Text.Instantiate(component.skill_txt, component.skill_groupSkill_group.transform);
                        skillItems.Add(skillText);
                        GameObjectUtil.SetActive(skillText, false);
                    }
                    
                    GameObjectUtil.SetActive(skillItems[i],true);
                    //这里取巧了，数组已经与describeId 一一对应，如果没配置说明是固定数值
                    if (allPreParamStr.Length < i + 1)
                    {
                        skillItems[i].text = Lang.Ins.DBGet(describeDB.describe);
                    }
                    else
                    {
                        skillItems[i].text = Lang.Ins.DBGet(describeDB.describe, allPreParamStr[i].Split('='));
                    }
                     
                    if (allLastParamStr.Length >= i + 1) //如果数量异常情况 这里不做处理，可能导致界面显示不全问题                        
                    { 
                        // New values appear as "（a/b）%"; for example, the group "5=10" becomes
                        // "（5/10）%".
                        sb.Clear();
                        sb.Append("（");
                        sb.Append(allLastParamStr[i].Replace('=', '/'));
                        sb.Append("）%");
                        skillItems[i].transform.Find("up_arrow_img/skill_ad_txt").GetComponent<Text>().text = sb.ToString();
                    }
                    // The arrow and new-value text appear only when the current record has a
                    // parameter group for this description.
                    GameObjectUtil.SetActive(skillItems[i].transform.Find("up_arrow_img").gameObject, allLastParamStr.Length >= i + 1);
                }
            }
            // Rebuilds the group's layout at once after lines were toggled and their text changed,
            // so positions match the new content without waiting for the next layout pass.
            LayoutRebuilder.ForceRebuildLayoutImmediate(component.skill_groupSkill_group.transform as RectTransform);
        }
    }
}
