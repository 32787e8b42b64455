/*
 * Shows an animated banner for one stronghold fight, with the two sides and a defeat bar between
 * them. SwitchView takes a Data payload and fills the attack and guard slots, swapping the two
 * sides when result is false. LoadPlayer styles each slot by whether that side is the viewer's
 * hero, the viewer's guild or someone else. Play then runs one DOTween sequence that fades the
 * panel in, slides the slots apart, fades it out after two seconds and calls Close. OnHide kills
 * that sequence.
 */
using Proto;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play {
    public class StrongholdFightResultView:UIView {

        /// <summary>
        /// Payload for SwitchView. When result is true the attacker fills the attack slot and the
        /// defender fills the guard slot; when it is false the two swap slots.
        /// </summary>
        public class Data {
            public StrongholdFightInfo fightInfo;
            public bool result;
        }
        
        private StrongholdFightResultComponent component;


        private CanvasGroup canvasGroup;

        /// <summary>
        /// Kept in a field because Play turns off auto-kill, so OnHide or the next Play must kill
        /// it.
        /// </summary>
        private Sequence sequence;

        public StrongholdFightResultView() {
            LoadViewPrefab("Stronghold/StrongholdFightResult.prefab");
        }

        protected override void OnInited() {
            base.OnInited();
            
            component = new StrongholdFightResultComponent(Transform);
            // Fading this CanvasGroup fades the whole banner at once.
            canvasGroup = component.container.GetComponent<CanvasGroup>();
        }

        protected override void OnFixedLanguage() {
            base.OnFixedLanguage();

            component.defeatTxt.text = Singleton<Lang>.Ins.Get("击败");
        }

        protected override void OnHide() {
            base.OnHide();
            
            // Cancels any pending timer registered with Close, and stops the animation so its
            // closing callback cannot fire after the view is hidden.
            Timer.Clear(Close);
            sequence?.Kill();
            sequence = null;
        }

        public override void SwitchView(int systemId, object data = null) {
            base.SwitchView(systemId, data);

            // With null data the view stays as it was and nothing is played.
            if (data != null) {
                Data d = data as Data;

                bool isSelf = false;

                // A defender flagged isGuard takes isSelf from info.IsSelf instead of comparing
                // guild ids.
                if (d.result) {
                    isSelf = ManagedSingleton<GuildInfoData>.Ins.ID.IsSame(d.fightInfo.attackInfo.Gid);
                    LoadPlayer(component.attack,component.attackHead,component.attackName,d.fightInfo.attackInfo,false,isSelf);
                    
                    isSelf = d.fightInfo.isGuard ? d.fightInfo.info.IsSelf : ManagedSingleton<GuildInfoData>.Ins.ID.IsSame(d.fightInfo.guardInfo.Gid);
                    LoadPlayer(component.guard,component.guardHead,component.guradName, d.fightInfo.guardInfo,d.fightInfo.isGuard,isSelf);
                }else {
                    isSelf = d.fightInfo.isGuard ? d.fightInfo.info.IsSelf : ManagedSingleton<GuildInfoData>.Ins.ID.IsSame(d.fightInfo.guardInfo.Gid);
                    LoadPlayer(component.attack,component.attackHead,component.attackName,d.fightInfo.guardInfo,d.fightInfo.isGuard,isSelf);
                    
                    isSelf = ManagedSingleton<GuildInfoData>.Ins.ID.IsSame(d.fightInfo.attackInfo.Gid);
                    LoadPlayer(component.guard, component.guardHead, component.guradName, d.fightInfo.attackInfo, false,isSelf);
                }
                
                Play();
            }
        }

        private void LoadPlayer(Image bg,Image head,Text name,HeroProfileProto proto,bool guard,bool isSelf) {
            // The name colour depends only on isSelf: one code for the viewer's side, another for
            // everyone else.
            string color = isSelf ? "EDD342" :"FA2E31";
            
            string bgIma;
            // A guard gets a fixed background, icon and localized label, and the proto's hero
            // fields are not read.
            if (guard) {
                bgIma = isSelf ? "icon_jdz_56.png" : "icon_jdz_42.png";
                LoadTex2d(UIAssetDefine.AtLoadStronghold + bgIma,bg);
                LoadTex2d(UIAssetDefine.AtLoadStronghold+"icon_tousb.png",head);
                name.text = "<color=#" + color + ">"+Singleton<Lang>.Ins.Get("守卫")+"</color>";
                return;
            }

            // Background priority is the viewer's own hero first, then the viewer's guild, then
            // any other guild.
            string bgIma2 = GlobalModule.SelfData.HeroId.IsSame(proto.Id) ? "icon_jdz_41.png" : isSelf ? "icon_jdz_56.png" : "icon_jdz_42.png";
            LoadTex2d(UIAssetDefine.AtLoadStronghold + bgIma2,bg);
            LoadTex2d(UIConfigure.GetHeadIcon(proto.HeadID),head);
            // The title from TitleID goes before the coloured name, which is decoded from UTF-8
            // bytes.
            name.text = UIConfigure.GetAwakenTitleName(proto.TitleID) + "<color=#" + color + ">"+proto.Name.ToStringUtf8()+"</color>";
        }

        void Play() {
            // Resets every animated value to its start pose, so a replay looks the same as the
            // first run.
            canvasGroup.alpha = 0;

            ((RectTransform) component.attack.transform).anchoredPosition = new Vector2(0, -473);
            ((RectTransform) component.guard.transform).anchoredPosition = new Vector2(0, -473);

            component.defeatTxt.transform.localScale = Vector3.one * 1.3f;
            component.defeat.transform.localScale = new Vector3(0, 1, 1);

            sequence?.Kill();
            // Auto-kill is off, so the finished sequence stays alive until it is killed
            // explicitly.
            sequence = DOTween.Sequence().SetAutoKill(false);
            sequence.Append(DOTween.To(() => 0, v => canvasGroup.alpha = v, 1, 0.3f));
            
            // Timeline: the fade-in runs 0–0.3 s, the slots slide to ±146 and the bar widens from
            // 0 to 1 over 0.2–0.35 s, and the text settles from scale 1.3 to 1 over 0.3–0.5 s.
            sequence.Insert(0.2f, component.attack.transform.DOLocalMoveX(-146, 0.15f));
            sequence.Insert(0.2f, component.guard.transform.DOLocalMoveX(146, 0.15f));
            sequence.Insert(0.2f, component.defeat.transform.DOScaleX(1, 0.15f));
            sequence.Insert(0.3f, component.defeatTxt.DOFade(1, 0.2f));
            sequence.Insert(0.3f, component.defeatTxt.transform.DOScale(1, 0.2f));
            sequence.InsertCallback(0.2f,()=>EffectUtils.PlayEffect(2100140,component.defeat.transform));
            sequence.InsertCallback(0.4f,()=>EffectUtils.PlayEffect(2100141,component.guard.transform));

            // The fade-out runs 2.0–2.3 s, so the appended Close runs at about 2.3 s, when the
            // sequence ends.
            sequence.Insert(2f, DOTween.To(() => 1, v => canvasGroup.alpha = v, 0, 0.3f));
            sequence.AppendCallback(Close);
        }
    }
}
