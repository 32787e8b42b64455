/*
 * Binds the team selection popup. A Mask button sits at the root. Under Container are a title, an
 * auto button, tips, an ActorTeam object and a Button row holding the garrison, change and back
 * buttons, each with its own label. The constructor resolves every path once under mTransform, and
 * a path that no longer exists throws there.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using HotUpdate.UIExtern;
using UnityEngine.EventSystems;

namespace HotUpdate.Play
{
    public class StrongholdTeamSelectComponent : ComponentBase
    {   
        /// <summary>
        /// mask is outside Container, so it stays active when only the container's object is
        /// deactivated.
        /// </summary>
        [HideInInspector] public S3Button mask;
        [HideInInspector] public S3Button autoBtn;
        [HideInInspector] public S3Button garrisonBtn;
        [HideInInspector] public S3Button changeBtn;
        [HideInInspector] public S3Button backBtn;
        [HideInInspector] public UnityEngine.UI.Image container;
        [HideInInspector] public UnityEngine.UI.Text title;
        [HideInInspector] public UnityEngine.UI.Text autoTxt;
        [HideInInspector] public UnityEngine.UI.Text garrisonBtnTxt;
        [HideInInspector] public UnityEngine.UI.Text changeBtnTxt;
        [HideInInspector] public UnityEngine.UI.Text backBtnTxt;
        [HideInInspector] public UnityEngine.UI.Text tips;
        [HideInInspector] public GameObject actorTeam;
        /// <summary>
        /// button is the Button row object itself, the parent of garrisonBtn, changeBtn and
        /// backBtn. Deactivating it hides all three together with their labels.
        /// </summary>
        [HideInInspector] public GameObject button;

        public StrongholdTeamSelectComponent(Transform transform): base (transform)
        {
            mask = mTransform.Find("Mask").GetComponent<S3Button>();
            autoBtn = mTransform.Find("Container/AutoBtn").GetComponent<S3Button>();
            garrisonBtn = mTransform.Find("Container/Button/GarrisonBtn").GetComponent<S3Button>();
            changeBtn = mTransform.Find("Container/Button/ChangeBtn").GetComponent<S3Button>();
            backBtn = mTransform.Find("Container/Button/BackBtn").GetComponent<S3Button>();
            container = mTransform.Find("Container").GetComponent<UnityEngine.UI.Image>();
            title = mTransform.Find("Container/Title").GetComponent<UnityEngine.UI.Text>();
            // Each label found here is a child of its button, so it follows that button's active
            // state.
            autoTxt = mTransform.Find("Container/AutoBtn/AutoTxt").GetComponent<UnityEngine.UI.Text>();
            garrisonBtnTxt = mTransform.Find("Container/Button/GarrisonBtn/GarrisonBtnTxt").GetComponent<UnityEngine.UI.Text>();
            changeBtnTxt = mTransform.Find("Container/Button/ChangeBtn/ChangeBtnTxt").GetComponent<UnityEngine.UI.Text>();
            backBtnTxt = mTransform.Find("Container/Button/BackBtn/BackBtnTxt").GetComponent<UnityEngine.UI.Text>();
            tips = mTransform.Find("Container/Tips").GetComponent<UnityEngine.UI.Text>();
            actorTeam = mTransform.Find("Container/ActorTeam").gameObject;
            button = mTransform.Find("Container/Button").gameObject;  	
        }
    }
}
