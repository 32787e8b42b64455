/*
 * Caches the icon, the texts and the progress Images of one stronghold situation item from fixed
 * child paths under mTransform. A renamed or missing child makes the constructor throw on the null
 * Find result.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using HotUpdate.UIExtern;
using UnityEngine.EventSystems;

namespace HotUpdate.Play
{
    public class StrongholdSituationItemComponent : ComponentBase
    {    
        /// <summary>
        /// HideInInspector only keeps these public fields out of the Inspector. Their values come
        /// from the constructor.
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Image icon;
        [HideInInspector] public UnityEngine.UI.Image rightIcon;
        [HideInInspector] public UnityEngine.UI.Image progress;
        [HideInInspector] public UnityEngine.UI.Image progressLight;
        [HideInInspector] public UnityEngine.UI.Text title;
        [HideInInspector] public UnityEngine.UI.Text name;
        [HideInInspector] public UnityEngine.UI.Text progressTxt;

        /// <summary>
        /// ProgressLight and ProgressTxt are children of Progress, so deactivating the progress
        /// object also hides the light and its text.
        /// </summary>
        public StrongholdSituationItemComponent(Transform transform): base (transform)
        {
            icon = mTransform.Find("Icon").GetComponent<UnityEngine.UI.Image>();
            rightIcon = mTransform.Find("RightIcon").GetComponent<UnityEngine.UI.Image>();
            progress = mTransform.Find("Progress").GetComponent<UnityEngine.UI.Image>();
            progressLight = mTransform.Find("Progress/ProgressLight").GetComponent<UnityEngine.UI.Image>();
            title = mTransform.Find("Title").GetComponent<UnityEngine.UI.Text>();
            name = mTransform.Find("Name").GetComponent<UnityEngine.UI.Text>();
            progressTxt = mTransform.Find("Progress/ProgressTxt").GetComponent<UnityEngine.UI.Text>();   	
        }
    }
}
