/*
 * Fills a hero profile popup. The title-prefixed name, the guild name and the head icon come from
 * the proto in Data. Three actor slots, taken from the children of the actor group in OnInited,
 * are each filled from the matching entry of Data's list. A mask object is shown while the window
 * is visible and hidden when it hides.
 */
using HotUpdate.Event;
using HotUpdate.UIExtern;
using LitJson;
using Proto;
using System.Collections.Generic;
using AOT;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class StrongholdProfileWindow : DoWindow
    {
        public class Data
        {
            public HeroProfileProto proto;
            public List<StrongholdProfileActorInfo> data;
        }

        private StrongholdProfileComponent component;

        /// <summary>
        /// Three fixed slots. SwitchView indexes Data's list by slot, so that list needs at least
        /// three entries.
        /// </summary>
        private Transform[] actorGroup = new Transform[3];
        

        public StrongholdProfileWindow()
        {
            LoadViewPrefab("Stronghold/StrongholdProfile.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new StrongholdProfileComponent(Transform);
            for (int i = 0; i < component.actorGroup.transform.childCount; i++)
            {
                actorGroup[i] = component.actorGroup.transform.GetChild(i);
            }
            component.closeBtn.OnClickEvent = Close;
        }

        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.mask, true);
        }

        protected override void OnHide()
        {
            base.OnHide();
            GameObjectUtil.SetActive(component.mask, false);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            Data d = data as Data;
            // Name and guild name are byte strings decoded as UTF-8, and the awaken title text is
            // put in front of the name.
            component.heroName.text = UIConfigure.GetAwakenTitleName(d.proto.TitleID) + d.proto.Name.ToStringUtf8();
            component.heroGuildName.text = d.proto.GuildName.ToStringUtf8();
            LoadTex2d(UIConfigure.GetHeadIcon(d.proto.HeadID), component.headIcon);
            for (int i = 0; i < actorGroup.Length; i++)
            {
                LoadActorItem(actorGroup[i], d.data[i]);               
            }
        }


        private void LoadActorItem(Transform transform, StrongholdProfileActorInfo info)
        {
            Image bgIma = transform.Find("di/bg").GetComponent<Image>();
            Image headIma = transform.Find("di/bg/icon").GetComponent<Image>();
            Image hpIma =  transform.Find("di/bg/hp_ima").GetComponent<Image>();
            Transform deadMask = transform.Find("di/bg/icon/mask");
            Text powerText = transform.Find("hot/HotNum").GetComponent<Text>();
            // Looks up the actor's configuration by id to get its head icon and quality frame.
            var actorInfo = ManagedSingleton<ActorData>.Ins.GetActorByActorId(info.actorId);
            LoadTex2d(UIAssetDefine.AtLoadHead + actorInfo.db.headIcon, headIma);
            LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetActorCellQualityImg(actorInfo.db.quality), bgIma);
            // hp is read as a percentage: 45 gives a fill of 0.45, and a value of 0 or less also
            // shows the dead mask.
            hpIma.fillAmount = info.hp / 100f;
            GameObjectUtil.SetActive(deadMask, info.hp <= 0);
            powerText.text = BigInt.ToString(info.power.A, info.power.B, 2);
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }
    }
}
