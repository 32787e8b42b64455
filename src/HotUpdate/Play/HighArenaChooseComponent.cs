/*
 * Binds the controls of an arena choose panel from a prefab hierarchy into public fields. The
 * constructor hands the root Transform to ComponentBase, then resolves each field by a
 * slash-separated path relative to mTransform. Buttons, images and texts are taken with
 * GetComponent, and ActorTeam and tip are kept as plain GameObjects. Each reference is fetched
 * once at construction and never looked up again, so any renamed or moved node in the prefab has
 * to be matched in the path strings here.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class HighArenaChooseComponent : ComponentBase
    {
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button startBtn;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button tipbtn;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button matchBtn;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button quitBtn;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button quitTeamBtn;
        [HideInInspector]
        public UnityEngine.UI.Image mask;
        [HideInInspector]
        public UnityEngine.UI.Image teamr;
        [HideInInspector]
        public UnityEngine.UI.Image container;
        [HideInInspector]
        public UnityEngine.UI.Image playerTeamrI;
        [HideInInspector]
        public UnityEngine.UI.Image tipbtnGouI;
        [HideInInspector]
        public UnityEngine.UI.Image playerTeamrI1;
        [HideInInspector]
        public UnityEngine.UI.Text txt;
        [HideInInspector]
        public UnityEngine.UI.Text tiptxt;
        [HideInInspector]
        public UnityEngine.UI.Text startBtnTxtT;
        [HideInInspector]
        public UnityEngine.UI.Text MatchBtnTxtT;
        [HideInInspector]
        public UnityEngine.GameObject actorTeam;
        [HideInInspector]
        public UnityEngine.GameObject tip;


        /// <summary>
        /// The base constructor runs before this body and receives the same transform, so
        /// mTransform is usable from the first lookup. If a path does not exist, Find returns null
        /// and the chained call throws, which stops construction and leaves the later fields
        /// unassigned. If a node exists but lacks the requested component, GetComponent yields a
        /// null-equal reference instead of throwing.
        /// </summary>
        public HighArenaChooseComponent(Transform transform): base(transform)
        {
            startBtn = mTransform.Find("Container/startBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            tipbtn = mTransform.Find("Container/tip/tipbtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            matchBtn = mTransform.Find("Container/MatchBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            quitBtn = mTransform.Find("Container/QuitBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            quitTeamBtn = mTransform.Find("Container/quitTeamBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            mask = mTransform.Find("Mask").GetComponent<UnityEngine.UI.Image>();
            // teamr, playerTeamrI and playerTeamrI1 all resolve the identical path, so the three
            // fields hold the same Image. A sprite or colour change made through one of them shows
            // through the other two.
            teamr = mTransform.Find("Container/ActorTeam/Actor/player/teamr").GetComponent<UnityEngine.UI.Image>();
            container = mTransform.Find("Container").GetComponent<UnityEngine.UI.Image>();
            playerTeamrI = mTransform.Find("Container/ActorTeam/Actor/player/teamr").GetComponent<UnityEngine.UI.Image>();
            tipbtnGouI = mTransform.Find("Container/tip/tipbtn/gou").GetComponent<UnityEngine.UI.Image>();
            playerTeamrI1 = mTransform.Find("Container/ActorTeam/Actor/player/teamr").GetComponent<UnityEngine.UI.Image>();
            txt = mTransform.Find("Container/quitTeamBtn/Txt").GetComponent<UnityEngine.UI.Text>();
            tiptxt = mTransform.Find("Container/tip/tiptxt").GetComponent<UnityEngine.UI.Text>();
            startBtnTxtT = mTransform.Find("Container/startBtn/Txt").GetComponent<UnityEngine.UI.Text>();
            MatchBtnTxtT = mTransform.Find("Container/MatchBtn/Txt").GetComponent<UnityEngine.UI.Text>();
            actorTeam = mTransform.Find("Container/ActorTeam").gameObject;
            tip = mTransform.Find("Container/tip").gameObject;

        }

    }
}
