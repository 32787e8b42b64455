/*
 * Caches the end-of-awaken tip popup's parts, found by fixed child paths when the object is built.
 * mask_btn sits at the root. Everything else sits under PopArea, with the stage icon, name and
 * description nested in titleimg and the list content under RankingView/Viewport/Content. A
 * missing child makes Find return null and the member access chained on it throw, so the paths
 * must match the prefab.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using AOT;
using static HotUpdate.Play.SystemId;
using UnityEngine.Playables;
using Google.Protobuf.Collections;
using HotUpdate.UI;

namespace HotUpdate.Play
{
    public class AwakenEndTipComponent : ComponentBase
    {
        [HideInInspector] public S3Button mask_btn;
        [HideInInspector] public Image titlebg;
        [HideInInspector] public Image titleimg;
        [HideInInspector] public Image stage_icon_img;
        [HideInInspector] public Image rankingView;
        [HideInInspector] public Image viewport;

        [HideInInspector] public Text title_txt;
        [HideInInspector] public Text name;
        [HideInInspector] public Text des;

        [HideInInspector] public GameObject popArea;
        [HideInInspector] public GameObject content;

        public AwakenEndTipComponent(UnityEngine.Transform transform) : base(transform)
        {

            mask_btn = mTransform.Find("mask_btn").GetComponent<S3Button>();
            titlebg = mTransform.Find("PopArea/titlebg").GetComponent<Image>();
            titleimg = mTransform.Find("PopArea/titleimg").GetComponent<Image>();
            stage_icon_img = mTransform.Find("PopArea/titleimg/stage_icon_img").GetComponent<Image>();
            rankingView = mTransform.Find("PopArea/RankingView").GetComponent<Image>();
            viewport = mTransform.Find("PopArea/RankingView/Viewport").GetComponent<Image>();

            title_txt = mTransform.Find("PopArea/titlebg/title_txt").GetComponent<Text>();
            name = mTransform.Find("PopArea/titleimg/name").GetComponent<Text>();
            des = mTransform.Find("PopArea/titleimg/des").GetComponent<Text>();

            popArea = mTransform.Find("PopArea").gameObject;
            content = mTransform.Find("PopArea/RankingView/Viewport/Content").gameObject;
        }
    }
}
