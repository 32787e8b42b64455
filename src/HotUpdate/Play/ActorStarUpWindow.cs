/*
 * Shows a star-up result popup for one actor. SwitchView fills in the old and new star counts,
 * rebuilds two attribute lists, fills a skill list and plays a visual effect; clicking the
 * background closes the window. The view is built once in OnInited, and attribute rows are pooled
 * in attrItems across openings. The pool grows only when an actor has more attributes than rows
 * created so far. OnHide releases the effect started by the last SwitchView.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class ActorStarUpWindow : Window
    {
        public ActorStarupComponent component;

        private List<Transform> attrItems = new List<Transform>();
        private NormalLoopScrollCellList skillPack;

        private Effect effect;

        public ActorStarUpWindow()
        {
            LoadViewPrefab("Actor/ActorStarup.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new ActorStarupComponent(Transform);

            // The template row itself is pooled as entry 0, so it is reused as a real row instead
            // of staying unused.
            attrItems.Add(component.attrItem.transform);
            skillPack = component.skillPack.GetComponent<NormalLoopScrollCellList>();
            skillPack.SetItemLogicDelegate(() =>
            {
                return new ActorMainSkillItem();
            });

            component.bg.OnClickEvent = new Action(OnBtnClose);
        }

        protected override void OnHide()
        {
            base.OnHide();
            effect?.Release();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.fightTxt.text = AOT.Singleton<Lang>.Ins.Get("穿戴效果");
            component.growthTxt.text = AOT.Singleton<Lang>.Ins.Get("拥有效果");
            component.title_Txt.text = AOT.Singleton<Lang>.Ins.Get("升星成功");
            component.closeTxt.text = AOT.Singleton<Lang>.Ins.Get("点击空白区域关闭界面");
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
        }

        /// <summary>
        /// Nothing beyond the base call happens when data is null; otherwise data is expected to be
        /// a Data instance.
        /// </summary>
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (data != null)
            {
                var param = data as Data;
                var actor = param.actor;
                // Star holds the value after the upgrade, so the left label shows one less: Star 5
                // displays 4 and 5.
                component.star1_Tm.text = (actor.proto.Star - 1).ToString();
                component.star2_Tm.text = actor.proto.Star.ToString();
                RefreshAttrGroup(actor);
                skillPack.SetDataList(param.skills);
                PlayEffect();
            }
        }

        /// <summary>
        /// Hides every pooled row, then reuses the rows with one running index across both groups.
        /// With 3 fight and 2 growth attributes, rows 0 to 2 go to fightAttr and rows 3 to 4 to
        /// growthAttr, and any missing rows are cloned; rows beyond that stay hidden.
        /// </summary>
        private void RefreshAttrGroup(ActorInfo curActor)
        {
            //战斗属性
            foreach (var transform in attrItems)
            {
                GameObjectUtil.SetActive(transform, false);
            }
            var fightAttr = ManagedSingleton<ActorData>.Ins.GetFightAttr(curActor);
            var growthAttr = ManagedSingleton<ActorData>.Ins.GetGrowthAttr(curActor);
            int index = 0;
            //第一组属性
            for (int i = 0; i < fightAttr.Count; i++)
            {
                if (attrItems.Count < index + 1)
                {
                    var go = UnityEngine.Object.Instantiate(component.attrItem, component.fightAttr.transform);
                    attrItems.Add(go.transform);
                }
                SetAttrItem(attrItems[index], component.fightAttr.transform, fightAttr.ElementAt(i).Key, fightAttr.ElementAt(i).Value);
                index++;
            }
            //第二组属性
            for (int i = 0; i < growthAttr.Count; i++)
            {
                if (attrItems.Count < index + 1)
                {
                    // New rows are always cloned under fightAttr. SetAttrItem then reparents each
                    // row to its actual group, so the initial parent does not decide where the row
                    // shows.
                    var go = UnityEngine.Object.Instantiate(component.attrItem, component.fightAttr.transform);
                    attrItems.Add(go.transform);
                }
                SetAttrItem(attrItems[index], component.growthAttr.transform, growthAttr.ElementAt(i).Key, growthAttr.ElementAt(i).Value);
                index++;
            }

        }

        private void SetAttrItem(Transform transform, Transform parent, int key, BigInt value)
        {
            transform.SetParent(parent);
            // Re-activating here undoes the hide pass at the start of RefreshAttrGroup for each
            // row that is used.
            GameObjectUtil.SetActive(transform, true);
            transform.Find("AttrName").GetComponent<Text>().text = AttrUtils.GetAttrName(key);
            transform.Find("AttrValue").GetComponent<Text>().text = '+' + AttrUtils.GetAttrValueStr(key, value);
        }

        private void PlayEffect()
        {
            //播特效
            effect = EffectUtils.PlayEffecting(2100006, component.effectPoint.transform, Vector3.zero);
        }

        private void OnBtnClose()
        {
            Close();
        }

        public class Data
        {
            public ActorInfo actor;
            public List<Skill> skills;
        }
    }
}
