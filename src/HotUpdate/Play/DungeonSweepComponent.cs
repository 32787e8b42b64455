/*
 * Binds the dungeon sweep popup. The constructor resolves fixed paths under mTransform, nearly all
 * below Container, and caches S3Button, Image and Text components and four GameObjects in public
 * fields. Callers drive the popup through those fields; the class keeps no other state.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using TMPro;

namespace HotUpdate.Play
{
    public class DungeonSweepComponent : ComponentBase
    {
        [HideInInspector] public S3Button mask;
        [HideInInspector] public S3Button againBtn;

        /// <summary>
        /// Cost and Free are sibling nodes under Container/Text, each with children of its own.
        /// CostIcon and CostNum sit under Cost, and num sits under Free, so each branch is bound
        /// separately.
        /// </summary>
        [HideInInspector] public Image costIcon;
        [HideInInspector] public Image cost;
        [HideInInspector] public Image free;
        [HideInInspector] public Image light;
        [HideInInspector] public Image container;

        [HideInInspector] public Text sweepTxt;
        [HideInInspector] public Text costNum;
        [HideInInspector] public Text closeTxt;
        [HideInInspector] public Text num;
        [HideInInspector] public Text againBtnTxt;
        [HideInInspector] public Text name;

        [HideInInspector] public GameObject prizeGroup;
        [HideInInspector] public GameObject viewport;
        [HideInInspector] public GameObject content;
        [HideInInspector] public GameObject effect;

        public DungeonSweepComponent(Transform transform) : base(transform)
        {
            // Mask is the only node looked up outside Container.
            mask = mTransform.Find("Mask").GetComponent<S3Button>();
            againBtn = mTransform.Find("Container/AgainBtn").GetComponent<S3Button>();

            costIcon = mTransform.Find("Container/Text/Cost/CostIcon").GetComponent<Image>();
            cost = mTransform.Find("Container/Text/Cost").GetComponent<Image>();
            free = mTransform.Find("Container/Text/Free").GetComponent<Image>();
            light = mTransform.Find("Container/Light").GetComponent<Image>();
            container = mTransform.Find("Container").GetComponent<Image>();

            sweepTxt = mTransform.Find("Container/SweepTxt").GetComponent<Text>();
            costNum = mTransform.Find("Container/Text/Cost/CostNum").GetComponent<Text>();
            closeTxt = mTransform.Find("Container/CloseTxt").GetComponent<Text>();
            num = mTransform.Find("Container/Text/Free/num").GetComponent<Text>();
            againBtnTxt = mTransform.Find("Container/AgainBtn/AgainBtnTxt").GetComponent<Text>();
            // name reads the node called name under Container/Image; that Image node itself isn't
            // bound here.
            name = mTransform.Find("Container/Image/name").GetComponent<Text>();

            // PrizeGroup, Viewport and Content form a nested chain, each the child of the one
            // before. All three are held as GameObjects, so they only need to exist.
            prizeGroup = mTransform.Find("Container/PrizeGroup").gameObject;
            viewport = mTransform.Find("Container/PrizeGroup/Viewport").gameObject;
            content = mTransform.Find("Container/PrizeGroup/Viewport/Content").gameObject;
            effect = mTransform.Find("Container/Effect").gameObject;
        }
    }
}
