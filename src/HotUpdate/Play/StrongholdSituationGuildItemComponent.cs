/*
 * Binds the widgets of one guild row in the stronghold situation view. The constructor looks up
 * fixed child paths under mTransform and stores the Image and Text components in public fields for
 * other code to fill. Each path must match the prefab exactly. A missing node makes Find return
 * null, and the chained GetComponent call then throws. A node without the component leaves its
 * field null until it is first used.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using HotUpdate.UIExtern;
using UnityEngine.EventSystems;

namespace HotUpdate.Play
{
    public class StrongholdSituationGuildItemComponent : ComponentBase
    {    
        [HideInInspector] public UnityEngine.UI.Image bg;
        [HideInInspector] public UnityEngine.UI.Image headIcon;
        [HideInInspector] public UnityEngine.UI.Image award1;
        [HideInInspector] public UnityEngine.UI.Image award2;
        [HideInInspector] public UnityEngine.UI.Image award2Icon;
        [HideInInspector] public UnityEngine.UI.Text name;
        [HideInInspector] public UnityEngine.UI.Text time;
        [HideInInspector] public UnityEngine.UI.Text record;
        [HideInInspector] public UnityEngine.UI.Text diamond;
        [HideInInspector] public UnityEngine.UI.Text awardTxt;
        [HideInInspector] public UnityEngine.UI.Text award1Num;
        [HideInInspector] public UnityEngine.UI.Text award2Num;
        [HideInInspector] public UnityEngine.UI.Text tips;

        /// <summary>
        /// Award1Num sits inside Award1, and Award2Icon and Award2Num sit inside Award2, so hiding
        /// an award image's object also hides its count. HeadIcon sits under HeadBg, which has no
        /// field.
        /// </summary>
        public StrongholdSituationGuildItemComponent(Transform transform): base (transform)
        {
            bg = mTransform.Find("Bg").GetComponent<UnityEngine.UI.Image>();
            headIcon = mTransform.Find("HeadBg/HeadIcon").GetComponent<UnityEngine.UI.Image>();
            award1 = mTransform.Find("Award1").GetComponent<UnityEngine.UI.Image>();
            award2 = mTransform.Find("Award2").GetComponent<UnityEngine.UI.Image>();
            award2Icon = mTransform.Find("Award2/Award2Icon").GetComponent<UnityEngine.UI.Image>();
            name = mTransform.Find("Name").GetComponent<UnityEngine.UI.Text>();
            time = mTransform.Find("Time").GetComponent<UnityEngine.UI.Text>();
            record = mTransform.Find("Record").GetComponent<UnityEngine.UI.Text>();
            diamond = mTransform.Find("Diamond").GetComponent<UnityEngine.UI.Text>();
            awardTxt = mTransform.Find("AwardTxt").GetComponent<UnityEngine.UI.Text>();
            award1Num = mTransform.Find("Award1/Award1Num").GetComponent<UnityEngine.UI.Text>();
            award2Num = mTransform.Find("Award2/Award2Num").GetComponent<UnityEngine.UI.Text>();
            tips = mTransform.Find("Tips").GetComponent<UnityEngine.UI.Text>();   	
        }
    }
}
