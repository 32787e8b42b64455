/*
 * Caches the ordeal tips popup's two buttons, four labels and PopArea root, found by fixed paths
 * when constructed. mask_btn sits at the root outside PopArea, while close_btn and the labels sit
 * inside it. A missing child makes the chained GetComponent throw.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using AOT;
using static HotUpdate.Play.SystemId;
using DG.Tweening;

namespace HotUpdate.Play
{
    public class AwakenOrdealTipsComponent : ComponentBase
    {
        [HideInInspector] public S3Button mask_btn;
        [HideInInspector] public S3Button close_btn;

        [HideInInspector] public Text title_txt;
        [HideInInspector] public Text stage_txt;
        [HideInInspector] public Text condition1_txt;
        [HideInInspector] public Text condition2_txt;

        [HideInInspector] public GameObject popArea;

        public AwakenOrdealTipsComponent(UnityEngine.Transform transform) : base(transform)
        {
            mask_btn = mTransform.Find("mask_btn").GetComponent<S3Button>();

            close_btn = mTransform.Find("PopArea/close_btn").GetComponent<S3Button>();
            title_txt = mTransform.Find("PopArea/title_txt").GetComponent<Text>();
            stage_txt = mTransform.Find("PopArea/stage_txt").GetComponent<Text>();
            condition1_txt = mTransform.Find("PopArea/condition1_txt").GetComponent<Text>();
            condition2_txt = mTransform.Find("PopArea/condition2_txt").GetComponent<Text>();

            popArea = mTransform.Find("PopArea").gameObject;
        }
    }
}
