/*
 * Holds references to the ordeal panel's buttons, images, labels and model parent, all found under
 * MainArea by fixed paths in the constructor. Conditions live under condition_group, and the
 * reward icon, stage label and pass title live under reward_group. Every lookup chains a member
 * access onto Transform.Find, so a renamed or moved child makes the constructor throw instead of
 * leaving a null field.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using AOT;
using static HotUpdate.Play.SystemId;
using UnityEngine.Playables;
using Google.Protobuf.Collections;
using DG.Tweening;

namespace HotUpdate.Play
{
    public class AwakenOrdealComponent : ComponentBase
    {
        [HideInInspector] public S3Button quit_btn;
        [HideInInspector] public S3Button enter_btn;

        [HideInInspector] public Image icon_img;
        [HideInInspector] public Image condition1_img;
        [HideInInspector] public Image condition_group;
        [HideInInspector] public Image tick2_img;
        [HideInInspector] public Image reward_img;
        [HideInInspector] public Image tick1_img;
        [HideInInspector] public Image condition2_img;

        [HideInInspector] public Image line_img;
        [HideInInspector] public Image reward_group;
        [HideInInspector] public Image title_bg;
        [HideInInspector] public Image bg_img;

        [HideInInspector] public Image condition_groupLine_imgI;
        [HideInInspector] public Image reward_groupLine_imgI;
        [HideInInspector] public Image condition_groupLine_imgI1;

        [HideInInspector] public Text condition_title_txt;
        [HideInInspector] public Text condition1_txt;
        [HideInInspector] public Text condition2_txt;
        [HideInInspector] public Text reward_txt;
        [HideInInspector] public Text enter_txt;
        [HideInInspector] public Text pass_title_txt;
        [HideInInspector] public Text desc_txt;
        [HideInInspector] public Text title_txt;
        [HideInInspector] public Text stage_txt;

        [HideInInspector] public GameObject model_parent;
        [HideInInspector] public GameObject mainArea;


        public AwakenOrdealComponent(UnityEngine.Transform transform) : base(transform)
        {
            quit_btn = mTransform.Find("MainArea/quit_btn").GetComponent<S3Button>();
            enter_btn = mTransform.Find("MainArea/enter_btn").GetComponent<S3Button>();
            icon_img = mTransform.Find("MainArea/reward_group/icon_img").GetComponent<Image>();
            condition1_img = mTransform.Find("MainArea/condition_group/condition1_img").GetComponent<Image>();
            // condition_group and reward_group are fetched as Image, so both group nodes must
            // carry an Image component.
            condition_group = mTransform.Find("MainArea/condition_group").GetComponent<Image>();
            // Each tick image is a child of its condition image, so hiding a condition image also
            // hides its tick.
            tick2_img = mTransform.Find("MainArea/condition_group/condition2_img/tick2_img").GetComponent<Image>();
            reward_img = mTransform.Find("MainArea/reward_group/reward_img").GetComponent<Image>();
            tick1_img = mTransform.Find("MainArea/condition_group/condition1_img/tick1_img").GetComponent<Image>();
            condition2_img = mTransform.Find("MainArea/condition_group/condition2_img").GetComponent<Image>();

            // line_img and reward_groupLine_imgI resolve the same path, so both fields hold the
            // same Image.
            line_img = mTransform.Find("MainArea/reward_group/line_img").GetComponent<Image>();
            reward_group = mTransform.Find("MainArea/reward_group").GetComponent<Image>();
            title_bg = mTransform.Find("MainArea/title_bg").GetComponent<Image>();
            bg_img = mTransform.Find("MainArea/bg_img").GetComponent<Image>();

            // condition_groupLine_imgI and condition_groupLine_imgI1 resolve the same path, so
            // both fields hold the same Image.
            condition_groupLine_imgI = mTransform.Find("MainArea/condition_group/line_img").GetComponent<Image>();
            reward_groupLine_imgI = mTransform.Find("MainArea/reward_group/line_img").GetComponent<Image>();
            condition_groupLine_imgI1 = mTransform.Find("MainArea/condition_group/line_img").GetComponent<Image>();

            condition_title_txt = mTransform.Find("MainArea/condition_group/condition_title_txt").GetComponent<Text>();
            condition1_txt = mTransform.Find("MainArea/condition_group/condition1_txt").GetComponent<Text>();
            condition2_txt = mTransform.Find("MainArea/condition_group/condition2_txt").GetComponent<Text>();
            reward_txt = mTransform.Find("MainArea/reward_group/reward_txt").GetComponent<Text>();
            // enter_txt is the child label of enter_btn.
            enter_txt = mTransform.Find("MainArea/enter_btn/enter_txt").GetComponent<Text>();
            pass_title_txt = mTransform.Find("MainArea/reward_group/pass_title_txt").GetComponent<Text>();
            desc_txt = mTransform.Find("MainArea/desc_txt").GetComponent<Text>();
            title_txt = mTransform.Find("MainArea/title_txt").GetComponent<Text>();
            stage_txt = mTransform.Find("MainArea/reward_group/stage_txt").GetComponent<Text>();

            model_parent = mTransform.Find("MainArea/model_parent").gameObject;
            // mainArea is the parent of every other lookup here, so deactivating it hides all of
            // them.
            mainArea = mTransform.Find("MainArea").gameObject;
        }
    }
}
