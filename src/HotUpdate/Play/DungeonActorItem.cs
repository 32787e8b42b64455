/*
 * Fills one cell of a looping scroll list with an actor's frame, portrait, element icon, quality
 * corner text, level and star, and greys the cell out when the actor fails the limits given to the
 * constructor. The list calls Initialize once to cache child widgets, then SetData for each actor
 * it binds, which stores the actor and calls Refresh. OnRegister and OnUnRegister hook Refresh to
 * the member add and remove events, so the in-team marker follows team changes. Refresh reads the
 * actor's db record and the team's actor array from ActorData.
 */
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class DungeonActorItem: LoopScrollCellItemDelegate
    {
        private Image Bg;//背景
        private Image Icon;//头像图标
        private Image attrIma;//元素属性  
        private Image selectedIma;//选中遮罩

        private GameObject arrow;//上升属性箭头
        private GameObject upIma;//阵容中头像
        private GameObject starGrp;//星级
        private GameObject lvGrp;//等级
        private Text quaTxt;//品质角标

        private Text starTxt;//星级
        private Text lvTxt;//等级

        private BaseView baseView;
        private int teamId;
        private int exaltWuxing;
        public ActorInfo Actor { get; private set; }
        int[] limitRace;
        int limitWuxing;
        /// <summary>
        /// exaltWuxing picks which actors show the rising arrow, while limitRace and limitWuxing
        /// decide which actors are greyed out; limitRace may be null, which puts no race limit on
        /// the cell.
        /// </summary>
        public DungeonActorItem(BaseView baseView, int teamId, int exaltWuxing, int[] limitRace, int limitWuxing)
        {
            this.baseView = baseView;
            this.teamId = teamId;
            this.exaltWuxing = exaltWuxing;
            this.limitRace = limitRace;
            this.limitWuxing = limitWuxing;
        }

        /// <summary>
        /// Each child path must exist under the cell: a missing child makes Find return null, and
        /// the chained call then throws.
        /// </summary>
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            Bg = transform.GetComponent<Image>();
            Icon = transform.Find("Icon").GetComponent<Image>();
            attrIma = transform.Find("AttrIma").GetComponent<Image>();
            selectedIma = transform.Find("SelectedIma").GetComponent<Image>();
            arrow = transform.Find("AttrIma/Arrow").gameObject;
            upIma = transform.Find("UpIma").gameObject;
            starGrp = transform.Find("StarGrp").gameObject;
            lvGrp = transform.Find("LvGrp").gameObject;
            quaTxt = transform.Find("QuaTxt").GetComponent<Text>();
            
            starTxt = transform.Find("StarGrp/StarTxt").GetComponent<Text>();
            lvTxt = transform.Find("LvGrp/LvTxt").GetComponent<Text>();
        }
        public override void OnRegister()
        {
            base.OnRegister();
            // Refresh runs on every add or remove event with no filter, so each registered cell
            // redraws when any member changes, and Actor must already be set by SetData.
            Event.EventModule.Ins.WatchEvent(EventId.Actor_AddMember_OK, Refresh);
            Event.EventModule.Ins.WatchEvent(EventId.Actor_RemoveMember_OK, Refresh);
        }

        public override void OnUnRegister()
        {
            base.OnUnRegister();
            Event.EventModule.Ins.RemoveEvent(EventId.Actor_AddMember_OK, Refresh);
            Event.EventModule.Ins.RemoveEvent(EventId.Actor_RemoveMember_OK, Refresh);
        }

        public override void SetData(object data)
        {
            // `as` yields null for data that is not an ActorInfo, and Refresh then dereferences
            // Actor.db, so data must be an ActorInfo.
            Actor = data as ActorInfo;
            Refresh();
        }

        void Refresh() 
        {
            // Both groups are switched on first because a recycled cell may have hidden them in
            // the greyed branch below.
            GameObjectUtil.SetActive(starGrp, true);
            GameObjectUtil.SetActive(lvGrp, true);
            GameObjectUtil.SetActive(arrow, exaltWuxing == Actor.db.wuxing);
            quaTxt.text = UIConfigure.GetSpriteByQua(Actor.db.quality);
            baseView.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(Actor.db.quality), Bg);
            baseView.LoadTex2d(UIAssetDefine.AtLoadHead + Actor.db.head, Icon);
           
            UIConfigure.SetWuXingIcon(Actor.db.wuxing, baseView, attrIma);

            // The team array is indexed by a slot derived from race, so the actor is marked as in
            // the team only when the entry at its race's slot equals this actor.
            int cellId = ManagedSingleton<ActorData>.Ins.GetCellIdByRace(Actor.db.race);
            if (ManagedSingleton<ActorData>.Ins.GetActorsByTeam(teamId)[cellId] == Actor) 
            {
                GameObjectUtil.SetActive(upIma, true);
            }
            else 
            {
                GameObjectUtil.SetActive(upIma, false);
            }

            // A cell is shown normally only when proto is set, the race is not in limitRace (or
            // limitRace is null), and wuxing differs from limitWuxing. For example, with limitRace
            // {2,3} and limitWuxing 1, an actor of race 4 and wuxing 5 that has a proto is shown
            // normally, while one of race 2 is greyed.
            if (Actor.proto != null  //任何时候点击默认选择时,只有默认种族且不同天赋和属性选中时可选中之外,其他情况按钮置灰.
                && (limitRace == null || (limitRace != null && !limitRace.Contains(Actor.db.race)))
                && Actor.db.wuxing != limitWuxing)
            {
                lvTxt.text = string.Format("{0}", Actor.proto.Level);
                starTxt.text = string.Format("{0}", Actor.proto.Star);

                Bg.Gray(false);
                Icon.Gray(false);
            }
            else 
            {
                Bg.Gray(true);
                Icon.Gray(true);
                // The greyed branch hides the in-team marker even if the check above turned it on.
                GameObjectUtil.SetActive(upIma, false);
                GameObjectUtil.SetActive(starGrp, false);
                GameObjectUtil.SetActive(lvGrp, false);
            }      

        }
        public override void OnSelectedChanged()
        {
            base.OnSelectedChanged();
            if (IsSelected)
            {
                GameObjectUtil.SetActive(selectedIma.gameObject, true);
            }
            else
            {
                GameObjectUtil.SetActive(selectedIma.gameObject, false);
            }
        }
    }
}
