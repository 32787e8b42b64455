/*
 * One actor cell inside a race row of AssistActorPopWindow. SetData stores the actor, and Refresh
 * draws its frame, portrait and element icon and greys it out when the actor is not owned or its
 * race or element is excluded. Refresh also shows the main-team and assist badges by searching the
 * window's mainTeamActor and assistactors lists by actor id. It runs again on each team add/remove
 * success event while the cell is registered. A click reports the actor to the window through
 * SetSelectSlot, and the window can clear the highlight with OnUnClickSelect.
 */
using System;
using System.Linq;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class AssistActorItem:LoopScrollCellItemDelegate
    {
        private Image Bg;
        private Image Icon;
        private Image attrIma;
        private Image selectedIma;
        private GameObject arrow;
        private GameObject upIma;
        private GameObject starGrp;
        private Text quaTxt;
        private Text starTxt;
        private Transform main;
        private Transform assist;
        private AssistActorPopWindow baseView;

        private int teamId;
        /// <summary>
        /// An actor whose element equals this value shows the arrow on its element icon.
        /// </summary>
        private int exaltWuxing;
        /// <summary>
        /// Races listed here grey the actor out; null excludes no race.
        /// </summary>
        private int[] limitRace;
        /// <summary>
        /// An actor whose element equals this value is greyed out.
        /// </summary>
        private int limitWuxing;
        /// <summary>
        /// Set by SetData; OnClickSelect passes it to the window, and the badge checks compare its
        /// db.id.
        /// </summary>
        public ActorInfo Actor { get; private set; }

        public AssistActorItem(AssistActorPopWindow baseView)
        {
            this.baseView = baseView;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            Bg = transform.GetComponent<Image>();
            // Children are looked up by fixed names; if a child is renamed, Find returns null and
            // the GetComponent call on it throws.
            Icon = transform.Find("Icon").GetComponent<Image>();
            attrIma = transform.Find("AttrIma").GetComponent<Image>();
            selectedIma = transform.Find("SelectedIma").GetComponent<Image>();
            arrow = transform.Find("AttrIma/Arrow").gameObject;
            upIma = transform.Find("UpIma").gameObject;
            starGrp = transform.Find("StarGrp").gameObject;
            quaTxt = transform.Find("QuaTxt").GetComponent<Text>();
            starTxt = transform.Find("StarGrp/StarTxt").GetComponent<Text>();
            main = transform.Find("main").transform;
            assist = transform.Find("assist").transform;
            Bg.GetComponent<S3Button>().OnClickEvent = OnClickSelect;
        }

        public override void OnRegister()
        {
            base.OnRegister();
            // OnUnRegister removes the same two handlers, so a recycled cell stops refreshing.
            Event.EventModule.Ins.WatchEvent(EventId.Actor_AddMember_OK, Refresh, -1);
            Event.EventModule.Ins.WatchEvent(EventId.Actor_RemoveMember_OK,Refresh, -1);
        }

        public override void OnUnRegister()
        {
            base.OnUnRegister();
            Event.EventModule.Ins.RemoveEvent(EventId.Actor_AddMember_OK, Refresh);
            Event.EventModule.Ins.RemoveEvent(EventId.Actor_RemoveMember_OK, Refresh);
        }

        public override void SetData(object data)
        { 
            this.Actor = data as ActorInfo;
            // The badge captions sit on the first child of the main and assist markers.
            main.GetChild(0).GetComponent<Text>().text = Lang.Ins.Get("主");
            assist.GetChild(0).GetComponent<Text>().text = Lang.Ins.Get("辅");
            Refresh();
        }

        private void Refresh()
        {
            GameObjectUtil.SetActive(starGrp,true);
            GameObjectUtil.SetActive(arrow,exaltWuxing == Actor.db.wuxing);
            quaTxt.text = UIConfigure.GetSpriteByQua(Actor.db.quality);
            baseView.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(Actor.db.quality), Bg);
            baseView.LoadTex2d(UIAssetDefine.AtLoadHead + Actor.db.head, Icon);
            UIConfigure.SetWuXingIcon(Actor.db.wuxing, baseView, attrIma);
            int cellId = ManagedSingleton<ActorData>.Ins.GetCellIdByRace(Actor.db.race);
            ActorInfo[] actors = ManagedSingleton<ActorData>.Ins.GetActorsByTeam(teamId);
            GameObjectUtil.SetActive(upIma, false);

            // Greyed when unowned, when its race is in limitRace, or when its element equals
            // limitWuxing. A greyed cell also loses the star group that was shown just above.
            if (Actor.proto == null || ((limitRace!= null && limitRace.Contains(Actor.db.race))
                                         || Actor.db.wuxing == limitWuxing))
            {
                Bg.Gray(true);
                Icon.Gray(true);
                GameObjectUtil.SetActive(upIma,false);
                GameObjectUtil.SetActive(starGrp, false);
            }
            else
            {
                starTxt.text = Actor.proto.Star.ToString();
                Bg.Gray(false);
                Icon.Gray(false);
            }

            // Refresh always hides the highlight, so a team change event clears it too; only
            // OnClickSelect shows it again.
            GameObjectUtil.SetActive(selectedIma.gameObject,false);
            SetMain();
            SetAssist();
        }

        public override void OnSelectedChanged()
        {
            base.OnSelectedChanged();
        }

        public void OnClickSelect()
        {
            // Clicking the actor the window already holds does nothing; otherwise the highlight
            // shows and the window receives this cell and its actor.
            if (baseView.curActor != null && baseView.curActor.db.id== Actor.db.id)
            {
                return;
            }
            GameObjectUtil.SetActive(selectedIma.gameObject,true); 
            baseView.SetSelectSlot(this, Actor);
        }

        public void OnUnClickSelect()
        {
            GameObjectUtil.SetActive(selectedIma.gameObject, false);
        }

        public void SetMain()
        {
            // Null entries are empty team slots and are skipped. Matching is by db.id, so a
            // different ActorInfo object for the same actor still counts.
            foreach (var item in baseView.mainTeamActor)
            {
                if (item != null && item.db.id == Actor.db.id)
                {
                    GameObjectUtil.SetActive(main, true);
                    return;
                }
            }
            GameObjectUtil.SetActive(main, false);
        }
        public void SetAssist()
        {
            foreach (var item in baseView.assistactors)
            {
                if (item != null && item.db.id == Actor.db.id)
                {
                    GameObjectUtil.SetActive(assist, true);
                    return;
                }
            }
            GameObjectUtil.SetActive(assist, false);
        }
    }
}
