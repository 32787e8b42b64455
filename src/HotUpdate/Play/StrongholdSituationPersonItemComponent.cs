/*
 * Looks up the parts of one player row in the stronghold situation view under mTransform. These
 * are the background, the head icon with kuang and title badge, and the power, defeat and record
 * texts. It keeps them in public fields for the code that fills the row. The lookups run once in
 * the constructor. A missing path throws there, and a missing component leaves its field null.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using HotUpdate.UIExtern;
using UnityEngine.EventSystems;

namespace HotUpdate.Play
{
    public class StrongholdSituationPersonItemComponent : ComponentBase
    {    
        [HideInInspector] public UnityEngine.UI.Image bg;
        [HideInInspector] public UnityEngine.UI.Image headIcon;
        [HideInInspector] public UnityEngine.UI.Image kuang;
        [HideInInspector] public UnityEngine.UI.Image titleIcon;
        [HideInInspector] public UnityEngine.UI.Image power;
        [HideInInspector] public UnityEngine.UI.Image powerIcon;
        [HideInInspector] public UnityEngine.UI.Text title_Txt;
        [HideInInspector] public UnityEngine.UI.Text name;
        [HideInInspector] public UnityEngine.UI.Text powerNum;
        [HideInInspector] public UnityEngine.UI.Text defeat;
        [HideInInspector] public UnityEngine.UI.Text defeatCount;
        [HideInInspector] public UnityEngine.UI.Text record;
        [HideInInspector] public UnityEngine.UI.Text recordNum;

        /// <summary>
        /// Several fields nest inside others, so hiding a parent also hides the value inside it.
        /// Title_Txt is under TitleIcon, and PowerIcon and PowerNum are under Power. DefeatCount is
        /// under the Defeat text, and RecordNum is under the Record text. HeadIcon, Kuang and
        /// TitleIcon share HeadBg, which has no field.
        /// </summary>
        public StrongholdSituationPersonItemComponent(Transform transform): base (transform)
        {
            bg = mTransform.Find("Bg").GetComponent<UnityEngine.UI.Image>();
            headIcon = mTransform.Find("HeadBg/HeadIcon").GetComponent<UnityEngine.UI.Image>();
            kuang = mTransform.Find("HeadBg/Kuang").GetComponent<UnityEngine.UI.Image>();
            titleIcon = mTransform.Find("HeadBg/TitleIcon").GetComponent<UnityEngine.UI.Image>();
            power = mTransform.Find("Power").GetComponent<UnityEngine.UI.Image>();
            powerIcon = mTransform.Find("Power/PowerIcon").GetComponent<UnityEngine.UI.Image>();
            title_Txt = mTransform.Find("HeadBg/TitleIcon/Title_Txt").GetComponent<UnityEngine.UI.Text>();
            name = mTransform.Find("Name").GetComponent<UnityEngine.UI.Text>();
            powerNum = mTransform.Find("Power/PowerNum").GetComponent<UnityEngine.UI.Text>();
            defeat = mTransform.Find("Defeat").GetComponent<UnityEngine.UI.Text>();
            defeatCount = mTransform.Find("Defeat/DefeatCount").GetComponent<UnityEngine.UI.Text>();
            record = mTransform.Find("Record").GetComponent<UnityEngine.UI.Text>();
            recordNum = mTransform.Find("Record/RecordNum").GetComponent<UnityEngine.UI.Text>();   	
        }
    }
}
